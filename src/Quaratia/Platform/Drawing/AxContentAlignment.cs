/*
 * Nine single-bit values, one hex digit per row: top, middle, bottom.
 */
namespace Quaratia.Platform.Drawing
{
	public enum AxContentAlignment
	{
		TopLeft = 0x001,
		TopCenter = 0x002,
		TopRight = 0x004,
		MiddleLeft = 0x010,
		MiddleCenter = 0x020,
		MiddleRight = 0x040,
		BottomLeft = 0x100,
		BottomCenter = 0x200,
		BottomRight = 0x400
	}
}
