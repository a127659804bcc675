/*
 * Undoable edits over document objects: each one records what it needs when it is built, Commit
 * writes the new state onto the live object, and RollBack writes the recorded state back before
 * calling the base class. sEA records a repeater's style and adaptive styles through its nested
 * n9P state, and can absorb later sEA edits on the same target so they undo as one step. BE7 and
 * vEu write a prepared style onto whatever style the stylesheet holds under the same Id, then
 * refresh and raise style-change notifications. cE8 swaps an object's name, and NET only carries a
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace GEQ
{
	public class sEA : global::MelsaVanLib.Edits.StateEditBase
	{
		/// <summary>
		/// Starts from DvI.Yv1.CvK0. Once vvyL or RollBack clears it, nothing here sets it again,
		/// so a rejected or undone edit stops absorbing others.
		/// </summary>
		bool _canMerge;
		/// <summary>
		/// Stays false until Jvyz is called, and until then vCYT reports no change without
		/// comparing any state.
		/// </summary>
		bool _checkForChanges;
		public sEA(YJv.oJ2 target) : base(target)
		{
			this._canMerge = DvI.Yv1.CvK0;
		}
		public override global::MelsaVanLib.Edits.CommandEditBase Combine(global::MelsaVanLib.Edits.CommandEditBase edit)
		{
			// Returning this lets this edit, with the state it recorded first, stand for both
			// edits. Any edit that is not a mergeable sEA on an accepted target goes to
			// base.Combine.
			sEA other = edit as sEA;
			if (other != null && other._canMerge && this.vvyL((YJv.oJ2)other.Target))
			{
				return this;
			}
			return base.Combine(edit);
		}
		public bool vvyL(YJv.oJ2 target)
		{
			// Accepts only the very same target while merging is allowed and DvI.Yv1.Iv1Z() is
			// false. Any failed check clears _canMerge for good, so one mismatch ends merging for
			// this edit.
			if (this._canMerge && !DvI.Yv1.Iv1Z() && this.Target == target)
			{
				return true;
			}
			this._canMerge = false;
			return false;
		}
		public override void Commit()
		{
			DvI.Yv1.ov1C(false);
			base.Commit();
		}
		public override void RollBack()
		{
			// An undone edit must not absorb later ones, so merging is switched off before the
			// base restores state.
			this._canMerge = false;
			base.RollBack();
		}
		[SpecialName]
		public override bool vCYT()
		{
			// After Jvyz, this compares the live repeater with the n9P recorded as OriginalState.
			if (!this._checkForChanges)
			{
				return false;
			}
			return ((sEA.n9P)this.OriginalState).EvJj((Quaratia.DocumentModel.Objects.Repeater)this.Target);
		}
		public void Jvyz()
		{
			this._checkForChanges = true;
		}
		public override OcY.acF GetState(pxsC.gxsT thing)
		{
			// Each call builds a new n9P, so the values are recorded at the moment the base asks
			// for them.
			return new sEA.n9P((Quaratia.DocumentModel.Objects.Repeater)thing);
		}
		public class n9P : global::MelsaVanLib.Edits.TargetState<Quaratia.DocumentModel.Objects.Repeater>
		{
			/// <summary>
			/// Holds the result of XCaG on the repeater's style. _adaptiveStyles below holds the
			/// XCaG result of each adaptive style under the same Guid.
			/// </summary>
			internal readonly Wxxr.ExxI zvJz;
			readonly Dictionary<Guid, Wxxr.ExxI> _adaptiveStyles;
			public n9P(Quaratia.DocumentModel.Objects.Repeater repeater) : base(repeater)
			{
				this.zvJz = (Wxxr.ExxI)repeater.MyRepeaterStyle.XCaG();
				this._adaptiveStyles = new Dictionary<Guid, Wxxr.ExxI>();
				foreach (KeyValuePair<Guid, Wxxr.ExxI> entry in repeater.AdaptiveStyles)
				{
					this._adaptiveStyles[entry.Key] = (Wxxr.ExxI)entry.Value.XCaG();
				}
			}
			public override void Apply()
			{
				// The target's current adaptive styles are cleared before the saved entries are
				// written, so entries added after the snapshot disappear. Each saved value goes
				// through XCaG again, so the stored objects are not handed to the repeater and
				// Apply can run more than once.
				this.Target.InvalidateArea();
				this.Target.MyRepeaterStyle = (Wxxr.ExxI)this.zvJz.XCaG();
				this.Target.AdaptiveStyles.Clear();
				foreach (KeyValuePair<Guid, Wxxr.ExxI> entry in this._adaptiveStyles)
				{
					this.Target.AdaptiveStyles[entry.Key] = (Wxxr.ExxI)entry.Value.XCaG();
				}
				this.Target.ClearEvalCacheAllKeys();
			}
			public bool EvJj(Quaratia.DocumentModel.Objects.Repeater repeater)
			{
				// Returns true, meaning changed, when the main style fails XC5A against the saved
				// one.
				if (!repeater.MyRepeaterStyle.XC5A(this.zvJz))
				{
					return true;
				}
				// Each current adaptive entry is passed to MatchesSavedStyle, and the result from
				// Wgh.zgc.All is negated. MatchesSavedStyle reads the saved entry with the
				// dictionary indexer, so it expects every current key to be in the snapshot.
				return !Wgh.zgc.All<KeyValuePair<Guid, Wxxr.ExxI>>((IEnumerable<KeyValuePair<Guid, Wxxr.ExxI>>)repeater.AdaptiveStyles, new YgM.igb<KeyValuePair<Guid, Wxxr.ExxI>, bool>(this.MatchesSavedStyle));
			}
			bool MatchesSavedStyle(KeyValuePair<Guid, Wxxr.ExxI> entry)
			{
				return entry.Value.XC5A(this._adaptiveStyles[entry.Key]);
			}
		}
	}
}
namespace wEq
{
	public class BE7 : eh0.dht
	{
		readonly HxxX.lxxp _style;
		readonly private HxxX.lxxp _revertStyle;
		readonly private HxxX.lxxp _targetStyle;
		readonly pJE.tJh _diagram;
		/// <summary>
		/// Keeps copies of the style as it is now (to roll back to) and with the overrides applied
		/// (to commit); the objects' states are captured by the base here as well.
		/// </summary>
		public BE7(HxxX.lxxp style, List<dxd7.PropertyValue> overrides, pJE.tJh diagram, IEnumerable<YJv.oJ2> objects) : base(objects, false, null)
		{
			this._style = style;
			this._diagram = diagram;
			this._revertStyle = (HxxX.lxxp)style.XCaG();
			this._targetStyle = (HxxX.lxxp)style.XCaG();
			this._targetStyle.smWr(overrides, false, false);
		}
		[SpecialName]
		private HxxX.lxxp CurrentStyle()
		{
			// The style is looked up again by Id on every call, so Commit and RollBack act on the
			// instance the stylesheet holds at that moment, not necessarily on _style.
			return this._style.StyleSheet.GetStyle(_style.Id);
		}
		[SpecialName]
		private HxxX.lxxp RevertStyle()
		{
			return _revertStyle;
		}
		[SpecialName]
		private HxxX.lxxp TargetStyle()
		{
			return _targetStyle;
		}
		private pJE.tJh Diagram
		{
			get
			{
				return this._diagram;
			}
		}
		[SpecialName]
		public override bool UCYA()
		{
			return true;
		}
		public override void Commit()
		{
			// After AmWY, each object's resolved values are refreshed, then the page fragment, and
			// the stylesheet's change event is raised before the base commit.
			CurrentStyle().AmWY(TargetStyle(), false, false);
			foreach (YJv.oJ2 obj in this.ObjectIds)
			{
				obj.r00O().RefreshResolved();
			}
			this.Diagram.PageFragment.G0xz(true, null);
			this.Diagram.uCEn().StyleSheet.OnStyleChange(EventArgs.Empty);
			base.Commit();
		}
		public override void RollBack()
		{
			// Unlike Commit, this does not refresh each object's resolved values; it only restores
			// the saved values and refreshes the fragment and stylesheet.
			CurrentStyle().AmWY(RevertStyle(), false, false);
			this.Diagram.PageFragment.G0xz(true, null);
			this.Diagram.uCEn().StyleSheet.OnStyleChange(EventArgs.Empty);
			base.RollBack();
		}
	}
}
namespace PEa
{
	public class vEu : global::MelsaVanLib.Edits.CommandEditBase
	{
		readonly Rxx1.cxx5 _style;

		readonly Rxx1.cxx5 _revertStyle;

		readonly Rxx1.cxx5 _previousSelection;

		readonly Rxx1.cxx5 _targetStyle;

		readonly yFn.SFf _page;

		[SpecialName]
		private Rxx1.cxx5 CurrentStyle()
		{
			return this._style.StyleSheet.GetStyle(_style.Id);
		}

		[SpecialName]
		private Rxx1.cxx5 RevertStyle()
		{
			return _revertStyle;
		}

		[SpecialName]
		private Rxx1.cxx5 PreviousSelection()
		{
			return _previousSelection;
		}

		[SpecialName]
		private Rxx1.cxx5 TargetStyle()
		{
			return _targetStyle;
		}

		private yFn.SFf Page
		{
			get
			{
				return this._page;
			}
		}

		[SpecialName]
		public override bool UCYA()
		{
			return true;
		}

		public vEu(Rxx1.cxx5 style, IEnumerable<dxd7.PropertyValue> objects, yFn.SFf page) : base(true)
		{
			this._style = style;
			// This calls CurrentStyle, which reads _style, so _style has to be assigned on the
			// line above first.
			this._revertStyle = (Rxx1.cxx5)CurrentStyle().Copy();
			// The target style is built from the given property values, and the previous selection
			// from the page's selection of those same properties, both with the same bJku(359680)
			// argument.
			this._targetStyle = Rxx1.cxx5.Create(objects, wxDc.FxDB.bJku(359680), null);
			this._previousSelection = Rxx1.cxx5.Create(page.f0aU().SelectProps(Xxsz.fxsm.hmmp(objects)), wxDc.FxDB.bJku(359680), null);
			this._page = page;
		}

		public override void Commit()
		{
			CurrentStyle().AmWY(TargetStyle(), false, false);
			Page.f0aU().RefreshResolved();
			Page.uCEn().PageStyleSheet.OnStyleChange(EventArgs.Empty);
			base.Commit();
		}

		public override void RollBack()
		{
			CurrentStyle().AmWY(RevertStyle(), false, false);
			// Besides restoring the style, RollBack hands the recorded selection back to the page
			// through p0am; Commit leaves the selection alone.
			Page.p0am(Wgh.zgc.ITqD<dxd7.PropertyValue>(PreviousSelection().Props), false);
			Page.uCEn().PageStyleSheet.OnStyleChange(EventArgs.Empty);
			base.RollBack();
		}
	}
}
namespace MEG
{
	public class cE8 : global::MelsaVanLib.Edits.CommandEditBase
	{
		readonly string _oldName;

		readonly string _newName;

		readonly YJv.oJ2 _target;

		public cE8(YJv.oJ2 target, string newName) : base(true)
		{
			this._target = target;
			// The old name is read here, so RollBack restores the name as it was when the edit was
			// built, not as it was when Commit ran.
			this._oldName = target.Name;
			this._newName = newName;
		}

		[SpecialName]
		public YJv.oJ2 pvTQ()
		{
			return _target;
		}

		public override void Commit()
		{
			this.pvTQ().Name = _newName;
			base.Commit();
		}

		public override void RollBack()
		{
			this.pvTQ().Name = _oldName;
			base.RollBack();
		}

		public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool expand = false)
		{
			// Because this is an iterator, uCYv() is checked when enumeration starts, not when the
			// method is called.
			if (this.uCYv())
			{
				yield break;
			}
			yield return this.pvTQ();
		}

		public override IEnumerable<gzw.qzn> EditedOuterObjects
		{
			get
			{
				// The only outer object reported is the one the target's Vmsi() returns.
				yield return this.pvTQ().Vmsi();
			}
		}
	}
}
namespace UEC
{
	public abstract class NET : global::MelsaVanLib.Edits.CommandEditBase
	{
		/// <summary>
		/// Defaults to false and is only stored and read back through AvTC and qvTZ; nothing here
		/// acts on it.
		/// </summary>
		bool _enabled;
		[SpecialName]
		public bool qvTZ()
		{
			return _enabled;
		}
		[SpecialName]
		public void AvTC(bool value)
		{
			this._enabled = value;
		}
		protected NET() : base(true)
		{
		}
	}
}
