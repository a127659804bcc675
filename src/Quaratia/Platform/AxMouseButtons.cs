namespace Quaratia.Platform
{
	/// <summary>
	///  Specifies constants defining which mouse button was pressed.
	/// </summary>
	public enum AxMouseButtons			 // copied from System.Windows.Forms.MouseButtons
	{
		/// <summary>
		/// Same bit values as MouseButtons, so casting in either direction keeps the button.
		/// </summary>
		None = 0,
		/// <summary>
		/// Middle is 0x400000 and Right is 0x200000, so the numeric order is not the listed order.
		/// </summary>
		Left = (int) 0x00100000,
		Middle = (int) 0x00400000,
		Right = (int) 0x00200000,
		XButton1 = (int) 0x00800000,
		XButton2 = (int) 0x01000000
	}
}
