namespace Dix
{
    using System;
    using Quaratia.Constants;
    using fraD;
    using FHt;
    using TwoWayCollections;

    /// <summary>
    /// Static helpers over AxKeys, which packs a key code and modifier flags into one value.
    /// KeyCode and Modifiers are the masks that split the two parts.
    /// </summary>
    public static class KeyExtensions
    {
        #region Public Methods

        /// <summary>
        /// Maps a bare key code, or a modifier-only set such as Shift, to its virtual-key code. It
        /// is filled once in the static constructor and never changed after that.
        /// </summary>
        private static readonly TwoWayDictionary<AxKeys, int> VirtualKeyCodes;

        /// <summary>
        /// Checks whether the given key(s) is/are pressed in the key set.
        /// </summary>
        /// <param name="a">Target of the check.</param>
        /// <param name="b">The key(s) to check if pressed.</param>
        /// <returns></returns>
        public static bool HasKeys(this AxKeys a, AxKeys b)
        {
            // True only when every bit of b is set in a; extra bits in a do not matter. If b is
            // None, the result is always true.
            return (a & b) == b;
        }

        /// <summary>
        /// Checks if no key is set.
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static bool None(this AxKeys keys)
        {
            // True only for the exact None value. A set that holds only modifiers is not None.
            return keys == AxKeys.None;
        }

        /// <summary>
        /// Checks if the key set includes the shift key.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasShift(this AxKeys a)
        {
            // Shift may be combined with other modifiers and a key code; use IsShiftOnly to
            // require Shift alone.
            return a.HasKeys(AxKeys.Shift);
        }

        /// <summary>
        /// Checks if only the shift modifier is set
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsShiftOnly(this AxKeys a)
        {
            // Only the modifier bits are compared, so Shift+A counts as shift-only while
            // Shift+Control does not.
            return a.GetModifiers() == AxKeys.Shift;
        }

        /// <summary>
        /// Checks if the key set includes the ctrl key.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasControl(this AxKeys a)
        {
            // Other modifiers and any key code are allowed alongside Control.
            return a.HasKeys(AxKeys.Control);
        }

        /// <summary>
        /// Checks if only the control modifier is set.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsControlOnly(this AxKeys a)
        {
            // The key code is masked off first, so Control+S passes and Control+Shift+S fails.
            return a.GetModifiers() == AxKeys.Control;
        }

        /// <summary>
        /// Checks if the key set includes the alt key.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasAlt(this AxKeys a)
        {
            return a.HasKeys(AxKeys.Alt);
        }

        /// <summary>
        /// Checks if only the alt modifier is set.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsAltOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.Alt;
        }

        /// <summary>
        /// Checks if the key set includes the control and shift keys.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasControlShift(this AxKeys a)
        {
            // Both modifiers must be present; having only one of them returns false.
            return a.HasKeys(AxKeys.ControlShift);
        }

        /// <summary>
        /// Checks if only the shift and control modifiers are set.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsControlShiftOnly(this AxKeys a)
        {
            // Exact match on the modifier bits: Control+Shift with Alt added returns false.
            return a.GetModifiers() == AxKeys.ControlShift;
        }

        /// <summary>
        /// Checks if the key set includes the control and alt keys.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasControlAlt(this AxKeys a)
        {
            // Both Control and Alt must be set; Shift may also be present.
            return a.HasKeys(AxKeys.ControlAlt);
        }

        /// <summary>
        /// Checks if only the control and alt modifiers are set.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsControlAltOnly(this AxKeys a)
        {
            // Exact match on the modifier bits, ignoring the key code.
            return a.GetModifiers() == AxKeys.ControlAlt;
        }

        /// <summary>
        /// Checks if the key set includes the shift and alt keys.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasShiftAlt(this AxKeys a)
        {
            // Both Shift and Alt must be set; Control may also be present.
            return a.HasKeys(AxKeys.ShiftAlt);
        }

        /// <summary>
        /// Checks if only the shift and alt modifiers are set.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsShiftAltOnly(this AxKeys a)
        {
            // Exact match on the modifier bits, ignoring the key code.
            return a.GetModifiers() == AxKeys.ShiftAlt;
        }

        /// <summary>
        /// Checks if the key set includes the control, shift and alt keys.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool HasControlShiftAlt(this AxKeys a)
        {
            // All three modifiers must be set.
            return a.HasKeys(AxKeys.ControlShiftAlt);
        }

