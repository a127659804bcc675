/*
 * Builds Input values for hardware, keyboard and mouse events, each a Type tag plus a Data
 * payload. Every factory fills its result through an out parameter. Each starts from a default
 * payload, sets only the member that matches Type, and ORs the key-up or extended flags on
 * afterwards. The size of this struct is what SendInput passes with each array, so its layout
 * matters to that call.
 */
namespace NativeInput
{
	public struct Input
	{
		public Quaratia.Win32Wrapper.User32.InputType Type;

		/// <summary>
		/// The factories write only the member that matches Type: Hardware, Keyboard or Mouse.
		/// </summary>
		public NativeInterop.InputData Data;

		public static void CreateHardware(out Input input, uint message, ushort low, ushort high)
		{
			input = new Input
			{
				Type = Quaratia.Win32Wrapper.User32.InputType.INPUT_HARDWARE
			};
			NativeInterop.InputData data = default(NativeInterop.InputData);
			NativeHardwareInput.HardwareInput packet = new NativeHardwareInput.HardwareInput
			{
				Message = message,
				ParamLow = low,
				ParamHigh = high
			};
			data.Hardware = packet;
			input.Data = data;
		}

		/// <summary>
		/// Splits a 32-bit value into 16-bit halves, so 0x00020001 gives low 1 and high 2.
		/// </summary>
		public static void CreateHardware(out Input input, uint message, uint dWord)
		{
			Input.CreateHardware(out input, message, (ushort)dWord, (ushort)(dWord >> 16));
		}

		public static void CreateScanCode(out Input input, ushort scanCode, bool keyUp, bool extended = false, uint time = 0U)
		{
			input = new Input
			{
				Type = Quaratia.Win32Wrapper.User32.InputType.INPUT_KEYBOARD
			};
			NativeInterop.InputData data = new NativeInterop.InputData
			{
				Keyboard = 
				{
					Time = time,
					Flags = Quaratia.Win32Wrapper.User32.KeyboardInputFlags.KEYEVENTF_SCANCODE,
					ScanCode = scanCode,
					VirtualKeyCode = 0
				}
			};
			input.Data = data;
			// Key-up is ORed onto KEYEVENTF_SCANCODE rather than replacing it, so the event is
			// still read by scan code.
			if (keyUp)
			{
				input.Data.Keyboard.Flags |= Quaratia.Win32Wrapper.User32.KeyboardInputFlags.KEYEVENTF_KEYUP;
			}
			if (extended)
			{
				input.Data.Keyboard.Flags |= Quaratia.Win32Wrapper.User32.KeyboardInputFlags.KEYEVENTF_EXTENDEDKEY;
			}
		}

		public static void CreateUnicode(out Input input, char character, bool keyUp, uint time = 0U)
		{
			input = new Input
			{
				Type = Quaratia.Win32Wrapper.User32.InputType.INPUT_KEYBOARD
			};
			// Under KEYEVENTF_UNICODE the character code goes in ScanCode and VirtualKeyCode stays
			// zero; a char is 16 bits, so the cast loses nothing.
			NativeInterop.InputData data = new NativeInterop.InputData
			{
				Keyboard = 
				{
					Time = time,
					Flags = Quaratia.Win32Wrapper.User32.KeyboardInputFlags.KEYEVENTF_UNICODE,
					ScanCode = (ushort)character,
					VirtualKeyCode = 0
				}
			};
			input.Data = data;
			if (keyUp)
			{
				input.Data.Keyboard.Flags |= Quaratia.Win32Wrapper.User32.KeyboardInputFlags.KEYEVENTF_KEYUP;
			}
		}

		public static void CreateVirtualKey(out Input input, Quaratia.Win32Wrapper.User32.VirtualKey vkCode, bool keyUp, uint time = 0U)
		{
			input = new Input
			{
				Type = Quaratia.Win32Wrapper.User32.InputType.INPUT_KEYBOARD
			};
			// Flags start at zero, so without keyUp this is a key press identified only by the
			// virtual key.
			NativeInterop.InputData data = new NativeInterop.InputData
			{
				Keyboard = 
				{
					Time = time,
					Key = vkCode,
					ScanCode = 0,
					Flags = 0
				}
			};
			input.Data = data;
			if (keyUp)
			{
				input.Data.Keyboard.Flags |= Quaratia.Win32Wrapper.User32.KeyboardInputFlags.KEYEVENTF_KEYUP;
			}
		}

		public static void CreateMouse(out Input input, int dX, int dY, Quaratia.Win32Wrapper.User32.MouseInputFlags flags, uint mouseData = 0U, uint time = 0U)
		{
			input = new Input
			{
				Type = Quaratia.Win32Wrapper.User32.InputType.INPUT_MOUSE
			};
			// The flags decide how Dx, Dy and MouseData are read, and all of them are passed
			// through unchanged.
			NativeInterop.InputData data = new NativeInterop.InputData
			{
				Mouse = 
				{
					Time = time,
					Dx = dX,
					Dy = dY,
					MouseData = mouseData,
					Flags = flags
				}
			};
			input.Data = data;
		}
	}
}
