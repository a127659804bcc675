/*
 * Converts AxKeys flag values to and from integer key codes, and tests or combines their modifier
 * and key-code parts. A fixed table of key/code pairs is loaded once into a BiDictionary by the
 * static constructor, so ToInt32 and FromInt32 can look up in either direction. Most other methods
 * split a value with the KeyCode and Modifiers masks, then compare or combine the parts with
 * bitwise operations.
 */
using System;
using System.Linq;
using Quaratia.Collections;

namespace Quaratia.Constants
{
	public static class AxKeysExtensions
	{
		/// <summary>
		/// Pairs each listed key with one integer code, used by ToInt32 and FromInt32.
		/// DeadCharProcessed is paired with 0, and ToInt32 also returns 0 for unlisted keys, so a
		/// result of 0 alone does not say which case occurred.
		/// </summary>
		private static readonly (AxKeys Key, int Code)[] VirtualKeyCodes =
		{
			(AxKeys.Cancel, 3), (AxKeys.Back, 8), (AxKeys.Tab, 9), (AxKeys.Clear, 12), (AxKeys.Enter, 13),
			(AxKeys.Shift, 16), (AxKeys.Pause, 19), (AxKeys.Capital, 20), (AxKeys.HangulMode, 21),
			(AxKeys.JunjaMode, 23), (AxKeys.FinalMode, 24), (AxKeys.HanjaMode, 25), (AxKeys.Escape, 27),
			(AxKeys.ImeConvert, 28), (AxKeys.ImeNonConvert, 29), (AxKeys.ImeAccept, 30), (AxKeys.ImeModeChange, 31),
			(AxKeys.Space, 32), (AxKeys.PageUp, 33), (AxKeys.Next, 34), (AxKeys.End, 35), (AxKeys.Home, 36),
			(AxKeys.Left, 37), (AxKeys.Up, 38), (AxKeys.Right, 39), (AxKeys.Down, 40), (AxKeys.Select, 41),
			(AxKeys.Print, 42), (AxKeys.Execute, 43), (AxKeys.PrintScreen, 44), (AxKeys.Insert, 45),
			(AxKeys.Delete, 46), (AxKeys.Help, 47),
			(AxKeys.D0, 48), (AxKeys.D1, 49), (AxKeys.D2, 50), (AxKeys.D3, 51), (AxKeys.D4, 52),
			(AxKeys.D5, 53), (AxKeys.D6, 54), (AxKeys.D7, 55), (AxKeys.D8, 56), (AxKeys.D9, 57),
			(AxKeys.A, 65), (AxKeys.B, 66), (AxKeys.C, 67), (AxKeys.D, 68), (AxKeys.E, 69), (AxKeys.F, 70),
			(AxKeys.G, 71), (AxKeys.H, 72), (AxKeys.I, 73), (AxKeys.J, 74), (AxKeys.K, 75), (AxKeys.L, 76),
			(AxKeys.M, 77), (AxKeys.N, 78), (AxKeys.O, 79), (AxKeys.P, 80), (AxKeys.Q, 81), (AxKeys.R, 82),
			(AxKeys.S, 83), (AxKeys.T, 84), (AxKeys.U, 85), (AxKeys.V, 86), (AxKeys.W, 87), (AxKeys.X, 88),
			(AxKeys.Y, 89), (AxKeys.Z, 90),
			(AxKeys.LWin, 91), (AxKeys.RWin, 92), (AxKeys.Apps, 93), (AxKeys.Sleep, 95),
			(AxKeys.NumPad0, 96), (AxKeys.NumPad1, 97), (AxKeys.NumPad2, 98), (AxKeys.NumPad3, 99),
			(AxKeys.NumPad4, 100), (AxKeys.NumPad5, 101), (AxKeys.NumPad6, 102), (AxKeys.NumPad7, 103),
			(AxKeys.NumPad8, 104), (AxKeys.NumPad9, 105),
			(AxKeys.Multiply, 106), (AxKeys.Add, 107), (AxKeys.Separator, 108), (AxKeys.Subtract, 109),
			(AxKeys.Decimal, 110), (AxKeys.Divide, 111),
			(AxKeys.F1, 112), (AxKeys.F2, 113), (AxKeys.F3, 114), (AxKeys.F4, 115), (AxKeys.F5, 116),
			(AxKeys.F6, 117), (AxKeys.F7, 118), (AxKeys.F8, 119), (AxKeys.F9, 120), (AxKeys.F10, 121),
			(AxKeys.F11, 122), (AxKeys.F12, 123), (AxKeys.F13, 124), (AxKeys.F14, 125), (AxKeys.F15, 126),
			(AxKeys.F16, 127), (AxKeys.F17, 128), (AxKeys.F18, 129), (AxKeys.F19, 130), (AxKeys.F20, 131),
			(AxKeys.F21, 132), (AxKeys.F22, 133), (AxKeys.F23, 134), (AxKeys.F24, 135),
			(AxKeys.NumLock, 144), (AxKeys.Scroll, 145),
			(AxKeys.LeftShift, 160), (AxKeys.RightShift, 161), (AxKeys.LeftCtrl, 162), (AxKeys.RightCtrl, 163),
			(AxKeys.LeftAlt, 164), (AxKeys.RightAlt, 165),
			(AxKeys.BrowserBack, 166), (AxKeys.BrowserForward, 167), (AxKeys.BrowserRefresh, 168),
			(AxKeys.BrowserStop, 169), (AxKeys.BrowserSearch, 170), (AxKeys.BrowserFavorites, 171),
			(AxKeys.BrowserHome, 172),
			(AxKeys.VolumeMute, 173), (AxKeys.VolumeDown, 174), (AxKeys.VolumeUp, 175),
			(AxKeys.MediaNextTrack, 176), (AxKeys.MediaPreviousTrack, 177), (AxKeys.MediaStop, 178),
			(AxKeys.MediaPlayPause, 179), (AxKeys.LaunchMail, 180), (AxKeys.SelectMedia, 181),
			(AxKeys.LaunchApplication1, 182), (AxKeys.LaunchApplication2, 183),
			(AxKeys.Oem1, 186), (AxKeys.OemPlus, 187), (AxKeys.OemComma, 188), (AxKeys.OemMinus, 189),
			(AxKeys.OemPeriod, 190), (AxKeys.Oem2, 191), (AxKeys.Oem3, 192), (AxKeys.AbntC1, 193),
			(AxKeys.AbntC2, 194), (AxKeys.Oem4, 219), (AxKeys.Oem5, 220), (AxKeys.Oem6, 221),
			(AxKeys.Oem7, 222), (AxKeys.Oem8, 223), (AxKeys.Oem102, 226), (AxKeys.ImeProcessed, 229),
			(AxKeys.DbeAlphanumeric, 240), (AxKeys.DbeKatakana, 241), (AxKeys.DbeHiragana, 242),
			(AxKeys.DbeSbcsChar, 243), (AxKeys.DbeDbcsChar, 244), (AxKeys.DbeRoman, 245), (AxKeys.Attn, 246),
			(AxKeys.CrSel, 247), (AxKeys.DbeEnterImeConfigureMode, 248), (AxKeys.DbeFlushString, 249),
			(AxKeys.DbeCodeInput, 250), (AxKeys.DbeNoCodeInput, 251), (AxKeys.DbeDetermineString, 252),
			(AxKeys.DbeEnterDialogConversionMode, 253), (AxKeys.OemClear, 254),
			(AxKeys.DeadCharProcessed, 0)
		};