        /// <summary>
        /// Checks if only the control, shift and alt modifiers are set.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsControlShiftAltOnly(this AxKeys a)
        {
            // Exact match on the modifier bits; the key code is ignored.
            return a.GetModifiers() == AxKeys.ControlShiftAlt;
        }

        /// <summary>
        /// Checks if the key set includes the Mac control key.
        /// </summary>
        /// <param name="a">Target of the check.</param>
        public static bool HasMacControl(this AxKeys a) =>
            a.HasKeys(AxKeys.MacControl);

        /// <summary>
        /// Checks if the key set includes the space modifier.
        /// </summary>
        /// <param name="a"></param>
        public static bool HasSpaceModifier(this AxKeys a) =>
            a.HasKeys(AxKeys.SpaceModifier);
        #endregion

        #region Methods

        /// <summary>
        /// Checks if the key is one of the arrow keys.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static bool IsArrowKey(this AxKeys a)
        {
            // Compares the whole value, so an arrow with any modifier, such as Shift+Left, returns
            // false. Strip modifiers with GetKeyCode first if they should be allowed.
            return a == AxKeys.Left || a == AxKeys.Right || a == AxKeys.Up || a == AxKeys.Down;
        }

        /// <summary>
        /// Checks if the value of the key set is in the specified range.
        /// </summary>
        /// <param name="a">Target of the check.</param>
        /// <param name="b">Lower boundary of key set values for which the check will return true.</param>
        /// <param name="c">Upper boundary of key set values for which the check will return true</param>
        /// <returns></returns>
        public static bool IsInRange(this AxKeys a, AxKeys b, AxKeys c)
        {
            // Both bounds are inclusive and compare raw values, modifier bits included. If b is
            // greater than c, the result is always false.
            return b <= a && a <= c;
        }

        /// <summary>
        /// Adds 40 to the key value.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static AxKeys ToOuter(this AxKeys a)
        {
            // Plain enum arithmetic with no range check; the result may not be a named AxKeys
            // value. FromOuter is its exact inverse.
            return a + 40;
        }

        /// <summary>
        /// Subtracts 40 from the key value.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public static AxKeys FromOuter(this AxKeys a)
        {
            // Undoes ToOuter: applying ToOuter and then FromOuter returns the starting value.
            // There is no check against going below zero.
            return a - 40;
        }

        /// <summary>
        /// Strips the modifiers from the given key set.
        /// </summary>
        /// <param name="a">Target to be stripped.</param>
        public static AxKeys GetKeyCode(this AxKeys a) =>
            a & AxKeys.KeyCode;


        /// <summary>
        /// Returns the AxKeys modifiers from the given set of flags.
        /// </summary>
        /// <param name="a">The key set from which to extract the modifiers</param>
        public static AxKeys GetModifiers(this AxKeys a) =>
            a & AxKeys.Modifiers;


        /// <summary>
        /// Check if the key set contains a Modifier but no KeyCode.
        /// </summary>
        /// <param name="a">Target of the check.</param>
        public static bool IsModifierOnly(this AxKeys a) =>
            (a & AxKeys.KeyCode) == 0 && (a & AxKeys.Modifiers) != 0;

        /// <summary>
        /// Applies the given modifiers to the key set
        /// </summary>
        /// <param name="a">Key set to which to apply the modifiers.</param>
        /// <param name="b">Modifiers to apply.</param>
        /// <param name="c">true to enable the modifiers, false to disable.</param>
        /// <returns></returns>
        public static AxKeys SetModifiers(this AxKeys a, AxKeys b, bool c = true)
        {
            // When c is true the bits of b are set; when false they are cleared. Only the bits in
            // b are touched, so any key code in a survives either way.
            return c ? a | b : a & ~b;
        }

        /// <summary>
        /// Checks if the key code of the key set is empty or a modifier key.
        /// </summary>
        /// <param name="a">Target of the check.</param>
        public static bool IsModifierKey(this AxKeys a)
        {
            // Modifier flags are ignored here; only the key-code part is tested.
            var b = a.GetKeyCode();
            // A set with no key code counts as a modifier key, so None and Shift alone both return
            // true.
            return b == 0 || b == AxKeys.LeftCtrl || b == AxKeys.RightCtrl || b == AxKeys.LeftShift
                   || b == AxKeys.RightShift || b == AxKeys.LeftAlt || b == AxKeys.RightAlt || b == AxKeys.System;
        }

