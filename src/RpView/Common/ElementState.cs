/*
 * A value type that pairs a child id and a role with User32 ElementSystemStates values: a general
 * State and its focused, hot, pressed and disabled variants.
 */
namespace RpView.Common
{
    public struct ElementState
    {
		public uint ChildId;

		public XraB.ura0 Role;

		public Quaratia.Win32Wrapper.User32.ElementSystemStates State;

		private Quaratia.Win32Wrapper.User32.ElementSystemStates internalState;

		public Quaratia.Win32Wrapper.User32.ElementSystemStates FocusedState;

		public Quaratia.Win32Wrapper.User32.ElementSystemStates HotState;

		public Quaratia.Win32Wrapper.User32.ElementSystemStates PressedState;

		public Quaratia.Win32Wrapper.User32.ElementSystemStates DisabledState;
	}
}
