// Stand-in for the ComboBox helper (an immediate-mode GUI drop-down): List answers the index of the
// chosen entry, -1 while none is chosen. There is no GUI here, so the list never opens and nothing
// gets chosen.
using UnityEngine;

public class ComboBox
{
	int mSelected = -1;

	public int List(Rect rect, string buttonText, GUIContent[] listContent)
	{
		if (listContent == null || mSelected >= listContent.Length) mSelected = -1;
		return mSelected;
	}
}
