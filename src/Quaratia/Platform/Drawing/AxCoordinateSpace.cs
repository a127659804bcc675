namespace Quaratia.Platform.Drawing
{
	///<summary>
	/// An enum that defines a frame of reference
	///</summary>
	public enum AxCoordinateSpace
	{
		/// <summary>
		/// Page and Device both equal 2, so they compare equal and cannot be told apart.
		/// </summary>
		World = 0,
		Page = 2, 
		Device = 2
	}
}
