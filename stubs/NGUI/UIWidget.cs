// Stand-in for NGUI's UIWidget: the base of every drawn element. It keeps its state (colour, alpha,
// depth, size, pivot, material); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;
	[SerializeField] protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public int width { get { return mWidth; } set { mWidth = value; } }

	public int height { get { return mHeight; } set { mHeight = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public virtual Material material { get { return mMat; } set { mMat = value; } }

	public void SetDimensions(int w, int h) { mWidth = w; mHeight = h; }

	// Without art there is no pixel size to take: the widget keeps the size it has.
	public virtual void MakePixelPerfect() { }

	// Fits a box collider already on the object to the widget's rectangle.
	public void ResizeCollider()
	{
		BoxCollider box = NGUITools.Peek<BoxCollider>(gameObject);
		if (box == null) return;
		Vector2 off = PivotOffset(mPivot);
		box.center = new Vector3((0.5f - off.x) * mWidth, (0.5f - off.y) * mHeight, box.center.z);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}

	// Share of the size that lies left of / below the pivot (0 = left/bottom edge, 1 = right/top edge).
	internal static Vector2 PivotOffset(Pivot p)
	{
		float x = (p == Pivot.TopLeft || p == Pivot.Left || p == Pivot.BottomLeft) ? 0f
			: (p == Pivot.TopRight || p == Pivot.Right || p == Pivot.BottomRight) ? 1f : 0.5f;
		float y = (p == Pivot.BottomLeft || p == Pivot.Bottom || p == Pivot.BottomRight) ? 0f
			: (p == Pivot.TopLeft || p == Pivot.Top || p == Pivot.TopRight) ? 1f : 0.5f;
		return new Vector2(x, y);
	}

	// The widget's rectangle in its own local space (z = 0): min and max corners.
	internal void LocalCorners(out Vector3 min, out Vector3 max)
	{
		Vector2 off = PivotOffset(mPivot);
		min = new Vector3(-off.x * mWidth, -off.y * mHeight, 0f);
		max = new Vector3(min.x + mWidth, min.y + mHeight, 0f);
	}
}
