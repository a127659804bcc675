/*
 * Builds several groups of property-panel controls for NuD: shadow, border, corner, opacity and
 * indents, plus two nested editor classes. The shadow and border builders each pair a 20 by 20
 * overflow button with an nfA.afH popup and keep that popup in a field (StlX or NtlA), so later
 * handlers can open it. For the border popup, a click or request on the button leads to
 * ShowBorderOptions. That method copies the current line pattern and visibility from Controller
 * into vtlL and ltlj, then hands NtlA to Host.vsF2. ColorEditorRow wraps a picker target and
 * re-raises its source changes as Changed through a WeakEvent. aeh holds pan and zoom number
 * editors and attaches to or detaches from a Screenshot's PanChanged and ZoomChanged events.
 */
namespace wuW
{
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;

    public partial class NuD : Jqt.Jqv
    {
        /// <summary>
        /// Creates the popup first and stores it in StlX, then returns whatever VtIO builds. The
        /// overflow button goes to StPw for the outer shadow, so the button travels with that
        /// editor into the result.
        /// </summary>
        private GnV.JnP CreateShadowGroup()
        {
            Eff.wfO overflowButton = new Eff.wfO(uvO.Hv0.overflow_icon, global::Quaratia.SizeD.Zero, false, false, null);
            overflowButton.esGr(false);
            // The constructor was given SizeD.Zero, so this minimum is what makes the button at
            // least 20 by 20.
            overflowButton.MinimumSize = new global::Quaratia.SizeD(20.0, 20.0);
            overflowButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(63906));
            overflowButton.osDP(new System.EventHandler<C20.a2t>(FtIR));

