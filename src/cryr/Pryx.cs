/*
 * Builds a horizontal formatting toolbar and moves some of its groups into a popup behind a more
 * button when the host viewport gets too narrow. KLSw creates every group through the Create*
 * helpers. It then records the right edge of visibilityGroup, two lower width thresholds and the
 * child indices needed to put groups back. eryV compares Host.ViewportSize.Width with those values
 * and moves alignmentGroup, emphasisGroup and visibilityGroup between the toolbar and
 * overflowPanel. overflowPanel is shown in a popup that is created on the first more-button click.
 * isUpdatingLayout is shared by KLSw and eryV so that eryV does nothing while either is rebuilding
 * the layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;

namespace cryr
{
    public class Pryx : yrEC.nrED
    {
        /// <summary>
        /// Its width is changed by eryV, so it is kept as a field rather than left inside
        /// CreateStyleGroup.
        /// </summary>
        Quaratia.Components.ComboBox styleBox;
        oOIL.zOIq moreButton;
        /// <summary>
        /// Holds the groups that do not fit; KLSw gives it a 9-wide spacer at each end, so moved
        /// groups are inserted from index 1.
        /// </summary>
        hOM0.wOMe overflowPanel;
        JU8a.Popup overflowPopup;
        /// <summary>
        /// Makes eryV return at once while KLSw is building the toolbar or while eryV is already
        /// moving groups, so layout changes raised by those moves cannot re-enter it.
        /// </summary>
        bool isUpdatingLayout = false;

        XOFN.YOFg visibilityGroup;
        XOFN.YOFg alignmentGroup;
        XOFN.YOFg alignmentSeparator;
        XOFN.YOFg fillGroup;
        XOFN.YOFg fillSeparator;
        XOFN.YOFg emphasisGroup;
        XOFN.YOFg emphasisSeparator;
        XOFN.YOFg textGroup;
        XOFN.YOFg trailingSpacer;
        /// <summary>
        /// Positions recorded after the full layout is built, so eryV can put a group back where it
        /// was after taking it out of the overflow panel.
        /// </summary>
        int alignmentIndex;
        int emphasisIndex;
        int visibilityIndex;
        /// <summary>
        /// Width limits used by eryV. For example, with visibilityRight 900, an alignmentGroup 120
        /// wide and a more button 20 wide, alignmentThreshold is 900 - 120 + 20 + 5 = 805; with an
        /// emphasisGroup 100 wide, emphasisThreshold is 705.
        /// </summary>
        double visibilityRight = 0;
        double alignmentThreshold = 0;
        double emphasisThreshold = 0;

        /// <summary>
        /// Zero offset passed to the yrwX and GrwZ button factories.
        /// </summary>
        public static readonly global::Quaratia.Geometry.Vector2D xryX;
        public grj8.Prj4 hryZ;

        Quaratia.Components.ComboBox fontFamilyBox;

        /// <summary>
        /// Returns a new box on each call, so CreateStyleGroup can change Left on its own copy
        /// without affecting the margins of other controls.
        /// </summary>
        BAW8.BoundingBox ToolbarMargin() => new BAW8.BoundingBox(0d, 5d, 0d, 5d);

        static Pryx()
        {
            // Runs dLvA.DLvO.MTTr before the shared zero offset is assigned.
            dLvA.DLvO.MTTr();
            xryX = new global::Quaratia.Geometry.Vector2D(0d, 0d);
        }

        void OnFontFamilyBoxActivated(object sender, EventArgs e)
        {
            // Gives focus to the font box only when CO95 reports true.
            if (fontFamilyBox.CO95())
            {
                fontFamilyBox.Focus();
            }
        }

        /// <summary>
        /// Builds the overflow popup on the first click and reuses it after that. If it exists but
        /// IsSettled is false, the click is ignored and the popup is not repositioned.
        /// </summary>
        void OnMoreButtonClick(object sender, b14t.c14w e)
        {
            if (overflowPopup == null)
            {
                JU8a.Popup popup = new JU8a.Popup(false);
                popup.Content = overflowPanel;
                popup.sUpf = true;
                popup.CloseOnClickOutside = true;
                overflowPopup = popup;

                overflowPopup.VisibleChanged += new EventHandler(OnOverflowPopupVisibleChanged);
            }
            else if (!overflowPopup.IsSettled)
            {
                return;
            }

            // Runs on every accepted click, not only the first one, so the popup follows the
            // button and matches the toolbar's current height.
            overflowPopup.Host = moreButton;
            overflowPanel.Height = Height;

            lUbR.LUbC placement = B12G.C123.O127();
            // Offset in the button's own coordinates that lines up the popup's right edge with the
            // button's right edge less its right WO9s inset. For a 20-wide button, a 300-wide
            // panel and an inset of 8, x is 20 - 300 - 8 = -288.
            double x = moreButton.Width - overflowPopup.Content.Width - moreButton.WO9s().Right;
            // Puts the popup below the button, moved by the difference between the toolbar's and
            // the button's bottom WO9s values so it starts at the toolbar's lower edge.
            double y = moreButton.Height + WO9s().Bottom - moreButton.WO9s().Bottom;
            placement.dL2S(overflowPopup, moreButton.uOFt(new global::Quaratia.Geometry.Vector2D(x, y)), null);
        }

        /// <summary>
        /// Passes the popup's visibility to moreButton.NO1x each time it opens or closes.
        /// </summary>
        void OnOverflowPopupVisibleChanged(object sender, EventArgs e) => moreButton.NO1x(((JU8a.Popup)sender).Visible);

        protected override void KLSw()
        {
            // The more button stays hidden until eryV finds that alignmentGroup no longer fits.
            moreButton = new oOIL.zOIq(pU1q.HU1M.more, global::Geometry.Size2D.Zero, false, false, (Func<uABq.BrushBase, uABq.BrushBase>)null);
            moreButton.KO99(new BAW8.BoundingBox(8d, 2d, 8d, 3d));
            moreButton.Visible = false;
            moreButton.Size = new global::Geometry.Size2D(20d, 30d);
            moreButton.JOyk(false);

            moreButton.GOLJ(new EventHandler<b14t.c14w>(OnMoreButtonClick));

            // The overflow panel is created once here and reused; groups are moved in and out of
            // it rather than rebuilt.
            overflowPanel = new hOM0.wOMe(false, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            overflowPanel.DLlo(lLQ0.ELQe.ULf1(30244));
            overflowPanel.IOM4(5d);
            overflowPanel.WOFX(new XOFN.YOFg[]
            {
                new XOFN.YOFg() { Width = 9d },
                new XOFN.YOFg() { Width = 9d }
            });

            // Stays set until the thresholds and indices below are stored, because eryV needs
            // them.
            isUpdatingLayout = true;
            Vertical = false;
            IOM4(5d);
            EO9n(36d);
            Height = 36d;

            alignmentGroup = CreateAlignmentGroup();
            // Each separator is attached to its group with vOFS; eryV shows or hides
            // alignmentSeparator depending on where the groups are.
            alignmentSeparator = xryI();
            alignmentGroup.vOFS(alignmentSeparator, true);

            fillGroup = CreateFillGroup();
            fillSeparator = xryI();
            fillGroup.vOFS(fillSeparator, true);

            visibilityGroup = CreateVisibilityGroup();
            textGroup = CreateTextGroup();
            trailingSpacer = new XOFN.YOFg() { Width = 9d };

            // The order here sets visibilityRight and the recorded indices. The more button sits
            // right after visibilityGroup, so it shows in that slot when groups have moved to the
            // overflow panel.
            WOFX(new XOFN.YOFg[]
            {
                new XOFN.YOFg() { Width = 4d },
                CreateStyleGroup(),
                xryI(),
                textGroup,
                xryI(),
                alignmentGroup,
                fillGroup,
                CreateShadowGroup(),
                xryI(),
                CreateBorderGroup(),
                xryI(),
                visibilityGroup,
                moreButton,
                trailingSpacer
            });

            // Measured after WOFX has placed all children, so the thresholds describe the full,
            // uncollapsed toolbar. emphasisGroup was already set by CreateTextGroup above.
            visibilityRight = visibilityGroup.Right;
            alignmentThreshold = visibilityRight - alignmentGroup.Width + moreButton.Width + 5d;
            emphasisThreshold = alignmentThreshold - emphasisGroup.Width;
            alignmentIndex = vOFK(alignmentGroup);
            visibilityIndex = vOFK(visibilityGroup);
            isUpdatingLayout = false;
        }

        protected override bool zLSt() => true;

        protected override bool rLSd() => true;

        internal void eryV()
        {
            // Does nothing until a host is attached and while a layout pass is already running.
            if (isUpdatingLayout || Host == null) return;

            isUpdatingLayout = true;
            double availableWidth = Host.ViewportSize.Width;

            // Widest case: alignmentGroup goes back to its recorded index and the more button
            // hides. Otherwise alignmentGroup goes to the overflow panel at index 1, after the
            // leading spacer.
            if (availableWidth > visibilityRight)
            {
                if (!mOsB().Contains(alignmentGroup))
                {
                    overflowPanel.ALWB(alignmentGroup);
                    jOFu(alignmentIndex, alignmentGroup, true);
                }

                moreButton.Visible = false;
                alignmentSeparator.Visible = true;
            }
            else
            {
                if (!overflowPanel.mOsB().Contains(alignmentGroup))
                {
                    ALWB(alignmentGroup);
                    overflowPanel.jOFu(1, alignmentGroup, true);
                }

                moreButton.Visible = true;
                alignmentSeparator.Visible = false;
            }

            // Below alignmentThreshold, emphasisGroup moves to overflow index 1, in front of
            // alignmentGroup. Its separator then shows to split it from alignmentGroup. Above the
            // threshold it goes back into textGroup at emphasisIndex.
            if (availableWidth > alignmentThreshold)
            {
                if (!textGroup.mOsB().Contains(emphasisGroup))
                {
                    overflowPanel.ALWB(emphasisGroup);
                    textGroup.jOFu(emphasisIndex, emphasisGroup, true);
                }

                emphasisSeparator.Visible = false;
            }
            else
            {
                if (!overflowPanel.mOsB().Contains(emphasisGroup))
                {
                    overflowPanel.jOFu(1, emphasisGroup, true);
                }

                emphasisSeparator.Visible = true;
            }

            // Below emphasisThreshold, visibilityGroup goes to overflow index 3, after the spacer,
            // emphasisGroup and alignmentGroup. alignmentSeparator is shown again to split those
            // two groups.
            if (availableWidth > emphasisThreshold)
            {
                if (!mOsB().Contains(visibilityGroup))
                {
                    overflowPanel.ALWB(visibilityGroup);
                    // visibilityIndex was recorded while alignmentGroup still sat before it. The
                    // more button is visible exactly when alignmentGroup has been moved out, so
                    // one is taken off. For example, a recorded index of 11 becomes 10.
                    jOFu(visibilityIndex - (moreButton.Visible ? 1 : 0), visibilityGroup, true);
                }
            }
            else
            {
                if (!overflowPanel.mOsB().Contains(visibilityGroup))
                {
                    ALWB(visibilityGroup);
                    overflowPanel.jOFu(3, visibilityGroup, true);
                }

                alignmentSeparator.Visible = true;
            }

            // Takes out the box's current width, so the test below treats the box as 150 wide
            // whichever width it has now.
            double reserved = AO9o() + WO9s().Width - styleBox.Width;
            // The wider 150 is used only when every group fits and the toolbar still has room for
            // it; otherwise the box is 130.
            styleBox.Width = availableWidth > visibilityRight && Width > 150d + reserved ? 150d : 130d;

            isUpdatingLayout = false;
        }

        /// <summary>
        /// Makes a vertical divider that is 9 wide by default; groups pass 1 to get a thin line
        /// inside a row.
        /// </summary>
        public static MUnC.gUnD xryI(double? width = null)
        {
            MUnC.gUnD separator = new MUnC.gUnD(false);
            separator.Width = width ?? 9d;
            separator.Vertical = true;
            separator.VUn6(lLQ0.ELQe.ULf1(30990));
            return separator;
        }

        public static ControlSize Jry9() => ControlSize.Regular;

        public static ControlContext BryT() => ControlContext.Toolbar;

        hOM0.wOMe CreateTextGroup()
        {
            // Each combo box is keyed in rrdc to the PName value it edits.
            fontFamilyBox = bNgR.TNgC.VNNH(92d, Jry9(), BryT(), false, false);
            fontFamilyBox.KO99(ToolbarMargin());
            rrdc[fontFamilyBox] = PName.FONT_NAME;

            Quaratia.Components.ComboBox typefaceBox = bNgR.TNgC.eNNb(92d, Jry9(), BryT());
            typefaceBox.KO99(ToolbarMargin());
            rrdc[typefaceBox] = PName.TYPEFACE;

            Quaratia.Components.ComboBox fontSizeBox = bNgR.TNgC.iNNi(44d, Jry9(), BryT());
            fontSizeBox.KO99(ToolbarMargin());
            rrdc[fontSizeBox] = PName.FONT_SIZE;

            hOM0.wOMe emphasisButtons = new hOM0.wOMe(false, 8d, true, (IEnumerable<XOFN.YOFg>)null);
            emphasisButtons.KO99(ToolbarMargin());
            emphasisButtons.WOFX(new XOFN.YOFg[]
            {
                yrwX(PName.BOLD, pU1q.HU1M.bold, true, false, xryX, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(35630), new object[] { B12G.C123.D1pg().eLJj(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.B)) })),
                yrwX(PName.ITALIC, pU1q.HU1M.italic, true, false, xryX, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(35654), new object[] { B12G.C123.D1pg().eLJj(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.I)) })),
                yrwX(PName.UNDERLINE, pU1q.HU1M.underline, true, false, xryX, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(35682), new object[] { B12G.C123.D1pg().eLJj(new CommandModel.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.U)) }))
            });

            oOIL.zOIq textColorButton = Vrws(pU1q.HU1M.text_color, gUig.yUir.zUBD().PrimaryTextColor, PName.FORE_GROUND_FILL, Jry9(), BryT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35716))).e5y();
            textColorButton.Image = pU1q.HU1M.text_color;
            textColorButton.KO99(ToolbarMargin());
            textColorButton.JOyk(false);

            oOIL.zOIq bulletsButton = yrwX(PName.BULLETED_LIST, pU1q.HU1M.bullets, true, true, xryX, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35740)));
            bulletsButton.nOIp(Jry9());
            bulletsButton.TOIt(BryT());
            bulletsButton.KO99(ToolbarMargin());
            bulletsButton.JOyk(false);

            // Bold, italic, underline and bullets are kept in one container so eryV can move them
            // into the overflow panel as a single unit.
            hOM0.wOMe emphasis = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            emphasis.Vertical = false;
            emphasis.IOM4(8d);
            emphasisGroup = emphasis;

            // Stays hidden while the group is in the toolbar; eryV shows it only when the group is
            // in the overflow panel.
            emphasisSeparator = xryI(1);
            emphasisSeparator.Visible = false;
            emphasisGroup.WOFX(new XOFN.YOFg[] { emphasisButtons, bulletsButton, emphasisSeparator });

            hOM0.wOMe group = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            group.Vertical = false;
            group.IOM4(8d);

            hOM0.wOMe fontRow = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            fontRow.Vertical = false;
            fontRow.IOM4(5d);
            fontRow.WOFX(new XOFN.YOFg[] { fontFamilyBox, typefaceBox, fontSizeBox });

            group.WOFX(new XOFN.YOFg[] { fontRow, xryI(1), textColorButton, emphasisGroup });
            // Read after WOFX so it is the group's real position, which eryV uses when it puts the
            // group back.
            emphasisIndex = group.vOFK(emphasisGroup);
            return group;
        }

        hOM0.wOMe CreateAlignmentGroup()
        {
            hOM0.wOMe group = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            group.Vertical = false;
            group.IOM4(8d);

            // ExclusiveSelection lets only one button in each set be selected at a time: four
            // horizontal and three vertical choices.
            POUh.SimpleButtonGroup horizontalButtons = new POUh.SimpleButtonGroup(true, Array.Empty<oOIL.zOIq>());
            horizontalButtons.ExclusiveSelection = true;
            horizontalButtons.ButtonSize = Jry9();
            horizontalButtons.ButtonContext = ControlContext.AlignmentControl;
            horizontalButtons.KO99(ToolbarMargin());

            POUh.SimpleButtonGroup verticalButtons = new POUh.SimpleButtonGroup(true, Array.Empty<oOIL.zOIq>());
            verticalButtons.ExclusiveSelection = true;
            verticalButtons.ButtonSize = Jry9();
            verticalButtons.ButtonContext = ControlContext.AlignmentControl;
            verticalButtons.KO99(ToolbarMargin());

            horizontalButtons.PUWJ(3d);
            horizontalButtons.qOUn(new oOIL.zOIq[]
            {
                GrwZ(pU1q.HU1M.left_align, false, false, xryX, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(35770), new object[] { B12G.C123.D1pg().eLJj(new CommandModel.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.L)) })),
                GrwZ(pU1q.HU1M.center_align, false, false, xryX, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(35806), new object[] { B12G.C123.D1pg().eLJj(new CommandModel.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.C)) })),
                GrwZ(pU1q.HU1M.right_align, false, false, xryX, AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(35846), new object[] { B12G.C123.D1pg().eLJj(new CommandModel.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.R)) })),
                GrwZ(pU1q.HU1M.justified_align, false, false, xryX, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35884)))
            });

            verticalButtons.PUWJ(3d);
            verticalButtons.qOUn(new oOIL.zOIq[]
            {
                GrwZ(pU1q.HU1M.top, false, false, xryX, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35902))),
                GrwZ(pU1q.HU1M.middle, false, false, xryX, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35924))),
                GrwZ(pU1q.HU1M.bottom, false, false, xryX, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35952)))
            });

            // The two button sets are keyed in ird1 to the horizontal and vertical alignment
            // properties.
            ird1.Add(horizontalButtons, PName.HORIZONTAL_ALIGNMENT);
            ird1.Add(verticalButtons, PName.VERTICAL_ALIGNMENT);

            group.WOFX(new XOFN.YOFg[] { horizontalButtons, verticalButtons });
            return group;
        }

        hOM0.wOMe CreateStyleGroup()
        {
            Quaratia.Components.ComboBox box = new Quaratia.Components.ComboBox();
            box.AutoSizeDropDownWidth = true;
            box.DOr8(Jry9());
            box.Width = 130d;
            box.PONF(new string[] { vAUD.LAU7.xAOY });
            box.BOgM(true);
            box.OOrb(BryT());
            box.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34646));

            styleBox = box;
            styleBox.KO99(ToolbarMargin());
            rrdc[box] = PName.BASE_STYLE;

            oOIL.zOIq styleMenuButton = Yrdj.krdT.Srdb(Jry9(), new EventHandler<b14t.c14w>(OrwE), false);
            BAW8.BoundingBox margin = ToolbarMargin();
            // Only the left side of this button's margin is made negative, pulling the menu button
            // 2 units toward the style box.
            margin.Left = -2d;
            styleMenuButton.KO99(margin);

            return new hOM0.wOMe(false, 8d, true, new XOFN.YOFg[] { box, styleMenuButton });
        }

        hOM0.wOMe CreateFillGroup()
        {
            oOIL.zOIq fillButton = Vrws(pU1q.HU1M.fill_color_12, KABK.fABu.KA3L(), PName.FILL, Jry9(), BryT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35980))).e5y();
            fillButton.KO99(ToolbarMargin());

            nUd5.yUdP label = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36004)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            label.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));

            return new hOM0.wOMe(false, 5d, true, new XOFN.YOFg[] { label, fillButton });
        }

        hOM0.wOMe CreateShadowGroup()
        {
            oOIL.zOIq shadowButton = grwg(pU1q.HU1M.outer_shadow, PName.OUTER_SHADOW, Jry9(), BryT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36016)), "", true);
            shadowButton.KO99(ToolbarMargin());

            nUd5.yUdP label = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36044)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            label.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));

            return new hOM0.wOMe(false, 5d, true, new XOFN.YOFg[] { label, shadowButton });
        }

        hOM0.wOMe CreateBorderGroup()
        {
            // Width values are limited to 0 to 10000.
            mUmu.NumericTextBox borderWidthBox = erwu(0L, 10000L, 34d, PName.BORDER_WIDTH, AIVB.sIVi.UIVh(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36060))), ControlSize.Small, false, null);
            borderWidthBox.KO99(ToolbarMargin());

            oOIL.zOIq borderColorButton = Vrws(pU1q.HU1M.fill_color_12, gUig.yUir.zUBD().PrimaryBackgroundColor, PName.BORDER_FILL, Jry9(), BryT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36082))).e5y();
            borderColorButton.KO99(ToolbarMargin());

            // Eight line styles are offered, each with its own pattern image.
            Quaratia.Components.ComboBox linePatternBox = Urwf(lLQ0.ELQe.ULf1(36106), LineStyle.None, PName.LINE_PATTERN, 0, new XOFN.YOFg[]
            {
                rrwv(LineStyle.Solid, pU1q.HU1M.linePattern_0),
                rrwv(LineStyle.LongDash, pU1q.HU1M.linePattern_1),
                rrwv(LineStyle.MediumDash, pU1q.HU1M.linePattern_2),
                rrwv(LineStyle.ShortDash, pU1q.HU1M.linePattern_3),
                rrwv(LineStyle.DashDot, pU1q.HU1M.linePattern_4),
                rrwv(LineStyle.DashDotDot, pU1q.HU1M.linePattern_5),
                rrwv(LineStyle.LongDashShortDash, pU1q.HU1M.linePattern_6),
                rrwv(LineStyle.Dot, pU1q.HU1M.linePattern_7)
            }, Jry9(), BryT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36130)), 10d);
            linePatternBox.KO99(ToolbarMargin());
            linePatternBox.gOgH(false);
            linePatternBox.GOgb(true);

            oOIL.zOIq lineEndsButton = grwg(pU1q.HU1M.arrow_toolbar_icon, PName.LINE_ENDS, Jry9(), BryT(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36158)), "", true);
            lineEndsButton.KO99(ToolbarMargin());
            lineEndsButton.JOyk(false);

            // Combines the label with borderWidthBox through the base class helper rrti.
            WUWq.GridDefinition label = yrEC.nrED.rrti(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36184)), borderWidthBox, 4, ControlSize.Micro);

            return new hOM0.wOMe(false, 8d, true, new XOFN.YOFg[] { label, borderColorButton, linePatternBox, lineEndsButton });
        }

        hOM0.wOMe CreateVisibilityGroup()
        {
            oOIL.zOIq hideButton = yrwX(PName.HIDDEN, pU1q.HU1M.hide, true, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36200)));
            // jOIC gives the hide toggle a second image, the show icon.
            hideButton.jOIC(pU1q.HU1M.show);
            hideButton.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 5d));

            // hryZ is public; its control jrbO is placed in this group.
            hryZ = new grj8.Prj4(Client, true, null);
            // The cast goes through object because the static types are unrelated; if jrbO is not
            // a YOFg at run time, the cast throws InvalidCastException.
            XOFN.YOFg innerControl = (XOFN.YOFg)(object)hryZ.jrbO;
            innerControl.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 5d));

            return new hOM0.wOMe(false, 16d, true, new XOFN.YOFg[] { innerControl, hideButton });
        }

        /// <summary>
        /// Shows or hides only the fill group; eryV does not change it.
        /// </summary>
        public void WryL(bool visible)
        {
            fillGroup.Visible = visible;
        }

        public override void OnPaint(f1JK.i1Ju e)
        {
            base.OnPaint(e);
            // Drawn after base painting so it appears on top. The line runs between two GO90
            // points, each moved up by 1, using dOHF().VABz(1d).
            e.a1Jl().GFgX(dOHF().VABz(1d), GO90().SFN2() - new global::Quaratia.Geometry.Vector2D(0d, 1d), GO90().WFNp() - new global::Quaratia.Geometry.Vector2D(0d, 1d));
        }
    }
}
