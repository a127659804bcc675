namespace Quaratia.Platform
{
	///<summary>
	/// Specifies the format of the image.
	///</summary>
	public enum AxImageFormat
	{ 
		/// <summary>
		/// Jpg and Jpeg share 5, so the two compare equal and ToString may return either name.
		/// </summary>
		Unsupported = -1,
		Bmp = 0,
		Emf = 1,
		Exif = 2,
		Gif = 3,
		Icon = 4,
		Jpg = 5,
		Jpeg = 5,
		MemoryBmp = 6,
		Png = 7,
		Tiff = 8,
		Wmf = 9,
		/// <summary>
		/// Values from 100 up have no GDI+ format counterpart.
		/// </summary>
		Svg = 100,
		AxGfx = 101,
		/// <summary>
		/// Unknown differs from Unsupported: -1 is a known but rejected format.
		/// </summary>
		Unknown = 1048576
	}
}
