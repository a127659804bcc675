/*
 * Wraps a 16-bit key state where bit 15 (0x8000) marks pressed and bit 0 marks toggled; each
 * setter changes only its bit, e.g. clearing toggled on 0x8001 leaves 0x8000.
 */
namespace NativeKeyState
{
	public struct KeyState
	{
		public KeyState(short keyState)
		{
			this.Value = keyState;
		}

		public bool IsPressed()
		{
			return (this.Value & 32768) > 0;
		}

		public void SetPressed(bool b)
		{
			if (b)
			{
				this.Value = (short)((int)this.Value | 32768);
			}
			else
			{
				this.Value = (short)((int)this.Value & 32767);
			}
		}

		public bool IsToggled()
		{
			return (this.Value & 1) == 1;
		}

		public void SetToggled(bool b)
		{
			if (b)
			{
				this.Value = (short)((int)this.Value | 1);
			}
			else
			{
				this.Value = (short)((int)this.Value & 65534);
			}
		}

		public short Value;
	}
}