        /// <summary>
        /// Formats the modifier flags and the name of the bare key code. Enum.GetName returns null
        /// when the key code has no named member.
        /// </summary>
        public static string Name(this AxKeys keys) => string.Format(xraI.qESJ(259626), keys.GetModifiers(), Enum.GetName(typeof(AxKeys), keys.GetKeyCode()));
        /// <summary>
        /// A modifier-only set is looked up whole, so Shift maps to 16. Otherwise modifiers are
        /// dropped, so Control+A maps to 65. Keys not in the table give the default 0.
        /// </summary>
        public static int ToVirtualKey(this AxKeys a) => VirtualKeyCodes.G21f(IsModifierOnly(a) ? a : a.GetKeyCode(), 0);
        /// <summary>
        /// Reverse lookup from a virtual-key code to a key. Note that DeadCharProcessed is also
        /// mapped to 0, so reversing 0 depends on how ods resolves that value.
        /// </summary>
        public static AxKeys FromVirtualKey(int a) => VirtualKeyCodes.GetKeyFromValue(a);

        /// <summary>
        /// Builds the table once, before any member of this class is first used. Each key must
        /// appear only once in the initializer.
        /// </summary>
        static KeyExtensions()
        {
            // The values are Windows virtual-key codes; gaps in the numbering are codes that have
            // no entry here.
            VirtualKeyCodes = new()
            {
                { AxKeys.Cancel, 3 },
                { AxKeys.Back, 8 },
                { AxKeys.Tab, 9 },
                { AxKeys.Clear, 12 },
                { AxKeys.Enter, 13 },
                { AxKeys.Shift, 16 },
                { AxKeys.Pause, 19 },
                { AxKeys.Capital, 20 },
                { AxKeys.HangulMode, 21 },
                { AxKeys.JunjaMode, 23 },
                { AxKeys.FinalMode, 24 },
                { AxKeys.HanjaMode, 25 },
                { AxKeys.Escape, 27 },
                { AxKeys.ImeConvert, 28 },
                { AxKeys.ImeNonConvert, 29 },
                { AxKeys.ImeAccept, 30 },
                { AxKeys.ImeModeChange, 31 },
                { AxKeys.Space, 32 },
                { AxKeys.PageUp, 33 },
                { AxKeys.Next, 34 },
                { AxKeys.End, 35 },
                { AxKeys.Home, 36 },
                { AxKeys.Left, 37 },
                { AxKeys.Up, 38 },
                { AxKeys.Right, 39 },
                { AxKeys.Down, 40 },
                { AxKeys.Select, 41 },
                { AxKeys.Print, 42 },
                { AxKeys.Execute, 43 },
                { AxKeys.PrintScreen, 44 },
                { AxKeys.Insert, 45 },
                { AxKeys.Delete, 46 },
                { AxKeys.Help, 47 },
                { AxKeys.D0, 48 },
                { AxKeys.D1, 49 },
                { AxKeys.D2, 50 },
                { AxKeys.D3, 51 },
                { AxKeys.D4, 52 },
                { AxKeys.D5, 53 },
                { AxKeys.D6, 54 },
                { AxKeys.D7, 55 },
                { AxKeys.D8, 56 },
                { AxKeys.D9, 57 },
                { AxKeys.A, 65 },
                { AxKeys.B, 66 },
                { AxKeys.C, 67 },
                { AxKeys.D, 68 },
                { AxKeys.E, 69 },
                { AxKeys.F, 70 },
                { AxKeys.G, 71 },
                { AxKeys.H, 72 },
                { AxKeys.I, 73 },
                { AxKeys.J, 74 },
                { AxKeys.K, 75 },
                { AxKeys.L, 76 },
                { AxKeys.M, 77 },
                { AxKeys.N, 78 },
                { AxKeys.O, 79 },
                { AxKeys.P, 80 },
                { AxKeys.Q, 81 },
                { AxKeys.R, 82 },
                { AxKeys.S, 83 },
                { AxKeys.T, 84 },
                { AxKeys.U, 85 },
                { AxKeys.V, 86 },
                { AxKeys.W, 87 },
                { AxKeys.X, 88 },
                { AxKeys.Y, 89 },
                { AxKeys.Z, 90 },
                { AxKeys.LWin, 91 },
                { AxKeys.RWin, 92 },
                { AxKeys.Apps, 93 },
                { AxKeys.Sleep, 95 },
                { AxKeys.NumPad0, 96 },
                { AxKeys.NumPad1, 97 },
                { AxKeys.NumPad2, 98 },
                { AxKeys.NumPad3, 99 },
                { AxKeys.NumPad4, 100 },
                { AxKeys.NumPad5, 101 },
                { AxKeys.NumPad6, 102 },
                { AxKeys.NumPad7, 103 },
                { AxKeys.NumPad8, 104 },
                { AxKeys.NumPad9, 105 },
                { AxKeys.Multiply, 106 },
                { AxKeys.Add, 107 },
                { AxKeys.Separator, 108 },
                { AxKeys.Subtract, 109 },
                { AxKeys.Decimal, 110 },
                { AxKeys.Divide, 111 },
                { AxKeys.F1, 112 },
                { AxKeys.F2, 113 },
                { AxKeys.F3, 114 },
                { AxKeys.F4, 115 },
                { AxKeys.F5, 116 },
                { AxKeys.F6, 117 },
                { AxKeys.F7, 118 },
                { AxKeys.F8, 119 },
                { AxKeys.F9, 120 },
                { AxKeys.F10, 121 },
                { AxKeys.F11, 122 },
                { AxKeys.F12, 123 },
                { AxKeys.F13, 124 },
                { AxKeys.F14, 125 },
                { AxKeys.F15, 126 },
                { AxKeys.F16, 127 },
                { AxKeys.F17, 128 },
                { AxKeys.F18, 129 },
                { AxKeys.F19, 130 },
                { AxKeys.F20, 131 },
                { AxKeys.F21, 132 },
                { AxKeys.F22, 133 },
                { AxKeys.F23, 134 },
                { AxKeys.F24, 135 },
                { AxKeys.NumLock, 144 },
                { AxKeys.Scroll, 145 },
                { AxKeys.LeftShift, 160 },
                { AxKeys.RightShift, 161 },
                { AxKeys.LeftCtrl, 162 },
                { AxKeys.RightCtrl, 163 },
                { AxKeys.LeftAlt, 164 },
                { AxKeys.RightAlt, 165 },
                { AxKeys.BrowserBack, 166 },
                { AxKeys.BrowserForward, 167 },
                { AxKeys.BrowserRefresh, 168 },
                { AxKeys.BrowserStop, 169 },
                { AxKeys.BrowserSearch, 170 },
                { AxKeys.BrowserFavorites, 171 },
                { AxKeys.BrowserHome, 172 },
                { AxKeys.VolumeMute, 173 },
                { AxKeys.VolumeDown, 174 },
                { AxKeys.VolumeUp, 175 },
                { AxKeys.MediaNextTrack, 176 },
                { AxKeys.MediaPreviousTrack, 177 },
                { AxKeys.MediaStop, 178 },
                { AxKeys.MediaPlayPause, 179 },
                { AxKeys.LaunchMail, 180 },
                { AxKeys.SelectMedia, 181 },
                { AxKeys.LaunchApplication1, 182 },
                { AxKeys.LaunchApplication2, 183 },
                { AxKeys.Oem1, 186 },
                { AxKeys.OemPlus, 187 },
                { AxKeys.OemComma, 188 },
                { AxKeys.OemMinus, 189 },
                { AxKeys.OemPeriod, 190 },
                { AxKeys.Oem2, 191 },
                { AxKeys.Oem3, 192 },
                { AxKeys.AbntC1, 193 },
                { AxKeys.AbntC2, 194 },
                { AxKeys.Oem4, 219 },
                { AxKeys.Oem5, 220 },
                { AxKeys.Oem6, 221 },
                { AxKeys.Oem7, 222 },
                { AxKeys.Oem8, 223 },
                { AxKeys.Oem102, 226 },
                { AxKeys.ImeProcessed, 229 },
                { AxKeys.DbeAlphanumeric, 240 },
                { AxKeys.DbeKatakana, 241 },
                { AxKeys.DbeHiragana, 242 },
                { AxKeys.DbeSbcsChar, 243 },
                { AxKeys.DbeDbcsChar, 244 },
                { AxKeys.DbeRoman, 245 },
                { AxKeys.Attn, 246 },
                { AxKeys.CrSel, 247 },
                { AxKeys.DbeEnterImeConfigureMode, 248 },
                { AxKeys.DbeFlushString, 249 },
                { AxKeys.DbeCodeInput, 250 },
                { AxKeys.DbeNoCodeInput, 251 },
                { AxKeys.DbeDetermineString, 252 },
                { AxKeys.DbeEnterDialogConversionMode, 253 },
                { AxKeys.OemClear, 254 },
                { AxKeys.DeadCharProcessed, 0 },
            };
        }
        #endregion

    }
}
