using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using G2e;
using Guides;
using gxqi;
using nxAg;
using PM6;
using TYi;

namespace pM1
{
	/// <summary>
	/// The editor mode that owns the ruler guides: one hot zone per model guide of the page and
	/// the diagram, two fixed page-size guides, and a hidden preview guide for dragging out of a
	/// ruler.
	/// </summary>
	public class mM5 : cSr.DiagramMode
	{
		private VJc.ProjectDocument page;
		public readonly UWK Ty0n;
		private readonly Dictionary<RulerGuide, UWK> guideZones;
		private readonly UWK pageHeightGuide;
		private readonly UWK pageWidthGuide;
		private readonly List<UWK> selectedGuides;
		private static bool removingGuide;
		private NxAU pageGuideColor;
		private NxAU globalGuideColor;
		private NxAU adaptiveGuideColor;
		private NxAU printGuideColor;
		private readonly rVz.qVm selectionChanged;
		private Guid pageWidthGuideId;
		private Guid pageHeightGuideId;
		private pJE.tJh currentDiagram;

		public class UWK : ISP.ModeHotZone
		{
			private readonly mM5 owner;
			private static bool wasDragging;
			private readonly bool isPageSizeGuide;
			private bool showLocation;
			private NxAU color;
			private RulerGuide guide;
			private Orientation orientation;
			private double position;

