using System;
using System.Diagnostics;
using Quaratia.Constants;

namespace S18i
{
    /// <summary>
    /// Key event data of build A: the pressed key with its modifier flags, an optional character,
    /// whether a handler took the key and whether a text input already saw it. Build C's twin is
    /// Cvq.gv7, build B's P7V.y7K.
    /// </summary>
    // As B's y7K; its ToString format is a hidden string whose build A id is not known, so it is left out.
    [DebuggerDisplay("{ToString()}")]
    public class p18b : EventArgs
    {
        private bool handled;
        private AxKeys keys;
        private readonly char? character;
        private bool fromTextInput;

        /// <summary>
        /// Keys are mutable so the modifier setters can rewrite them, but the character given at
        /// construction never changes.
        /// </summary>
        public p18b(AxKeys keys, char? character = null)
        {
            dLvA.DLvO.MTTr();
            SetKeys(keys);
            this.character = character;
        }

        /// <summary>Whether a handler took the key.</summary>
        public bool L18v()
        {
            return handled;
        }

        public void J18n(bool value)
        {
            handled = value;
        }

        /// <summary>The key code with its modifier flags.</summary>
        public AxKeys Q18m()
        {
            return keys;
        }

        private void SetKeys(AxKeys value)
        {
            keys = value;
        }

        /// <summary>The key code without the modifier flags.</summary>
        public AxKeys l18X()
        {
            return keys & AxKeys.KeyCode;
        }

        /// <summary>The modifier flags alone.</summary>
        public AxKeys e180()
        {
            return keys & AxKeys.Modifiers;
        }

        public bool s187()
        {
            return HasKeys(AxKeys.Shift);
        }

        /// <summary>
        /// Whether a text input raised the event after seeing the key, so shortcut handling leaves
        /// it alone.
        /// </summary>
        public bool a18Y()
        {
            return fromTextInput;
        }

        public void H183(bool value)
        {
            fromTextInput = value;
        }

        /// <summary>
        /// Sets or clears the Control modifier in the stored keys; Shift and Alt below follow the
        /// same pattern.
        /// </summary>
        public void H18a(bool value)
        {
            SetModifier(AxKeys.Control, value);
        }

        public void s18D(bool value)
        {
            SetModifier(AxKeys.Shift, value);
        }

        public void H18u(bool value)
        {
            SetModifier(AxKeys.Alt, value);
        }

        private bool HasKeys(AxKeys flags)
        {
            return (keys & flags) == flags;
        }

        private void SetModifier(AxKeys flag, bool value)
        {
            SetKeys(value ? keys | flag : keys & ~flag);
        }
    }
}
