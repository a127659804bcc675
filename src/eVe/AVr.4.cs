/*
 * Keeps a live set of row objects only for the items that fit in the visible area, and turns mouse
 * input into selection changes. kfT finds the first visible item from the scroll offset and
 * collects items until the visible height is filled. It then disposes rows whose items left the
 * view, creates rows for items that entered it, and calls rfZ to position them and resize the
 * control. The UPH and DPV flags let a refresh be deferred and replayed later through UfK. Clicks
 * map a Y coordinate to an item index: a plain click selects one item, Control toggles through
 * LFd1 and Shift selects a range through Lfv.
 */
using System;
using System.Collections.Generic;
using Ywq;
using Quaratia.Platform;
using Dix;
using K7T;
using FHt;
using BGc;
using xrnm;
using sHu;
using e7a;
using irxv;
using jVJ;
using l50;
using P57;
using B7o;
using Quaratia.Constants;
using bV0;
using Qxg;
using OUX;
using Qw3;
using kHp;
using rHg;

namespace eVe
{
	public partial class AVr : Gwu
	{
		/// <summary>
		/// Clears the UPH block and runs any refresh recorded in DPV while it was set, unless RPz
		/// or oZM still blocks it.
		/// </summary>
		public void UfK()
		{
			this.UPH = false;
			if (this.DPV && !this.RPz && !this.oZM())
			{
				this.DPV = false;
				this.kfT(false);
			}
		}

		/// <summary>
		/// WxS rows for which ojeY returns true are kept. Any other row is taken out of IPd and
		/// handed to nFrK before Dispose, so no live list holds a disposed row.
		/// </summary>
		private void Pff(OwnedItem row)
		{
			WxS wxS = row as WxS;
			if (wxS != null && wxS.ojeY())
			{
				return;
			}
			row.kFm1();
			this.IPd.Remove(row);
			this.nFrK(row);
			row.Dispose();
		}

