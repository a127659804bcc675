/*
 * Edits a value built from an on flag, X and Y offsets, blur radius, spread and color: a toggle,
 * four G07 number boxes and a color picker, arranged by one of three layout builders. pCMd pushes
 * an incoming PropertyValue into the controls, and nCMH reads them back into a new Uxqk.uxqN. User
 * edits and color previews raise Vbd. The vb8 flag, written only through SetUpdating, makes the
 * input handlers ignore the writes that pCMd makes. While the color popup is open, incoming values
 * are dropped and nCMH can report the preview color instead of the committed fill.
 */
using System;
using THY;
using R0q;
using hxuX;
using hVv;
using S2p;
using dxd7;
using yxda;

namespace cH0
{
    public class yHt : HHF
    {
        private Htz.utm enabledToggle;
        private G07 offsetXBox;
        private G07 offsetYBox;
        private G07 blurBox;
        private G07 spreadBox;
        private Eff.wfO colorButton;
        /// <summary>
        /// Follows the picker popup's Visible state; while true, pCMd ignores incoming values and
        /// nCMH may use previewColor.
        /// </summary>
        private bool colorPopupOpen;
        /// <summary>
        /// Last color from a picker preview, or the picker's Fill after a cancel; nCMH reads it
        /// only while the popup is open.
        /// </summary>
        private GxQJ.NxQk previewColor;
        /// <summary>
        /// Optional control from the constructor; only BuildWideLayout places it in the grid.
        /// </summary>
        private Eff.wfO trailingControl;
        /// <summary>
        /// Rebuilt by whichever layout builder runs; OnInputChanged and pCMd toggle it active to
        /// match the on flag.
        /// </summary>
        private global::MelsaVan.Models.Grid.GridTrackSizeList layoutGrid;
        private Wire.ColorPickerWire colorPicker;

        /// <summary>
        /// b picks a compact layout by property: outer and text shadow have their own, and any other
        /// property gets no content. Without b the full layout is used, with spread shown only for
        /// inner shadow. Build B's twin is vNC.INO.
        /// </summary>
        public yHt(Quaratia.Constants.PName a, bool b = false, Eff.wfO c = null)
            : base(a)
        {
            VxDz.txDm.oWct5B();
            // The starting value is the default outer shadow, off; the layouts place the controls
            // Initialize creates, so it runs first.
            Value = new Uxqk.uxqN(false, 5d, 5d, 5d, 0d, nxAg.NxAU.zm78(89, 0, 0, 0));
            Initialize(c);
            if (b)
            {
                if (dCMG() == Quaratia.Constants.PName.OUTER_SHADOW)
                {
                    VD8().Content = BuildWideLayout();
                }
                else if (dCMG() == Quaratia.Constants.PName.TEXT_SHADOW)
                {
                    VD8().Content = BuildCompactLayout();
                }
                VD8().PopupTypeSet = false;
            }
            else
            {
                VD8().Content = BuildLayout(dCMG() == Quaratia.Constants.PName.INNER_SHADOW);
                VD8().Padding = new global::Quaratia.RectD(10d);
            }
        }