			private bool IsPageSizeGuide() { return isPageSizeGuide; }
			public bool eyUH() { return showLocation || pdN.Yd3.ShowGuideLocations; }
			internal NxAU Color
			{
				get
				{
					return color;
				}
				private set
				{
					if (color == value)
					{
						return;
					}
					color = value;
					OnChanged();
				}
			}
			public RulerGuide DyU5()
			{
				return guide;
			}
			internal void SetGuide(RulerGuide newGuide)
			{
				guide = newGuide;
				UpdateColor();
			}
			/// <summary>
			/// The checks run in order, so a guide that matches more than one kind gets the print
			/// colour first, then the adaptive colour, then the global colour.
			/// </summary>
			private void UpdateColor()
			{
				if (DyU5().IsPrint())
				{
					SetOrder(20481);
					Color = owner.PrintGuideColor;
				}
				else if (DyU5().IsAdaptive())
				{
					SetOrder(20482);
					Color = owner.AdaptiveGuideColor;
				}
				else if (DyU5().IsGlobal())
				{
					SetOrder(20483);
					Color = owner.GlobalGuideColor;
				}
				else
				{
					SetOrder(20484);
					Color = owner.PageGuideColor;
				}
			}
			public UWK(mM5 owner, bool isPageSizeGuide = false)
				: base(owner)
			{
				showLocation = pdN.Yd3.ShowGuideLocations;
				this.owner = owner;
				this.isPageSizeGuide = isPageSizeGuide;
				SetOrder(20485);
				Color = pdN.Yd3.SelectedGuideColor;
			}
			private bool IsGlobal()
			{
				if (IsPreview())
				{
					// The preview guide counts as global only while it is dragged out of a ruler
					// with Control held; that drag is not written yet, so here it never is.
					return false;
				}
				return DyU5().IsGlobal();
			}
			private bool IsAdaptive() { return DyU5() != null && DyU5().IsAdaptive(); }
			private bool IsPrint() { return DyU5() != null && DyU5().IsPrint(); }
			private bool IsInCurrentView() { return DyU5() == null || DyU5().AppliesTo(owner.AdaptiveViewSet, owner.View); }
			public override bool Visible
			{
				get
				{
					// Page-size guides follow the print or adaptive toggle, depending on whether
					// the page collection holds their guide, and ignore base visibility.
					if (IsPageSizeGuide())
					{
						if (owner.IsPageSizeModelGuide(DyU5()))
						{
							return owner.GetEditor().ShowPrintGuides;
						}
						return owner.GetEditor().ShowAdaptiveGuides;
					}
					if (base.Visible)
					{
						if (IsInCurrentView())
						{
							if (IsGlobal())
							{
								return owner.GetEditor().ShowGlobalGuides;
							}
							return owner.GetEditor().ShowPageGuides;
						}
					}
					return false;
				}
				set
				{
					base.Visible = value;
				}
			}
			protected override ScalingMode GetScalingMode()
			{
				return ScalingMode.FixedUpperLeft;
			}
			internal void RefreshColor()
			{
				if (IsSelected())
				{
					SetOrder(20485);
					Color = pdN.Yd3.SelectedGuideColor;
				}
				else
				{
					UpdateColor();
				}
			}
			public override int GetPriority()
			{
				// The draw order depends on the colour code. Every code passed to SetOrder is
				// above 20480, so the result stays positive.
				return (GetOrder() - 20480) * base.GetPriority();
			}
			public override void Render(Ix7j.jx7C graphics)
			{
				// Adaptive guides are drawn only when horizontal. Vertical adaptive guides are
				// never drawn.
				if (IsAdaptive() && a2K.Vertical(Orientation))
				{
					return;
				}
				Qxqy bounds = GetDeviceRect(graphics);
				using (exQj.dxQC.fm6d(graphics, default(global::Geometry.Vector2D)))
				{
					var pen = new global::Strokes.StrokePen(Color, 1.0);
					if (IsAdaptive())
					{
						a2K.bvxH(pen, LineStyle.MediumDash);
					}
					if (a2K.Vertical(Orientation))
					{
						graphics.oCyy(pen, bounds.X, bounds.Y, bounds.X, bounds.Bottom);
					}
					else
					{
						graphics.oCyy(pen, bounds.X, bounds.Y, bounds.Right, bounds.Y);
					}
				}
			}
			public Orientation Orientation
			{
				get
				{
					return orientation;
				}
				set
				{
					orientation = value;
				}
			}
			public double Value
			{
				get
				{
					return position;
				}
				set
				{
					position = value;
					UpdateBounds();
				}
			}
			public override void OnChanged()
			{
				base.OnChanged();
				InvalidateRulers();
			}
			/// <summary>
			/// A vertical guide is marked on the horizontal ruler, a horizontal one on the
			/// vertical ruler.
			/// </summary>
			private void InvalidateRulers()
			{
				if (a2K.Vertical(Orientation))
				{
					Editor.uywo.Invalidate(false, false);
				}
				else
				{
					Editor.pyw8.Invalidate(false, false);
				}
			}
			private bool IsPreview()
			{
				return DyU5() == null;
			}
			public bool IsLocked
			{
				get
				{
					// Page-size guides are always locked and the ruler preview guide never is.
					if (IsPageSizeGuide())
					{
						return true;
					}
					if (IsPreview())
					{
						return false;
					}
					if (owner.GetEditor().LockGuides)
					{
						return true;
					}
					return DyU5().Locked;
				}
			}
			public override MovementFreedom GetMovementFreedom()
			{
				if (IsLocked)
				{
					return MovementFreedom.None;
				}
				return base.GetMovementFreedom();
			}
			private bool IsSelected()
			{
				return owner.selectedGuides.Contains(this);
			}
			/// <summary>
			/// True after a guide drag while the guide is not being dragged off for removal.
			/// </summary>
			public static bool JyYm()
			{
				return wasDragging && !removingGuide;
			}
			internal void UpdateBounds()
			{
				double location = qyYB();
				Qxqy bounds;
				if (!a2K.Vertical(Orientation))
				{
					// A guide is 3 units thick and runs across the whole editor area along its own
					// axis.
					bounds = new Qxqy(RMZ.GMrN().X, location, RMZ.iMrz().Width, 3.0);
				}
				else
				{
					bounds = new Qxqy(location, RMZ.GMrN().Y, 3.0, RMZ.iMrz().Height);
				}
				SetRectangle(bounds);
				InvalidateRulers();
			}
			public double qyYB()
			{
				// Screen position of the guide. For example, a value of 100 with an origin X of 20
				// draws a vertical guide at 80.
				return Value - GetOriginOffset();
			}
			private double GetOriginOffset()
			{
				// Only global, adaptive and print guides are measured from the diagram origin.
				// Page guides use 0.
				if (!IsGlobal() && !IsAdaptive() && !IsPrint())
				{
					return 0.0;
				}
				pJE.tJh diagram = owner.currentDiagram;
				if (diagram == null)
				{
					return 0.0;
				}
				global::Geometry.Vector2D origin = diagram.xCFm();
				if (a2K.Vertical(Orientation))
				{
					return origin.X;
				}
				return origin.Y;
			}
		}