		private static readonly BiDictionary<AxKeys, int> Values;

		/// <summary>
		/// Runs once before the class is first used. The map is filled in a local and only then
		/// assigned to Values.
		/// </summary>
		static AxKeysExtensions()
		{
			BiDictionary<AxKeys, int> values = new BiDictionary<AxKeys, int>();
			foreach ((AxKeys key, int code) in VirtualKeyCodes)
			{
				values.Add(key, code);
			}

			Values = values;
		}

		/// <summary>
		/// True when every bit of b is also set in a; extra bits in a are ignored. For example,
		/// Control|Shift|A with b = ControlShift gives true. If b is None, the result is always
		/// true, because a &amp; 0 equals 0.
		/// </summary>
		public static bool KeyCombination(this AxKeys a, AxKeys b)
		{
			return (a & b) == b;
		}   
		
		public static bool None(this AxKeys keys)
		{
			return keys == AxKeys.None;
		}

		/// <summary>
		/// The Has methods allow other modifiers and a key code to be present. The Is methods
		/// require the modifier part to equal the given modifier exactly. For Control|Shift|A,
		/// HasShiftKey is true and IsShiftKey is false.
		/// </summary>
		public static bool HasShiftKey(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.Shift);
		}
  
		public static bool IsShiftKey(this AxKeys a)
		{
			return a.Modifier() == AxKeys.Shift;
		}

