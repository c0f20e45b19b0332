// Stand-in for NGUI's old UISlicedSprite: a sprite drawn sliced (nine parts). Nothing is drawn.
public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}