        public Wire.ColorPickerWire JDD() => colorPicker;
        void SetColorPicker(Wire.ColorPickerWire a) { colorPicker = a; }
        /// <summary>
        /// Root content provider, stored in the base field ebo by yDd; the constructor sets its
        /// Content from a layout builder.
        /// </summary>
        public Tto.JnPProvider VD8() => ebo as Tto.JnPProvider;
        public void yDd(Tto.JnPProvider a) {
            ebo = a;
        }
        void Initialize(Eff.wfO a = null) {
            // The root provider must exist before the event hooks and fsxn below, which are given
            // VD8().
            yDd(new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit)
            {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit
            });
            pCME(new EventHandler(VbQ));
            QsaZ(new EventHandler(HbG));
            VD8().KeyStroke += kbK;
            fsxn(VD8());
            trailingControl = a;
            if (trailingControl != null)
            {
                // Shown here even though only the wide layout adds it to a grid.
                trailingControl.SetShown(true);
            }
            enabledToggle = new Htz.utm(VV2.DT1g(wxDc.FxDB.bJku(31826)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            enabledToggle.Av6m(OnInputChanged);
            // The offset boxes and the spread box get no bound calls; only blurBox gets jvpI(0)
            // and gvpC(200) below.
            offsetXBox = new G07(true)
            {
                Width = 28d
            };
            offsetXBox.hClx(false);
            offsetXBox.pvXv(OnInputChanged);
            // Each number box reports live changes through pvXv and commits through LostFocus,
            // which OnSpinnerCommitted handles.
            offsetXBox.LostFocus += OnSpinnerCommitted;
            offsetYBox = new G07(true)
            {
                Width = 28d
            };
            offsetYBox.hClx(false);
            offsetYBox.pvXv(OnInputChanged);
            offsetYBox.LostFocus += OnSpinnerCommitted;
            {
                var c = new Wire.ColorPickerWire((GxQJ.NxQk)(new Dxup(nxAg.NxAU.Rm8y())), uvO.Hv0.fill_color_12, Quaratia.Platform.ControlSize.RegularWide, false);
                c.AllowOpacity = true;
                c.FillType = Quaratia.Constants.PName.FILL;
                SetColorPicker(c);
            }
            // The picker's Editor is the button the layouts place; the picker itself is kept
            // through JDD.
            colorButton = JDD().Editor;
            // A committed color change takes the same path as a number edit, so the grid's active
            // state and Indeterminate are updated too.
            JDD().Changed += OnInputChanged;
            // PopupOpening gets an empty handler, so opening the popup raises nothing here.
            JDD().PopupOpening += IgnoreEvent;
            JDD().FillPreviewChanged += OnColorPreview;
            // The cancel path goes to OnColorPicked, which restores previewColor from the picker's
            // Fill.
            JDD().Cancelled += OnColorPicked;
            JDD().Popup.QsaZ(OnPopupVisibleChanged);
            JDD().Popup.QsaD(OnPopupRequested);
            blurBox = new G07(true)
            {
                Width = 28d
            };
            blurBox.jvpI(0d);
            blurBox.gvpC(200d);
            blurBox.hClx(false);
            blurBox.pvXv(OnInputChanged);
            blurBox.LostFocus += OnSpinnerCommitted;
            spreadBox = new G07(true)
            {
                Width = 28d
            };
            spreadBox.hClx(false);
            spreadBox.pvXv(OnInputChanged);
            spreadBox.LostFocus += OnSpinnerCommitted;
        }
        VnM.jni BuildLayout(bool a) {
            // a is true only for inner shadow; it decides whether the spread cell is visible.
            var b = new VnM.jni(true, 17d, true);
            var c = new nth.VtB<Htz.utm>(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
            {
                Content = enabledToggle
            };
            layoutGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layoutGrid.MinimumWidth = 210d;
            // Three columns (one proportional, one fixed at 64, one fit) and two fit rows give six
            // cells, matching the six controls added below.
            layoutGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(64d, double.MinValue),
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            layoutGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            layoutGrid.cshi(10d);
            layoutGrid.NshR(15d);
            // Kept in d so it can be hidden after it is added to the grid.
            var d = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31842)), spreadBox, controlSize: Quaratia.Platform.ControlSize.Micro);
            layoutGrid.AddControls(new GnV.JnP[]{
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = colorButton
                },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31858)), offsetXBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31864)), offsetYBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new GnV.JnP(),
                d,
                Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31870)), blurBox, controlSize: Quaratia.Platform.ControlSize.Micro)
            });
            // The spread cell is always added and only hidden, so the cell count matches the grid
            // whether or not a is true.
            d.Visible = a;
            b.AddControls(new GnV.JnP[]{
                c,
                layoutGrid
            });
            return b;
        }
        VnM.jni BuildCompactLayout() {
            var a = new VnM.jni(true, 17d, true);
            var b = new VnM.jni(false, 16d, true);
            // The label is cleared in this layout; the toggle's minimum width is then set to 10.
            enabledToggle.Text = "";
            var c = new nth.VtB<Htz.utm>(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
            {
                Content = enabledToggle
            };
            c.MinimumWidth = 10d;
            layoutGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layoutGrid.MinimumWidth = 140d;
            // Two equal proportional columns and two rows hold offset X, blur, offset Y and a
            // blank filler; spread is not shown here.
            layoutGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1d, double.MinValue, double.MaxValue),
                global::MelsaVan.Models.Grid.GridTrackSize.Proportional(1d, double.MinValue, double.MaxValue)
            });
            layoutGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            layoutGrid.cshi(10d);
            layoutGrid.NshR(15d);
            layoutGrid.AddControls(new GnV.JnP[]{
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31858)), offsetXBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31870)), blurBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31864)), offsetYBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new GnV.JnP()
            });
            // The toggle and the color button share the b container above the grid, not grid
            // cells.
            b.AddControls(new GnV.JnP[]{
                c,
                colorButton
            });
            a.AddControls(new GnV.JnP[]{
                b,
                layoutGrid
            });
            return a;
        }
        VnM.jni BuildWideLayout() {
            var a = new VnM.jni(true, 17d, true);
            // The wide layout keeps the toggle's text and also adds a tooltip.
            enabledToggle.ToolTip = VV2.DT1g(wxDc.FxDB.bJku(31882));
            var c = new nth.VtB<Htz.utm>(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
            {
                Content = enabledToggle
            };
            layoutGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layoutGrid.MinimumWidth = 230d;
            layoutGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(64d, double.MinValue),
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(64d, double.MinValue)
            });
            layoutGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            layoutGrid.cshi(10d);
            layoutGrid.NshR(15d);
            // These four cells are followed by two more in either branch, six in all for the 3x2
            // grid. With a trailing control, blur is fifth and the trailing control sixth;
            // otherwise a blank is fifth and blur sixth.
            layoutGrid.AddControls(new GnV.JnP[]{
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = colorButton
                },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31858)), offsetXBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                {
                    Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31864)), offsetYBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                },
                new GnV.JnP()
            });
            if (trailingControl != null)
            {
                // The 38-unit left margin applies only when the trailing control is placed.
                trailingControl.Margin = new global::Quaratia.RectD(38d, 0d, 0d, 0d);
                layoutGrid.AddControls(new GnV.JnP[]{
                    new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                    {
                        Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31870)), blurBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                    },
                    trailingControl
                });
            }
            else
            {
                layoutGrid.AddControls(new GnV.JnP[]{
                    new GnV.JnP(),
                    new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.End, Quaratia.Platform.LayoutAlignment.Center)
                    {
                        Content = Jqt.Jqv.otka(VV2.DT1g(wxDc.FxDB.bJku(31870)), blurBox, controlSize: Quaratia.Platform.ControlSize.Micro)
                    }
                });
            }
            a.AddControls(new GnV.JnP[]{
                c,
                layoutGrid
            });
            return a;
        }
        void OnColorPicked(object a, EventArgs b) {
            // Wired to the picker's Cancelled event, so the preview goes back to the picker's
            // current Fill before listeners re-read the value.
            previewColor = JDD().Fill;
            Vbd.Raise(this, EventArgs.Empty);
        }
        void OnColorPreview(object a, ValueEventArgs<GxQJ.NxQk> b) {
            // Live preview; nCMH returns this color while the popup stays open, unless it is an
            // ExQF.
            previewColor = b.Value;
            Vbd.Raise(this, EventArgs.Empty);
        }
        void OnPopupVisibleChanged(object a, EventArgs b) {
            colorPopupOpen = JDD().Popup.Visible;
            // On close, focus goes back to the root provider.
            if (!colorPopupOpen) { ebo.Focus(); }
        }
        void OnInputChanged(object a, EventArgs b) {
            // Set while pCMd writes the controls, so those writes are not taken as user edits.
            if (vb8) { return; }
            // The grid is active only while the toggle is on, so turning it off leaves the values
            // in place but inactive.
            layoutGrid.SetActive(enabledToggle.Selected);
            // Any user edit ends a mixed (indeterminate) state.
            Indeterminate = false;
            Vbd.Raise(this, EventArgs.Empty);
        }
        void OnSpinnerCommitted(object a, EventArgs b) {
            if (vb8) { return; }
            var c = (G07)a;
            // The box's current Value is written back to itself only when gs8e is false.
            if (!c.gs8e()) {
                c.Value = c.Value;
            }
        }
        void IgnoreEvent(object a, EventArgs b) { }
        /// <summary>
        /// Passes the popup's lsxq result to zsx4.
        /// </summary>
        void OnPopupRequested(object a, EventArgs b) => zsx4(JDD().Popup.lsxq());
        public override void pCMd(PropertyValue a) {
            // Dropping incoming values while the popup is open keeps the color being chosen and
            // previewColor from being overwritten.
            if (colorPopupOpen) { return; }
            // SetUpdating is the only writer of vb8, which OnInputChanged and OnSpinnerCommitted
            // check to return early.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), vb8))
            {
                Indeterminate = a.Indeterminate;
                // The PropertyValue is cast to Cxdq<Uxqk.uxqN>, so any other type fails here.
                var b = ((Cxdq<Uxqk.uxqN>)a).Value;
                enabledToggle.Selected = b.On;
                layoutGrid.SetActive(b.On);
                // Each number box is written only when its gs8e is false; the color below is
                // always written.
                if (!offsetXBox.gs8e())
                {
                    offsetXBox.Value = b.OffsetX;
                }
                if (!offsetYBox.gs8e())
                {
                    offsetYBox.Value = b.OffsetY;
                }
                if (!blurBox.gs8e())
                {
                    blurBox.Value = b.BlurRadius;
                }
                JDD().Fill = new Dxup(b.Color);
                if (!spreadBox.gs8e())
                {
                    spreadBox.Value = b.Spread;
                }
                // Raised even though the input handlers are muted, so listeners still see the
                // pushed value.
                Vbd.Raise(this, EventArgs.Empty);
            }
        }
        public override object nCMH() {
            GxQJ.NxQk a;
            // The committed Fill is used when the popup is closed or the preview is an ExQF. For
            // example, with the popup open and a non-ExQF preview, the preview's color is returned
            // instead.
            if (!colorPopupOpen || previewColor is uxQY.ExQF)
            {
                a = JDD().Fill;
            }
            else
            {
                a = previewColor;
            }
            // Field order matches the constructor default: on, offset X, offset Y, blur, spread,
            // then color.
            return new Uxqk.uxqN(enabledToggle.Selected, offsetXBox.Value, offsetYBox.Value, blurBox.Value, spreadBox.Value, a.Color);
        }
        void SetUpdating(bool a) {
            vb8 = a;
        }
    }
}
