// Stand-in for NGUI's NGUIText: the text settings enums labels use.
public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }

	public enum SymbolStyle { None, Normal, Colored }
}
