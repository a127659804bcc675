/*
 * Turns changes to objects, regions and containers into screen invalidations for this grid view,
 * and holds the static canvas origin state. Object-level calls gather bounds through
 * CollectInvalidations, which also walks pending connectors and parent layers and resets cached
 * rendering. The rectangles then go to InvalidateRegions and InvalidateRegion, which pad them,
 * convert them to screen space and pass them to McOx. While Client.ValidateEditProvider is set,
 * refreshes and object invalidations are queued in jciZ or ycBF instead. Setting CanvasOrigin
 * recomputes OriginOffset and CanvasExtent, and ShowNegativeCanvas moves that origin.
 */
using System;
using System.Collections.Generic;
using acE5;
using Aj4;
using Quaratia.DocumentModel.Objects;
using dcnQ;
using dLvA;
using EAkj;
using eAZd;
using eI6b;
using eIpl;
using eVaz;
using JcwA;
using k18N;
using KABK;
using LcnL;
using Size2D = global::Geometry.Size2D;
using LVaf;
using Mcac;
using mcdv;
using xOim = Quaratia.UI.Controls.ControlHost;
using o12O;
using q1JU;
using pA5n = global::Geometry.Rect;
using qcku;
using rce0;
using s1G4;
using sc6M;
using scKh;
using SyMy;
using VVJB;
using WUWq;
using wyy6;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YUp2;

namespace Lc1K
{
	public partial class Mc1u : GridDefinition
	{
		/// <summary>
		/// With no region given, the host viewport bounds are used and also stored back into
		/// region, so McUP gets a value. Containers come from xcLL, plus panel diagrams when TcbS
		/// holds, and Layer containers are skipped. When Acsx holds, dynamic panel and ByMI bounds
		/// are first adjusted by PAZt.zAZk. Only non-empty region lists from AL6l at the current
		/// Zoom reach IcU5.
		/// </summary>
		private void UpdateContainerRegions(pA5n? region = default)
		{
			pA5n visible = region.GetValueOrDefault();
			if (!region.HasValue)
			{
				visible = Host.ViewportBounds;
				region = visible;
			}
			McUP(aciY, region);
			List<IEditContainer> containers = xcLL();
			if (TcbS())
			{
				containers.AddRange(zcbQ().PanelDiagrams);
			}
			foreach (IEditContainer container in mVap.JVRQ<IEditContainer>(mVap.hVCN<IEditContainer>(containers)))
			{
				if (container is Layer)
				{
					continue;
				}
				pA5n bounds = container.mL6S();
				if (Acsx() && (container is DynamicPanel || container is ByMI))
				{
					bounds = PAZt.zAZk(bounds, PcTR(), true);
				}
				List<pA5n> regions = mVap.lVD1<pA5n>(container.AL6l(bounds, Zoom));
				if (mVap.yV7Q<pA5n>(regions))
				{
					IcU5(aciY, regions);
				}
			}
			ucAS(null);
		}

		/// <summary>
		/// During edit-provider validation the request is only recorded in jciZ, and WcU2 does not
		/// run.
		/// </summary>
		public void RequestRefresh()
		{
			if (Client.ValidateEditProvider)
			{
				jciZ = true;
				return;
			}
			WcU2();
		}

		/// <summary>
		/// Objects in change.Objects get both their bounds invalidated and their rendering reset,
		/// while objects from E1EX only have their rendering reset.
		/// </summary>
		private void ApplyChangeSet(ObjectsEditAction change)
		{
			foreach (FI6j obj in change.Objects)
			{
				InvalidateObjectBounds(obj, null);
				ResetObjectRendering(obj);
			}
			foreach (FI6j obj in change.E1EX())
			{
				ResetObjectRendering(obj);
			}
		}

		/// <summary>
		/// During validation the whole batch is queued in ycBF and nothing is drawn. Otherwise each
		/// object's bounds are collected under one mcOQ scope, and the layer outline rectangles of
		/// the same objects are invalidated as well.
		/// </summary>
		private void InvalidateObjects(IEnumerable<FI6j> objects, PAk1 scope = null)
		{
			objects = mVap.lVD1<FI6j>(objects);
			if (Client.ValidateEditProvider)
			{
				ycBF.Add(objects);
				return;
			}
			using (mcOQ(ref scope))
			{
				List<pA5n> regions = new List<pA5n>();
				foreach (FI6j obj in objects)
				{
					CollectInvalidations(obj, scope, regions);
				}
				InvalidateRegions(regions, scope);
				InvalidateCombinedBounds(objects, scope);
			}
		}

