/*
 * Builds the border, corner, shadow, opacity and bullets sections of rrvU's style panel. Each
 * section is an mtr.Jtx with a title from AIVB.sIVi.UIVh. The border and shadow sections each
 * attach a closable popup to a 20-by-20 overflow button and store it in Are8 or qre4. The border
 * popup's line-pattern selector ire2 and visibility toggle kreJ are kept in fields so that
 * ShowBorderOptions can reload them from Controller each time before it opens Are8 through
 * Host.BeginDrag. The nested wVVU pairs an image swatch with a pick button, and XVVj exposes a
 * panel, a viewer and write-only pan and zoom editors.
 */
namespace frvO
{
    using Quaratia.Constants;
    using Quaratia.Platform;
    using b14t;
    using Size2D = global::Geometry.Size2D;
    using mtr;
    using uABq;
    using XOFN;

    public partial class rrvU : yrEC.nrED
    {
        /// <summary>
        /// A horizontal row with spacing 5 that shows the picker's swatch followed by a host
        /// containing the picker's xUkD button. Clicking the swatch raises SwatchClicked, the
        /// button replaces the swatch image, and clearing the swatch resets it.
        /// </summary>
        private class wVVU : hOM0.wOMe
        {
            /// <summary>
            /// Handlers are kept in an lIy9.WeakEvent list instead of a plain delegate field. Add passes
            /// true as a second argument on every subscription.
            /// </summary>
            private readonly lIy9.WeakEvent<System.EventArgs> swatchClicked;
            /// <summary>
            /// This is taken from picker.PUk7, so Swatch and picker.PUk7 are the same object, and
            /// the clear handler subscribed on picker.PUk7 fires for this swatch.
            /// </summary>
            private readonly BUaS.PUaZ swatch;

            public event System.EventHandler<System.EventArgs> SwatchClicked
            {
                add { swatchClicked.Add(value, true); }
                remove { swatchClicked.Remove(value); }
            }

            /// <summary>
            /// Raise passes this wVVU as the sender, not the swatch control, so handlers receive
            /// the row itself.
            /// </summary>
            protected virtual void OnSwatchClicked(System.EventArgs args)
            {
                swatchClicked.Raise(this, args);
            }

            public BUaS.PUaZ Swatch
            {
                get { return swatch; }
            }

            /// <summary>
            /// The owner argument is not read here; swatchSize is applied to the swatch through
            /// MUkO before the swatch is added as the first child.
            /// </summary>
            public wVVU(rrvU owner, Size2D swatchSize) : base(true, 0.0, true)
            {
                swatchClicked = new lIy9.WeakEvent<System.EventArgs>();
                Vertical = false;
                IOM4(5.0);
                var picker = new FUkl.dUkK(false);
                swatch = picker.PUk7;
                Swatch.MUkO(swatchSize);
                var content = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit);
                content.VerticalAlignment = LayoutAlignment.Fit;
                content.HorizontalAlignment = LayoutAlignment.Fit;
                // Swatch clicks go through OnSwatchClick, which drops the original sender and args
                // and raises SwatchClicked with EventArgs.Empty.
                Swatch.iUkB(OnSwatchClick);
                var buttons = new hOM0.wOMe(true, 0.0, true);
                buttons.Vertical = false;
                buttons.IOM4(5.0);
                // The picker's xUkD button gets the ImageControl context and the pick handler,
                // then it is wrapped in its own horizontal row with spacing 5 inside content.
                picker.xUkD.TOIt(ControlContext.ImageControl);
                picker.xUkD.GOLJ(OnPickColorClick);
                picker.PUk7.sUkG(OnSwatchCleared);
                buttons.vOFS(picker.xUkD, true);
                content.vOFS(buttons, true);
                // Child order is fixed here: the swatch comes first and the content host holding
                // the pick button comes second.
                WOFX(new XOFN.YOFg[] { Swatch, content });
            }

