using System;
using System.Collections.Generic;
using Ix7j;
using pxAF;
using rVz;
using tvx;
using Uvp;

namespace GnV
{
	public partial class JnP : IDisposable
	{
		/// <summary>
		/// Raises OnVisibleChanged, repaints this control, then recurses into each child that
		/// Wgh.zgc.bTuF yields from QsHh under an IsShown predicate, so a whole visible subtree is
		/// notified top-down.
		/// </summary>
		internal void PropagateVisibleChanged()
		{
			OnVisibleChanged(EventArgs.Empty);
			Invalidate(false, false);
			foreach (JnP item in Wgh.zgc.bTuF<JnP>(QsHh, (JnP c) => c.IsShown()))
			{
				item.PropagateVisibleChanged();
			}
		}

		/// <summary>
		/// The handler list is created lazily on the first add, so GsFw stays null until someone
		/// subscribes.
		/// </summary>
		public void AddActiveChangedHandler(EventHandler handler)
		{
			if (GsFw == null)
			{
				GsFw = new qVm();
			}
			GsFw.Add(handler, true);
		}

		public void RemoveActiveChangedHandler(EventHandler handler)
		{
			qVm handlers = GsFw;
			if (handlers == null)
			{
				return;
			}
			handlers.Remove(handler);
		}

		/// <summary>
		/// Raising with no subscribers is a no-op because GsFw is still null.
		/// </summary>
		protected virtual void LCRI(EventArgs e)
		{
			qVm handlers = GsFw;
			if (handlers == null)
			{
				return;
			}
			handlers.Raise(this, e);
		}

		public bool IsShown()
		{
			return VsFt;
		}

		public void SetShown(bool value)
		{
			VsFt = value;
		}

		/// <summary>
		/// The control's own flag esFh must be set; after that, a root, or a control with an
		/// effectively active parent, is active, and otherwise the shown flag decides, e.g. esFh
		/// true, inactive parent, VsFt true gives true.
		/// </summary>
		public bool IsEffectivelyActive()
		{
			if (!esFh)
			{
				return false;
			}
			if (Parent == null)
			{
				return true;
			}
			if (Parent.IsEffectivelyActive())
			{
				return true;
			}
			return IsShown();
		}

		/// <summary>
		/// Setting the same value does nothing; a change is only announced when there is no parent
		/// or the parent is effectively active.
		/// </summary>
		public void SetActive(bool value)
		{
			if (esFh == value)
			{
				return;
			}
			esFh = value;
			if (Parent == null || Parent.IsEffectivelyActive())
			{
				PropagateActiveChanged();
			}
		}

		private void PropagateActiveChanged()
		{
			LCRI(EventArgs.Empty);
			Invalidate(false, false);
			foreach (JnP item in Wgh.zgc.bTuF<JnP>(QsHh, (JnP c) => c.IsShown()))
			{
				item.PropagateActiveChanged();
			}
		}

		public IDisposable BeginUpdateScope(bool invalidate = true)
		{
			BeginUpdate(invalidate);
			return new Disposables.DisposableAction(new Lg5.Ogg(EndUpdate), null);
		}

		private bool IsResizePending()
		{
			return RsFM;
		}

		private void SetResizePending(bool value)
		{
			RsFM = value;
		}

		public bool IsInvalidatePending()
		{
			return CsFy;
		}

		public void SetInvalidatePending(bool value)
		{
			CsFy = value;
		}

		/// <summary>
		/// Calls nest through the counter ksFT: two BeginUpdate calls need two EndUpdate calls
		/// before anything is applied.
		/// </summary>
		public void BeginUpdate(bool invalidate = true)
		{
			ksFT++;
		}

		public void EndUpdate()
		{
			// Guards against driving the counter below zero on an unmatched EndUpdate.
			if (ksFT == 0)
			{
				return;
			}
			ksFT--;
			ApplyPendingUpdates();
		}

		public void FlushUpdates()
		{
			ApplyPendingUpdates();
		}

		/// <summary>
		/// An update on any ancestor also suspends this control, because the check walks up the
		/// Parent chain.
		/// </summary>
		public bool IsUpdating()
		{
			if (ksFT > 0)
			{
				return true;
			}
			if (Parent != null)
			{
				return Parent.IsUpdating();
			}
			return false;
		}

		/// <summary>
		/// Children are settled first, then this control's layout, then a deferred invalidate is
		/// performed once and its flag cleared.
		/// </summary>
		private void ApplyPendingUpdates()
		{
			if (IsUpdating())
			{
				return;
			}
			foreach (JnP item in rs7e())
			{
				item.ApplyPendingUpdates();
			}
			UpdateLayout();
			if (IsInvalidatePending())
			{
				Invalidate(false, false);
				SetInvalidatePending(false);
			}
		}

		public void UpdateLayout()
		{
			// While Ls7z() holds or an update is open, layout waits for a later
			// ApplyPendingUpdates.
			if (Ls7z() || IsUpdating())
			{
				return;
			}
			if (IsResizePending())
			{
				SetResizePending(false);
				OnResize(new DvW(Size, Size));
			}
			// A hidden control records nsF0 instead of laying out, after any pending resize was
			// already raised.
			if (!Visible)
			{
				nsF0 = true;
				return;
			}
			OnLayoutUpdated();
		}

		protected virtual void OnLayoutUpdated()
		{
			iCQb();
		}

		public void AddControls(params JnP[] controls)
		{
			AddControlRange(controls);
		}

