namespace Quaratia.Platform
{
	///<summary>
	/// Specifies how to trim characters from a string that does not completely fit into a layout shape.
	///</summary>
	public enum AxStringTrimming
	{
		/// <summary>
		/// No member uses 1; EllipsisCharacter is 3.
		/// </summary>
		None = 0,
		Word = 2,
		EllipsisCharacter = 3, 
	}
	
}