        public static bool HasControlKey(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.Control);
		}
  
		public static bool IsControlKey(this AxKeys a)
		{
			return a.Modifier() == AxKeys.Control;
		}

		public static bool HasAltKey(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.Alt);
		}
  
		public static bool IsAltKey(this AxKeys a)
		{
			return a.Modifier() == AxKeys.Alt;
		}

		public static bool HasControlShiftKey(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.ControlShift);
		}
  
		public static bool IsControlShiftKey(this AxKeys a)
		{
			return a.Modifier() == AxKeys.ControlShift;
		}
    
		public static bool HasControlAltKey(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.ControlAlt);
		}
  
		public static bool IsControlAltKey(this AxKeys a)
		{
			return a.Modifier() == AxKeys.ControlAlt;
		}

		public static bool HasShiftAltKey(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.ShiftAlt);
		}
  
		public static bool IsShiftAltKey(this AxKeys a)
		{
			return a.Modifier() == AxKeys.ShiftAlt;
		}

		public static bool HasControlShiftAlt(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.ControlShiftAlt);
		}
  
		public static bool IsControlShiftAlt(this AxKeys a)
		{
			return a.Modifier() == AxKeys.ControlShiftAlt;
		}

		public static bool HasMacControlKeys(this AxKeys a)
		{
			return a.KeyCombination(AxKeys.MacControl);
		}
  
		public static bool HasSpaceModifiers(this AxKeys a)
		{
            return a.KeyCombination(AxKeys.SpaceModifier);
		}

		/// <summary>
		/// Compares the whole value, so a key with any modifier bit set, such as Shift|Left,
		/// returns false.
		/// </summary>
		public static bool IsArrowKey(this AxKeys a)
		{
			switch (a)
			{
				case AxKeys.Left:
				case AxKeys.Right:
				case AxKeys.Up:
				case AxKeys.Down:
					return true;
				default:
					return false;
			}
		}
        
        /// <summary>
        /// Inclusive at both ends and compares the full numeric value, so modifier bits in a take
        /// part in the comparison.
        /// </summary>
        public static bool Range(this AxKeys a, AxKeys b, AxKeys c)
        {
            return a >= b && a <= c;
        }

        /// <summary>
        /// Adds 40 to the numeric value. AsNotModifier subtracts the same 40, so applying one after
        /// the other gives back the starting value.
        /// </summary>
        public static AxKeys AsModifier(this AxKeys a)
        {
            return (AxKeys)((int)a + 40);
        }

        public static AxKeys AsNotModifier(this AxKeys a)
        {
            return (AxKeys)((int)a - 40);
        }

        public static AxKeys Code(this AxKeys a)
        {
            return a & AxKeys.KeyCode;
        }

        public static AxKeys Modifier(this AxKeys a)
        {
            return a & AxKeys.Modifiers;
        }

        /// <summary>
        /// True only when no key-code bits are set and at least one modifier bit is. None gives
        /// false, and Shift|A also gives false.
        /// </summary>
        public static bool IsModifier(this AxKeys a)
        {
            if ((a & AxKeys.KeyCode) == 0)
            {
                return (a & AxKeys.Modifiers) != 0;
            }

            return false;
        }

        /// <summary>
        /// With set false, the bits of b are cleared through an AND with their complement;
        /// otherwise they are added with OR. For example, clearing Shift from Shift|A leaves A.
        /// </summary>
        public static AxKeys Set(this AxKeys a, AxKeys b, bool set = true)
        {
            if (!set)
                return (AxKeys)((int)a & ~(int)b);
            
            return a | b;
        }

        /// <summary>
        /// Only the key-code part is checked, so modifier bits never change the result. The result
        /// is true for the left and right Alt, Ctrl and Shift keys, for System, and when no key
        /// code remains, as with a bare modifier or None.
        /// </summary>
        public static bool SpecialShortcut(this AxKeys a)
        {
            AxKeys key = default;

            key = a.Code();
            switch (key)
            {
                case AxKeys.LeftAlt:
                case AxKeys.LeftCtrl:
                case AxKeys.LeftShift:
                case AxKeys.RightAlt:
                case AxKeys.RightCtrl:
                case AxKeys.RightShift:
                case AxKeys.System:
                    return true;
                default:
                    return key == AxKeys.None;
            }
        }

		public static string Name(this AxKeys keys)
		{
			// Fills the AxKeysStrings.Shortcut format with the modifier part and the enum name of
			// the key code. Enum.GetName gives null when the code is not a named member.
			return string.Format(AxKeysStrings.Shortcut, keys.Modifier(), Enum.GetName(typeof(AxKeys), keys.Code()));
		}

        public static int ToInt32(this AxKeys a)
        {
            AxKeys key = default;

            // A bare modifier value is looked up whole. Any other value has its modifier bits
            // stripped first, so Shift|A and A give the same code.
            key = a.IsModifier() ? a : a.Code();

            return Values.GetOrDefault(key, 0);
        }

        public static AxKeys FromInt32(int a)
        {
            // Reverse lookup in the same map that ToInt32 reads.
            return Values.GetKeyFromValue(a);
        }
    }
}
