/*
 * Runs an editor mode that lays out every state diagram of a dynamic panel in wrapped rows and
 * surrounds them with hot zones: arrow, move and marker-scale zones, three state zones, and one
 * board zone per diagram. yckR enters the mode by creating board zones and per-diagram proxies,
 * showing the zones, arranging, and then subscribing through QLaw. Fck5 leaves the mode by
 * unsubscribing, zeroing diagram locations, tearing zones and proxies down and restoring the saved
 * scroll. Committed edits and size or location property changes restart a timer, and each tick
 * rearranges while keeping the current diagram still on screen. Cross-diagram resizing runs
 * through ActiveResizeZone and ResizeZones, which Nc7V sets and sc7g or Gc7N clear.
 */
using System;
using System.Collections.Generic;

namespace qcku
{
	public class YckS : xcSS.tcSZ, iVn9.sVns, IDisposable
	{
		private readonly DcDD.scD7 _arrowZone;
		private readonly XcD5.TcDP _moveZone;
		private readonly dcDJ.fcD8 _markerScaleZone;
		/// <summary>
		/// These three zones are hidden and shown together by dc7y and wc71.
		/// </summary>
		private readonly pcCy.icCI _stateZone1;
		private readonly DcCO.KcCU _stateZone2;
		private readonly DcCq.YcCM _stateZone3;
		/// <summary>
		/// The timer is restarted on each committed edit or relevant property change, so a burst of
		/// changes leads to a single rearrangement when it ticks.
		/// </summary>
		private readonly zUR5.xURP _arrangeTimer;
		/// <summary>
		/// Holds one proxy per panel diagram. CreateProxies and OnPanelStateAdded fill it, and
		/// OnPanelStatesRemoved and DisposeProxies empty it.
		/// </summary>
		private readonly Dictionary<SyMy.ByMI, fcDL.fcDq> _proxies;
		private bool _statesEditable;
		/// <summary>
		/// NaN means nothing is saved. RestoreSavedScroll applies only non-NaN values and resets
		/// them to NaN afterwards.
		/// </summary>
		private global::Quaratia.Geometry.Vector2D _savedScrollLocation;
		private global::Quaratia.Geometry.Vector2D _savedScrollOrigin;
		/// <summary>
		/// Stays false until the first successful arrangement, so that first layout never shifts
		/// the scroll location. ResetDiagramLocations clears it again.
		/// </summary>
		private bool _arranged;
		private bool _disposed;

		internal pcCy.icCI Tc7T() { return _stateZone1; }
		internal DcCO.KcCU Fc7b() { return _stateZone2; }
		internal DcCq.YcCM tc7B() { return _stateZone3; }

		internal Quaratia.DocumentModel.Objects.DynamicPanel Dc73() { return Editor.zcbQ(); }

		private IEnumerable<fcDL.fcDq> AllProxies { get { return _proxies.Values; } }

		/// <summary>
		/// Null outside a cross-proxy resize. jc7r and sc7g call ForEach on ResizeZones, so they
		/// rely on Nc7V having run first.
		/// </summary>
		private LcDE.OcDG ActiveResizeZone { get; set; }
		private List<LcDE.OcDG> ResizeZones { get; set; }
		/// <summary>
		/// Oc7I reads this to decide whether its edits are combined, and stores its combined edit
		/// here.
		/// </summary>
		private R1w1.D1wy LastResizeEdit { get; set; }

		public YckS(Lc1K.Mc1u a) :
			base(a, true)
		{
			dLvA.DLvO.MTTr();

			_savedScrollLocation = global::Quaratia.Geometry.Vector2D.NaN;
			_savedScrollOrigin = global::Quaratia.Geometry.Vector2D.NaN;

			_arrowZone = new DcDD.scD7(this);
			_moveZone = new XcD5.TcDP(this);
			_markerScaleZone = new dcDJ.fcD8(this, new XOFN.YOFg());
			_stateZone1 = new pcCy.icCI(this);
			_stateZone2 = new DcCO.KcCU(this);
			_stateZone3 = new DcCq.YcCM(this);
			_proxies = new Dictionary<SyMy.ByMI, fcDL.fcDq>();

			// Every zone is registered as a hot zone but starts hidden; yckR makes them visible.
			HcSu(new ecly.jclI[] { _arrowZone, _moveZone, _markerScaleZone, Tc7T(), Fc7b(), tc7B() });
			eVaz.mVap.OVRL<ecly.jclI>(HotZones, zone => zone.Visible = false);

			_arrangeTimer = B12G.C123.h12m(gUig.yUir.gU3S(), false, new EventHandler(OnArrangeTimerTick), lLQ0.ELQe.ULf1(203518), false);
		}

