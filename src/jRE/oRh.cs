/*
 * Builds a three-tab settings panel for the grid, guides and object snapping, and writes the
 * chosen values out through AMkx. BuildLayout creates the controls, nests them from the innermost
 * containers outward, and sets the tab view as Content. Most guide and snap settings are read
 * straight from their controls on each property access. Grid style, size, colors and the show and
 * snap grid flags instead live in backing fields, which change only through OnApplyGridSettings
 * and the grid color handler. AMkx copies both kinds into the settings object, the static
 * uxCs.jxTz entries, pdN.Yd3 and SnapEvaluation.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using hVv;

namespace jRE
{
	public class oRh : H4h.k4c
	{
		/// <summary>
		/// Resolves the three tab titles once per type. BuildLayout passes them to the tab view in
		/// this same order.
		/// </summary>
		static oRh()
		{
			VxDz.txDm.oWct5B();
			oRh.GM3G = hVv.VV2.DT1g(wxDc.FxDB.bJku(132230));
			oRh.QM3E = hVv.VV2.DT1g(wxDc.FxDB.bJku(132242));
			oRh.XM3I = hVv.VV2.DT1g(wxDc.FxDB.bJku(132258));
		}

		/// <summary>
		/// This is the committed grid style. It differs from SelectedGridStyle until
		/// OnApplyGridSettings copies the radio state in.
		/// </summary>
		private GridStyle Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style = value;
			}
		}

		/// <summary>
		/// OnApplyGridSettings always makes this square by giving width and height one value. Its
		/// Width is the fallback when the typed size fails to parse.
		/// </summary>
		private global::Quaratia.SizeD GridSize
		{
			get
			{
				return this.gridSize;
			}
			set
			{
				this.gridSize = value;
			}
		}

		/// <summary>
		/// Kept apart from GridLineColor so the single grid color picker can switch between the two
		/// styles without losing either color.
		/// </summary>
		private nxAg.NxAU GridDotColor
		{
			get
			{
				return this.gridDotColor;
			}
			set
			{
				this.gridDotColor = value;
			}
		}

		private nxAg.NxAU GridLineColor
		{
			get
			{
				return this.gridLineColor;
			}
			set
			{
				this.gridLineColor = value;
			}
		}

		/// <summary>
		/// Set from showGridCheckBox only in OnApplyGridSettings, so AMkx writes the last applied
		/// state rather than the live checkbox. SnapToGrid below works the same way.
		/// </summary>
		private bool ShowGrid
		{
			get
			{
				return this.showGrid;
			}
			set
			{
				this.showGrid = value;
			}
		}

		private bool SnapToGrid
		{
			get
			{
				return this.snapToGrid;
			}
			set
			{
				this.snapToGrid = value;
			}
		}

		/// <summary>
		/// This property and the guide and snap properties after it read their control on every
		/// access and keep no copy. AMkx therefore sees the controls as they are when it runs.
		/// </summary>
		private bool ShowGlobalGuides
		{
			get
			{
				return this.showGlobalGuidesCheckBox.Selected;
			}
		}

		private bool ShowPageGuides
		{
			get
			{
				return this.showPageGuidesCheckBox.Selected;
			}
		}

		private bool ShowAdaptiveGuides
		{
			get
			{
				return this.showAdaptiveGuidesCheckBox.Selected;
			}
		}

		private bool ShowPrintGuides
		{
			get
			{
				return this.showPrintGuidesCheckBox.Selected;
			}
		}

		private bool SnapToGuides
		{
			get
			{
				return this.snapToGuidesCheckBox.Selected;
			}
		}

		private bool LockGuides
		{
			get
			{
				return this.lockGuidesCheckBox.Selected;
			}
		}

		private bool ShowGuideLocations
		{
			get
			{
				return this.showGuideLocationsCheckBox.Selected;
			}
		}

		private bool RenderGuidesInBack
		{
			get
			{
				return this.renderGuidesInBackCheckBox.Selected;
			}
		}

		/// <summary>
		/// Reads the picker's Fill color at call time. The other color properties below follow the
		/// same pattern with their own pickers.
		/// </summary>
		private nxAg.NxAU BackgroundColor
		{
			get
			{
				return this.backgroundColorPicker.Fill.Color;
			}
		}

		private nxAg.NxAU GuideColor
		{
			get
			{
				return this.guideColorPicker.Fill.Color;
			}
		}

		private nxAg.NxAU AdaptiveGuideColor
		{
			get
			{
				return this.adaptiveGuideColorPicker.Fill.Color;
			}
		}

		private nxAg.NxAU PrintGuideColor
		{
			get
			{
				return this.printGuideColorPicker.Fill.Color;
			}
		}

		private bool SnapToObjects
		{
			get
			{
				return this.snapToObjectsCheckBox.Selected;
			}
		}

		private bool SnapToSpacing
		{
			get
			{
				return this.snapSpacingCheckBox.Selected;
			}
		}

		/// <summary>
		/// Returns the spinner's Value unchanged. AMkx stores it in pdN.Yd3.cJf.
		/// </summary>
		private double SnapSensitivity
		{
			get
			{
				return this.snapSensitivitySpinner.Value;
			}
		}

		private double ObjectSnapSensitivity
		{
			get
			{
				return this.objectSnapSensitivitySpinner.Value;
			}
		}

		private nxAg.NxAU ObjectSnapLineColor
		{
			get
			{
				return this.objectSnapLineColorPicker.Fill.Color;
			}
		}

		/// <summary>
		/// Only linesRadioButton is tested. Any state where it is unselected, including the initial
		/// one with dotsRadioButton selected, maps to Dots.
		/// </summary>
		private GridStyle SelectedGridStyle
		{
			get
			{
				if (this.linesRadioButton.Selected)
				{
					return GridStyle.Lines;
				}
				return GridStyle.Dots;
			}
		}

		/// <summary>
		/// Pushes every setting out in one pass. Grid size, style and colors go onto settings, the
		/// boolean toggles into static uxCs.jxTz entries, and the sensitivities and snap line color
		/// into pdN.Yd3 and SnapEvaluation. Values that come from backing fields reflect the last
		/// apply; the rest reflect the controls at call time.
		/// </summary>
		public void AMkx(PM6.RMZ settings, Ppf.opO context)
		{
			// These four come from backing fields. Grid page edits that OnApplyGridSettings has
			// not yet committed are not written here.
			settings.GridSize = this.GridSize;
			settings.GridStyle = this.Style;
			settings.GridDotColor = this.GridDotColor;
			settings.GridLineColor = this.GridLineColor;
			// The toggles go to static Info.Value entries, not onto settings. They change shared
			// state whichever settings object is passed in.
			uxCs.jxTz.ShowGrid.Info.Value = this.ShowGrid;
			uxCs.jxTz.SnapToGrid.Info.Value = this.SnapToGrid;
			uxCs.jxTz.ShowGlobalGuides.Info.Value = this.ShowGlobalGuides;
			uxCs.jxTz.ShowPageGuides.Info.Value = this.ShowPageGuides;
			uxCs.jxTz.ShowAdaptiveGuides.Info.Value = this.ShowAdaptiveGuides;
			uxCs.jxTz.ShowPrintGuides.Info.Value = this.ShowPrintGuides;
			uxCs.jxTz.ShowGuideLocations.Info.Value = this.ShowGuideLocations;
			uxCs.jxTz.SnapToGuides.Info.Value = this.SnapToGuides;
			uxCs.jxTz.LockGuides.Info.Value = this.LockGuides;
			uxCs.jxTz.RenderGuidesInBack.Info.Value = this.RenderGuidesInBack;
			// Background and guide colors go through the BMAf and LMAc calls, while the next two
			// colors are plain property assignments.
			settings.BMAf(this.BackgroundColor);
			settings.LMAc(this.GuideColor);
			settings.AdaptiveGuideColor = this.AdaptiveGuideColor;
			settings.PrintGuideColor = this.PrintGuideColor;
			uxCs.jxTz.SnapToObjects.Info.Value = this.SnapToObjects;
			// Spacing snap goes through PMAY on settings, unlike SnapToObjects just above, which
			// uses a static entry.
			settings.PMAY(this.SnapToSpacing);
			pdN.Yd3.cJf = this.SnapSensitivity;
			pdN.Yd3.XJc = this.ObjectSnapSensitivity;
			// These copies must follow the two assignments above so they pick up the new values.
			// They cross over: HorizontalOffset takes the object snap sensitivity and VerticalOffset takes the snap
			// sensitivity.
			global::Quaratia.Events.SnapEvaluation.HorizontalOffset = pdN.Yd3.XJc;
			global::Quaratia.Events.SnapEvaluation.VerticalOffset = pdN.Yd3.cJf;
			pdN.Yd3.ObjectSnapLineColor = this.ObjectSnapLineColor;
		}

		/// <summary>
		/// Passes the checkbox state to SetActive on objectSnapPanel. That panel also holds the
		/// spacing checkbox, the spacing panel and the line color row, so all of them follow this
		/// one checkbox.
		/// </summary>
		private void OnSnapToObjectsChanged(object sender, EventArgs e)
		{
			this.objectSnapPanel.SetActive(this.snapToObjectsCheckBox.Selected);
		}

		/// <summary>
		/// Passes the spacing checkbox state to SetActive on snapSpacingPanel, which holds both
		/// sensitivity spinners and their labels.
		/// </summary>
		private void OnSnapSpacingChanged(object sender, EventArgs e)
		{
			this.snapSpacingPanel.SetActive(this.snapSpacingCheckBox.Selected);
		}

		/// <summary>
		/// Refills the shared grid color picker with the stored color of the newly selected style:
		/// GridLineColor for Lines, GridDotColor otherwise. For example, switching from Dots to
		/// Lines swaps the swatch from the dot color to the line color.
		/// </summary>
		private void OnGridStyleChanged(object sender, EventArgs e)
		{
			this.gridColorPicker.Fill = new hxuX.Dxup((this.SelectedGridStyle != GridStyle.Lines) ? this.GridDotColor : this.GridLineColor);
		}

		/// <summary>
		/// Stores the sender's color only under the currently selected style, leaving the other
		/// style's color alone. The sender is cast to Wire.ColorPickerWire, so this handler fits
		/// only such pickers.
		/// </summary>
		private void OnGridColorChanged(object sender, EventArgs e)
		{
			if (this.SelectedGridStyle != GridStyle.Lines)
			{
				this.GridDotColor = ((Wire.ColorPickerWire)sender).Fill.Color;
				return;
			}
			this.GridLineColor = ((Wire.ColorPickerWire)sender).Fill.Color;
		}

		/// <summary>
		/// Commits the grid page controls into the backing fields that AMkx reads.
		/// </summary>
		private void OnApplyGridSettings(object sender, EventArgs e)
		{
			this.Style = this.SelectedGridStyle;
			this.ShowGrid = this.showGridCheckBox.Selected;
			this.SnapToGrid = this.snapToGridCheckBox.Selected;
			double parsed;
			double size;
			// Parses the combo box text, so any text in the box is treated the same way, listed
			// preset or not. double.TryParse uses the current culture.
			if (double.TryParse(this.gridSizeComboBox.Text, out parsed))
			{
				// The value is rounded with MidpointRounding.AwayFromZero, raised to at least 5 by
				// Math.Max, then cast to int. For example, 7.5 gives 8, 3 gives 5, and -10 gives
				// 5.
				size = (int)Math.Max(global::Shared.Numerics.NumberExtensions.Round(parsed, 0, MidpointRounding.AwayFromZero), 5.0);
			}
			else
			{
				// Unparseable text, such as an empty box, keeps the current width.
				size = this.GridSize.Width;
			}
			this.GridSize = new global::Quaratia.SizeD(size, size);
		}

		/// <summary>
		/// Creates every control first, then fills containers from the innermost outward, and sets
		/// Content last. Controls that properties or handlers need later are kept in fields; the
		/// rest are locals that live only in the layout tree.
		/// </summary>
		private void BuildLayout()
		{
			this.tabView = new inW.lnD(double.MinValue, true, LayoutAlignment.Center);
			// The title order here must match the order of the pages list built further down.
			this.tabView.asbR(new string[]
			{
				oRh.GM3G,
				oRh.QM3E,
				oRh.XM3I
			});

			VnM.jni gridPage = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			gridPage.zsCZ(10.0);
			// Three of the four margin values are 10 and one is 0. The guides and object snap
			// pages use the same margin.
			gridPage.Margin = new global::Quaratia.RectD(10.0, 10.0, 10.0, 0.0);
			this.showGridCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(172864))
			};
			this.snapToGridCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131110))
			};
			VnM.jni gridSizeRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null)
			{
				Vertical = false
			};
			V0H.TextLabel gridSizeLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131138))
			};
			// The text this box holds is parsed in OnApplyGridSettings, not when it changes.
			this.gridSizeComboBox = new Qf6.QfZ
			{
				Width = 50.0
			};
			this.gridSizeComboBox.Ms3A(new string[]
			{
				hVv.VV2.DT1g(wxDc.FxDB.bJku(131158)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(131166)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(131174)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(131182)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(131190)),
				hVv.VV2.DT1g(wxDc.FxDB.bJku(45704))
			});
			this.gridSizeComboBox.lskN(true);
			this.gridSizeComboBox.CskU(true);
			this.gridSizeComboBox.es3R(true);
			this.gridSizeComboBox.MinimumHeight = 24.0;
			this.gridSizeComboBox.Margin = new global::Quaratia.RectD(5.0, 0.0, 5.0, 0.0);
			// The same unit string lookup is reused by both sensitivity unit labels on the object
			// snap page.
			V0H.TextLabel gridSizeUnitLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(100660))
			};
			// The same title lookup is used again for the guide colors group.
			R02.d09 gridStyleGroup = new R02.d09
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(35792))
			};
			VnM.jni gridStyleStack = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			gridStyleStack.zsCZ(5.0);
			x0G.g08 gridStyleRadioGroup = new x0G.g08();
			VnM.jni gridStyleOptions = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			gridStyleOptions.zsCZ(5.0);
			// Only the Lines button is kept as a field. SelectedGridStyle infers Dots from it
			// being unselected.
			this.linesRadioButton = new ctw.ltn("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131198))
			};
			// Selected set to true makes Dots the initial style, matching SelectedGridStyle's
			// fallback.
			ctw.ltn dotsRadioButton = new ctw.ltn("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131210)),
				Selected = true
			};
			// nshJ gets one entry and Oshq two, the same shape as the label and host added to this
			// row later.
			global::MelsaVan.Models.Grid.GridTrackSizeList gridColorRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			gridColorRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			gridColorRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			gridColorRow.eshP(10.0);
			V0H.TextLabel gridColorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131238))
			};
			// gridColorHost is the slot that sits beside gridColorLabel in gridColorRow.
			this.gridColorHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit
			};

			VnM.jni guidesPage = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			guidesPage.zsCZ(10.0);
			guidesPage.Margin = new global::Quaratia.RectD(10.0, 10.0, 10.0, 0.0);
			// Each guide checkbox is a field because its property reads Selected on every access.
			this.showGlobalGuidesCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(172886))
			};
			this.showPageGuidesCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(172926))
			};
			this.showAdaptiveGuidesCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(172962))
			};
			this.showPrintGuidesCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(173006))
			};
			this.snapToGuidesCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131256))
			};
			this.lockGuidesCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(173044))
			};
			this.renderGuidesInBackCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131288))
			};
			this.showGuideLocationsCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131334))
			};
			R02.d09 guideColorsGroup = new R02.d09
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(35792))
			};
			VnM.jni guideColorsStack = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
			guideColorsStack.zsCZ(5.0);
			// nshJ gets four entries and Oshq two, the same shape as the eight label and host
			// controls added later in four pairs.
			global::MelsaVan.Models.Grid.GridTrackSizeList guideColorsGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			guideColorsGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			guideColorsGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			guideColorsGrid.eshP(10.0);
			V0H.TextLabel backgroundColorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131398))
			};
			this.backgroundColorHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit
			};
			V0H.TextLabel guideColorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131442))
			};
			this.guideColorHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit
			};
			V0H.TextLabel adaptiveGuideColorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(173070))
			};
			this.adaptiveGuideColorHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit
			};
			V0H.TextLabel printGuideColorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131544))
			};
			this.printGuideColorHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit
			};

			// Unlike the other two pages, this page is a track list rather than a stack. Its two
			// nshJ entries hold snapToObjectsCheckBox and objectSnapPanel.
			global::MelsaVan.Models.Grid.GridTrackSizeList objectSnapPage = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			objectSnapPage.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			objectSnapPage.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			objectSnapPage.Margin = new global::Quaratia.RectD(10.0, 10.0, 10.0, 0.0);
			objectSnapPage.eshP(10.0);
			this.snapToObjectsCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131586))
			};
			this.objectSnapPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			this.objectSnapPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			this.objectSnapPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.OneProportion
			});
			// A margin of 13 on one side offsets the panel from snapToObjectsCheckBox.
			// snapSpacingPanel uses the same value.
			this.objectSnapPanel.Margin = new global::Quaratia.RectD(13.0, 0.0, 0.0, 0.0);
			this.objectSnapPanel.eshP(10.0);
			this.snapSpacingCheckBox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131620))
			};
			this.snapSpacingPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			this.snapSpacingPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			// The Fixed(30) entry matches the 30-wide spinners, each placed between its label and
			// unit label.
			this.snapSpacingPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30.0, double.MinValue),
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			this.snapSpacingPanel.Margin = new global::Quaratia.RectD(13.0, 0.0, 0.0, 0.0);
			this.snapSpacingPanel.eshP(10.0);
			V0H.TextLabel snapSensitivityLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55116))
			};
			// A width of 30 matches the Fixed(30) track in snapSpacingPanel. The object snap
			// spinner uses the same width.
			this.snapSensitivitySpinner = new R0q.G07(true)
			{
				Width = 30.0
			};
			V0H.TextLabel snapSensitivityUnitLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(100660))
			};
			V0H.TextLabel objectSnapSensitivityLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(55136))
			};
			this.objectSnapSensitivitySpinner = new R0q.G07(true)
			{
				Width = 30.0
			};
			V0H.TextLabel objectSnapSensitivityUnitLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(100660))
			};
			global::MelsaVan.Models.Grid.GridTrackSizeList objectSnapLineColorRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			objectSnapLineColorRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			objectSnapLineColorRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
			{
				global::MelsaVan.Models.Grid.GridTrackSize.Fit,
				global::MelsaVan.Models.Grid.GridTrackSize.Fit
			});
			objectSnapLineColorRow.eshP(10.0);
			V0H.TextLabel objectSnapLineColorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(131652))
			};
			this.objectSnapLineColorHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
			{
				HorizontalAlignment = LayoutAlignment.Fit,
				VerticalAlignment = LayoutAlignment.Fit
			};

			// The page order must match the title order passed to asbR above.
			List<GnV.JnP> pages = new List<GnV.JnP>();
			pages.Add(gridPage);
			pages.Add(guidesPage);
			pages.Add(objectSnapPage);
			this.tabView.Pages = pages;

			// Panel active state is synced with the checkboxes before the change handlers go to
			// Av6m. Without this, nothing would set the panels until one of those handlers ran.
			this.objectSnapPanel.SetActive(this.snapToObjectsCheckBox.Selected);
			this.snapSpacingPanel.SetActive(this.snapSpacingCheckBox.Selected);
			this.snapToObjectsCheckBox.Av6m(new EventHandler(this.OnSnapToObjectsChanged));
			this.snapSpacingCheckBox.Av6m(new EventHandler(this.OnSnapSpacingChanged));

			// From here containers are filled innermost first. The line color row and spacing
			// panel go into objectSnapPanel, which then goes into the page.
			objectSnapLineColorRow.AddControls(new GnV.JnP[]
			{
				objectSnapLineColorLabel,
				this.objectSnapLineColorHost
			});
			// Six children in label, spinner, unit order twice, filling the two nshJ and three
			// Oshq entries set above.
			this.snapSpacingPanel.AddControls(new GnV.JnP[]
			{
				snapSensitivityLabel,
				this.snapSensitivitySpinner,
				snapSensitivityUnitLabel,
				objectSnapSensitivityLabel,
				this.objectSnapSensitivitySpinner,
				objectSnapSensitivityUnitLabel
			});
			this.objectSnapPanel.AddControls(new GnV.JnP[]
			{
				this.snapSpacingCheckBox,
				this.snapSpacingPanel,
				objectSnapLineColorRow
			});
			objectSnapPage.AddControls(new GnV.JnP[]
			{
				this.snapToObjectsCheckBox,
				this.objectSnapPanel
			});
			// Labels and hosts alternate, so each color label is directly followed by its host.
			guideColorsGrid.AddControls(new GnV.JnP[]
			{
				backgroundColorLabel,
				this.backgroundColorHost,
				guideColorLabel,
				this.guideColorHost,
				adaptiveGuideColorLabel,
				this.adaptiveGuideColorHost,
				printGuideColorLabel,
				this.printGuideColorHost
			});
			guideColorsStack.AddControl(guideColorsGrid, true);
			guideColorsGroup.AddControl(guideColorsStack, true);
			// The add order puts renderGuidesInBackCheckBox before showGuideLocationsCheckBox,
			// which differs from the field order.
			guidesPage.AddControls(new GnV.JnP[]
			{
				this.showGlobalGuidesCheckBox,
				this.showPageGuidesCheckBox,
				this.showAdaptiveGuidesCheckBox,
				this.showPrintGuidesCheckBox,
				this.snapToGuidesCheckBox,
				this.lockGuidesCheckBox,
				this.renderGuidesInBackCheckBox,
				this.showGuideLocationsCheckBox,
				guideColorsGroup
			});
			gridColorRow.AddControls(new GnV.JnP[]
			{
				gridColorLabel,
				this.gridColorHost
			});
			gridStyleOptions.AddControls(new GnV.JnP[]
			{
				this.linesRadioButton,
				dotsRadioButton
			});
			gridStyleRadioGroup.AddControl(gridStyleOptions, true);
			gridStyleStack.AddControls(new GnV.JnP[]
			{
				gridStyleRadioGroup,
				gridColorRow
			});
			gridStyleGroup.AddControl(gridStyleStack, true);
			gridSizeRow.AddControls(new GnV.JnP[]
			{
				gridSizeLabel,
				this.gridSizeComboBox,
				gridSizeUnitLabel
			});
			gridPage.AddControls(new GnV.JnP[]
			{
				this.showGridCheckBox,
				this.snapToGridCheckBox,
				gridSizeRow,
				gridStyleGroup
			});
			// Content is set only after every container has been filled.
			this.Content = this.tabView;
		}

		private inW.lnD tabView;

		private Htz.utm showGridCheckBox;

		private Htz.utm snapToGridCheckBox;

		private Qf6.QfZ gridSizeComboBox;

		/// <summary>
		/// Only the Lines button is stored; see SelectedGridStyle.
		/// </summary>
		private ctw.ltn linesRadioButton;

		private Tto.JnPProvider gridColorHost;

		private Htz.utm showGlobalGuidesCheckBox;

		private Htz.utm showPageGuidesCheckBox;

		private Htz.utm showAdaptiveGuidesCheckBox;

		private Htz.utm showPrintGuidesCheckBox;

		private Htz.utm snapToGuidesCheckBox;

		private Htz.utm lockGuidesCheckBox;

		private Htz.utm renderGuidesInBackCheckBox;

		private Htz.utm showGuideLocationsCheckBox;

		private Tto.JnPProvider backgroundColorHost;

		private Tto.JnPProvider guideColorHost;

		private Tto.JnPProvider adaptiveGuideColorHost;

		private Tto.JnPProvider printGuideColorHost;

		private Htz.utm snapToObjectsCheckBox;

		private global::MelsaVan.Models.Grid.GridTrackSizeList objectSnapPanel;

		private Htz.utm snapSpacingCheckBox;

		private global::MelsaVan.Models.Grid.GridTrackSizeList snapSpacingPanel;

		private R0q.G07 snapSensitivitySpinner;

		private R0q.G07 objectSnapSensitivitySpinner;

		private Tto.JnPProvider objectSnapLineColorHost;

		/// <summary>
		/// The tab titles are set once in the static constructor and passed to asbR in this order.
		/// </summary>
		public static readonly string GM3G;

		public static readonly string QM3E;

		public static readonly string XM3I;

		/// <summary>
		/// This and the next five fields hold the grid page state. OnApplyGridSettings and
		/// OnGridColorChanged write them, and AMkx reads them.
		/// </summary>
		private GridStyle style;

		private global::Quaratia.SizeD gridSize;

		private nxAg.NxAU gridDotColor;

		private nxAg.NxAU gridLineColor;

		private bool showGrid;

		private bool snapToGrid;

		/// <summary>
		/// One picker serves both dot and line colors. OnGridStyleChanged refills it, and
		/// OnGridColorChanged writes its color back for the selected style.
		/// </summary>
		private readonly Wire.ColorPickerWire gridColorPicker;

		private readonly Wire.ColorPickerWire backgroundColorPicker;

		private readonly Wire.ColorPickerWire guideColorPicker;

		private readonly Wire.ColorPickerWire adaptiveGuideColorPicker;

		private readonly Wire.ColorPickerWire printGuideColorPicker;

		private readonly Wire.ColorPickerWire objectSnapLineColorPicker;
	}
}
