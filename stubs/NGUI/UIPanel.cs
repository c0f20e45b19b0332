// Stand-in for NGUI's UIPanel: the holder of a group of widgets. It keeps its depth, sorting
// order, alpha and render-queue settings; nothing is drawn, so Refresh has nothing to rebuild.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;

	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] float mAlpha = 1f;

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int sortingOrder { get { return mSortingOrder; } set { mSortingOrder = value; } }

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}

	public void Refresh() { }
}
