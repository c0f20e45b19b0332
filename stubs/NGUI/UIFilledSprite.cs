// Stand-in for NGUI's old UIFilledSprite: a sprite drawn filled up to fillAmount. Nothing is drawn.
public class UIFilledSprite : UISprite
{
	public override Type type { get { return Type.Filled; } }
}
