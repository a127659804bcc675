/*
 * Holds the main form's view options and its selection helpers. Most option setters return early
 * only when both a private backing field and the shared settings object pdN.Yd3 already hold the
 * new value. Otherwise they write both and call a refresh routine such as UpdateMasks,
 * UpdateGridSize or UpdateToolsForeground. Several getters AND the stored setting with
 * !IsHijacked(), so they read false while IsHijacked() is true, whatever was stored. The selection
 * members all wrap the Selection held in FcBv.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using Quaratia;
using Quaratia.Client;
using Quaratia.Forms;
using Quaratia.Dashboard;
using Quaratia.IO;
using Quaratia.IO.IO;
using Quaratia.IO.OfflineFileStore;
using Quaratia.Client.DatasetWidget;
using Quaratia.RP.Dashboard;
using Quaratia.Widgetry;
using Quaratia.Platform;

namespace Quaratia {
	public partial class MainForm {
		public bool ShowFlowchartConnectorTypes {
			get => bcBG;
			// Connectors are refreshed only when the option is turned off; turning it on just
			// stores the value.
			set {
				bcBG = value;
				if(!bcBG) RefreshConnectors(true);
			}
		}
		public bool MaskHiddenObjects {
			get => pdN.Yd3.MaskHiddenObjects && !IsHijacked();
			set {
				// The early return needs both the field and pdN.Yd3 to match, so if either one
				// differs, both are rewritten and the refresh runs.
				if(PcBE == value && pdN.Yd3.MaskHiddenObjects == value) return;
				PcBE = value;
				pdN.Yd3.MaskHiddenObjects = value;
				// Unlike the other mask options, this one also resets masks on master-owned
				// objects before UpdateMasks, but only when a diagram is loaded.
				if(Diagram != null) SetObjectMasks(DiagramObjects.Where(x => x.IsMasterOwned), null);
				UpdateMasks();
			}
		}
		public bool MaskMasters {
			get => pdN.Yd3.MaskMasters && !IsHijacked();
			set {
				if(LcBw == value && pdN.Yd3.MaskMasters == value) return;
				LcBw = value;
				pdN.Yd3.MaskMasters = value;
				UpdateMasks();
			}
		}
		public bool MaskDynamicPanels {
			get => pdN.Yd3.MaskDynamicPanels && !IsHijacked();
			set {
				if(fcBt == value && pdN.Yd3.MaskDynamicPanels == value) return;
				fcBt = value;
				pdN.Yd3.MaskDynamicPanels = value;
				UpdateMasks();
			}
		}
		public bool MaskRepeaters {
			get => pdN.Yd3.MaskRepeaters && !IsHijacked();
			set {
				if(KcBd == value && pdN.Yd3.MaskRepeaters == value) return;
				KcBd = value;
				pdN.Yd3.MaskRepeaters = value;
				UpdateMasks();
			}
		}
		public bool MaskHyperlinks {
			get => pdN.Yd3.MaskHyperlinks && !IsHijacked();
			set {
				if(hcBm == value && pdN.Yd3.MaskHyperlinks == value) return;
				hcBm = value;
				pdN.Yd3.MaskHyperlinks = value;
				UpdateMasks();
			}
		}
		public bool MaskImageMaps {
			get => pdN.Yd3.MaskImageMaps && !IsHijacked();
			set {
				if(EcBh == value && pdN.Yd3.MaskImageMaps == value) return;
				EcBh = value;
				pdN.Yd3.MaskImageMaps = value;
				UpdateMasks();
			}
		}

		public DiagramPoint CursorPosition {
			get { return HciR.GetPosition(); }
		}

		public bool ShowFootnotes {
			get => pdN.Yd3.ShowFootnotes && !IsHijacked();
			set {
				if(ucBo == value && pdN.Yd3.ShowFootnotes == value) return;
				ucBo = value;
				pdN.Yd3.ShowFootnotes = value;
				// With no diagram loaded, the value is stored but the canvas is not repainted and
				// footnotes are not updated.
				if(Diagram != null) {
					GetCanvas().Invalidate();
					UpdateFootnotes();
				}
			}
		}

		public void InvalidateCanvas()
		{
			GetCanvas().Invalidate();
		}

		public IDiagramController Controller => Client.Controller;

		public Selection Selection => FcBv;

		public Selection SelectionFromView {
			// Builds a new Selection object from the current one, while SelectionByReference hands
			// back the live instance itself.
			get { return new Selection(Selection); }
		}

		public Selection SelectionByReference {
			get { return Selection; }
		}

		public IEnumerable<DiagramObject> GetSelectedDiagramObjects(bool includeInternal = true)
		{
			return Selection.GetDiagramObjects(includeInternal);
		}

		public IEnumerable<DiagramObject> SelectedObjects {
			get { return Selection.Where(IsSelectableObject); }
		}

		public IEnumerable<DiagramObject> SelectedContent {
			get { return GetSelectedContent(); }
		}

		public int SelectionCount {
			get { return Selection.Count; }
		}

		public DiagramObject FirstSelected {
			get { return Selection.First(); }
		}

		public bool Selection_GetDiagramIsActOnMaster()
		{
			// True only above 100 selected objects, so exactly 100 gives false and 101 gives true.
			return SelectionCount > 100;
		}

		public bool Selection_Add(DiagramObject content, bool doNotRaise = false, bool includeInternal = false)
		{
			return Selection.Add(content, doNotRaise, includeInternal);
		}

		public bool Selection_Contains(DiagramObject o)
		{
			// Returns false whenever the selection does not hold exactly one object, even if o is
			// among several, so this tests whether o is the sole selected object.
			if(SelectionCount != 1) return false;
			return Selection.Contains(o);
		}

		private bool GetSelectionIsNotPropsOnly(IEnumerable<DiagramObject> objects)
		{
            // True if at least one object is not property-only, and false for an empty sequence.
            return objects.Any(IsNotPropertyOnly);
		}

		public void Selection_RemoveDuplicates()
        {
			ImproveSelection(Selection, false, true);
        }

		public bool ShowRulers {
			get => pdN.Yd3.ShowRulers;
			set {
				if(lcBn == value && pdN.Yd3.ShowRulers == value) return;
				lcBn = value;
				pdN.Yd3.ShowRulers = value;
				UpdateRulersVisibility();
			}
		}

		void UpdateRulersVisibility() {
			// All three ruler controls take the same value; ShowRulers does not consult
			// IsHijacked.
			fciC.Visible =
			RciD.Visible =
			ici7.Visible = ShowRulers;
		}
		
		public bool ShowGrid {
			get {
				// The grid shows only if its setting is on, the zoomed cell width is at least 4,
				// and neither hijack nor suppression applies. With a width of 10, zoom 0.3 gives 3
				// and hides it, while zoom 0.5 gives 5 and shows it. So reading false after
				// setting true is expected.
				if(pdN.Yd3.ShowGrid && GetZoom() * GridSize.Width >= 4 && !IsHijacked() && !IsGridSuppressed()) return true;
				return false;
			}
			set {
				if(ycBe == value && pdN.Yd3.ShowGrid == value) return;
				ycBe = value;
				pdN.Yd3.ShowGrid = value;
				UpdateGridSize();
			}
		}
		
		public bool SnapToGrid {
			get => pdN.Yd3.SnapToGrid;
			// Writes straight through with no equality check and no refresh, as ShowLocSizeTooltip
			// does below.
			set => pdN.Yd3.SnapToGrid = value;
		}
		
		public nxAg.NxAU GridDotColor {
			get => pdN.Yd3.GridDotColor;
			set {
				if(kcB0 == value && pdN.Yd3.GridDotColor == value) return;
				kcB0 = value;
				pdN.Yd3.GridDotColor = value;
				UpdateGridSize();
			}
		}
		
		public nxAg.NxAU GridLineColor {
			get => pdN.Yd3.GridLineColor;
			set {
				if(vcBW == value && pdN.Yd3.GridLineColor == value) return;
				vcBW = value;
				pdN.Yd3.GridLineColor = value;
				UpdateGridSize();
			}
		}
		
		public GridStyle GridStyle {
			get => pdN.Yd3.GridStyle;
			set {
				if(zcBX == value && pdN.Yd3.GridStyle == value) return;
				zcBX = value;
				pdN.Yd3.GridStyle = value;
				UpdateGridSize();
			}
		}
		
		public bool ShowHalo {
			get => pdN.Yd3.ShowHalo;
			set {
				if(FcBQ == value && pdN.Yd3.ShowHalo == value) return;
				FcBQ = value;
				pdN.Yd3.ShowHalo = value;
				if(Diagram != null)
					UpdateToolsForeground(false);
			}
		}
		
		public bool ShowLocSizeTooltip {
			get => pdN.Yd3.ShowLocSizeTooltip;
			set => pdN.Yd3.ShowLocSizeTooltip = value;
		}

		public bool FormattingAllowed {
			get {
				// Returns false when there is no diagram or nothing is selected; otherwise only
				// the first selected object decides.
				var sel = Diagram?.FirstSelectedObject();
				if(sel == null) return false;
				return ClientHelpers.AllowsFormatting(sel);
			}
		}

		public bool ShowBackgroundStyles {
			get => pdN.Yd3.ShowBackgroundStyles;
			set {
				if(EcBf == value && pdN.Yd3.ShowBackgroundStyles == value) return;
				EcBf = value;
                pdN.Yd3.ShowBackgroundStyles = value;
				// Tool and style refreshes run only when a diagram is loaded; otherwise the value
				// is just stored.
				if(Diagram != null) {
					UpdateToolsForeground(false);
					useMonochromeStyles();
				}
			}
		}
		/// <summary>
		/// Refreshes the style controls, the style panel and then the toolbar, in that order.
		/// </summary>
		private void useMonochromeStyles()
        {
			UpdateStyleControls(iciB, null);
			RefreshStylePanel();
			RefreshToolbar();
        }
	}
}
