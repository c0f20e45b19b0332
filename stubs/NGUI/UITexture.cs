// Stand-in for NGUI's UITexture: a widget that shows a whole texture (its material is held by
// UIWidget). Nothing is drawn.
public class UITexture : UIBasicSprite
{
}