		/// <summary>
		/// A null object adds nothing. A connector's pending map is replaced with an empty one
		/// before its entries are visited. If two connectors list each other, the second visit
		/// therefore finds an empty map and the recursion stops, though the first connector's
		/// bounds are added twice. Every ancestor layer reached through yI8y also has its rendering
		/// reset.
		/// </summary>
		public void CollectInvalidations(FI6j obj, PAk1 scope, List<pA5n> regions)
		{
			if (obj != null)
			{
				using (mcOQ(ref scope))
				{
					Connector connector = obj as Connector;
					if (connector != null)
					{
						ICollection<Connector> pending = connector.InvalidatedConnectors.Keys;
						connector.InvalidatedConnectors = new cVJj<Connector, object>();
						foreach (Connector other in pending)
						{
							CollectInvalidations(other, scope, regions);
						}
					}
					regions.Add(obj.LLRE());
					ResetObjectRendering(obj);
				}
			}
			if (obj != null)
			{
				for (Layer layer = obj.yI8y(); layer != null; layer = layer.yI8y())
				{
					ResetObjectRendering(layer);
				}
			}
		}

		/// <summary>
		/// During validation the single object is queued in ycBF, the same way InvalidateObjects
		/// queues a batch.
		/// </summary>
		public void InvalidateObject(FI6j obj, PAk1 scope = null)
		{
			if (Client.ValidateEditProvider)
			{
				ycBF.Add(obj);
				return;
			}
			List<pA5n> regions = new List<pA5n>();
			CollectInvalidations(obj, scope, regions);
			InvalidateRegions(regions, null);
		}

		public void InvalidateCombinedBounds(IEnumerable<FI6j> objects, PAk1 scope = null)
		{
			InvalidateRegions(mVap.lVD1<pA5n>(DiagramObjectExtensions.LayerOutlineRects(objects)), scope);
		}

		/// <summary>
		/// A null Diagram or an empty list does nothing. Up to seven rectangles are invalidated one
		/// by one, and eight or more are merged by PAZt.BAZD into a single region, so a large batch
		/// costs one McOx call.
		/// </summary>
		public void InvalidateRegions(IReadOnlyCollection<pA5n> regions, PAk1 scope = null)
		{
			if (Diagram == null || mVap.IsEmpty(regions))
			{
				return;
			}
			using (mcOQ(ref scope))
			{
				if (regions.Count <= 7)
				{
					foreach (pA5n region in regions)
					{
						InvalidateRegion(region, scope);
					}
				}
				else
				{
					InvalidateRegion(PAZt.BAZD(regions, true), scope);
				}
			}
		}

		public void InvalidateRegion(pA5n region, PAk1 scope = null)
		{
			if (Diagram == null)
			{
				return;
			}
			using (mcOQ(ref scope))
			{
				// Each region is grown by 12 before it is converted to screen coordinates with the
				// scope.
				pA5n padded = region + 12d;
				pA5n screen = PAZt.WAZz(padded.WA5K(false), scope);
				// Below zoom 0.15 one more unit of padding is added to the screen rectangle. At
				// zoom 0.1 that is the case, and at 0.15 it is not.
				if (Zoom < 0.15)
				{
					screen = screen + 1d;
				}
				McOx(screen);
			}
		}

		public void InvalidateObjectBounds(FI6j obj, PAk1 scope = null)
		{
			InvalidateRegion(obj.LLRE(), scope);
		}

		/// <summary>
		/// Objects for which FL6T or xI53 holds are cleared from ObjectLayer through ScEz.
		/// Containers, repeaters and dynamic panels then recurse into their children, and the first
		/// type that matches ends the checks.
		/// </summary>
		public void ResetObjectRendering(FI6j obj)
		{
			if (obj.FL6T() || obj.xI53())
			{
				ObjectLayer.ScEz(obj);
			}
			IDiagramObjectContainer container = obj as IDiagramObjectContainer;
			if (container != null)
			{
				foreach (FI6j child in container.DiagramObjects)
				{
					ResetObjectRendering(child);
				}
				return;
			}
			Repeater repeater = obj as Repeater;
			if (repeater != null)
			{
				foreach (FI6j child in repeater.DiagramObjects)
				{
					ResetObjectRendering(child);
				}
				return;
			}
			DynamicPanel panel = obj as DynamicPanel;
			if (panel != null)
			{
				foreach (FI6j child in panel.DiagramObjects)
				{
					ResetObjectRendering(child);
				}
			}
		}