		public bool Nc7m()
		{
			return _statesEditable;
		}

		public void hc7h(bool a)
		{
			_statesEditable = a;
		}

		private void OnTeamChanged(object sender, uymb.jymj e)
		{
			// Editability follows the current user's team member whenever the team changes.
			Guid userId = Client.hHh();
			CyeG.Rye3 member = Client.QLna().Team.J10B(userId);
			hc7h(member.UyeR());
		}

		private void OnEditorViewChanged(object sender, EventArgs e)
		{
			UpdateZones();
			// Stores the scroll per panel; EnterStatesView reads it back on the next entry.
			if (!Client.NTI())
			{
				Client.DocumentSettings.Hywe(Dc73().bORZ(), Editor.ScrollLocation, Editor.ScrollOrigin);
			}
		}

		private void UpdateZones()
		{
			if (Dc73() != null)
			{
				_arrowZone.NcDC();
				_moveZone.JcD4();
				_markerScaleZone.TcDp();
				RefreshBoardZones();
			}
		}

		private void RefreshBoardZones()
		{
			eVaz.mVap.OVRL<zcCs.ccCF>(BoardZones, zone => zone.pcCH());
		}

		private void OnPanelStateMoved(object sender, EventArgs e)
		{
			// Board zones are rebuilt after a move and the states are rearranged without tracking
			// before the zones refresh.
			RemoveBoardZones();
			CreateBoardZones();
			ArrangeStates(false);
			RefreshBoardZones();
		}

		private void OnPanelStatesRemoved(object sender, Quaratia.DocumentModel.Objects.PanelStatesEventArgs e)
		{
			foreach (cyM2.syMJ state in e.PanelStates)
			{
				SyMy.ByMI diagram = state.nyqg();
				fcDL.fcDq proxy;
				// Diagrams that have no proxy are skipped.
				if (_proxies.TryGetValue(diagram, out proxy))
				{
					_proxies.Remove(diagram);
					proxy.Dispose();
				}
			}
		}

		private void OnPanelStateAdded(object sender, Quaratia.DocumentModel.Objects.PanelStatesEventArgs e)
		{
			foreach (cyM2.syMJ state in e.PanelStates)
			{
				SyMy.ByMI diagram = state.nyqg();
				_proxies[diagram] = new fcDL.fcDq(Editor, this, diagram);
			}
		}

		public global::Quaratia.Geometry.Vector2D gc7Q()
		{
			// Gives a margin that stays fixed on screen: at zoom 2 it is (25, 50) in document
			// units, and at zoom 0.5 it is (100, 200).
			return new global::Quaratia.Geometry.Vector2D(50d, 100d) / Editor.Zoom;
		}

		private global::Quaratia.Geometry.Vector2D GetContentOrigin()
		{
			// The content origin lies one margin above and to the left of the panel origin.
			return Dc73().nI4W() - gc7Q();
		}

		public void yckR()
		{
			// Zones and proxies must exist before they are shown and arranged; the handlers are
			// attached last through QLaw.
			CreateBoardZones();
			CreateProxies();
			eVaz.mVap.OVRL<ecly.jclI>(HotZones, zone => zone.Visible = true);
			Editor.wcOl(true);
			Dc73().rIPI(true, true);
			ArrangeStates(false);
			hc7h(Editor.Client.OLnh().hLeX());
			// Saves the current scroll and jumps either to this panel's stored scroll or to the
			// content origin.
			if (!Client.NTI())
				EnterStatesView();
			UpdateZones();
			QLaw();
		}

