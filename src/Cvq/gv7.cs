using System;
using System.Diagnostics;
using Quaratia.Constants;

namespace Cvq
{
    /// <summary>
    /// Key event data of build C: the pressed key with its modifier flags, an optional character
    /// and whether a handler took the key. Build B's twin is P7V.y7K.
    /// </summary>
    // As B's y7K; its ToString format is a hidden string whose build C id is not known, so it is left out.
    [DebuggerDisplay("{ToString()}")]
    public class gv7 : EventArgs
    {
        private bool handled;
        private AxKeys keys;
        private readonly char? character;

        /// <summary>
        /// Keys are mutable so the modifier setters can rewrite them, but the character given at
        /// construction never changes.
        /// </summary>
        public gv7(AxKeys keys, char? character = null)
        {
            SetKeys(keys);
            this.character = character;
        }

        /// <summary>Whether a handler took the key.</summary>
        public bool rvPx() => handled;

        public void RvPa(bool value) => handled = value;

        // Readable names that the readable halves (as AxKeyEventArgs) use; each forwards to the member above or below.
        public bool Handled { get => rvPx(); set => RvPa(value); }

        public bool IsHandled() => rvPx();

        public void SetHandled(bool value) => RvPa(value);

        /// <summary>The key code with its modifier flags (ivPu).</summary>
        public AxKeys KeyData => ivPu();

        public AxKeys GetKeyData() => ivPu();

        /// <summary>The key code without the modifier flags (evPk).</summary>
        public AxKeys KeyCode => evPk();

        /// <summary>The key code with its modifier flags.</summary>
        public AxKeys ivPu() => keys;

        private void SetKeys(AxKeys value) => keys = value;

        /// <summary>The key code without the modifier flags.</summary>
        public AxKeys evPk() => keys & AxKeys.KeyCode;

        /// <summary>The modifier flags alone.</summary>
        public AxKeys SvPg() => keys & AxKeys.Modifiers;

        public bool LvPG() => HasKeys(AxKeys.Control);

        public bool zvP1() => HasKeys(AxKeys.Alt);

        public bool svPl() => HasKeys(AxKeys.Shift);

        /// <summary>
        /// Whether the key is a modifier alone (no key code, or a Ctrl, Shift, Alt or System key),
        /// which no shortcut handles.
        /// </summary>
        public bool dvP0()
        {
            AxKeys code = evPk();
            return code == 0 || code == AxKeys.LeftCtrl || code == AxKeys.RightCtrl || code == AxKeys.LeftShift
                || code == AxKeys.RightShift || code == AxKeys.LeftAlt || code == AxKeys.RightAlt || code == AxKeys.System;
        }

        /// <summary>
        /// Sets or clears the Control modifier in the stored keys; Shift and Alt below follow the
        /// same pattern.
        /// </summary>
        public void WvPE(bool value) => SetModifier(AxKeys.Control, value);

        public void OvPZ(bool value) => SetModifier(AxKeys.Shift, value);

        public void LvPK(bool value) => SetModifier(AxKeys.Alt, value);

        /// <summary>
        /// An explicit character from the constructor takes priority. Without one, letters, digits
        /// and space give their character (letters in upper case with Shift); other keys give '\0'.
        /// </summary>
        public char NvPO()
        {
            if (character.HasValue)
            {
                return character.GetValueOrDefault();
            }
            AxKeys code = evPk();
            if (code >= AxKeys.A && code <= AxKeys.Z)
            {
                char letter = (char)('a' + (code - AxKeys.A));
                return svPl() ? char.ToUpperInvariant(letter) : letter;
            }
            if (code >= AxKeys.D0 && code <= AxKeys.D9)
            {
                return (char)('0' + (code - AxKeys.D0));
            }
            if (code >= AxKeys.NumPad0 && code <= AxKeys.NumPad9)
            {
                return (char)('0' + (code - AxKeys.NumPad0));
            }
            return code == AxKeys.Space ? ' ' : '\0';
        }

        /// <summary>The typed text: the character when printable, else the name of the key code.</summary>
        public string lvPB() => TextOf(NvPO(), evPk());

        /// <summary>
        /// Control characters, delete, the C1 range U+0080..U+009F and the private-use range
        /// U+F700..U+F7FF are not printable; for them the key name is returned, so a space gives
        /// the key name, not " ".
        /// </summary>
        internal static string TextOf(char value, AxKeys key)
        {
            bool nonPrintable = value <= ' ' || value == '\x007f' || (value >= '\x0080' && value < '\x00a0')
                || (value >= '\xf700' && value < '\xf800');
            return nonPrintable ? key.ToString() : value.ToString();
        }

        private bool HasKeys(AxKeys flags) => (keys & flags) == flags;

        private void SetModifier(AxKeys flag, bool value) => SetKeys(value ? keys | flag : keys & ~flag);
    }
}