		public void AddControlRange(IEnumerable<JnP> controls)
		{
			if (controls == null)
			{
				return;
			}
			// The update scope defers layout until every control is added, then applies it once on
			// dispose.
			using (BeginUpdateScope(true))
			{
				foreach (JnP control in controls)
				{
					AddControl(control, true);
				}
			}
		}

		public void AddControl(JnP control, bool invalidateHost = true)
		{
			if (control == this)
			{
				throw new ArgumentException(wxDc.FxDB.bJku(394624));
			}
			// Detaching first matters when the control is already a child here, since the append
			// index QsHh.Count is read after that removal.
			JnP parent = control.Parent;
			if (parent != null)
			{
				parent.RemoveControl(control);
			}
			InsertControl(QsHh.Count, control, invalidateHost);
		}

		public void InsertControl(int index, JnP control, bool invalidateHost = true)
		{
			if (control == this)
			{
				throw new ArgumentException(wxDc.FxDB.bJku(394624));
			}
			JnP parent = control.Parent;
			if (parent != null)
			{
				parent.RemoveControl(control);
			}
			control.Parent = this;
			control.Host = TsHn;
			QsHh.Insert(index, control);
			// When vs8y() holds, Size is only ever grown with Max against the point taken from the
			// child's bounds, never shrunk.
			if (vs8y())
			{
				global::Quaratia.SizeD size = Size;
				gxqi.Qxqy bounds = control.Bounds;
				global::Geometry.Vector2D location = bounds.QChL();
				global::Quaratia.SizeD grownSize = size.Max(location.ToSize());
				if (Size != grownSize)
				{
					Size = grownSize;
				}
			}
			control.Invalidate(false, false);
			// A child joining a hidden or inactive parent is told at once so its own state
			// handlers run.
			if (!Visible && control.VisibleFlag)
			{
				control.PropagateVisibleChanged();
			}
			if (!IsEffectivelyActive() && control.esFh)
			{
				control.PropagateActiveChanged();
			}
			rCla(new evs(control));
			if (Host != null & invalidateHost)
			{
				Host.HsVB();
			}
		}

		public int IndexOfControl(JnP control)
		{
			return QsHh.IndexOf(control);
		}

		public int GetControlCount()
		{
			return QsHh.Count;
		}

		public JnP GetControl(int index)
		{
			return QsHh[index];
		}

		public virtual void RemoveControl(JnP control)
		{
			// Controls that are not direct children are ignored.
			if (!QsHh.Remove(control))
			{
				return;
			}
			// Bounds are captured before detaching so Notify receives the area the child occupied.
			gxqi.Qxqy bounds = control.Bounds;
			control.Blur();
			control.SetFocused(false);
			control.Host = null;
			control.Parent = null;
			MClY(new evs(control));
			Notify(bounds);
		}

		public bool RemoveDescendant(JnP control)
		{
			// Searches direct children first, then asks each child to search its own subtree
			// through Wgh.zgc.WTqi.
			if (QsHh.Remove(control))
			{
				return true;
			}
			return Wgh.zgc.WTqi<JnP>(QsHh, (JnP c) => c.RemoveDescendant(control));
		}

		public void ReplaceControl(JnP oldControl, JnP newControl)
		{
			// If both are children, only oldControl is removed; if neither is, newControl is
			// appended; if only newControl is, nothing changes.
			int oldIndex = QsHh.IndexOf(oldControl);
			int newIndex = QsHh.IndexOf(newControl);
			if (oldIndex > -1)
			{
				RemoveControl(oldControl);
				if (newIndex == -1)
				{
					InsertControl(oldIndex, newControl, true);
				}
			}
			else if (newIndex == -1)
			{
				AddControl(newControl, true);
			}
		}

		public virtual void ClearControls()
		{
			foreach (JnP current in Wgh.zgc.ITqD<JnP>(QsHh))
			{
				current.Host = null;
				current.Parent = null;
				QsHh.Remove(current);
				MClY(new evs(current));
			}
			// One invalidate covers all removals.
			Invalidate(false, false);
		}

		public void PaintTo(jx7C graphics)
		{
			// The paint area starts at the origin and spans 32767 by 32767.
			DoPaint(new rvy.pvb(graphics, new gxqi.Qxqy(global::Geometry.Vector2D.Zero, 32767.0, 32767.0)));
		}

		internal void DoPaint(rvy.pvb args)
		{
			// The scope from Bm6H is disposed even if OnPaint throws.
			using (exQj.dxQC.Bm6H(args.uvkq(), this))
			{
				OnPaint(args);
			}
		}

		public double CornerRadius
		{
			get
			{
				return TsFv;
			}
			set
			{
				// Unlike Font, changing the radius repaints immediately.
				TsFv = value;
				Invalidate(false, false);
			}
		}

		public virtual gxAJ Font
		{
			get
			{
				return FsFs;
			}
			set
			{
				FsFs = value;
			}
		}

		public virtual string GetStyleName()
		{
			return CsFm;
		}

		/// <summary>
		/// The name is pushed recursively to every control returned by rs7e().
		/// </summary>
		public virtual void SetStyleName(string value)
		{
			CsFm = value;
			foreach (JnP item in rs7e())
			{
				item.SetStyleName(value);
			}
		}

		public nxAg.NxAU GetStyle()
		{
			return norratra.HtN.avcn().GetColorByName(GetStyleName());
		}
	}
}
