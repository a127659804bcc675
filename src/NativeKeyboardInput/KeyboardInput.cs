namespace NativeKeyboardInput
{
	public struct KeyboardInput
	{
		/// <summary>
		/// Virtual-key code.
		/// </summary>
		/// <value>Type: <see cref="T:Quaratia.Win32Wrapper.User32.VirtualKey" /></value>
		public Quaratia.Win32Wrapper.User32.VirtualKey Key
		{
			get
			{
				return (Quaratia.Win32Wrapper.User32.VirtualKey)this.VirtualKeyCode;
			}
			set
			{
				this.VirtualKeyCode = (ushort)value;
			}
		}

		/// <summary>
		/// This is left at zero when scan-code or Unicode input is used.
		/// </summary>
		public ushort VirtualKeyCode;

		/// <summary>
		/// Scancode; interpreted as Unicode when flags has the KEYEVENTF_UNICODE flag set.
		/// </summary>
		public ushort ScanCode;

		/// <summary>
		/// A set of bit flags.
		/// </summary>
		public Quaratia.Win32Wrapper.User32.KeyboardInputFlags Flags;

		/// <summary>
		/// The time stamp for the event, in milliseconds. If this parameter is zero, the system will provide its own time stamp.
		/// </summary>
		public uint Time;

		/// <summary>
		/// An additional value associated with the keystroke.
		/// </summary>
		public nint ExtraInfo;
	}
}