		public void ResetObjectsRendering(IEnumerable<FI6j> objects)
		{
			foreach (FI6j obj in objects)
			{
				ResetObjectRendering(obj);
			}
		}

		public void InvalidatePanelDiagrams(PAk1 scope = null)
		{
			IEnumerable<ByMI> panels = zcbQ().PanelDiagrams;
			// Each panel diagram is mapped to a rectangle by fbg, and those rectangles are
			// invalidated together.
			InvalidateRegions(mVap.lVD1<pA5n>(mVap.Select<ByMI, pA5n>(panels, new gVah<ByMI, pA5n>(fbg))), scope);
		}

		public fABu? SampleColor(dAPE screenPoint)
		{
			// The screen point is shifted by CanvasOrigin scaled by Zoom and rounded away from
			// zero, so 10.5 becomes 11 and -10.5 becomes -11.
			dAPE canvasPoint = HciR.UOFd(screenPoint) + CanvasOrigin * Zoom;
			dAPE point = canvasPoint.Round(0, MidpointRounding.AwayFromZero);
			pA5n visible = ncTE();
			// A point outside the ncTE bounds returns null without rendering anything.
			if (!visible.Contains(point))
			{
				return null;
			}
			using (PAk1 scope = JcOo(true))
			{
				// A 1×1 canvas rectangle at the point is rendered together with the objects that
				// intersect it or match nWkm, and the pixel at (0,0) of that surface is returned.
				pA5n bounds = new pA5n(PAZt.cASV(point, scope), 1d, 1d);
				List<FI6j> objects = new List<FI6j>();
				DiagramObjectExtensions.PopulateIntersecting(objects, Qc9M(), new gVah<FI6j, bool>(a => InteractionMap.nWkm(a) || a.lWk0.TWki().wWkU(bounds)), xcLL(), null);
				using (xAkT surface = Diagram.lICd(false, ShowBackgroundStyles, false, Ic9R(), bounds, objects))
				{
					return surface.gFN9(new dAPE(0d, 0d));
				}
			}
		}

		public static dAPE CanvasOrigin
		{
			get
			{
				return vciu;
			}
			// The setter keeps both derived sizes in step. An origin of (-20000,-20000) gives an
			// OriginOffset of (-20000,-20000) and a CanvasExtent of 20000-(-20000) = 40000 on each
			// axis. An origin of (0,0) gives an extent of 20000.
			set
			{
				vciu = value;
				OriginOffset = value.ToSize();
				CanvasExtent = lciS - OriginOffset;
			}
		}

		public bool ClampToPositiveCanvas
		{
			get
			{
				return NciK;
			}
			set
			{
				NciK = value;
			}
		}

		public bool AlternateMode
		{
			get
			{
				return Xcil;
			}
			set
			{
				Xcil = value;
			}
		}

		public static Size2D OriginOffset
		{
			get
			{
				return Vcia;
			}
			private set
			{
				Vcia = value;
			}
		}

		public static Size2D CanvasExtent
		{
			get
			{
				return zcik;
			}
			private set
			{
				zcik = value;
			}
		}

		/// <summary>
		/// The value is stored in client settings, so it is shared rather than per view. Turning it
		/// on moves the origin to (-20000,-20000) and turns off ClampToPositiveCanvas.
		/// </summary>
		public bool ShowNegativeCanvas
		{
			get
			{
				return Quaratia.Client.ClientSettings.ShowNegativeCanvas;
			}
			set
			{
				Quaratia.Client.ClientSettings.ShowNegativeCanvas = value;
				dAPE origin;
				if (value)
				{
					origin = new dAPE(-20000d, -20000d);
				}
				else
				{
					origin = new dAPE(0d, 0d);
				}
				CanvasOrigin = origin;
				UcAo();
				ClampToPositiveCanvas = !value;
			}
		}

		/// <summary>
		/// A view change also runs WcLV(true) and McUP with no region before the steps it shares
		/// with OnLayoutChanged.
		/// </summary>
		private void OnViewChanged(object sender, EventArgs e)
		{
			WcLV(true);
			acOh(EventArgs.Empty);
			McUP(iciB, null);
			ocUN();
			ocUI();
			RcUy();
			WcU2();
		}

		private void OnLayoutChanged(object sender, T12U e)
		{
			TcAZ();
			acOh(EventArgs.Empty);
			ocUN();
			ocUI();
			RcUy();
			WcU2();
		}