		public global::Quaratia.Geometry.Vector2D Pc7e()
		{
			return _savedScrollLocation;
		}

		private void SetSavedScrollLocation(global::Quaratia.Geometry.Vector2D value)
		{
			_savedScrollLocation = value;
		}

		public global::Quaratia.Geometry.Vector2D Oc7X()
		{
			return _savedScrollOrigin;
		}

		private void SetSavedScrollOrigin(global::Quaratia.Geometry.Vector2D value)
		{
			_savedScrollOrigin = value;
		}

		private void EnterStatesView()
		{
			SetSavedScrollLocation(Editor.ScrollLocation);
			SetSavedScrollOrigin(Editor.ScrollOrigin);

			cywb.aywj.X1ei settings = Client.DocumentSettings.jyw0(Dc73().bORZ());
			if (settings != null)
			{
				Editor.ScrollOrigin = settings.ScrollOrigin;
				Editor.ScrollLocation = settings.ScrollLocation;
			}
			else
			{
				global::Quaratia.Geometry.Vector2D origin = GetContentOrigin();
				Editor.ScrollOrigin = origin;
				Editor.ScrollLocation = origin;
			}
		}

		private void RestoreSavedScroll()
		{
			if (!Oc7X().HasNaN)
			{
				Editor.ScrollOrigin = Oc7X();
				SetSavedScrollOrigin(global::Quaratia.Geometry.Vector2D.NaN);
			}
			if (!Pc7e().HasNaN)
			{
				Editor.ScrollLocation = Pc7e();
				SetSavedScrollLocation(global::Quaratia.Geometry.Vector2D.NaN);
			}
		}

		public void Fck5()
		{
			// Handlers are detached first. Diagram locations are then zeroed, and zones and
			// proxies are torn down.
			ILat();
			ResetDiagramLocations();
			Dc73().rIPI(true, true);
			RemoveBoardZones();
			DisposeProxies();
			eVaz.mVap.OVRL<ecly.jclI>(HotZones, zone => zone.Visible = false);
			if (!Client.NTI())
				RestoreSavedScroll();
		}

		/// <summary>
		/// Always true, so the row-alignment pass in LayoutDiagrams runs unless the panel has
		/// FitToContent.
		/// </summary>
		private static bool AlignRows { get { return true; } }

		/// <summary>
		/// Returns true only when some diagram moved. In the edit-provider validation state it only
		/// makes sure this mode is registered with the editor. When tracking is on and a layout
		/// already exists, the scroll shifts by the current diagram's move so the diagram stays put
		/// on screen.
		/// </summary>
		private bool ArrangeStates(bool trackCurrent = false)
		{
			if (Client.ValidateEditProvider)
			{
				if (!Editor.AcAA(this))
					Editor.BcAU(this);
				return false;
			}
			if (Dc73() == null)
				return false;
			if (!Dc73().InAllStatesMode)
				return false;

			global::Quaratia.Geometry.Vector2D offset;
			if (!LayoutDiagrams(trackCurrent, out offset))
				return false;

			if (!offset.IsZero && _arranged)
				Editor.ScrollLocation += offset;

			Editor.BcA1();
			Editor.UpdateEditors();
			_arranged = true;
			return true;
		}

