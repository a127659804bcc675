/*
 * Cursor kinds with explicit, consecutive values 0 to 17, so each value equals its position;
 * Default is 0.
 */
namespace Quaratia.Platform.Controls
{
	public enum AxCursorType
	{
		Default				= 0,
		Arrow 				= 1,
		Cross				= 2,
		WaitCursor			= 3,
		IBeam 				= 4,
		Hand 				= 5,
		SizeNWSE 			= 6,
		SizeNS 				= 7,
		SizeNESW 			= 8,
		SizeWE 				= 9,
		SizeAll 			= 10,
		HSplit 				= 11,
		VSplit 				= 12,
		OpenHand 			= 13,
		Add 				= 14,
		Remove 				= 15,
		Dropper 			= 16,
		Custom 				= 17,
	}
}