		internal RMZ GetEditor()
		{
			return (RMZ)Editor;
		}

		/// <summary>
		/// Filters hot zones to guide zones, without the ruler preview guide.
		/// </summary>
		private IEnumerable<UWK> GetGuideZones()
		{
			return HotZones.OfType<UWK>().Where(IsNotNewGuide);
		}
		public NxAU PageGuideColor
		{
			get
			{
				return pageGuideColor;
			}
			set
			{
				pageGuideColor = value;
				foreach (RulerGuide guide in GetGuides(GetGuideZones()).Regular().Where(g => !g.IsGlobal()))
				{
					guideZones[guide].RefreshColor();
				}
			}
		}
		public NxAU GlobalGuideColor
		{
			get
			{
				return globalGuideColor;
			}
			set
			{
				globalGuideColor = value;
				// Only global guides are repainted here. PageGuideColor above uses the opposite
				// filter.
				foreach (RulerGuide guide in GetGuides(GetGuideZones()).Regular().Where(g => g.IsGlobal()))
				{
					guideZones[guide].RefreshColor();
				}
			}
		}
		public NxAU AdaptiveGuideColor
		{
			get
			{
				return adaptiveGuideColor;
			}
			set
			{
				adaptiveGuideColor = value;
				foreach (RulerGuide guide in GetGuides(GetGuideZones()).Adaptive())
				{
					guideZones[guide].RefreshColor();
				}
			}
		}
		public NxAU PrintGuideColor
		{
			get
			{
				return printGuideColor;
			}
			set
			{
				printGuideColor = value;
				foreach (RulerGuide guide in GetGuides(GetGuideZones()).Print())
				{
					guideZones[guide].RefreshColor();
				}
			}
		}
		[SpecialName]
		public void Yy0e(EventHandler handler)
		{
			selectionChanged.Add(handler, true);
		}
		private void OnSelectionChanged(EventArgs e)
		{
			selectionChanged.Raise(this, e);
		}
		public mM5(RMZ editor, uxCs.jxTz menuSource)
			: base(editor, true)
		{
			selectedGuides = new List<UWK>();
			pageGuideColor = pdN.Yd3.PageGuideColor;
			globalGuideColor = pdN.Yd3.GlobalGuideColor;
			adaptiveGuideColor = pdN.Yd3.AdaptiveGuideColor;
			printGuideColor = pdN.Yd3.PrintGuideColor;
			selectionChanged = new rVz.qVm();
			pageWidthGuideId = Guid.Empty;
			pageHeightGuideId = Guid.Empty;
			guideZones = new Dictionary<RulerGuide, UWK>();
			// The preview guide starts hidden and is shown only while a guide is dragged out of a
			// ruler.
			UWK newGuide = new UWK(this, false);
			newGuide.Visible = false;
			Ty0n = newGuide;
			AddHotZone(newGuide);
			editor.uywo.yykY(this);
			editor.pyw8.yykY(this);
			UWK widthGuide = new UWK(this, true);
			// The page-size guides can never be dragged.
			widthGuide.SetMovementFreedom(MovementFreedom.None);
			widthGuide.Orientation = Orientation.Vertical;
			pageWidthGuide = widthGuide;
			UWK heightGuide = new UWK(this, true);
			heightGuide.SetMovementFreedom(MovementFreedom.None);
			// The height guide keeps the default orientation. Only the width guide is made
			// vertical.
			pageHeightGuide = heightGuide;
		}
		[SpecialName]
		public IEnumerable<UWK> wy0l()
		{
			return GetGuideZones().Where(zone => a2K.Horizontal(zone.Orientation));
		}
		[SpecialName]
		public IEnumerable<UWK> oy0C()
		{
			return GetGuideZones().Where(zone => a2K.Vertical(zone.Orientation));
		}
		private void AddToSelection(IEnumerable<UWK> zones)
		{
			// Selecting a first guide clears the other selection in the editor, so guides and
			// other items are not selected at the same time.
			if (selectedGuides.Count == 0)
			{
				GetEditor().SelectOnlyObject(null, false, true);
			}
			foreach (UWK zone in zones)
			{
				selectedGuides.Add(zone);
				zone.RefreshColor();
			}
			OnSelectionChanged(EventArgs.Empty);
		}
		/// <summary>
		/// Selects the zones of the given model guides, e.g. after an undo of a guide edit.
		/// </summary>
		public void byTY(IEnumerable<RulerGuide> guides)
		{
			SelectOnly(guides.Where(guideZones.ContainsKey).Select(guide => guideZones[guide]));
		}
		private void SelectOnly(IEnumerable<UWK> zones)
		{
			ayTr(false);
			AddToSelection(zones);
		}
		public void ayTr(bool notify = true)
		{
			if (selectedGuides.Count == 0)
			{
				return;
			}
			var previous = new List<UWK>(selectedGuides);
			selectedGuides.Clear();
			foreach (UWK zone in previous)
			{
				zone.RefreshColor();
			}
			if (notify)
			{
				OnSelectionChanged(EventArgs.Empty);
			}
		}
		public void MyTp()
		{
			foreach (UWK zone in GetGuideZones())
			{
				zone.OnChanged();
			}
		}
		public void XyTX()
		{
			foreach (UWK zone in GetGuideZones())
			{
				zone.UpdateBounds();
			}
		}
		private IEnumerable<RulerGuide> GetGuides(IEnumerable<UWK> zones)
		{
			return zones.Select(zone => zone.DyU5());
		}
		[SpecialName]
		public void Ey0D(VJc.ProjectDocument newPage)
		{
			if (page != null)
			{
				// The old page's guides are detached and its page-size guides reset, so no event
				// reaches the canvas for a page it no longer shows.
				DetachGuides(page.DefaultViewDefinitions);
				ResetPageGuides();
			}
			page = newPage;
			if (page == null)
			{
				return;
			}
			AttachGuides(page.DefaultViewDefinitions);
		}
		/// <summary>
		/// Puts the page-size guides at the width and height of the current adaptive view, or of
		/// the page when there is no adaptive view.
		/// </summary>
		public void oyTz()
		{
			double width = 0.0;
			double height = 0.0;
			// Both sizes stay 0 unless there is a page, a diagram and an open page of the
			// matching type. Zero sizes remove the page-size guides.
			if (page != null && Diagram != null && Client.cCAx() is dFt.oFv)
			{
				if (page.bm09() != null && page.CurrentAdaptiveView != null)
				{
					width = page.CurrentAdaptiveView.Width;
					height = page.CurrentAdaptiveView.Height;
				}
				else
				{
					global::Quaratia.SizeD size = RFO.SF0.X0xG(Diagram).Size;
					width = size.Width;
					height = size.Height;
				}
			}
			UpdatePageSizeGuide(pageWidthGuide, width, ref pageWidthGuideId);
			UpdatePageSizeGuide(pageHeightGuide, height, ref pageHeightGuideId);
			if (pageWidthGuide != null)
			{
				pageWidthGuide.OnChanged();
			}
			if (pageHeightGuide != null)
			{
				pageHeightGuide.OnChanged();
			}
		}
		private void UpdatePageSizeGuide(UWK zone, double size, ref Guid guideId)
		{
			// A size within 1e-5 of zero counts as no size. The page-size guide then leaves the
			// page collection and its id resets to Guid.Empty.
			bool hasSize = !global::MathUtilities.MathExtensions.IsZero(size, 1.0E-05);
			bool isShown = HotZones.Contains(zone);
			if (hasSize)
			{
				zone.Value = size;
				// The model stores whole units, so the size is truncated. For example, a size of
				// 612.9 gives a guide value of 612, while the zone keeps 612.9.
				int value = (int)size;
				if (isShown)
				{
					page.DefaultViewDefinitions.GetRulerGuideById(guideId).Value = value;
				}
				else
				{
					// The page-size guide is created only the first time a size appears. Its id is
					// stored so that AddGuide maps the resulting model guide back to the fixed
					// zone.
					var guide = new RulerGuide(page, zone.Orientation, value, true);
					guideId = guide.RulerGuideId;
					page.DefaultViewDefinitions.AddRulerGuides(new[] { guide });
				}
			}
			else if (isShown)
			{
				page.DefaultViewDefinitions.GetRulerGuideById(guideId).Value = 0;
				page.DefaultViewDefinitions.RemoveRulerGuide(page.DefaultViewDefinitions.GetRulerGuideById(guideId));
				guideId = Guid.Empty;
			}
		}
		/// <summary>
		/// Puts the print guides back at the page breaks of the current print setup, after it
		/// was saved (editor's dMnQ, print setup command): the page's old print guides leave its
		/// collection and new ones are added at every multiple of the printable width (vertical)
		/// and height (horizontal) up to the diagram's size, at least at the first break. They are
		/// added as generated guides, so a page change removes them with the page-size guides,
		/// and the collection's events make and drop their zones. The breaks are the ones the
		/// editor snaps to (GetPrintableWidth, GetPrintableHeight); a zero page size gives none.
		/// </summary>
		public void jy0M()
		{
			if (page == null)
			{
				return;
			}
			List<RulerGuide> oldGuides = page.DefaultViewDefinitions.RulerGuides.Print().ToList();
			if (oldGuides.Count > 0)
			{
				page.DefaultViewDefinitions.RemoveRulerGuides(oldGuides);
			}
			if (Diagram == null)
			{
				return;
			}
			global::Quaratia.SizeD size = RFO.SF0.X0xG(Diagram).Size;
			var guides = new List<RulerGuide>();
			AddPrintGuides(guides, Orientation.Vertical, GetEditor().GetPrintableWidth(), size.Width);
			AddPrintGuides(guides, Orientation.Horizontal, GetEditor().GetPrintableHeight(), size.Height);
			if (guides.Count > 0)
			{
				page.DefaultViewDefinitions.AddRulerGuides(guides);
			}
		}
		private void AddPrintGuides(List<RulerGuide> guides, Orientation orientation, double pageSize, double extent)
		{
			if (global::MathUtilities.MathExtensions.IsZero(pageSize, 1.0E-05) || pageSize < 0.0)
			{
				return;
			}
			for (double value = pageSize; value <= Math.Max(extent, pageSize); value += pageSize)
			{
				guides.Add(new RulerGuide(page, orientation, (int)value, false));
			}
		}
		internal bool IsPageSizeModelGuide(RulerGuide guide)
		{
			return page.DefaultViewDefinitions.IsJustAdded(guide);
		}
		private void ResetPageGuides()
		{
			page.DefaultViewDefinitions.RemoveJustAddedRulerGuides();
		}
		private Jm8.Pma View { get { return page.CurrentAdaptiveView; } }
		private gmu.Cmq AdaptiveViewSet { get { return page.bm09(); } }
		public void Hy0T()
		{
			if (currentDiagram != null)
			{
				DetachGuides(currentDiagram.e0tu());
			}
			currentDiagram = Diagram;
			if (currentDiagram == null)
			{
				return;
			}
			// Bounds are recomputed before the guides attach, because the origin offset of global,
			// adaptive and print guides depends on currentDiagram.
			foreach (UWK zone in GetGuideZones())
			{
				zone.UpdateBounds();
			}
			AttachGuides(currentDiagram.e0tu());
		}
		private void AttachGuides(BYW.RulerGuideSpecification guides)
		{
			foreach (RulerGuide guide in guides.RulerGuides)
			{
				AddGuide(guide);
			}
			MyTp();
			guides.RulerGuidesAdded += OnGuidesAdded;
			guides.RulerGuidesRemoved += OnGuidesRemoved;
		}
		private void DetachGuides(BYW.RulerGuideSpecification guides)
		{
			guides.RulerGuidesAdded -= OnGuidesAdded;
			guides.RulerGuidesRemoved -= OnGuidesRemoved;
			// Zones are gathered first and repainted after all removals. The zone list is copied
			// because RemoveZone changes the hot zones being walked.
			var removed = new List<UWK>();
			var guideList = guides.RulerGuides.ToList();
			foreach (UWK zone in GetGuideZones().ToList())
			{
				// Only zones whose guide belongs to the collection being detached are removed.
				// Guides from the other source, page or diagram, stay on the canvas.
				if (!guideList.Contains(zone.DyU5()))
				{
					continue;
				}
				RemoveZone(zone);
				removed.Add(zone);
			}
			foreach (UWK zone in removed)
			{
				zone.OnChanged();
			}
		}
		private void RemoveZone(UWK zone)
		{
			RemoveHotZone(zone);
			guideZones.Remove(zone.DyU5());
			zone.DyU5().ValueChanged = (EventHandler)Delegate.Remove(zone.DyU5().ValueChanged, new EventHandler(OnGuideValueChanged));
			zone.DyU5().LockedChanged = (EventHandler)Delegate.Remove(zone.DyU5().LockedChanged, new EventHandler(OnGuideChanged));
		}
		private void AddGuide(RulerGuide guide)
		{
			UWK zone;
			// Model guides that back the page width and height reuse the two fixed zones, so
			// re-attaching a page does not create duplicate page-size zones.
			if (guide.RulerGuideId == pageWidthGuideId)
			{
				zone = pageWidthGuide;
			}
			else if (guide.RulerGuideId == pageHeightGuideId)
			{
				zone = pageHeightGuide;
			}
			else
			{
				zone = new UWK(this, guide.IsGenerated());
				zone.Orientation = guide.Orientation;
				// A vertical guide may only move horizontally and a horizontal one only
				// vertically.
				zone.SetMovementFreedom(a2K.Vertical(guide.Orientation) ? MovementFreedom.Horizontal : MovementFreedom.Vertical);
			}
			zone.SetGuide(guide);
			zone.Value = guide.Value;
			AddHotZone(zone);
			guideZones[guide] = zone;
			// The handlers are combined here and removed in RemoveGuide and RemoveZone with a new
			// delegate built on the same method, so the pairs cancel out.
			guide.ValueChanged = (EventHandler)Delegate.Combine(guide.ValueChanged, new EventHandler(OnGuideValueChanged));
			guide.LockedChanged = (EventHandler)Delegate.Combine(guide.LockedChanged, new EventHandler(OnGuideChanged));
		}
		private void OnGuidesAdded(object sender, kYe.RulerGuidesEventArgs e)
		{
			foreach (RulerGuide guide in e.Guides)
			{
				AddGuide(guide);
			}
		}
		private void OnGuidesRemoved(object sender, kYe.RulerGuidesEventArgs e)
		{
			foreach (RulerGuide guide in e.Guides)
			{
				RemoveGuide(guide);
			}
		}
		private void RemoveGuide(RulerGuide guide)
		{
			guide.ValueChanged = (EventHandler)Delegate.Remove(guide.ValueChanged, new EventHandler(OnGuideValueChanged));
			guide.LockedChanged = (EventHandler)Delegate.Remove(guide.LockedChanged, new EventHandler(OnGuideChanged));
			// The indexer throws if the guide was never added. Removal events must only name
			// guides that this canvas attached.
			UWK zone = guideZones[guide];
			zone.Visible = false;
			RemoveHotZone(zone);
			guideZones.Remove(guide);
		}
		private void OnGuideValueChanged(object sender, EventArgs e)
		{
			RulerGuide guide = (RulerGuide)sender;
			UWK zone = guideZones[guide];
			zone.Value = guide.Value;
		}
		private void OnGuideChanged(object sender, EventArgs e)
		{
			RulerGuide guide = (RulerGuide)sender;
			UWK zone = guideZones[guide];
			zone.OnChanged();
		}
		public override cSr.IDiagramEditor Editor
		{
			get
			{
				return base.Editor;
			}
			set
			{
				// Any editor selection change clears the guide selection, matching how selecting a
				// guide clears the shape selection.
				if (Editor != null)
				{
					GetEditor().RemoveHandlerOne(new EventHandler(OnEditorChanged));
				}
				base.Editor = value;
				if (Editor == null)
				{
					return;
				}
				GetEditor().hMzf(new EventHandler(OnEditorChanged));
			}
		}
		private void OnEditorChanged(object sender, EventArgs e)
		{
			ayTr(true);
		}
		/// <summary>
		/// The preview guide dragged out of a ruler is a hot zone too, so every list of real guides
		/// filters it out here.
		/// </summary>
		private bool IsNotNewGuide(UWK zone) { return (object)zone != (object)Ty0n; }
	}
}
