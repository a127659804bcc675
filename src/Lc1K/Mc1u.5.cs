/*
 * Draws the designer canvas overlays and manages its invalidation and refresh. EcUS paints the
 * dynamic panels under the current container, optionally under a temporary zoom transform, and
 * records their combined bounds. The hot-zone helpers route each zone either to immediate drawing
 * or into a dictionary keyed by tLaQ. GcU6 blends a selected object's fill with the fills of the
 * objects enclosing it. UcUp, qcOg, McOx and lcUz either refresh at once or, while
 * Client.ValidateEditProvider is set, only record flags or points for later.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace Lc1K
{
	public partial class Mc1u : WUWq.GridDefinition
	{
		/// <summary>
		/// Any failed guard skips all drawing. When YcbB holds, the transform is saved, moved and
		/// scaled, then restored at the end, so later drawing keeps the caller's transform.
		/// </summary>
		private void EcUS(xAkU.PAk1 args)
		{
			if (this.Diagram == null)
			{
				return;
			}
			if (this.jc9j())
			{
				return;
			}
			if (this.hcbh() && !this.Xcbt())
			{
				return;
			}
			if (this.ocj8() == null)
			{
				return;
			}
			xAkA.tAkO undoItem = null;
			if (this.YcbB())
			{
				undoItem = args.Save();
				args.jFgP(-Nc3O + this.ycT3().Location * this.Zoom);
				args.DFg6(Dc31 / this.Zoom, Dc31 / this.Zoom);
			}
			if (this.jcjX() != null)
			{
				IEnumerable<DynamicPanel> panels = eVaz.mVap.EVCj<DynamicPanel>(this.UcLM(), candidate => candidate.CurrentPanelDiagram != null);
				bool includeBounds = this.Acsx();
				global::Geometry.Rect bounds = global::Geometry.Rect.Empty;
				foreach (DynamicPanel panel in panels)
				{
					bool isEditedPanel = panel == this.Ucjn();
					if (panel == this.zcbQ())
					{
						foreach (SyMy.ByMI panelDiagram in panel.PanelDiagrams)
						{
							// For the zcbQ panel every diagram is drawn, and only the rcbX diagram
							// of the edited panel is highlighted.
							this.FcUW(args, panelDiagram, isEditedPanel && panelDiagram == this.rcbX());
							if (includeBounds && (panelDiagram == this.rcbX() || panel.FitToContent))
							{
								bounds = eAZd.PAZt.zAZk(bounds, panelDiagram.mL6S(), true);
							}
						}
					}
					else
					{
						bool highlight = false;
						if (isEditedPanel)
						{
							DynamicPanel selectedPanel;
							// Any other panel is highlighted only when it is the edited panel and
							// either of the EV7h or IVRU checks returns false.
							highlight = !eVaz.mVap.EV7h<DynamicPanel>(Selection, out selectedPanel) || !eVaz.mVap.IVRU<DynamicPanel>(selectedPanel.RI8r(), panel);
						}
						this.FcUW(args, panel.CurrentPanelDiagram, highlight);
						if (includeBounds)
						{
							bounds = eAZd.PAZt.zAZk(bounds, panel.CurrentPanelDiagram.FitBoundingRectInEditor(), true);
						}
					}
				}
				if (this.jcjX() is Repeater)
				{
					this.kcU0(args, this.zcj0());
				}
				if (includeBounds)
				{
					if (this.rcbX() != null)
					{
						bounds = eAZd.PAZt.zAZk(bounds, this.rcbX().mL6S(), true);
					}
					// The union of all collected bounds goes through McFQ, and PcOO runs only when
					// yV7Q accepts the resulting list.
					List<global::Geometry.Rect> regions = eVaz.mVap.lVD1<global::Geometry.Rect>(this.McFQ(bounds, this.PcTR()));
					if (eVaz.mVap.yV7Q<global::Geometry.Rect>(regions))
					{
						this.PcOO(regions, null);
					}
				}
			}
			Layer layer = this.ocj8() as Layer;
			if (layer != null)
			{
				this.XcUe(args, (NA5v.GA5f)this.jcUZ(layer, false));
			}
			if (this.YcbB() && undoItem != null)
			{
				args.XFg0(undoItem);
			}
		}

		/// <summary>
		/// Blends ecUM over white by its alpha, then applies 0.299/0.587/0.114 luma weights scaled
		/// by 256. Fully transparent gives 255/256, about 0.996; opaque black gives 0.
		/// </summary>
		private double VcUu()
		{
			KABK.fABu axColor = this.ecUM();
			double black_amount = 1 - (double)axColor.A / 255.0;
			double white_amount = axColor.A / 255.0;
			double red = axColor.R * white_amount + 255 * black_amount;
			double green = axColor.NAYn() * white_amount + 255 * black_amount;
			double blue = axColor.B * white_amount + 255 * black_amount;
			double gray = (red * 0.299 + green * 0.587 + blue * 0.114) / 256.0;
			return gray;
		}

		/// <summary>
		/// This method and the five after it differ only in the owner type taken from Eci8, and
		/// each passes every owner to wcUC.
		/// </summary>
		private void CcUK(xAkU.PAk1 args, IDictionary<int, List<ecly.jclI>> zones)
		{
			foreach (Mcac.YcaN item in eVaz.mVap.qVk1<Mcac.YcaN>(QcKz.KcKp.Tclr(this.Eci8)))
			{
				wcUC(zones, item, args);
			}
		}

		private void JcUl(xAkU.PAk1 args, IDictionary<int, List<ecly.jclI>> zones)
		{
			foreach (LcZV.UcZc item in eVaz.mVap.qVk1<LcZV.UcZc>(QcKz.KcKp.Tclr(this.Eci8)))
			{
				wcUC(zones, item, args);
			}
		}

		private void WcUa(xAkU.PAk1 args, IDictionary<int, List<ecly.jclI>> zones)
		{
			foreach (Nc3b.vc3j item in eVaz.mVap.qVk1<Nc3b.vc3j>(QcKz.KcKp.Tclr(this.Eci8)))
			{
				wcUC(zones, item, args);
			}
		}

		private void gcUk(xAkU.PAk1 args, IDictionary<int, List<ecly.jclI>> zones)
		{
			foreach (JcwA.mcwO item in eVaz.mVap.qVk1<JcwA.mcwO>(QcKz.KcKp.Tclr(this.Eci8)))
			{
				wcUC(zones, item, args);
			}
		}

		private void tcU7(xAkU.PAk1 args, IDictionary<int, List<ecly.jclI>> zones)
		{
			foreach (acE5.MasterOverlayManager item in eVaz.mVap.qVk1<acE5.MasterOverlayManager>(QcKz.KcKp.Tclr(this.Eci8)))
			{
				wcUC(zones, item, args);
			}
		}

		private void FcUD(xAkU.PAk1 args, IDictionary<int, List<ecly.jclI>> zones)
		{
			foreach (qcku.YckS item in eVaz.mVap.qVk1<qcku.YckS>(QcKz.KcKp.Tclr(this.Eci8)))
			{
				wcUC(zones, item, args);
			}
		}

		/// <summary>
		/// A zone with tLaQ at most 1 that is also Visible is drawn at once, unless it is an hcuY
		/// or its ccl3 fails mA8N. Every other zone that passes mA8N, including an hcuY, is queued
		/// under its tLaQ key.
		/// </summary>
		private static void wcUC(IDictionary<int, List<ecly.jclI>> zones, object owner, object args)
		{
			foreach (ecly.jclI hotZone in eVaz.mVap.JVRQ<ecly.jclI>(((xcSS.tcSZ)owner).HotZones))
			{
				if (hotZone.tLaQ() <= 1 && hotZone.Visible)
				{
					if (hotZone is scu3.hcuY || !hotZone.ccl3().mA8N(((xAkU.PAk1)args).KFgb()))
					{
						continue;
					}
					hotZone.KLZy((xAkU.PAk1)args);
				}
				else if (hotZone.ccl3().mA8N(((xAkU.PAk1)args).KFgb()))
				{
					if (zones.ContainsKey(hotZone.tLaQ()))
					{
						zones[hotZone.tLaQ()].Add(hotZone);
					}
					else
					{
						// The first zone seen for a key creates that key's list.
						zones[hotZone.tLaQ()] = new List<ecly.jclI>
						{
							hotZone
						};
					}
				}
			}
		}

		private static void mcUR(IDictionary<int, List<ecly.jclI>> zones, object owner, object args)
		{
			// Unlike wcUC, hcuY zones and zones failing mA8N are filtered out first, so they never
			// reach the dictionary.
			foreach (var item in eVaz.mVap.JVRQ<ecly.jclI>(eVaz.mVap.CVkx<ecly.jclI>(((xcSS.tcSZ)owner).HotZones, zone => !(zone is scu3.hcuY) && zone.ccl3().mA8N(((xAkU.PAk1)args).KFgb()))))
			{
				if (item.tLaQ() <= 1 && item.Visible)
				{
					item.KLZy((xAkU.PAk1)args);
				}
				else if (zones.ContainsKey(item.tLaQ()))
				{
					zones[item.tLaQ()].Add(item);
				}
				else
				{
					zones[item.tLaQ()] = new List<ecly.jclI>
					{
						item
					};
				}
			}
		}

		internal KABK.fABu GcU6(eI6b.FI6j selectedObject)
		{
			List<eI6b.FI6j> list = new List<eI6b.FI6j>
			{
				selectedObject
			};
			bool reachedTop = true;
			// Builds a chain outward from the selected object: a candidate is added only when it
			// strictly contains the last object added. The walk stops at the first added object
			// whose Fill fails tFNf.
			foreach (eI6b.FI6j current in eVaz.mVap.JVRQ<eI6b.FI6j>(eVaz.mVap.hVCH<eI6b.FI6j>(Diagram.DiagramObjects, candidate => candidate != selectedObject)))
			{
				eI6b.FI6j innermost = eVaz.mVap.Last<eI6b.FI6j>((IList<eI6b.FI6j>)list);
				if (innermost.X > current.X && innermost.Y > current.Y && innermost.Right < current.Right && innermost.Bottom < current.Bottom)
				{
					list.Add(current);
					if (!current.Fill.tFNf())
					{
						reachedTop = false;
						break;
					}
				}
			}
			List<KABK.fABu> colors = eVaz.mVap.lVD1<KABK.fABu>(eVaz.mVap.Select<eI6b.FI6j, KABK.fABu>(list, item => item.JLpk()));
			// The background color ecUM closes the chain only when no enclosing object stopped the
			// walk.
			if (reachedTop)
			{
				colors.Add(this.ecUM());
			}
			// After reversing, the outermost color comes first and seeds the fold, and each inner
			// color is then combined with Mkhp.
			colors.Reverse();
			return eVaz.mVap.NVCd<KABK.fABu, KABK.fABu>(eVaz.mVap.qVCM<KABK.fABu>(colors, 1), eVaz.mVap.First<KABK.fABu>(colors), (under, over) => under.Mkhp(over));
		}

		private void McUP(global::Views.ZoomableView node, global::Geometry.Rect? centerPoint = default(global::Geometry.Rect?))
		{
			var host = HciR.Host;
			// Nothing is invalidated when no host is set.
			host?.Invalidate(node, centerPoint);
		}

		public void IcU5(global::Views.ZoomableView fromNode, IReadOnlyCollection<global::Geometry.Rect> pointsOnCanvas)
		{
			// Invalidates once for each rectangle, passing it as the center.
			eVaz.mVap.OVRL<global::Geometry.Rect>(pointsOnCanvas, delegate(global::Geometry.Rect canvasLocation)
			{
				this.McUP(fromNode, new global::Geometry.Rect?(canvasLocation));
			});
		}

		private void scU4()
		{
			this.UcUp(true);
		}

		public void CcU8()
		{
			this.UcUp(true);
		}

		public void WcUJ(global::Geometry.Rect? focusOn = default(global::Geometry.Rect?))
		{
			this.WcU2();
		}

		public void WcU2()
		{
			this.McUP(this.cci3, default(global::Geometry.Rect?));
		}

		public void UcUp(bool reloadAndRelayout = false)
		{
			// While edits are validated the refresh is deferred. Vci0 is ORed so that an earlier
			// request to relayout is kept.
			if (this.Client.ValidateEditProvider)
			{
				this.Ycie = true;
				this.Vci0 = (this.Vci0 || reloadAndRelayout);
				return;
			}
			this.kcOr(default(global::Geometry.Rect?));
			if (reloadAndRelayout)
			{
				this.wcON(default(global::Geometry.Rect?));
			}
			if (!this.YcbB())
			{
				this.AcUs();
			}
			if (!this.YcbB())
			{
				this.kcL2();
			}
			this.WcU2();
		}

		public IDisposable lcUz(bool doUpdate)
		{
			// xciW is static, so the flag is shared by all instances, and the first disposal
			// clears it even inside nested scopes.
			Mc1u.xciW = true;
			return new YVS5.dVSP(new rVaK.dVau(delegate
			{
				Mc1u.xciW = false;
				// On disposal no refresh happens when YcbB holds, and doUpdate chooses a full UcUp
				// or only wcON and kcL2.
				if (this.YcbB())
				{
					return;
				}
				if (doUpdate)
				{
					this.UcUp(true);
					return;
				}
				this.wcON(default(global::Geometry.Rect?));
				this.kcL2();
			}), null);
		}

		private void McOx(global::Geometry.Rect point)
		{
			if (this.Client.ValidateEditProvider)
			{
				// While validating, the point is queued in PciX rather than applied.
				this.PciX.Add(point);
				return;
			}
			this.wcON(new global::Geometry.Rect?(point));
		}

		internal void kcOr(global::Geometry.Rect? centerPoint = default(global::Geometry.Rect?))
		{
			// With no center given, the current viewport bounds are used.
			this.McUP(this.iciB, new global::Geometry.Rect?(centerPoint ?? this.Hcsj().ViewportBounds));
		}

		public void qcOg(global::Geometry.Rect? centerPoint = default(global::Geometry.Rect?))
		{
			if (this.Client.ValidateEditProvider)
			{
				// Defers a relayout in the same way as UcUp(true) does.
				this.Ycie = true;
				this.Vci0 = true;
				return;
			}
			this.wcON(null);
		}
	}
}