		/// <summary>
		/// Lays diagrams out as a flow, 70 apart. With panel origin (0,0) at zoom 1 the content
		/// origin is (-50,-100); a view width of 1000 gives rightLimit 950. Widths 400, 400 and 300
		/// are placed at x=0 and x=470. The third would start at 940 and end at 1240, past 950, so
		/// it wraps to x=0 at y = rowHeight + 70.
		/// </summary>
		private bool LayoutDiagrams(bool trackCurrent, out global::Quaratia.Geometry.Vector2D offset)
		{
			global::Geometry.Rect viewBounds = Editor.ycT3();
			double viewWidth = viewBounds.Width;
			global::Quaratia.Geometry.Vector2D contentOrigin = GetContentOrigin();
			double rightLimit = contentOrigin.X + viewWidth;
			global::Quaratia.Geometry.Vector2D panelOrigin = Dc73().nI4W();
			double left = panelOrigin.X;
			double x = left;
			double y = panelOrigin.Y;
			int gap = 70;
			double rowHeight = 0d;
			offset = global::Quaratia.Geometry.Vector2D.Zero;
			bool changed = false;

			foreach (SyMy.ByMI diagram in Dc73().PanelDiagrams)
			{
				global::Geometry.Rect diagramBounds = diagram.mL6S();
				global::Geometry.Size2D size = diagramBounds.Size;
				// The x != left test keeps at least one diagram in each row, even when that
				// diagram is wider than the limit.
				if (x != left && x + size.Width > rightLimit)
				{
					x = left;
					y = y + rowHeight + gap;
					rowHeight = 0d;
				}
				rowHeight = global::Utilities.Numerics.NumericExtensions.Max(rowHeight, size.Height);

				global::Geometry.Rect bounds = diagram.BoundingRect;
				// A negative bounding-rect X or Y is compensated for, so the diagram's content
				// starts at (x, y).
				double locationX = bounds.X < 0d ? x - bounds.X : x;
				double locationY = bounds.Y < 0d ? y - bounds.Y : y;
				global::Quaratia.Geometry.Vector2D location = new global::Quaratia.Geometry.Vector2D(locationX, locationY) - panelOrigin;

				if (diagram.qyMS != location)
				{
					changed = true;
					// The offset is taken before qyMS changes, so it measures how far the current
					// diagram moves.
					if (trackCurrent && diagram == Dc73().CurrentPanelDiagram)
						offset = location - diagram.qyMS;
					diagram.qyMS = location;
				}
				x = x + size.Width + gap;
			}

			if (!AlignRows)
				return changed;
			if (Dc73().FitToContent)
				return changed;

			// Second pass over the diagrams, grouped by mL6S().Y. A group with one member has
			// nothing to align with.
			foreach (sVPy.lVPc<double, SyMy.ByMI> row in eVaz.mVap.RV7y<SyMy.ByMI, double>(Dc73().PanelDiagrams, panel => panel.mL6S().Y))
			{
				if (eVaz.mVap.Count((object)row) <= 1)
					continue;

				double top = eVaz.mVap.IVC2<SyMy.ByMI, double>(row, panel => panel.lyML().Y);
				foreach (SyMy.ByMI diagram in row)
				{
					global::Geometry.Rect rect = diagram.lyML();
					// A diagram above the group's top is moved down by the difference: with top
					// 120 and rect.Y 100, the delta is (0, 20).
					if (!(rect.Y < top))
						continue;

					changed = true;
					global::Quaratia.Geometry.Vector2D delta = new global::Quaratia.Geometry.Vector2D(0d, top - rect.Y);
					// Shifts from several diagrams can add up into the tracked offset.
					if (trackCurrent && diagram.EIRL())
						offset = offset + delta;
					diagram.qyMS = diagram.qyMS + delta;
				}
			}

			return changed;
		}

		private void ResetDiagramLocations()
		{
			eVaz.mVap.OVRL<SyMy.ByMI>(Dc73().PanelDiagrams, diagram => diagram.qyMS = global::Quaratia.Geometry.Vector2D.Zero);
			// Clearing _arranged means the next arrangement does not shift the scroll.
			_arranged = false;
		}

		private IEnumerable<zcCs.ccCF> BoardZones
		{
			get { return eVaz.mVap.qVk1<zcCs.ccCF>(HotZones); }
		}

		internal zcCs.ccCF fc7k()
		{
			return eVaz.mVap.vV7G<zcCs.ccCF>(BoardZones, new pVaY.jVai<zcCs.ccCF>(IsCurrentDiagramZone));
		}

		private void CreateBoardZones()
		{
			foreach (SyMy.ByMI diagram in Dc73().PanelDiagrams)
			{
				zcCs.ccCF zone = new zcCs.ccCF(this, diagram);
				fcSK(zone);
			}
		}

		private void RemoveBoardZones()
		{
			// lVD1 takes a list before the loop, because LcSl changes the hot zones being
			// enumerated.
			foreach (zcCs.ccCF zone in eVaz.mVap.lVD1<zcCs.ccCF>(BoardZones))
			{
				zone.ucCB(null);
				LcSl(zone);
			}
		}