		/// <summary>
		/// iOs5 is set before the base handler runs. The release handlers clear it after their base
		/// call, and each of these handlers then updates the host cursor.
		/// </summary>
		public override void DL04(P1J1 a)
		{
			iOs5(true);
			base.DL04(a);
			Host.UpdateCursor();
		}

		public override void zLWM(P1J1 a)
		{
			base.zLWM(a);
			iOs5(false);
			Host.UpdateCursor();
		}

		public override void TL0C(P1J1 a)
		{
			base.TL0C(a);
			Host.UpdateCursor();
		}

		protected internal override void LLX0(u18g a)
		{
			base.LLX0(a);
			iOs5(false);
			Host.UpdateCursor();
		}

		protected override bool xLXk()
		{
			return false;
		}

		public override YOFg cLen()
		{
			return HciR.cLen();
		}

		private void AttachToClient()
		{
			Client.vLn0(vO9I() as mj5, null);
		}

		public void RefreshHost()
		{
			xOim host = Host;
			if (host != null)
			{
				host.UpdateControls();
			}
		}

		public xOim Host
		{
			get
			{
				return HciR.Host;
			}
		}

		public JUpJ Controller
		{
			get
			{
				return Cci6;
			}
			private set
			{
				Cci6 = value;
			}
		}

		/// <summary>
		/// Each layer property searches Eci8 for the first element of its type on every access.
		/// Nothing is cached.
		/// </summary>
		private YcaN BackgroundLayer
		{
			get
			{
				return mVap.First<YcaN>(mVap.qVk1<YcaN>(Eci8));
			}
		}

		private mcwO GridLayer
		{
			get
			{
				return mVap.First<mcwO>(mVap.qVk1<mcwO>(Eci8));
			}
		}

		internal Qcnq GuideLayer
		{
			get
			{
				return mVap.First<Qcnq>(mVap.qVk1<Qcnq>(Eci8));
			}
		}

		private cc6A SelectionLayer
		{
			get
			{
				return mVap.First<cc6A>(mVap.qVk1<cc6A>(Eci8));
			}
		}

		internal YckS AdornerLayer
		{
			get
			{
				return mVap.First<YckS>(mVap.qVk1<YckS>(Eci8));
			}
		}

		private MasterOverlayManager ObjectLayer
		{
			get
			{
				return mVap.First<MasterOverlayManager>(mVap.qVk1<MasterOverlayManager>(Eci8));
			}
		}

		private qcno AnnotationLayer
		{
			get
			{
				return mVap.First<qcno>(mVap.qVk1<qcno>(Eci8));
			}
		}

		internal hcdf InteractionLayer
		{
			get
			{
				return mVap.First<hcdf>(mVap.qVk1<hcdf>(Eci8));
			}
		}

		internal acee OverlayLayer
		{
			get
			{
				return mVap.First<acee>(mVap.qVk1<acee>(Eci8));
			}
		}

		/// <summary>
		/// ToolState is read through vcTF() on every access.
		/// </summary>
		internal ucKm ToolState
		{
			get
			{
				return vcTF().tcK7;
			}
		}

		private void ApplySnapSettings()
		{
			Rc9w(false);
			wc9m(true);
			Ac9v(true);
			Ac93(true);
			// The snapping paddings are copied from client settings into eyyR, so later changes to
			// those settings reach eyyR only when this method runs again.
			eyyR.Ly1D = Quaratia.Client.ClientSettings.ObjectSnapHorizontalPadding;
			eyyR.jy1C = Quaratia.Client.ClientSettings.ObjectSnapVerticalPadding;
			eyyR.Ty1R = Quaratia.Client.ClientSettings.SnapToPadding;
			NcTV(5d);
			acbE(GcFU());
		}

		static Mc1u()
		{
			DLvO.MTTr();
			// lciS is assigned before CanvasOrigin, because the CanvasOrigin setter subtracts
			// OriginOffset from lciS to get CanvasExtent.
			lciS = new Size2D(20000d, 20000d);
			GcYp = new double[] { 0d, 2d, 5d, 10d, 25d, 50d, 100d, 100d, 100d, 100d, 100d, 150d };
			dAPE origin;
			if (Quaratia.Client.ClientSettings.ShowNegativeCanvas)
			{
				origin = new dAPE(-20000d, -20000d);
			}
			else
			{
				origin = new dAPE(0d, 0d);
			}
			CanvasOrigin = origin;
		}
	}
}
