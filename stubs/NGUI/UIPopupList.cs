// Stand-in for NGUI's UIPopupList: a drop-down list. It keeps its items and the chosen one; a new
// choice sends OnSelectionChange(string) to the list's own object. No list is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (gameObject != null) gameObject.SendMessage("OnSelectionChange", mSelectedItem, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The old name of value.
	public string selection { get { return value; } set { this.value = value; } }
}
