/*
 * Tracks which style flags (Hint, Selected, Error, Disabled) apply to its owner and builds a style
 * object from them. The flags are computed lazily and kept until nyrQ clears them. The built style
 * is cached until nyrQ or Deactivate clears it. cyrt activates the helper for a render context and
 * refreshes the owner when the effective state differs from HygN. It returns a dVSP wrapping
 * Deactivate. kyrv and xyrf force an activation and refresh from outside a render pass.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;
using SVST;
using gAg0;
using cyNs;
using YVS5;
using rVaK;
using bVak;
using pA5n = global::Geometry.Rect;
using Quaratia.Styling;
using UO8i;
using eVaz;
using Quaratia.AxDM.StyleInternal;
using eI6b;

namespace cyrE
{
	public class LyrG
	{
		public bool tygx;
		public bool wygc;
		private readonly FI6j _owner;
		private bool _isActive;
		private kVS9<QAge> _cachedStyle;
		private Nullable<IxStyleState> _styleState;
		public Nullable<IxStyleState> HygN;
		private bool _suppressed;

		/// <summary>The style-state helper of one widget.</summary>
		public LyrG(FI6j owner)
		{
			_owner = owner;
		}

		public kVS9<QAge> Uyr0()
		{
			// The state is computed only when none is stored. A style is built only when ryra
			// allows it, and is then reused until it is cleared.
			if (!GetStyleState().HasValue)
			{
				SetStyleState(ComputeStyleState());
			}
			if (_cachedStyle == null && ryra())
			{
				_cachedStyle = BuildStyle(GetStyleState().Value);
			}
			return _cachedStyle;
		}

		private void SetCachedStyle(kVS9<QAge> value)
		{
			_cachedStyle = value;
		}

		private Nullable<IxStyleState> GetStyleState()
		{
			return _styleState;
		}

		private void SetStyleState(Nullable<IxStyleState> value)
		{
			_styleState = value;
		}

		private bool HasNonNormalState()
		{
			Nullable<IxStyleState> state = GetStyleState();
			return state.HasValue && state.Value != IxStyleState.Normal;
		}

		public bool ryra()
		{
			// A style applies only while active, unless forced mode is suppressed, the state has
			// some flag set, wygc is false and the owner's yIJA is false.
			if (!_isActive)
			{
				return false;
			}
			if (tygx && gyr8())
			{
				return false;
			}
			if (!HasNonNormalState())
			{
				return false;
			}
			if (wygc)
			{
				return false;
			}
			return !_owner.yIJA();
		}

		private void Activate(bool forced)
		{
			_isActive = true;
			tygx = forced;
			if (!GetStyleState().HasValue)
			{
				SetStyleState(ComputeStyleState());
			}
			// In forced activation, HygN gets Normal as a baseline so later comparisons against it
			// have a value.
			if (tygx && !HygN.HasValue)
			{
				HygN = IxStyleState.Normal;
			}
		}

		public IDisposable cyrt(RenderContext context)
		{
			Activate(context.yyc1() || context.uycV());

			// previousState is the state in effect: the stored state if ryra holds, else Normal.
			// For example, with HygN Normal and a Selected state that ryra rejects, previousState
			// is Normal and no refresh happens.
			Nullable<IxStyleState> previousState = ryra() ? GetStyleState() : IxStyleState.Normal;
			if (ryra() || HygN != previousState)
			{
				Refresh();
				if (context.yyc1())
				{
					HygN = previousState;
				}
			}
			return new dVSP(new dVau(Deactivate), null);
		}

		private void Refresh()
		{
			TextRectObject textRectObject;
			if ((textRectObject = (_owner as TextRectObject)) != null)
			{
				// For a TextRectObject, tyJS runs inside a QVS4 scope over the XI2o setter. Other
				// owners use rIPI instead.
				using (dVSP.QVS4(new tVal<bool>(SetOwnerFlag), _owner.XI2o))
				{
					textRectObject.tyJS();
				}
			}
			else
			{
				_owner.rIPI(false, true);
			}
		}

		private void Deactivate()
		{
			// This must be read before _isActive is cleared, because ryra returns false once the
			// helper is inactive.
			bool wasActive = ryra();
			_isActive = false;
			tygx = false;
			_cachedStyle = null;
			if (!wasActive)
			{
				return;
			}
			// The rectangle is taken before Refresh and handed back to vIPg afterwards.
			pA5n snapshot = _owner.oLRw(true);
			Refresh();
			_owner.vIPg(snapshot);
		}

		private IxStyleState ComputeStyleState()
		{
			// When pIJ7 is false, the state is Normal. Otherwise the flags are OR-combined, so
			// Selected and Error can both be set.
			if (!_owner.pIJ7())
			{
				return IxStyleState.Normal;
			}
			IxStyleState ixStyleState = IxStyleState.Normal;
			if (IsHintState())
			{
				ixStyleState |= IxStyleState.Hint;
			}
			if (IsSelectedState())
			{
				ixStyleState |= IxStyleState.Selected;
			}
			if (IsErrorState())
			{
				ixStyleState |= IxStyleState.Error;
			}
			if (IsDisabledState())
			{
				ixStyleState |= IxStyleState.Disabled;
			}
			return ixStyleState;
		}

		private kVS9<QAge> BuildStyle(IxStyleState state)
		{
			// A zero state has no flags, so there is no style to build.
			if (state == 0)
			{
				return null;
			}
			using (dVSP.QVS4(new tVal<bool>(SetWygc), wygc))
			{
				StyleStack<zO8b> styles = _owner.lIPp(state);
				QAge item = new QAge(mVap.IV74<zO8b>(styles, _owner.wI8D()));
				// Example: if wI8D().HeadIndex is 3 and two styles are found, the value set is 5.
				item.HeadIndex = _owner.wI8D().HeadIndex + styles.Count;
				return new kVS9<QAge>(item, true);
			}
		}

		private bool IsDisabledState()
		{
			if (!_owner.VIP8(IxStyleState.Disabled, null))
			{
				return false;
			}
			if (_owner.Disabled)
			{
				return true;
			}
			return _owner.lI58();
		}

		private bool IsSelectedState()
		{
			if (!_owner.VIP8(IxStyleState.Selected, null))
			{
				return false;
			}
			if (_owner.Selected)
			{
				return true;
			}
			return _owner.GI5z();
		}

		private bool IsErrorState()
		{
			if (!_owner.VIP8(IxStyleState.Error, null))
			{
				return false;
			}
			if (_owner.Error)
			{
				return true;
			}
			return _owner.fI4N();
		}

		private bool IsHintState()
		{
			PlainTextObject plainTextObject;
			// Only a PlainTextObject that accepts Hint qualifies. Empty text always counts as a
			// hint, and non-empty text counts only if qy6Q is true.
			return (plainTextObject = (_owner as PlainTextObject))?.VIP8(IxStyleState.Hint, null) == true && ((!string.IsNullOrEmpty(plainTextObject.Text)) ? plainTextObject.qy6Q : true);
		}

		public void nyrQ(bool clearRuntime = true)
		{
			SetCachedStyle(null);
			// Passing false keeps the computed state and drops only the cached style.
			if (!clearRuntime)
			{
				return;
			}
			SetStyleState(null);
		}

		public bool gyr8()
		{
			return _suppressed;
		}

		private void SetSuppressed(bool value)
		{
			_suppressed = value;
		}

		public bool xyrf(bool forced)
		{
			SetSuppressed(forced);
			bool needsRefresh;
			// A refresh is needed when pIJ7 holds and the state is unknown or not Normal.
			if (!_owner.pIJ7())
			{
				needsRefresh = false;
			}
			else if (!GetStyleState().HasValue)
			{
				needsRefresh = true;
			}
			else
			{
				needsRefresh = !global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.Normal(GetStyleState().Value);
			}
			if (needsRefresh)
			{
				kyrv(refreshForce: true);
				return true;
			}
			return _owner is PlainTextObject;
		}

		public void kyrv(bool refreshForce = false)
		{
			// kyrv calls OIPr, activates in forced mode and refreshes, either on request or when
			// the stored state differs from HygN.
			if (refreshForce || HygN != GetStyleState())
			{
				_owner.OIPr();
				Activate(forced: true);
				Refresh();
			}
		}

		private void SetOwnerFlag(bool value)
		{
			_owner.XI2o = value;
		}

		private void SetWygc(bool value)
		{
			wygc = value;
		}
	}
}
