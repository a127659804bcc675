using System;
using Quaratia.Constants;
using B7o;
using DfF;
using Dix;

namespace Quaratia.Commands.Shortcuts {
	[System.Diagnostics.DebuggerDisplay("CommandShortcut {KeyData}")]
	public class CommandShortcut {
		readonly AxKeys modifiers;

		public AxKeys GetModifiers() => modifiers;

		readonly AxKeys key;

		public AxKeys Key { 
			get => key;
		}

		public AxKeys KeyData => GetModifiers() | Key;

		public CommandShortcut(AxKeys modifiers, AxKeys key) 
		{
			// Shift alone is rejected as a modifier, and so is any non-None modifier for which
			// Cib.s2Uq returns zero.
			if (modifiers == AxKeys.Shift)
				throw new InvalidOperationException(fraD.xraI.qESJ(546406));
			if (modifiers != AxKeys.None && KeyExtensions.GetModifiers(modifiers) == 0)
				throw new InvalidOperationException(fraD.xraI.qESJ(546406));
			O78.tqy7().KeysForCondition(modifiers, key, out this.modifiers, out this.key);
		}

		/// <summary>
		/// Splits one key value into its modifier flags and its key code, then checks them as the
		/// two-part constructor does.
		/// </summary>
		public CommandShortcut(AxKeys keys)
			: this(keys & AxKeys.Modifiers, keys & AxKeys.KeyCode)
		{
		}

		public AxKeys ToDisplayKeys() => nf1.N2Je(GetModifiers() | Key);
		

		/// <summary>
		/// Equality and hash depend only on the combined modifiers and key, so shortcuts with the
		/// same key data are interchangeable in sets and dictionaries.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is CommandShortcut that))
				return false;
			return KeyData == that.KeyData;
		}

		public override int GetHashCode() {
			var x = KeyData;
			return x.GetHashCode();
		}

		// Build B's callers know the members below by these names.

		/// <summary>The KeyData: modifiers and key together.</summary>
		public AxKeys XcKr() => KeyData;

		/// <summary>The ToDisplayKeys.</summary>
		public AxKeys ocot() => ToDisplayKeys();

		/// <summary>
		/// The modifiers as Windows Forms keys; AxKeys keeps the modifier bits where Keys has them.
		/// </summary>
		public System.Windows.Forms.Keys Bco0() => (System.Windows.Forms.Keys)GetModifiers();
	}
}
