/*
 * Title bar query record; Size must hold the byte size of this struct before the call.
 */
using static Quaratia.Win32Wrapper.User32;
using gLh9;

namespace Interop.Native
{
	public struct TitleBarInfo
	{
		public uint Size;

		public lLhs TitleBar;

		public ElementSystemStates TitleBarState;

		/// <summary>
		/// Unused slot that keeps the minimize, maximize, help and close states at their native
		/// positions.
		/// </summary>
		private ElementSystemStates Reserved;

		public ElementSystemStates MinimizeButtonState;

		public ElementSystemStates MaximizeButtonState;

		public ElementSystemStates HelpButtonState;

		public ElementSystemStates CloseButtonState;
	}
}