		/// <summary>
		/// While UPH is set, the call only records a in DPV, so a later call with false drops an
		/// earlier pending request. While oZM holds, the refresh is always marked pending.
		/// </summary>
		public void kfT(bool a = false)
		{
			if (base.Host == null || RPz)
			{
				return;
			}
			if (UPH)
			{
				this.DPV = a;
				return;
			}
			if (oZM())
			{
				this.DPV = true;
				return;
			}
			IDisposable IDisposable = sfo();
			try
			{
				IDisposable IDisposable2 = base.Host.PFV5();
				try
				{
					IGt<jVJ.OVo> iGt = new IGt<jVJ.OVo>();
					srxh srxh = this.FYUe(srxh.BcjK, true);
					double y = srxh.Y;
					// A negative offset is flipped to the scrolled distance and clamped at zero.
					// If Ufm returns -1, nothing is collected and every existing row is removed
					// below.
					int num = this.Ufm(Math.Max(0.0, -y), true);
					int num2 = 26;
					if (num > -1)
					{
						double num3 = 0.0;
						for (int i = num; i < this.oTT(); i++)
						{
							jVJ.OVo jVJ = this.JfE(i);
							iGt.Add(jVJ);
							int num4 = this.vFdo(jVJ);
							num3 += (double)num4;
							if (i == num)
							{
								num2 = ((!this.uZH()) ? 26 : num4);
							}
							// The loop keeps one extra item beyond the viewport. With host height
							// 300, y 0 and rows 20 high, num2 stays 26 when uZH is false. The sum
							// must pass 326, so 17 items are collected.
							if (num3 > base.Host.xFxC().Height - Math.Max(0.0, y) + (double)num2)
							{
								break;
							}
						}
					}
					// Stale rows and new items are gathered into separate lists first, so IPd is
					// not changed while it is being enumerated.
					IGt<OwnedItem> iGt2 = new IGt<OwnedItem>();
					foreach (OwnedItem current in this.IPd)
					{
						if (!iGt.Contains(current.JM0()))
						{
							iGt2.Add(current);
						}
					}
					IGt<jVJ.OVo> iGt3 = new IGt<jVJ.OVo>();
					foreach (jVJ.OVo current2 in iGt)
					{
						bool flag = false;
						foreach (OwnedItem current3 in this.IPd)
						{
							if (current2 == current3.JM0())
							{
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							iGt3.Add(current2);
						}
					}
					foreach (OwnedItem current4 in iGt2)
					{
						this.Pff(current4);
					}
					foreach (jVJ.OVo current5 in iGt3)
					{
						// Each newly visible item gets its own row, set up with yYLP before it is
						// added and passed to lYUx.
						OwnedItem aVQ2 = current5.CreateAccessor();
						aVQ2.VYLW(this.yYLP());
						this.IPd.Add(aVQ2);
						this.lYUx(aVQ2, true);
					}
					this.rfZ();
				}
				finally
				{
					if (IDisposable2 != null)
					{
						IDisposable2.Dispose();
					}
				}
				// Runs after the PFV5 scope has ended but while the sfo scope is still open.
				this.WYUT(false, false);
			}
			finally
			{
				if (IDisposable != null)
				{
					IDisposable.Dispose();
				}
			}
		}

		protected void rfZ()
		{
			List<OwnedItem> rows = jHD.c2ed<OwnedItem>(this.IPd);
			foreach (OwnedItem row in rows)
			{
				// Each row's Y comes from the item's position as mapped by Efn and then YfQ.
				int top = this.YfQ(this.Efn(row.JM0()));
				row.Y = top;
				row.oFml();
			}
			// The delegate is cached in a static field on first use. An empty IPd passes 0.
			this.aFrR((int)((this.IPd.Count > 0) ? jHD.z21u<OwnedItem, double>(this.IPd, AVr.ef.cvg ?? (AVr.ef.cvg = new VHP<OwnedItem, double>(AVr.ef.cvc.cvq))) : 0.0));
			this.qfP();
			// Widths are applied after qfP because qfP may change this.Width.
			foreach (OwnedItem row in rows)
			{
				row.Width = this.Width;
			}
			this.WYUT(false, false);
		}

		private void qfP()
		{
			// When this control is the host's content, it grows to at least the host's RFxg size.
			// For example, host width 400 and KFrA 300 give width 400, and the host is then told
			// the new size.
			bool isHostContent = base.Host != null && jHD.Q2eO<kwG>(base.Host.gYZ6()) == this;
			double contentHeight = this.cZk() + this.zTw();
			if (!isHostContent)
			{
				this.Height = contentHeight;
				if (!i5Q.Wrap(this.JZj()))
				{
					this.Width = this.KFrA();
				}
				else
				{
					this.Width = base.Host.RFxg().Width;
				}
				return;
			}
			this.Width = ((this.Host.RFxg().Width > this.KFrA()) ? this.Host.RFxg().Width : this.KFrA());
			this.Height = ((this.Host.RFxg().Height > contentHeight) ? this.Host.RFxg().Height : contentHeight);
			base.Host.SYZP(new wrnp(this.Width, this.Height));
		}

		private void PfW(object sender, EventArgs e)
		{
			// Restarts the static WPD timer with qPp cleared, then refreshes with a
			// pending-request value of true.
			AVr.lfM();
			this.kfT(true);
		}

		private static void ofw(object sender, object e)
		{
			AVr.qPp = true;
		}

		private static void lfM()
		{
			AVr.WPD.Stop();
			AVr.qPp = false;
			AVr.WPD.Start();
		}

		protected override void OnResize(X7Z e)
		{
			// The refresh is skipped while nFrU holds. lPk only follows the width when IPy is set.
			if (!this.nFrU())
			{
				this.kfT(false);
			}
			base.OnResize(e);
			if (this.IPy)
			{
				this.lPk.Width = this.Width;
			}
		}

		public override void QFdL(C7v e)
		{
			if (e.CqSd() == AxMouseButtons.Left)
			{
				// The hit test runs inside a DisposableAction.Change scope over MTU with the value
				// false, and the scope is disposed in finally. A row that is hit marks the event
				// handled.
				Disposal.DisposableAction scope = Disposal.DisposableAction.Change<bool>(new JHH<bool>(this.MTU), this.MYUX(), false);
				try
				{
					irxv.srxh location = e.Location;
					int index = this.Ufm(location.Y, false);
					if (index > -1 && index < this.oTT())
					{
						OwnedItem row = this.Kfe(index);
						if (row != null)
						{
							row.sFdt(this.lfL(row, e.Location));
							e.fqSw(true);
						}
					}
				}
				finally
				{
					if (scope != null)
					{
						((IDisposable)scope).Dispose();
					}
				}
			}
			base.QFdL(e);
		}

		protected Guid vZ9()
		{
			return this.cPv;
		}

		protected void uZm(Guid value)
		{
			this.cPv = value;
		}

		protected Guid EZQ()
		{
			return this.aPX;
		}

		protected void MZL(Guid value)
		{
			this.aPX = value;
		}

		private jVJ.OVo jZo()
		{
			return this.DfY(this.vZ9());
		}

		private jVJ.OVo PZf()
		{
			return this.DfY(this.EZQ());
		}

		protected override void JFvA(H55 e)
		{
			// Nothing happens while tPa is set or while Control or Shift is held. The row is only
			// notified when the pointer is on the same row as LYmp.
			if (this.tPa || AVr.Efa())
			{
				return;
			}
			irxv.srxh location = e.GqFY();
			int index = this.Ufm(location.Y, false);
			if (index != this.Ufm(this.LYmp.Y, false))
			{
				return;
			}
			if (index < 0 || index >= this.oTT())
			{
				return;
			}
			OwnedItem row = this.Kfe(index);
			if (row != null)
			{
				row.bFd2(this.lfL(row, location));
			}
		}

		private static bool Efa()
		{
			if (KeyExtensions.HasKeys(O78.jq5V().TFR2(), AxKeys.Control))
			{
				return true;
			}
			return KeyExtensions.HasKeys(O78.jq5V().TFR2(), AxKeys.Shift);
		}

		internal static void hfH()
		{
			AVr.VPB.Stop();
			AVr.OPN = null;
		}

		internal void WfV(jVJ.OVo item)
		{
			// Records the owner and item id and starts VPB. xfD later looks the item up with a
			// cached predicate over OPN.YTh, calls cTn if it finds one, and then clears OPN
			// through hfH.
			AVr.OPN = this;
			this.rPb = item.GetId();
			AVr.VPB.Start();
		}

		private static void xfD(object sender, object e)
		{
			jVJ.OVo item = jHD.i2e2<jVJ.OVo>(AVr.OPN.YTh(), AVr.ef.cvh ?? (AVr.ef.cvh = new wHn<jVJ.OVo>(AVr.ef.cvc.cvr)));
			if (item != null)
			{
				AVr.OPN.cTn(item);
			}
			AVr.hfH();
		}

		protected virtual void SelectAll()
		{
			if (!this.gFri())
			{
				return;
			}
			// When DFrk is false, the ids of all items in mPA are passed to wFrS.
			if (!this.DFrk())
			{
				this.wFrS(jHD.c2ed<Guid>(jHD.Select<jVJ.OVo, Guid>(this.mPA, AVr.ef.cvi ?? (AVr.ef.cvi = new VHP<jVJ.OVo, Guid>(AVr.ef.cvc.cvs)))));
			}
			this.WYUT(false, false);
		}

		protected internal void Rfp(jVJ.OVo item, C7v args, bool singleSelect = false)
		{
			// Any pending VPB action is cancelled first. A non-left click sets both vZ9 and EZQ to
			// the item without touching the selection.
			AVr.hfH();
			OwnedItem row = this.ufq(item);
			if (row == null)
			{
				return;
			}
			irxv.srxh location = this.lfL(row, args.Location);
			if (args.CqSd() != AxMouseButtons.Left)
			{
				args.fqSw(true);
				this.uZm(item.GetId());
				this.MZL(item.GetId());
				row.jFdG(location);
				return;
			}
			if (this.gFri() && !singleSelect)
			{
				if (KeyExtensions.HasControl(O78.jq5V().TFR2()))
				{
					this.LFd1(item);
					return;
				}
				// Shift range selection needs an anchor, either from jZo or from what F2en reports
				// for the current selection.
				if (KeyExtensions.HasShift(O78.jq5V().TFR2()) && (this.jZo() != null || jHD.F2en<Guid>(this.JZ1())))
				{
					this.Lfv(item);
					return;
				}
			}
			this.uZm(item.GetId());
			this.MZL(item.GetId());
			row.PFdq(location);
			this.hfC(item, -1);
		}

		private void Lfv(jVJ.OVo target)
		{
			// If the anchor is not selected, the first selected id becomes the anchor. The range
			// is abandoned when the anchor and target have different parents.
			if (this.JZ1().Count > 0)
			{
				if (!this.JZ1().Contains(this.vZ9()))
				{
					this.uZm(this.JZ1()[0]);
				}
				if (this.jZo().GetParent() != target.GetParent())
				{
					return;
				}
			}
			IGt<Guid> ids = new IGt<Guid>();
			jVJ.OVo first = this.jZo();
			jVJ.OVo last = target;
			// The yfX test is tried both ways round. When it succeeds, the ids collected are last
			// and each parent up to, but not including, first's parent.
			bool nested = this.yfX(this.jZo(), target);
			if (!nested)
			{
				nested = this.yfX(last, first);
				if (nested)
				{
					jVJ.OVo swap = first;
					first = last;
					last = swap;
				}
			}
			if (nested)
			{
				jVJ.OVo node = last;
				while (node != first.GetParent())
				{
					ids.Add(node.GetId());
					node = node.GetParent();
				}
			}
			else if ((first.GetParent() == null && last.GetParent() == null) || (first.GetParent() != null && jHD.D21i<jVJ.OVo>(first.GetParent().GetChildren(), last)))
			{
				// Siblings are ordered by GetIndex, and lastIndex minus index plus one nodes are
				// walked, so indices 2 and 5 give 4 ids. Top-level nodes find their next sibling
				// by scanning mPA after the node.
				int index = first.GetIndex();
				int lastIndex = last.GetIndex();
				if (lastIndex < index)
				{
					jVJ.OVo swap = first;
					first = last;
					last = swap;
					index = first.GetIndex();
					lastIndex = last.GetIndex();
				}
				jVJ.OVo node = first;
				while (index <= lastIndex)
				{
					ids.Add(node.GetId());
					if (node.GetParent() == null)
					{
						foreach (jVJ.OVo current in jHD.b2ev<jVJ.OVo>(this.mPA, this.mPA.aOUl(node) + 1))
						{
							if (current.GetParent() == node.GetParent())
							{
								node = current;
								break;
							}
						}
					}
					else
					{
						node = node.GetNextSibling();
					}
					index++;
				}
			}
			else
			{
				// Unrelated endpoints select only the two items themselves.
				ids.Add(first.GetId());
				ids.Add(last.GetId());
			}
			this.KFr5();
			this.wFrS(jHD.c2ed<Guid>(ids));
			this.KFr5();
			// EZQ moves to the target while vZ9 keeps the range anchor.
			this.MZL(target.GetId());
		}

		protected virtual void LFd1(jVJ.OVo item)
		{
			// A selected item is only deselected when others stay selected, so the selection never
			// becomes empty. An empty selection means nothing is added.
			if (this.JZ1().Contains(item.GetId()))
			{
				if (this.JZ1().Count > 1)
				{
					this.vFrV(item.GetId());
				}
				return;
			}
			if (this.JZ1().Count <= 0)
			{
				return;
			}
			// When DFrk holds, only items with the same parent as the first selected item can be
			// added.
			if (this.DFrk() && this.DfY(this.JZ1()[0]).GetParent() != item.GetParent())
			{
				return;
			}
			this.oFrx(item.GetId());
			this.uZm(item.GetId());
			this.MZL(item.GetId());
		}
	}
}
