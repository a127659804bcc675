namespace Quaratia.Platform
{
	///<summary>
	/// Specifies how text wraps at the layout width; the first five follow DirectWrite's order
	/// (callers cast 0, 1 and 2 to Wrap, NoWrap and EmergencyBreak).
	///</summary>
	public enum AxWordWrapping
	{
		Wrap = 0,
		NoWrap = 1,
		EmergencyBreak = 2,
		WholeWord = 3,
		Character = 4,
		WrapWithOverflow = 5,
	}
}
