// Stand-in for NGUI's UIScrollBar: a slider that scrolls a view. scrollValue is the old name of
// value.
public class UIScrollBar : UISlider
{
	public float scrollValue { get { return value; } set { this.value = value; } }
}
