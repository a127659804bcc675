/*
 * Unpacks a 32-bit keystroke value: bits 0–15 repeat count, 16–23 scan code, 24 extended, 29
 * context, 30 previous state, 31 transition; e.g. 0x001E0001 gives repeat count 1 and scan code
 * 30.
 */
namespace NativeKeystroke
{
	public struct KeystrokeFlags
	{
		public KeystrokeFlags(uint value)
		{
			this.Value = value;
		}

		public uint GetRepeatCount()
		{
			return this.Value & 65535u;
		}

		public uint GetScanCode()
		{
			return this.Value >> 16 & 255u;
		}

		public bool IsExtendedKey()
		{
			return (this.Value >> 24 & 1u) == 1u;
		}

		public bool GetContextCode()
		{
			return (this.Value >> 29 & 1u) == 1u;
		}

		public bool GetPreviousKeyState()
		{
			return (this.Value >> 30 & 1u) == 1u;
		}

		public bool GetTransitionState()
		{
			return (this.Value >> 31 & 1u) == 1u;
		}

		public uint Value;
	}
}