		private void CreateProxies()
		{
			foreach (SyMy.ByMI diagram in Dc73().PanelDiagrams)
			{
				_proxies[diagram] = new fcDL.fcDq(Editor, this, diagram);
			}
		}

		private void DisposeProxies()
		{
			eVaz.mVap.VVkz<fcDL.fcDq>(AllProxies);
			// Clearing the map lets the next CreateProxies start from an empty set.
			_proxies.Clear();
		}

		internal void jc7r(double percentX, double percentY, global::Quaratia.Geometry.Vector2D location)
		{
			ResizeZones.ForEach(zone => zone.HcDw(percentX, percentY, location));
		}

		internal void sc7g()
		{
			ResizeZones.ForEach(zone => zone.JLkD(true));
			ClearResizeZones();
		}

		/// <summary>
		/// Does nothing without an active resize. Otherwise the active zone's edit and every
		/// follower's edit are combined into one CompositeEdit inside a single edit scope. pcSa
		/// then receives it together with the execute flag.
		/// </summary>
		internal void Gc7N(bool execute = true)
		{
			if (ActiveResizeZone == null)
				return;

			using (Client.BeginEdit(true, null))
			{
				v1Gq.CompositeEdit edit = new v1Gq.CompositeEdit(new R1w1.D1wy[] { ActiveResizeZone.KcDo() });
				ActiveResizeZone.RVEU(true, false, false);
				foreach (LcDE.OcDG zone in ResizeZones)
				{
					edit.Add(zone.KcDo());
					zone.RVEU(true, false, true);
				}
				pcSa(edit, execute);
				ClearResizeZones();
			}
		}

		private void ClearResizeZones()
		{
			ActiveResizeZone = null;
			ResizeZones = null;
		}

		/// <summary>
		/// The proxy being dragged supplies the active zone. Followers are the zones at the same
		/// handle position on every other proxy that pass McDf, and each one is started at
		/// location.
		/// </summary>
		public void Nc7V(fcDL.fcDq proxy, Quaratia.Platform.Position selectionPosition, global::Quaratia.Geometry.Vector2D location)
		{
			ActiveResizeZone = (object)proxy.WcaV(selectionPosition) as LcDE.OcDG;

			IEnumerable<LcDE.OcDG> zones = eVaz.mVap.Select<fcDL.fcDq, LcDE.OcDG>(
				eVaz.mVap.CVkx<fcDL.fcDq>(AllProxies, ext => !ReferenceEquals(ext, proxy)),
				ext => (object)ext.WcaV(selectionPosition) as LcDE.OcDG);
			ResizeZones = eVaz.mVap.lVD1<LcDE.OcDG>(eVaz.mVap.CVkx<LcDE.OcDG>(zones, zone => zone.McDf()));

			ResizeZones.ForEach(zone => zone.OVG4(location, true, true));
		}