            // The popup body is a column spaced by 5, holding an upper-cased header above the
            // inner-shadow editor.
            VnM.jni popupContent = new VnM.jni(true, 0.0, true, null);
            popupContent.zsCZ(5.0);
            V0H.TextLabel header = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63950)).ToUpper(), norratra.HtN.Current.xvNC(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            header.Margin = new global::Quaratia.RectD(10.0, 12.0, 0.0, 0.0);
            // For the inner shadow, StPw is called with false and no trailing control; only its
            // ebo member is placed in the popup.
            GnV.JnP innerShadow = StPw(PName.INNER_SHADOW, false, null).ebo;
            innerShadow.PopupTypeSet = false;
            popupContent.AddControls(new GnV.JnP[]
            {
                header,
                innerShadow
            });

            // The Stretch values passed to the constructor are replaced just below, so the host
            // ends up with Fit on both axes.
            Tto.JnPProvider popupHost = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            popupHost.HorizontalAlignment = LayoutAlignment.Fit;
            popupHost.VerticalAlignment = LayoutAlignment.Fit;
            popupHost.AddControl(popupContent, true);

            nfA.afH popup = new nfA.afH(true);
            popup.WsxL(true);
            popup.qsxc(overflowButton);
            // The Y offset is the button's Height as read at this moment; it is a copied double,
            // so later height changes do not move it.
            popup.ssxQ(new global::Geometry.Vector2D(0.0, overflowButton.Height));
            popup.fsxn(popupHost);
            // StlX keeps the popup reachable after this method returns; nothing else here holds
            // it.
            StlX = popup;

            return VtIO(hVv.VV2.DT1g(wxDc.FxDB.bJku(63978)), wxDc.FxDB.bJku(37190), StPw(PName.OUTER_SHADOW, true, overflowButton).ebo, null);
        }

        /// <summary>
        /// Lays out three caller-made controls in one collapsible group: the colour editor, a small
        /// icon-plus-width row and a trailing control, in that order. The parameters are typed
        /// object and cast to GnV.JnP, so any other type throws InvalidCastException. A null
        /// trailingControl throws NullReferenceException when its margin is set.
        /// </summary>
        public static GnV.JnP TtIa(object colorEditor, object widthEditor, object trailingControl, GnV.JnP unusedFirst = null, GnV.JnP unusedSecond = null)
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel group = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(63994)), wxDc.FxDB.bJku(37330), false, false, -1.0, false);

            // The outer grid is 230 wide, with one track from nshJ and three from Oshq (one
            // proportional, two fit), matching the three controls added below.
            global::MelsaVan.Models.Grid.GridTrackSizeList outerGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            outerGrid.Width = 230.0;
            outerGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            outerGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            // Margins of 15 on two sides and 17 on another give the group its inset; the other
            // side is 0.
            outerGrid.Margin = new global::Quaratia.RectD(15.0, 0.0, 15.0, 17.0);

            // The inner grid has one nshJ track and two fixed Oshq tracks of 9 and 30, one for
            // each of the two controls it receives.
            global::MelsaVan.Models.Grid.GridTrackSizeList widthGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            widthGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            widthGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(9.0, double.MinValue),
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30.0, double.MinValue)
            });
            widthGrid.cshi(3.0);

            // The thickness icon only labels the width editor; esGr and vsGA are both switched off
            // for it.
            Eff.wfO widthIcon = new Eff.wfO(uvO.Hv0.border_thickness, global::Quaratia.SizeD.Zero, false, false, null);
            widthIcon.esGr(false);
            widthIcon.vsGA(false);
            widthIcon.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37206));
            widthGrid.AddControls(new GnV.JnP[]
            {
                widthIcon,
                (GnV.JnP)widthEditor
            });

            ((GnV.JnP)trailingControl).Margin = new global::Quaratia.RectD(24.0, 0.0, 0.0, 0.0);
            // The colour editor is wrapped in a Left/Top host rather than being added to the grid
            // directly.
            Tto.JnPProvider colorHost = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, default(global::Quaratia.RectD));
            colorHost.Content = (GnV.JnP)colorEditor;
            outerGrid.AddControls(new GnV.JnP[]
            {
                colorHost,
                widthGrid,
                (GnV.JnP)trailingControl
            });

            // The grid sits inside a Right/Top host, and that host is what PEC gives to the
            // collapsible panel.
            Tto.JnPProvider content = new Tto.JnPProvider(LayoutAlignment.Right, LayoutAlignment.Top, default(global::Quaratia.RectD));
            content.Content = outerGrid;
            group.PEC(content);
            return group;
        }

        /// <summary>
        /// Builds the border controls and the border popup. The width editor and colour button go
        /// straight to TtIa; the pattern selector, line-ends button and visibility control go into
        /// the popup stored in NtlA. vtlL and ltlj are assigned to fields here because
        /// ShowBorderOptions reads them later.
        /// </summary>
        private GnV.JnP CreateBorderGroup()
        {
            // The border width editor has bounds 0 and 10000, passed as longs.
            R0q.G07 borderWidth = xtPF(0L, 10000L, 32.0, PName.BORDER_WIDTH, null, ControlSize.Regular, false, null);
            V0H.TextLabel patternLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64010)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            // The pattern selector starts at LineStyle.None and offers eight styles, Solid through
            // Dot, each built by ktPb from a style and its image.
            vtlL = ztPl(LineStyle.None, PName.LINE_PATTERN, 0, new GnV.JnP[]
            {
                ktPb(LineStyle.Solid, uvO.Hv0.linePattern_0),
                ktPb(LineStyle.LongDash, uvO.Hv0.linePattern_1),
                ktPb(LineStyle.MediumDash, uvO.Hv0.linePattern_2),
                ktPb(LineStyle.ShortDash, uvO.Hv0.linePattern_3),
                ktPb(LineStyle.DashDot, uvO.Hv0.linePattern_4),
                ktPb(LineStyle.DashDotDot, uvO.Hv0.linePattern_5),
                ktPb(LineStyle.LongDashShortDash, uvO.Hv0.linePattern_6),
                ktPb(LineStyle.Dot, uvO.Hv0.linePattern_7)
            }, null);
            vtlL.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 19.0);
            // Margin 19 below and a minimum width of 118 keep the selector apart from the arrows
            // row beneath it.
            vtlL.MinimumWidth = 118.0;

            Eff.wfO borderColor = htP4(uvO.Hv0.pencil_with_knockout, norratra.HtN.avcn().PrimaryBorderColor, PName.BORDER_FILL, ControlSize.RegularWide, ControlContext.Panel, "");
            // ltlj is created here but is shown only inside the popup's visibility column, next to
            // its label.
            ltlj = Rtgz(PName.BORDER_VISIBILITY, "");

            Eff.wfO lineEnds = ktPt(null, PName.LINE_ENDS, ControlSize.Micro, ControlContext.Panel, "", hVv.VV2.DT1g(wxDc.FxDB.bJku(64028)), true);
            lineEnds.MinimumWidth = 100.0;
            Y0n.Y0f arrowsIcon = new Y0n.Y0f(uvO.Hv0.arrows);
            V0H.TextLabel arrowsLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64056)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            // A horizontal row, spaced by 8, that puts the arrows icon beside its label above the
            // line-ends button.
            VnM.jni arrowsRow = new VnM.jni(false, 8.0, true, null);
            arrowsRow.AddControls(new GnV.JnP[]
            {
                arrowsIcon,
                arrowsLabel
            });

            Eff.wfO overflowButton = new Eff.wfO(uvO.Hv0.overflow_icon, global::Quaratia.SizeD.Zero, false, false, null);
            overflowButton.esGr(false);
            global::Quaratia.SizeD size = new global::Quaratia.SizeD(20.0, 20.0);
            MinimumSize = size;
            overflowButton.Size = size;
            overflowButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(64072));
            // Clicks go through OnBorderOverflowClick, which checks IsEffectivelyActive. The qsEc
            // event goes to OnBorderOverflowRequested, which skips that check.
            overflowButton.osDP(new System.EventHandler<C20.a2t>(OnBorderOverflowClick));
            overflowButton.qsEc(new System.EventHandler<QvZ.Sv4>(OnBorderOverflowRequested));

            Tto.JnPProvider popupHost = new Tto.JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            popupHost.HorizontalAlignment = LayoutAlignment.Fit;
            popupHost.VerticalAlignment = LayoutAlignment.Fit;

            // The popup grid is 255 wide, with two fit tracks from each of Oshq and nshJ and 16
            // passed to NshR. It has room for the four controls added below.
            global::MelsaVan.Models.Grid.GridTrackSizeList popupGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            popupGrid.Width = 255.0;
            popupGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            popupGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            // Margins of 16, 12, 20 and 22 pad the popup grid inside its host.
            popupGrid.Margin = new global::Quaratia.RectD(16.0, 12.0, 20.0, 22.0);
            popupGrid.NshR(16.0);

            V0H.TextLabel popupHeader = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64114)).ToUpper(), norratra.HtN.Current.xvNC(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The left column, spaced by 4, stacks the pattern label, vtlL, the arrows row and the
            // hosted line-ends button. Its margin of 20 separates it from the visibility column.
            VnM.jni styleColumn = new VnM.jni(true, 4.0, true, null);
            styleColumn.Margin = new global::Quaratia.RectD(0.0, 0.0, 20.0, 0.0);
            Tto.JnPProvider lineEndsHost = new Tto.JnPProvider(LayoutAlignment.Left, LayoutAlignment.Top, default(global::Quaratia.RectD));
            lineEndsHost.Content = lineEnds;
            styleColumn.AddControls(new GnV.JnP[]
            {
                patternLabel,
                vtlL,
                arrowsRow,
                lineEndsHost
            });

            VnM.jni visibilityColumn = new VnM.jni(true, 10.0, true, null);
            V0H.TextLabel visibilityLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64146)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            visibilityColumn.AddControls(new GnV.JnP[]
            {
                visibilityLabel,
                ltlj
            });

            // An empty GnV.JnP takes the slot after the header, so styleColumn and
            // visibilityColumn are the third and fourth of the four controls.
            popupGrid.AddControls(new GnV.JnP[]
            {
                popupHeader,
                new GnV.JnP(),
                styleColumn,
                visibilityColumn
            });
            popupHost.AddControl(popupGrid, true);

            nfA.afH popup = new nfA.afH(true);
            popup.WsxL(true);
            popup.qsxc(overflowButton);
            popup.ssxQ(new global::Geometry.Vector2D(0.0, overflowButton.Height));
            popup.fsxn(popupHost);
            // NtlA must be set before the overflow button can reach ShowBorderOptions, since that
            // method calls NtlA.Isx0() straight away.
            NtlA = popup;

            // The overflow button is TtIa's trailing control, so it gets the 24 left margin and
            // sits after the width row.
            return TtIa(borderColor, borderWidth, overflowButton, null, null);
        }

        private void OnBorderOverflowClick(object sender, System.EventArgs e)
        {
            // If IsEffectivelyActive returns false, the click does nothing and the popup stays
            // closed.
            if (IsEffectivelyActive())
            {
                ShowBorderOptions();
            }
        }

        /// <summary>
        /// Runs only when NtlA.Isx0() is true. Both editors are refreshed from Controller before
        /// Host.vsF2 receives the popup, so it opens with current values.
        /// </summary>
        private void ShowBorderOptions()
        {
            if (NtlA.Isx0())
            {
                // kt3w gives the key stored for vtlL, and Controller.fWDG with LCyV reads the
                // current value. Nt30.GetKeyFromValue maps that value back to a selector key,
                // which UskO then selects.
                vtlL.UskO(Nt30.GetKeyFromValue(Controller.fWDG(kt3w[vtlL]).LCyV()));
                // ltlj.dCMG() supplies the key into Controller.Style, and the value found there is
                // passed back to ltlj through pCMd.
                ltlj.pCMd(Controller.Style[ltlj.dCMG()]);
                Host.vsF2(NtlA);
            }
        }

        /// <summary>
        /// Unlike the click handler, this path has no IsEffectivelyActive check before
        /// ShowBorderOptions.
        /// </summary>
        protected void OnBorderOverflowRequested(object sender, System.EventArgs e)
        {
            ShowBorderOptions();
        }

        /// <summary>
        /// Wraps a value editor, and an optional toggle editor, in labelled fields laid out side by
        /// side in a collapsible group. If toggleEditor is null, the row holds only the value
        /// field.
        /// </summary>
        public static global::Quaratia.Platform.CollapsibleHeaderPanel ytI3(object valueEditor, GnV.JnP toggleEditor = null)
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel group = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64170)), wxDc.FxDB.bJku(64186), false, false, -1.0, false);
            // valueEditor is passed to jtkx as the untyped object it came in as, together with its
            // label text.
            VnM.jni valueField = Jqt.Jqv.jtkx(valueEditor, hVv.VV2.DT1g(wxDc.FxDB.bJku(64216)));
            VnM.jni row = new VnM.jni(true, 0.0, true, null);
            row.Vertical = false;
            // The row's margin comes from KtIX and the content width from WtIj, so both are shared
            // with other users of those helpers.
            row.Margin = KtIX();
            row.AddControl(valueField, true);
            if (toggleEditor != null)
            {
                VnM.jni toggleField = Jqt.Jqv.jtkx(toggleEditor, hVv.VV2.DT1g(wxDc.FxDB.bJku(64146)));
                // The toggle field gets 24 to its left, the same gap TtIa gives its trailing
                // control.
                toggleField.Margin = new global::Quaratia.RectD(24.0, 0.0, 0.0, 0.0);
                row.AddControl(toggleField, true);
            }
            VnM.jni content = new VnM.jni(true, 0.0, true, null);
            // The content column uses 17, and is added with nEI rather than the PEC call the other
            // builders use.
            content.zsCZ(17.0);
            content.Width = WtIj();
            content.AddControl(row, true);
            group.nEI(content);
            return group;
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreateCornerGroup()
        {
            // The corner radius editor has the same 0 to 10000 bounds as border width, paired with
            // the corner toggle as the optional second field.
            return ytI3(xtPF(0L, 10000L, 32.0, PName.CORNER_RADIUS, null, ControlSize.Regular, false, null), ktPt(uvO.Hv0.corner_toggle, PName.CORNER_VISIBILITY, ControlSize.Regular, ControlContext.Panel, "", "", true));
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreateOpacityGroup()
        {
            // The opacity group uses a fixed 230-wide column with margins of 15 and 12 on two
            // sides and 17 passed to zsCZ.
            global::Quaratia.Platform.CollapsibleHeaderPanel eH = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64232)), wxDc.FxDB.bJku(56586), false, false, -1.0, false);
            VnM.jni jni = new VnM.jni(true, 0.0, true, null);
            jni.Vertical = true;
            jni.zsCZ(17.0);
            jni.Width = 230.0;
            jni.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 12.0);
            // The slider has bounds 0 and 100 and empty label text.
            OAP.SliderNumberBox oAl = rtP2("", 0.0, 100.0, 10.0, PName.OPACITY);
            jni.AddControl(oAl, true);
            Tto.JnPProvider ftY2 = new Tto.JnPProvider(LayoutAlignment.Right, LayoutAlignment.Top, default(global::Quaratia.RectD));
            ftY2.Content = jni;
            eH.PEC(ftY2);
            return eH;
        }

        private global::Quaratia.Platform.CollapsibleHeaderPanel CreateIndentsGroup()
        {
            global::Quaratia.Platform.CollapsibleHeaderPanel eH = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(64250)), null, false, false, -1.0, false);
            // The indents group holds only what StPd returns for STRING_INDENTS with the bullets
            // image; no header id string is given.
            eH.nEI(StPd(PName.STRING_INDENTS, uvO.Hv0.bullets, true, true, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(36886))));
            return eH;
        }

        /// <summary>
        /// A horizontal row, spaced by 5, holding a picker's target swatch and its pick button.
        /// Handlers subscribe to Changed through a WeakEvent, and Changed fires whenever the target
        /// reports a source change.
        /// </summary>
        private class ColorEditorRow : VnM.jni
        {
            private readonly global::Events.WeakEvent<System.EventArgs> changedHandlers;
            private readonly y0m.v0w target;

            public event System.EventHandler<System.EventArgs> Changed
            {
                add
                {
                    changedHandlers.Add(value, true);
                }
                remove
                {
                    changedHandlers.Remove(value);
                }
            }

            /// <summary>
            /// Virtual, so a subclass can act before or after the weak handlers are raised.
            /// </summary>
            protected virtual void OnChanged(System.EventArgs e)
            {
                changedHandlers.Raise(this, e);
            }

            public y0m.v0w Target => target;

            /// <summary>
            /// Lays out the picker's swatch followed by its pick button. The owner argument is not
            /// stored.
            /// </summary>
            public ColorEditorRow(NuD owner, global::Quaratia.SizeD swatchSize) : base(true, 0.0, true, null)
            {
                VxDz.txDm.oWct5B();
                changedHandlers = new global::Events.WeakEvent<System.EventArgs>();
                Vertical = false;
                zsCZ(5.0);
                dOs.q0z picker = new dOs.q0z(false);
                // target is the picker's Qsmn and is set once, so Target always refers to that
                // same object. The swatch size is applied to it straight away.
                target = picker.Qsmn;
                Target.Csmq(swatchSize);
                Tto.JnPProvider buttonsHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD));
                // Every source change on the target is forwarded as Changed with EventArgs.Empty.
                Target.psmQ(new System.EventHandler(OnSourceChanged));
                VnM.jni buttons = new VnM.jni(true, 0.0, true, null);
                buttons.Vertical = false;
                buttons.zsCZ(5.0);
                picker.OsmU.msQ7(ControlContext.ImageControl);
                // Only the picker's OsmU button is placed in the buttons row; its click goes to
                // OnPickClick.
                picker.OsmU.osDP(new System.EventHandler<C20.a2t>(OnPickClick));
                // The target's lsmI event is wired to OnResetClick.
                picker.Qsmn.lsmI(new System.EventHandler(OnResetClick));
                buttons.AddControl(picker.OsmU, true);
                buttonsHost.AddControl(buttons, true);
                // The target comes first and the buttons host second, so the swatch sits to the
                // left of the pick button.
                AddControls(new GnV.JnP[] { Target, buttonsHost });
            }

            private void OnSourceChanged(object sender, System.EventArgs e)
            {
                OnChanged(System.EventArgs.Empty);
            }

            private void OnPickClick(object sender, System.EventArgs e)
            {
                // When OyKP(true) returns null, the target keeps its current asset and no change
                // reaches Target.
                BmV.ImageAsset? picked = hKg.eKU.OyKP(true);
                if (picked.HasValue)
                {
                    Target.csmg(picked.Value);
                }
            }

            private void OnResetClick(object sender, System.EventArgs e)
            {
                // Reset always writes BmV.ImageAsset.isLd, whatever the target held before.
                Target.csmg(BmV.ImageAsset.Empty);
            }
        }

        private partial class aeh : VnM.jni
        {
            /// <summary>
            /// Editor controls are created once in the constructor and kept readonly; the
            /// properties below only expose or write into them.
            /// </summary>
            private readonly VnM.jni editorRow;
            private readonly Htz.utm header;
            private readonly R0q.G07 panXEditor;
            private readonly R0q.G07 panYEditor;
            private readonly R0q.G07 zoomEditor;
            private NuD owner;

            internal VnM.jni EditorRow => editorRow;

            internal Htz.utm Header => header;

            /// <summary>
            /// PanX, PanY and Zoom are write-only: each setter writes straight to its editor's
            /// Value and has no getter.
            /// </summary>
            internal double PanX
            {
                set
                {
                    panXEditor.Value = value;
                }
            }

            internal double PanY
            {
                set
                {
                    panYEditor.Value = value;
                }
            }

            internal double Zoom
            {
                set
                {
                    zoomEditor.Value = value;
                }
            }

            /// <summary>
            /// Makes a 230-wide column, spaced by 17, with a toggle header above a row spaced by
            /// 11. The row holds three numeric editors: pan X and pan Y are 29 wide, zoom is 40.
            /// Each editor sends both LostFocus and zvz4 to its own handler.
            /// </summary>
            public aeh(NuD owner) : base(true, 0.0, true, null)
            {
                VxDz.txDm.oWct5B();
                this.owner = owner;
                this.zsCZ(17.0);
                Width = 230.0;
                Htz.utm title = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(191420)), ControlSize.Regular, true, false, false, true);
                title.Uv6v(ControlSize.Small);
                header = title;
                // Av6m on the header is wired to OnToggleSelectedChanged.
                Header.Av6m(new System.EventHandler(OnToggleSelectedChanged));
                VnM.jni row = new VnM.jni(true, 0.0, true, null);
                row.Vertical = false;
                row.zsCZ(11.0);
                editorRow = row;
                R0q.G07 panX = new R0q.G07(true);
                panX.nvLH(ControlSize.Regular);
                panX.hvp5(true);
                panX.Width = 29.0;
                panX.TvjC(false);
                panXEditor = panX;
                // The same handler name is used for the plain EventHandler and for the
                // VariableEventArgs event.
                panXEditor.LostFocus += new System.EventHandler(OnPanXValueChanged);
                panXEditor.zvz4(new System.EventHandler<h2J.VariableEventArgs>(OnPanXValueChanged));
                R0q.G07 panY = new R0q.G07(true);
                panY.nvLH(ControlSize.Regular);
                panY.hvp5(true);
                panY.Width = 29.0;
                panY.TvjC(false);
                panYEditor = panY;
                panYEditor.LostFocus += new System.EventHandler(OnPanYValueChanged);
                panYEditor.zvz4(new System.EventHandler<h2J.VariableEventArgs>(OnPanYValueChanged));
                R0q.G07 zoom = new R0q.G07(true);
                zoom.nvLH(ControlSize.Regular);
                zoom.hvp5(true);
                zoom.Width = 40.0;
                zoom.TvjC(false);
                zoom.GvLq(wxDc.FxDB.bJku(19288));
                zoomEditor = zoom;
                zoomEditor.LostFocus += new System.EventHandler(OnZoomValueChanged);
                zoomEditor.zvz4(new System.EventHandler<h2J.VariableEventArgs>(OnZoomValueChanged));
                // Each editor is wrapped by otka with its label, 2 and ControlSize.Micro before
                // going into the row.
                EditorRow.AddControls(new GnV.JnP[]
                {
                    Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(31858)), panXEditor, 2, ControlSize.Micro),
                    Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(31864)), panYEditor, 2, ControlSize.Micro),
                    Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(159208)), zoomEditor, 2, ControlSize.Micro)
                });
                this.AddControls(new GnV.JnP[]
                {
                    Header,
                    EditorRow
                });
            }

            /// <summary>
            /// Removes the same two handlers that Ry9t adds, so calls to the two should be balanced
            /// for a given Screenshot.
            /// </summary>
            public void sy9w(Screenshot screenShot)
            {
                screenShot.PanChanged -= new System.EventHandler(OnScreenshotPanChanged);
                screenShot.ZoomChanged -= new System.EventHandler(OnScreenshotZoomChanged);
            }

            /// <summary>
            /// Call this once for each sy9w call. Attaching twice without detaching would run OnScreenshotPanChanged
            /// and OnScreenshotZoomChanged twice for each change.
            /// </summary>
            public void Ry9t(Screenshot screenShot)
            {
                // Once attached, the Screenshot's delegates hold a reference to this editor until
                // sy9w removes them.
                screenShot.PanChanged += new System.EventHandler(OnScreenshotPanChanged);
                screenShot.ZoomChanged += new System.EventHandler(OnScreenshotZoomChanged);
            }
        }
    }
}
