// Stand-in for NGUI's UILabel: a text widget. It keeps its text and settings; processedText is the
// text itself, printedSize is worked out from the longest line's length (markup left out) and the
// font size. Nothing is drawn. A label with no font set answers the stand-in font (it stands for the
// prefab's font).
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] UIFont mFont;
	[SerializeField] bool mEncoding = true;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public string processedText { get { return mText; } }

	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

	// The old name of the label's width.
	public int lineWidth { get { return width; } set { width = value; } }

	public UIFont bitmapFont
	{
		get { if (mFont == null) mFont = UIFont.Default; return mFont; }
		set { mFont = value; }
	}

	// The old name of bitmapFont.
	public UIFont font { get { return bitmapFont; } set { bitmapFont = value; } }

	public bool supportEncoding { get { return mEncoding; } set { mEncoding = value; } }

	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

	public NGUIText.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

	public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; } }

	static readonly System.Text.RegularExpressions.Regex Markup =
		new System.Text.RegularExpressions.Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bisuc]|/?su[bp]|/?url(?:=[^\]]*)?)\]");

	// Width: characters of the longest line times the font size; height: lines times the font size.
	public Vector2 printedSize
	{
		get
		{
			if (string.IsNullOrEmpty(mText)) return new Vector2(0f, 0f);
			// With encoding on, NGUI's markup ([rrggbb], [-], [b], ...) takes no room.
			string shown = mEncoding ? Markup.Replace(mText, "") : mText;
			string[] lines = shown.Split('\n');
			int longest = 0;
			for (int i = 0; i < lines.Length; ++i)
				if (lines[i].Length > longest) longest = lines[i].Length;
			return new Vector2(longest * mFontSize, lines.Length * mFontSize);
		}
	}
}
