// Stand-in for NGUI's BMFont and BMGlyph: a bitmap font's glyph table. With no font file the table
// is the stand-in's: every character from the space (32) up has a glyph, control characters none.
using System.Collections.Generic;

[System.Serializable]
public class BMFont
{
	readonly Dictionary<int, BMGlyph> mGlyphs = new Dictionary<int, BMGlyph>();

	public BMGlyph GetGlyph(int index)
	{
		if (index < 32 || index == 127) return null;
		BMGlyph glyph;
		if (!mGlyphs.TryGetValue(index, out glyph))
		{
			glyph = new BMGlyph();
			glyph.index = index;
			mGlyphs[index] = glyph;
		}
		return glyph;
	}
}

[System.Serializable]
public class BMGlyph
{
	public int index;
}