		/// <summary>
		/// Sets each proxy's object bounds to size along one axis. A width of 300 with size 360
		/// gives delta 60, which becomes a bottom-right resize of (60, 0). Deltas within 1e-05 are
		/// skipped.
		/// </summary>
		public void Oc7I(bool horizontal, double size, bool keepRatio)
		{
			bool combineEdits;
			// Edits are always combined unless P1zs is false and f1zR is set; in that case they
			// are combined only when LastResizeEdit is null.
			if (!Y1pD.T1p7.P1zs() && Y1pD.T1p7.f1zR)
				combineEdits = LastResizeEdit == null;
			else
				combineEdits = true;
			Y1pD.T1p7.e1z9(false);

			using (Client.BeginEdit(true, null))
			{
				List<R1w1.D1wy> edits = new List<R1w1.D1wy>();
				Quaratia.Platform.Orientation orientation = horizontal ? Quaratia.Platform.Orientation.Horizontal : Quaratia.Platform.Orientation.Vertical;
				zVPW.PVPe<eI6b.FI6j> resizedObjects = new zVPW.PVPe<eI6b.FI6j>();

				foreach (fcDL.fcDq proxy in AllProxies)
				{
					vyxV.tyxc objects = proxy.GLkk();
					if (objects.IsEmpty())
						continue;

					global::Geometry.Rect bounds = eIpl.DiagramObjectExtensions.BoundingBox(objects).mFcV();
					double current = horizontal ? bounds.Width : bounds.Height;
					double delta = size - current;
					if (global::Utilities.Numerics.NumericExtensions.IsZero(delta, 1e-05))
						continue;

					LcDE.OcDG resize = (object)proxy.WcaV(Quaratia.Platform.Position.BottomRight) as LcDE.OcDG;
					resize.OVG4(global::Quaratia.Geometry.Vector2D.Zero, false, true);
					double deltaX = horizontal ? delta : 0d;
					double deltaY = horizontal ? 0d : delta;
					resize.RVGJ(deltaX, deltaY, global::Quaratia.Geometry.Vector2D.Zero, true, keepRatio, orientation, true);

					if (combineEdits)
						edits.Add(resize.KcDo());
					else
						eVaz.mVap.OVRL<eI6b.FI6j>(objects, obj => resizedObjects.Add(obj));

					resize.RVEU(false, false, true);
				}

				// Combined edits go to the editor as one edit and are remembered. Otherwise the
				// affected diagrams are passed to l9T and a SIZE and LOCATION property change is
				// raised.
				if (combineEdits)
				{
					R1w1.D1wy edit = O1GB.CompositeEditExtensions.Combine(edits);
					LastResizeEdit = edit;
					Editor.ycM1(edit, false);
					return;
				}

				Client.l9T(eIpl.DiagramObjectExtensions.Diagrams(resizedObjects));
				Editor.Controller.SMdf(new QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName>((IEnumerable<Quaratia.Constants.PName>)new Quaratia.Constants.PName[] { Quaratia.Constants.PName.SIZE, Quaratia.Constants.PName.LOCATION }));
			}
		}

		public void dc7y(SyMy.ByMI diagram)
		{
			zcCs.ccCF zone = eVaz.mVap.vV7G<zcCs.ccCF>(BoardZones, new pVaY.jVai<zcCs.ccCF>(z => z.mcCi() == diagram));
			if (zone != null)
				zone.Visible = false;

			// Hiding the current diagram also hides the three state zones.
			if (diagram == Editor.rcbX())
			{
				tc7B().Visible = false;
				Fc7b().Visible = false;
				Tc7T().Visible = false;
			}
		}

		public void wc71()
		{
			tc7B().Visible = true;
			Fc7b().Visible = true;
			Tc7T().Visible = true;

			foreach (zcCs.ccCF zone in eVaz.mVap.gVkc<zcCs.ccCF>(BoardZones, z => z.Visible))
			{
				zone.Visible = true;
				zone.pcCH();
			}
		}

		public override void QLaw()
		{
			// Each subscription here has a matching removal in ILat, so the two lists must change
			// together.
			Editor.tci1(new EventHandler(OnEditorViewChanged));
			Editor.aciV(new EventHandler(OnEditorViewChanged));
			Editor.FciL(new EventHandler(OnEditorChanged));
			Editor.mci9(new EventHandler<V15o.N15m<R1w1.D1wy>>(OnEditCommitted));
			Client.QLna().Team.t1XD(new EventHandler<uymb.jymj>(OnTeamChanged));
			Client.Controller.iMmc(new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName>>(OnPropertiesChanged));
			Client.aLeM(new EventHandler(OnClientStateChanged));

			Dc73().PanelStateAdded += OnPanelStateAdded;
			Dc73().PanelStatesRemoved += OnPanelStatesRemoved;
			Dc73().PanelStateMoved += OnPanelStateMoved;
			Dc73().Resized += OnPanelResized;

			base.QLaw();
		}

