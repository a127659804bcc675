/*
 * Holds an immutable key combination: a modifier and a key, stored in fields written by
 * B12G.C123.D1pg().CLJO after the constructor checks the modifier. Equality and hashing both use
 * KeyData, Modifier | Key, so shortcuts built from different arguments that combine to the same
 * flags are equal. DisplayKeyData is the result of AIVB.sIVi.PIVo on that combination.
 */
using System;
using System.Diagnostics;

namespace CommandModel.Shortcuts
{
    [DebuggerDisplay("CommandShortcut {KeyData}")]
    public class CommandShortcut
    {
        readonly Quaratia.Constants.AxKeys modifier;
        //
        // Summary:
        //     The key modifier.
        public Quaratia.Constants.AxKeys Modifier
        {
            get
            {
                return modifier;
            }
        }

        readonly Quaratia.Constants.AxKeys key;
        //
        // Summary:
        //     The key.
        public Quaratia.Constants.AxKeys Key
        {
            get
            {
                return key;
            }
        }

        public Quaratia.Constants.AxKeys KeyData
        {
            get
            {
                return Modifier | Key;
            }
        }

        public CommandShortcut(Quaratia.Constants.AxKeys modifier, Quaratia.Constants.AxKeys key)
        {
            // None is accepted; Shift alone is rejected, as is any other modifier for which
            // AxKeysExtensions.Modifier returns 0.
            if(modifier == Quaratia.Constants.AxKeys.Shift ||
                (modifier != Quaratia.Constants.AxKeys.None && 
                global::Quaratia.Constants.AxKeysExtensions.Modifier(modifier) == 0))
                throw new InvalidOperationException($"Modifier must be control or alt, was {modifier}");

            // The stored fields take their values from CLJO's outputs, not directly from the
            // arguments.
            B12G.C123.D1pg().CLJO(modifier, key, out this.modifier, out this.key);
        }

        /// <summary>
        /// Splits one key value into its modifier flags and its key code, then checks them as the
        /// two-part constructor does.
        /// </summary>
        public CommandShortcut(Quaratia.Constants.AxKeys keys)
            : this(keys & Quaratia.Constants.AxKeys.Modifiers, keys & Quaratia.Constants.AxKeys.KeyCode)
        {
        }

        public Quaratia.Constants.AxKeys DisplayKeyData
        {
            get
            {
                return AIVB.sIVi.PIVo(Modifier | Key);
            }
        }

        /// <summary>
        /// Hashes the same combined value Equals compares, so equal shortcuts share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return KeyData.GetHashCode();
        }

        public override bool Equals(object o)
        {
            if (o is CommandShortcut item == false) {
                return false; }
            return this.KeyData == item.KeyData;
        }
    }
}
