/*
 * Extension helpers for IxStyleState: single-state tests, a scan of a style's state slots,
 * matching of style names against state names, capability checks, and localized display names.
 * Name returns the enum text, and NameEquals and GetName both depend on it.
 */
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Platform.Controls;
using System.Runtime.CompilerServices;
using Quaratia.AxDM.MutableStyle;
using Newtonsoft.Json;

namespace Quaratia.AxDM.StyleInternal{
	public static class IxStyleStateExt
	{
		/// <summary>
		/// The seven states that HasState scans. Normal and Custom1 to Custom5 are not in the list.
		/// </summary>
		public static readonly IxStyleState[] CompositeStates = { IxStyleState.MouseOver, IxStyleState.MouseDown, IxStyleState.Focused, IxStyleState.Selected, IxStyleState.Error, IxStyleState.Hint, IxStyleState.Disabled };

		public static bool Normal(this IxStyleState state) { return state == IxStyleState.Normal; }
		public static bool MouseOver(this IxStyleState state) { return state == IxStyleState.MouseOver;  }
		public static bool MouseDown(this IxStyleState state) { return state == IxStyleState.MouseDown; }
		public static bool Hint(this IxStyleState state) { return state == IxStyleState.Hint; }
		public static bool Error(this IxStyleState state) { return state == IxStyleState.Error; }

		/// <summary>
		/// Casts a to IxStyle without a type check, so any other object throws
		/// InvalidCastException. Returns true when a listed state contains every bit of b and the
		/// style's indexer has a non-null entry for that state.
		/// </summary>
		public static bool HasState(this object a, IxStyleState b) {
			var styles = (IxStyle)a;
			return CompositeStates.Any(state => (state & b) == b && styles[state] != null);
		}

		/// <summary>
		/// A MouseDown style may also carry the name Constants.MouseDownMouseOver. Every other
		/// state matches only its own enum text.
		/// </summary>
		public static bool NameEquals(this object a, IxStyleState b){
			if (!(a is IxStyleBase)){
				return false;
			}
			if (((IxStyleBase)a).Name == b.Name()) return true;
			if (b == IxStyleState.MouseDown){
				if (((IxStyleBase)a).Name == Constants.MouseDownMouseOver) return true;
			}
			return false;
		}

		/// <summary>
		/// Normal is always supported. Each other listed state uses the Capabilities test of the
		/// same name, and unlisted states such as Custom1 to Custom5 get false.
		/// </summary>
		public static bool SupportsState(this IxStyleState a, Capabilities b){
			switch (a){
				case IxStyleState.Normal:
				return true;

				case IxStyleState.MouseOver:
				return b.MouseOver();

				case IxStyleState.MouseDown:
				return b.MouseDown();

				case IxStyleState.Focused:
				return b.Focused();

				case IxStyleState.Selected:
				return b.Selected();

				case IxStyleState.Disabled:
				return b.Disabled();

				case IxStyleState.Hint:
				return b.Hint();

				case IxStyleState.Error:
				return b.Error();
			}
			return false;
		}

		/// <summary>
		/// Whether a widget with these capabilities can carry its own style for this state: the
		/// five custom states need CustomStyleStates, Normal (the base style, not a state style)
		/// gives false as in C's kmJ.Amk.IsSupported and B's zli State, every other state is the
		/// SupportsState test.
		/// </summary>
		public static bool SupportsCustomStyle(this IxStyleState a, Capabilities b){
			switch (a){
				case IxStyleState.Normal:
				return false;
				case IxStyleState.Custom1:
				case IxStyleState.Custom2:
				case IxStyleState.Custom3:
				case IxStyleState.Custom4:
				case IxStyleState.Custom5:
				return b.CustomStyleStates();
			}
			return a.SupportsState(b);
		}

		/// <summary>
		/// Only the eight standard states are translated. Custom or undefined values give
		/// Strings.Unknown.
		/// </summary>
		public static string GetName(this IxStyleState a){
			switch (a){
				case IxStyleState.Normal:
				case IxStyleState.MouseOver:
				case IxStyleState.MouseDown:
				case IxStyleState.Focused:
				case IxStyleState.Selected:
				case IxStyleState.Error:
				case IxStyleState.Hint:
				case IxStyleState.Disabled:
				return Quaratia.Localization.Localizer.Translate(a.Name());
			}
			return Strings.Unknown;
		}

		/// <summary>
		/// Enum ToString, so renaming a member changes the style names NameEquals accepts and the
		/// keys GetName translates.
		/// </summary>
		public static string Name(this IxStyleState state){
			return state.ToString();
		}
	}
}