		public override void ILat()
		{
			Editor.mciU(new EventHandler(OnEditorViewChanged));
			Editor.SciI(new EventHandler(OnEditorViewChanged));
			Editor.GciF(new EventHandler(OnEditorChanged));
			Editor.eciH(new EventHandler<V15o.N15m<R1w1.D1wy>>(OnEditCommitted));
			Client.QLna().Team.r1XC(new EventHandler<uymb.jymj>(OnTeamChanged));
			Client.Controller.tMmV(new EventHandler<QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName>>(OnPropertiesChanged));
			Client.jLeq(new EventHandler(OnClientStateChanged));

			Dc73().PanelStateAdded -= OnPanelStateAdded;
			Dc73().PanelStatesRemoved -= OnPanelStatesRemoved;
			Dc73().PanelStateMoved -= OnPanelStateMoved;
			Dc73().Resized -= OnPanelResized;

			base.ILat();
		}

		private void OnPanelResized(object sender, EventArgs e)
		{
			RefreshBoardZones();
		}

		private void OnEditorChanged(object sender, EventArgs e)
		{
			RefreshBoardZones();
		}

		private void OnEditCommitted(object sender, V15o.N15m<R1w1.D1wy> e)
		{
			RestartArrangeTimer();
		}

		private void OnClientStateChanged(object sender, EventArgs e)
		{
			wc71();
		}

		private void OnArrangeTimerTick(object sender, EventArgs e)
		{
			if (ArrangeStates(true))
				RefreshBoardZones();
		}

		private void OnPropertiesChanged(object sender, QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> e)
		{
			// Only size, location, visibility or rotation changes lead to a rearrangement.
			if (eVaz.mVap.CVRM<Quaratia.Constants.PName>(e.Tooltip, new Quaratia.Constants.PName[] { Quaratia.Constants.PName.SIZE, Quaratia.Constants.PName.LOCATION, Quaratia.Constants.PName.VISIBLE, Quaratia.Constants.PName.ROTATION }))
			{
				if (!Client.ValidateEditProvider)
				{
					RestartArrangeTimer();
					return;
				}
				// In the edit-provider validation state, the zones of the current diagram are
				// hidden instead of rearranging.
				dc7y(Dc73().CurrentPanelDiagram);
			}
		}

		/// <summary>
		/// Deletion needs editable states, Ncbn, a current state, and at least two states, so the
		/// last state can never be deleted.
		/// </summary>
		public override bool jLaC()
		{
			if (!Nc7m())
				return false;
			if (!Editor.Ncbn())
				return false;
			if (Dc73().CurrentPanelState == null)
				return false;
			return Dc73().NumberOfPanelStates > 1;
		}

		public override bool Delete()
		{
			yc7F();
			return true;
		}

		internal void yc7F()
		{
			Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit edit = Quaratia.DocumentModel.Objects.DynamicPanelStatesEdit.Ny7L(new cyM2.syMJ[] { Dc73().CurrentPanelState });
			int nextIndex;
			// Selects a neighbour before the deletion runs. With 3 states, deleting index 2
			// selects index 1, and deleting index 0 selects index 1.
			if (Dc73().CurrentPanelIndex == Dc73().NumberOfPanelStates - 1)
				nextIndex = Dc73().CurrentPanelIndex - 1;
			else
				nextIndex = Dc73().CurrentPanelIndex + 1;
			Editor.RcLH(Dc73().GetPanelDiagram(nextIndex), null);
			Editor.ycM1(edit, true);
		}

		private void RestartArrangeTimer()
		{
			// Stopping before starting makes the timer wait a full interval again.
			_arrangeTimer.Stop();
			_arrangeTimer.Start();
		}

		public void QLS6()
		{
			// The current diagram is tracked only when NTI is false.
			if (Dc73() != null && ArrangeStates(!Client.NTI()))
				RefreshBoardZones();
		}

		protected void Jc79(bool disposing)
		{
			// Repeated calls do nothing after the first.
			if (_disposed)
				return;

			if (disposing)
			{
				RemoveBoardZones();
				_arrangeTimer.Dispose();
				Lc1K.Mc1u editor = Editor;
				if (editor != null)
					editor.ucAO(this);
			}
			_disposed = true;
		}

		public void Dispose()
		{
			Jc79(true);
			GC.SuppressFinalize(this);
		}

		private bool IsCurrentDiagramZone(zcCs.ccCF zone)
		{
			return zone.mcCi() == Editor.rcbX();
		}
	}
}