            private void OnSwatchClick(object sender, System.EventArgs args)
            {
                OnSwatchClicked(System.EventArgs.Empty);
            }

            private void OnPickColorClick(object sender, System.EventArgs args)
            {
                // PickImage returns a nullable value, and when it has no value the method returns
                // early, so the swatch keeps its current image.
                var color = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(true);
                if (!color.HasValue) return;
                Swatch.aUk9(color.Value);
            }

            private void OnSwatchCleared(object sender, System.EventArgs args)
            {
                // Clearing always resets the swatch to the same fixed SOWk.CacheableImageSource.oOXu value rather
                // than leaving it empty.
                Swatch.aUk9(SOWk.CacheableImageSource.Empty);
            }
        }

        /// <summary>
        /// Besides returning the section, this assigns ire2, kreJ and Are8, so a second call
        /// replaces the controls that ShowBorderOptions refreshes and opens.
        /// </summary>
        private XOFN.YOFg CreateBorderSection()
        {
            var widthEditor = erwu(0, 10000, 32.0, PName.BORDER_WIDTH, null, ControlSize.Regular, false, null);
            var patternLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63028)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            // The selector starts at LineStyle.None and lists eight LineStyle entries, each paired
            // with its own icon. ShowBorderOptions later selects the entry whose key
            // CrdO.GetKeyFromValue maps from the controller's current value.
            ire2 = Mrwo(LineStyle.None, PName.LINE_PATTERN, 0, new XOFN.YOFg[]
            {
                rrwv(LineStyle.Solid, pU1q.HU1M.linePattern_0),
                rrwv(LineStyle.LongDash, pU1q.HU1M.linePattern_1),
                rrwv(LineStyle.MediumDash, pU1q.HU1M.linePattern_2),
                rrwv(LineStyle.ShortDash, pU1q.HU1M.linePattern_3),
                rrwv(LineStyle.DashDot, pU1q.HU1M.linePattern_4),
                rrwv(LineStyle.DashDotDot, pU1q.HU1M.linePattern_5),
                rrwv(LineStyle.LongDashShortDash, pU1q.HU1M.linePattern_6),
                rrwv(LineStyle.Dot, pU1q.HU1M.linePattern_7)
            }, null);
            ire2.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 19.0));
            ire2.RO9Q(118.0);
            // The fill control is not added to the section directly. Its e5y() and X5j() results
            // become the colorButton and colorValue arguments of urnH.
            var fill = Vrws(pU1q.HU1M.pencil_with_knockout, gUig.yUir.zUBD().PrimaryBorderColor, PName.BORDER_FILL, ControlSize.RegularWide, ControlContext.Panel, "");
            // kreJ is kept in a field because ShowBorderOptions reapplies the controller's style
            // entry to it every time the popup opens.
            kreJ = Xrwx(PName.BORDER_VISIBILITY, "");
            // The line-ends control ends up inside the popup's pattern row, not in the visible
            // section.
            var lineEnds = grwg(null, PName.LINE_ENDS, ControlSize.Micro, ControlContext.Panel, "", AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63046)), true);
            lineEnds.RO9Q(100.0);
            var arrowsIcon = new SUao.nUah(pU1q.HU1M.arrows);
            var arrowsLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63074)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            var arrowsHeader = new hOM0.wOMe(false, 8.0, true);
            arrowsHeader.WOFX(new XOFN.YOFg[] { arrowsIcon, arrowsLabel });
            var optionsButton = new oOIL.zOIq(pU1q.HU1M.overflow_icon, Size2D.Zero, false, false);
            optionsButton.JOyk(false);
            var buttonSize = new Size2D(20.0, 20.0);
            BO9L(buttonSize);
            optionsButton.Size = buttonSize;
            optionsButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63090));
            // Two handlers are attached. The GOLJ path goes through OnBorderOptionsClick, which
            // needs CO95() to return true, while the JO1X path calls ShowBorderOptions with no
            // such check.
            optionsButton.GOLJ(OnBorderOptionsClick);
            optionsButton.JO1X(OnBorderOptionsRequested);
            var popupContent = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit);
            popupContent.HorizontalAlignment = LayoutAlignment.Fit;
            popupContent.VerticalAlignment = LayoutAlignment.Fit;
            // A 255-wide two-by-two grid. The empty XOFN.YOFg is a blank fourth child placed
            // between the title and patternRow.
            var grid = new WUWq.GridDefinition();
            grid.Width = 255.0;
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            grid.KO99(new BAW8.BoundingBox(16.0, 12.0, 20.0, 22.0));
            grid.EUW5(16.0);
            var title = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63132)).ToUpper(), gUig.yUir.Current.PUYh(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            var patternRow = new hOM0.wOMe(true, 4.0, true);
            patternRow.KO99(new BAW8.BoundingBox(0.0, 0.0, 20.0, 0.0));
            patternRow.WOFX(new XOFN.YOFg[] { patternLabel, ire2, arrowsHeader, new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Auto) { Content = lineEnds } });
            var visibilityRow = new hOM0.wOMe(true, 10.0, true);
            var visibilityLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63164)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            visibilityRow.WOFX(new XOFN.YOFg[] { visibilityLabel, kreJ });
            grid.WOFX(new XOFN.YOFg[] { title, new XOFN.YOFg(), patternRow, visibilityRow });
            popupContent.vOFS(grid, true);
            // The popup closes on an outside click and is offset vertically by
            // optionsButton.Height, which is read after Size was set to 20 by 20.
            var popup = new JU8a.Popup(true);
            popup.CloseOnClickOutside = true;
            popup.Host = optionsButton;
            popup.Position = new global::Quaratia.Geometry.Vector2D(0.0, optionsButton.Height);
            popup.Content = popupContent;
            Are8 = popup;
            // Only fill, the width editor and the options button go into the visible section; the
            // last two arguments are left null.
            return urnH(fill.e5y(), fill.X5j(), widthEditor, optionsButton, null, null);
        }

        /// <summary>
        /// Lays out a 230-wide grid with one row and four columns: a fixed 37 column for the colour
        /// button host, then three VUWy columns for the colour value, the width row and the options
        /// button. The grid is centred inside a new Jtx. The object parameters are cast to
        /// XOFN.YOFg, so any other type throws InvalidCastException at the cast.
        /// </summary>
        public static XOFN.YOFg urnH(object colorButton, object colorValue, object widthEditor, object optionsButton, XOFN.YOFg optionalContent = null, XOFN.YOFg optionalFooter = null)
        {
            var section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63012)), lLQ0.ELQe.ULf1(36184), false, false, -1.0, false);
            var grid = new WUWq.GridDefinition();
            grid.Width = 230.0;
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(37.0, double.MinValue), iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            grid.KO99(new BAW8.BoundingBox(15.0, 0.0, 15.0, 17.0));
            grid.PUWJ(11.0);
            var widthRow = new WUWq.GridDefinition();
            widthRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            // Two fixed columns of 9 and 30 with spacing 3 hold the thickness icon and the width
            // editor, in that order.
            widthRow.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(9.0, double.MinValue), iU02.GridSize.Fixed(30.0, double.MinValue) });
            widthRow.PUWJ(3.0);
            widthRow.KO99(new BAW8.BoundingBox(5.0, 0.0, 0.0, 0.0));
            var thicknessIcon = new oOIL.zOIq(pU1q.HU1M.border_thickness, Size2D.Zero, false, false);
            thicknessIcon.JOyk(false);
            thicknessIcon.rOyC(false);
            thicknessIcon.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36060));
            widthRow.WOFX(new XOFN.YOFg[] { thicknessIcon, (XOFN.YOFg)widthEditor });
            ((XOFN.YOFg)optionsButton).KO99(new BAW8.BoundingBox(19.0, 0.0, 0.0, 0.0));
            var colorHost = new vUEa.oUEl(LayoutAlignment.Start, LayoutAlignment.Auto) { Content = (XOFN.YOFg)colorButton };
            grid.WOFX(new XOFN.YOFg[] { colorHost, (XOFN.YOFg)colorValue, widthRow, (XOFN.YOFg)optionsButton });
            section.Xtt(new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Auto) { Content = grid });
            return section;
        }

        /// <summary>
        /// Because a non-null grwg toggle is passed, KrnB adds a second row for it next to the
        /// corner radius editor.
        /// </summary>
        private mtr.Jtx CreateCornerSection()
        {
            return KrnB(erwu(0, 10000, 32.0, PName.CORNER_RADIUS, null, ControlSize.Regular, false, null), grwg(pU1q.HU1M.corner_toggle, PName.CORNER_VISIBILITY, ControlSize.Regular, ControlContext.Panel, "", "", true));
        }

        /// <summary>
        /// The overflow button opens qre4, which holds only the inner shadow editor under an
        /// upper-cased heading. The outer shadow editor gets the same button through wrwr and is
        /// the only content passed to UrnF.
        /// </summary>
        private XOFN.YOFg CreateShadowSection()
        {
            var menuButton = new oOIL.zOIq(pU1q.HU1M.overflow_icon, Size2D.Zero, false, false);
            menuButton.JOyk(false);
            menuButton.BO9L(new Size2D(20.0, 20.0));
            menuButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62924));
            menuButton.GOLJ(srns);
            var popupPanel = new hOM0.wOMe(true, 0.0, true);
            popupPanel.IOM4(5.0);
            var innerShadowLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62968)).ToUpper(), gUig.yUir.Current.PUYh(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            innerShadowLabel.KO99(new BAW8.BoundingBox(10.0, 12.0, 0.0, 0.0));
            // wrwr returns more than the editor, but only its content member is used. QOHb(false)
            // is then applied to that content before it goes into the popup.
            var innerShadow = wrwr(PName.INNER_SHADOW, false, null).content;
            innerShadow.QOHb(false);
            popupPanel.WOFX(new XOFN.YOFg[] { innerShadowLabel, innerShadow });
            var popupContent = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit);
            popupContent.HorizontalAlignment = LayoutAlignment.Fit;
            popupContent.VerticalAlignment = LayoutAlignment.Fit;
            popupContent.vOFS(popupPanel, true);
            var popup = new JU8a.Popup(true);
            popup.CloseOnClickOutside = true;
            popup.Host = menuButton;
            popup.Position = new global::Quaratia.Geometry.Vector2D(0.0, menuButton.Height);
            popup.Content = popupContent;
            qre4 = popup;
            return UrnF(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62996)), lLQ0.ELQe.ULf1(36044), wrwr(PName.OUTER_SHADOW, true, menuButton).content, null);
        }

        /// <summary>
        /// A click opens the border popup only when CO95() returns true.
        /// </summary>
        private void OnBorderOptionsClick(object sender, System.EventArgs args)
        {
            if (CO95())
                ShowBorderOptions();
        }

        /// <summary>
        /// The controls are refreshed before BeginDrag, so the popup opens showing the controller's
        /// current pattern and visibility, not the values from the last time it was shown.
        /// </summary>
        private void ShowBorderOptions()
        {
            // If Are8.IsSettled is false, nothing is refreshed and the popup is not shown.
            if (!Are8.IsSettled)
                return;
            // Trace: rrdc[ire2] gives the lookup key for the selector, Controller.sMdv reads the
            // value, SFgy converts it, and CrdO.GetKeyFromValue maps it back to the entry key that
            // dOrf selects.
            ire2.dOrf(CrdO.GetKeyFromValue(Controller.sMdv(rrdc[ire2]).SFgy()));
            // kreJ.Name is the key into Controller.Style, so the toggle's name has to match a
            // style entry.
            kreJ.ApplyDynamicPanelState(Controller.Style[kreJ.Name]);
            Host.BeginDrag(Are8);
        }

        protected void OnBorderOptionsRequested(object sender, System.EventArgs args)
        {
            ShowBorderOptions();
        }

        /// <summary>
        /// Builds a horizontal row holding a labelled value editor, with margins from arn4(). An
        /// optional labelled toggle is appended, offset 24 by its first BoundingBox value. The row
        /// goes into a panel with spacing 17 and width PrnJ(), which is attached through atG rather
        /// than Xtt.
        /// </summary>
        public static mtr.Jtx KrnB(object valueEditor, XOFN.YOFg toggle = null)
        {
            var section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63188)), lLQ0.ELQe.ULf1(63204), false, false, -1.0, false);
            var valueRow = yrEC.nrED.rrtb(valueEditor, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63234)));
            var row = new hOM0.wOMe(true, 0.0, true);
            row.Vertical = false;
            row.KO99(arn4());
            row.vOFS(valueRow, true);
            // With a null toggle, the section shows only the value row.
            if (toggle != null)
            {
                var toggleRow = yrEC.nrED.rrtb(toggle, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63164)));
                toggleRow.KO99(new BAW8.BoundingBox(24.0, 0.0, 0.0, 0.0));
                row.vOFS(toggleRow, true);
            }
            var content = new hOM0.wOMe(true, 0.0, true);
            content.IOM4(17.0);
            content.Width = PrnJ();
            content.vOFS(row, true);
            section.atG(content);
            return section;
        }

        /// <summary>
        /// A vertical panel 230 wide with one editor from Qrwl bound to PName.OPACITY, centred
        /// through Xtt like the border section.
        /// </summary>
        private mtr.Jtx CreateOpacitySection()
        {
            var section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63250)), lLQ0.ELQe.ULf1(55604), false, false, -1.0, false);
            var content = new hOM0.wOMe(true, 0.0, true);
            content.Vertical = true;
            content.IOM4(17.0);
            content.Width = 230.0;
            content.KO99(new BAW8.BoundingBox(0.0, 0.0, 15.0, 12.0));
            var opacityEditor = Qrwl("", 0.0, 100.0, 10.0, PName.OPACITY);
            content.vOFS(opacityEditor, true);
            section.Xtt(new vUEa.oUEl(LayoutAlignment.Center, LayoutAlignment.Auto) { Content = content });
            return section;
        }

        private mtr.Jtx CreateBulletsSection()
        {
            // Unlike the other sections, this one passes null as the second Jtx argument, and yrwX
            // supplies its only content.
            var section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63268)), null, false, false, -1.0, false);
            section.atG(yrwX(PName.BULLETS, pU1q.HU1M.bullets, true, true, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35740))));
            return section;
        }

        private partial class XVVj : hOM0.wOMe
        {
            private readonly hOM0.wOMe panel;
            private readonly HUwh.IUwm viewer;
            private readonly mUmu.NumericTextBox panXEditor;
            private readonly mUmu.NumericTextBox panYEditor;
            private readonly mUmu.NumericTextBox zoomEditor;
            private rrvU owner;

            internal hOM0.wOMe Panel
            {
                get { return panel; }
            }

            internal HUwh.IUwm Viewer
            {
                get { return viewer; }
            }

            /// <summary>
            /// PanX, PanY and Zoom have setters only. Each one writes straight into the matching
            /// NumericTextBox's Value, so callers cannot read the current pan or zoom back through
            /// them.
            /// </summary>
            internal double PanX
            {
                set { panXEditor.Value = value; }
            }

            internal double PanY
            {
                set { panYEditor.Value = value; }
            }

            internal double Zoom
            {
                set { zoomEditor.Value = value; }
            }
        }
    }
}
