/*
 * Helpers that treat an AxKeys value as a bit set split by two masks: KeyCode for the key itself
 * and Modifiers for the modifier flags. The modifier tests come in pairs. The Has forms go through
 * HasFlags and accept extra modifiers, while the Only forms require GetModifiers to match exactly.
 * ToCode and FromCode convert between keys and integer codes through the shared KeyCodes map.
 */
using Quaratia.Collections;
using Quaratia.Constants;
using Quaratia.Resources;
using System;

namespace Quaratia.Input
{
    public static class AxKeysExtensions
    {
        /// <summary>
        /// Two-way map shared by ToCode, which looks up by key and falls back to 0, and FromCode,
        /// which looks up by code.
        /// </summary>
        private static readonly BiDictionary<AxKeys, int> KeyCodes;

        /// <summary>
        /// True when every bit of b is also set in a, so extra bits in a are ignored. With b equal
        /// to None the mask is zero, and the result is always true.
        /// </summary>
        public static bool HasFlags(this AxKeys a, AxKeys b)
        {
            return (a & b) == b;
        }

        public static bool None(this AxKeys keys)
        {
            return keys == AxKeys.None;
        }

        public static bool HasShift(this AxKeys a)
        {
            return a.HasFlags(AxKeys.Shift);
        }

        public static bool IsShiftOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.Shift;
        }

        public static bool HasControl(this AxKeys a)
        {
            return a.HasFlags(AxKeys.Control);
        }

        public static bool IsControlOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.Control;
        }

        public static bool HasAlt(this AxKeys a)
        {
            return a.HasFlags(AxKeys.Alt);
        }

        public static bool IsAltOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.Alt;
        }

        /// <summary>
        /// Passes when all bits of ControlShift are present, whatever other modifiers are set.
        /// IsControlShiftOnly rejects extra modifiers because it compares the whole modifier part.
        /// </summary>
        public static bool HasControlShift(this AxKeys a)
        {
            return a.HasFlags(AxKeys.ControlShift);
        }

        public static bool IsControlShiftOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.ControlShift;
        }

        public static bool HasControlAlt(this AxKeys a)
        {
            return a.HasFlags(AxKeys.ControlAlt);
        }

        public static bool IsControlAltOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.ControlAlt;
        }

        public static bool HasShiftAlt(this AxKeys a)
        {
            return a.HasFlags(AxKeys.ShiftAlt);
        }

        public static bool IsShiftAltOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.ShiftAlt;
        }

        public static bool HasControlShiftAlt(this AxKeys a)
        {
            return a.HasFlags(AxKeys.ControlShiftAlt);
        }

        public static bool IsControlShiftAltOnly(this AxKeys a)
        {
            return a.GetModifiers() == AxKeys.ControlShiftAlt;
        }

        public static bool HasMacControl(this AxKeys a)
        {
            return a.HasFlags(AxKeys.MacControl);
        }

        public static bool HasSpaceModifier(this AxKeys a)
        {
            return a.HasFlags(AxKeys.SpaceModifier);
        }

        public static bool IsArrowKey(this AxKeys a)
        {
            return a == AxKeys.Left
                || a == AxKeys.Up
                || a == AxKeys.Right
                || a == AxKeys.Down;
        }

        /// <summary>
        /// Inclusive test b &lt;= a &lt;= c on the whole numeric value, modifier bits included. If
        /// b is greater than c, no value passes.
        /// </summary>
        public static bool IsInRange(this AxKeys a, AxKeys b, AxKeys c)
        {
            if (b > a)
            {
                return false;
            }
            return a <= c;
        }

        public static AxKeys OffsetUp(this AxKeys a)
        {
            // Adds a fixed 40 with no range check, so the result need not be a named member.
            // OffsetDown undoes it exactly.
            return a + 40;
        }

        public static AxKeys OffsetDown(this AxKeys a)
        {
            return a - 40;
        }

        public static AxKeys GetKeyCode(this AxKeys a)
        {
            return a & AxKeys.KeyCode;
        }

        public static AxKeys GetModifiers(this AxKeys a)
        {
            return a & AxKeys.Modifiers;
        }

        /// <summary>
        /// Needs no key-code bits and at least one modifier bit, so None returns false.
        /// </summary>
        public static bool IsModifierOnly(this AxKeys a)
        {
            if ((a & AxKeys.KeyCode) != 0)
            {
                return false;
            }
            return (a & AxKeys.Modifiers) != 0;
        }

        /// <summary>
        /// With flag true, every bit of keyOrMod is set. With flag false, those bits are cleared
        /// and the other bits are left alone.
        /// </summary>
        public static AxKeys SetFlag(this AxKeys a, AxKeys keyOrMod, bool flag = true)
        {
            if (flag)
            {
                return a | keyOrMod;
            }
            return a & ~keyOrMod;
        }

        /// <summary>
        /// Only the key-code part is checked, so None and any modifier combination without a key
        /// (code 0) also count as modifier keys.
        /// </summary>
        public static bool IsModifierKey(this AxKeys a)
        {
            AxKeys axKeys = a.GetKeyCode();
            return axKeys == 0
                || axKeys == AxKeys.LeftCtrl
                || axKeys == AxKeys.RightCtrl
                || axKeys == AxKeys.LeftAlt
                || axKeys == AxKeys.RightAlt
                || axKeys == AxKeys.System
                || axKeys == AxKeys.LeftShift
                || axKeys == AxKeys.RightShift;
        }

        public static string Name(this AxKeys keys)
        {
            // Enum.GetName gives null when the key code has no named member, and string.Format
            // then inserts an empty string for it.
            return string.Format(EncodedStrings.Get(266456), keys.GetModifiers(), Enum.GetName(typeof(AxKeys), keys.GetKeyCode()));
        }

        /// <summary>
        /// Modifier-only values are looked up whole, modifiers included. Any value with a key code
        /// has its modifiers stripped first, so Control plus a key maps like the bare key. A miss
        /// yields 0.
        /// </summary>
        public static int ToCode(this AxKeys a)
        {
            AxKeys axKeys = a.IsModifierOnly() ? a : a.GetKeyCode();
            return KeyCodes.GetOrDefault(axKeys, 0);
        }

        public static AxKeys FromCode(int mouse)
        {
            return KeyCodes.GetKeyFromValue(mouse);
        }
    }
}
