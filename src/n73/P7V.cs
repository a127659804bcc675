/*
 * Builds a 36-unit-high horizontal toolbar of text and shape formatting controls and keeps it
 * fitting its host's width by moving three groups into an overflow popup. cCDC creates every group
 * and lays them out in one row. It then records the right edge of the visibility group and the
 * positions of the movable groups, and derives three width thresholds from them. VtMw compares the
 * host width with those thresholds and moves the alignment, text-style and visibility groups
 * between their toolbar slots and overflowPanel. Clicking moreButton lazily builds a popup around
 * overflowPanel. cCDC must run before VtMw, which relies on the fields it sets.
 */
using System;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;

namespace n73
{
    public class P7V : Jqt.Jqv
    {
        /// <summary>
        /// Starts at 130 wide; VtMw widens it to 150 only when the toolbar has room to spare.
        /// </summary>
        private Qf6.QfZ baseStyleComboBox;

        private Eff.wfO moreButton;

        /// <summary>
        /// Holds the groups that do not fit. Between its two 9-wide spacers, groups are inserted at
        /// index 1 (or 3 for the visibility group), so a group never lands before the leading
        /// spacer.
        /// </summary>
        private VnM.jni overflowPanel;

        /// <summary>
        /// Stays null until the first click on moreButton, then is reused for the life of the
        /// toolbar.
        /// </summary>
        private nfA.afH overflowPopup;

        /// <summary>
        /// While true, VtMw returns at once. cCDC holds it true for the whole build, so layout
        /// calls made before the thresholds and indexes exist do nothing.
        /// </summary>
        private bool isArranging;

        private GnV.JnP visibilityGroup;

        private GnV.JnP alignmentGroup;

        /// <summary>
        /// Last child of alignmentGroup, so it moves with that group into and out of the overflow.
        /// </summary>
        private GnV.JnP alignmentSeparator;

        private GnV.JnP fillGroup;

        private GnV.JnP fillSeparator;

        private GnV.JnP textStyleGroup;

        /// <summary>
        /// Last child of textStyleGroup; VtMw shows it only while the group sits in the overflow
        /// panel.
        /// </summary>
        private GnV.JnP textStyleSeparator;

        private GnV.JnP fontGroup;

        private GnV.JnP trailingSpacer;

        /// <summary>
        /// Positions recorded in the full one-row layout, so VtMw can put a group back where it
        /// came from. textStyleGroupIndex counts inside fontGroup, the other two inside the
        /// toolbar.
        /// </summary>
        private int alignmentGroupIndex;

        private int textStyleGroupIndex;

        private int visibilityGroupIndex;

        /// <summary>
        /// Host widths above which each group stays on the toolbar. With positive group widths each
        /// threshold is lower than the one before, so groups overflow in the order alignment, text
        /// style, visibility.
        /// </summary>
        private double fullWidthThreshold;

        private double textStyleThreshold;

        private double visibilityThreshold;

        /// <summary>
        /// Zero vector passed as the EtM7 argument to StPd and ztP9 for most buttons.
        /// </summary>
        public static readonly global::Geometry.Vector2D EtM7 = new global::Geometry.Vector2D(0.0, 0.0);

        public fqX.Eqp FtMo;

        private Qf6.QfZ fontNameComboBox;

        public P7V(hdw.Xdn client) : base(client)
        {
        }

        /// <summary>
        /// Builds a new value on each call, so a caller may change one side without touching any
        /// other control's margin.
        /// </summary>
        private global::Quaratia.RectD GetControlMargin()
        {
            return new global::Quaratia.RectD(0.0, 5.0, 0.0, 5.0);
        }

        private void OnFocusFontName(object sender, EventArgs e)
        {
            if (fontNameComboBox.IsEffectivelyActive())
            {
                fontNameComboBox.Focus();
            }
        }

        /// <summary>
        /// Builds the popup on the first click and subscribes to its visibility changes. On later
        /// clicks it goes on only when overflowPopup.Isx0() is true.
        /// </summary>
        private void OnMoreButtonClick(object sender, C20.a2t e)
        {
            if (overflowPopup == null)
            {
                nfA.afH popup = new nfA.afH(false);
                popup.fsxn(overflowPanel);
                popup.BsiI = true;
                popup.WsxL(true);
                overflowPopup = popup;
                overflowPopup.QsaZ(OnOverflowPopupVisibleChanged);
            }
            else if (!overflowPopup.Isx0())
            {
                return;
            }
            overflowPopup.qsxc(moreButton);
            // Matches the overflow panel's height to the toolbar before the popup is shown.
            overflowPanel.Height = Height;
            PtI.Ft1 popupHost = AppRuntime.AppHost.Services;
            // Coordinates are local to moreButton. With a button 20 wide, right margin 8 and a
            // popup 300 wide, x = 20 - 300 - 8 = -288, so the popup's right edge falls at x = 12
            // and it extends left of the button. With height 30, bottom margin 3 and toolbar
            // bottom margin 5, y = 32.
            double x = moreButton.Width - overflowPopup.gsxS().Width - moreButton.Margin.Right;
            double y = moreButton.Height + Margin.Bottom - moreButton.Margin.Bottom;
            popupHost.xCti(overflowPopup, moreButton.PointToScreen(new global::Geometry.Vector2D(x, y)), null);
        }

        /// <summary>
        /// Passes the popup's Visible value to moreButton.KsEv on every change.
        /// </summary>
        private void OnOverflowPopupVisibleChanged(object sender, EventArgs e)
        {
            moreButton.KsEv(((nfA.afH)sender).Visible);
        }

        /// <summary>
        /// Reflows the toolbar for the host's current width. It returns without changes while
        /// isArranging is set or when Host is null.
        /// </summary>
        internal void VtMw()
        {
            if (isArranging)
            {
                return;
            }
            if (Host == null)
            {
                return;
            }
            isArranging = true;
            double width = Host.SCGZ().Width;
            // Worked example: if visibilityGroup.Right was 1000, the alignment group is 200 wide
            // and moreButton is 20, then textStyleThreshold is 825. A 150-wide text-style group
            // puts visibilityThreshold at 675. A host 900 wide overflows only alignment, 700 also
            // overflows text style, and 600 overflows all three.
            if (width > fullWidthThreshold)
            {
                // The Contains checks make each move happen only on a change of side, so repeated
                // calls at the same width leave the controls as they are.
                if (!rs7e().Contains(alignmentGroup))
                {
                    overflowPanel.cC2p(alignmentGroup);
                    InsertControl(alignmentGroupIndex, alignmentGroup, true);
                }
                // moreButton is visible exactly when the alignment group has overflowed. The
                // visibility branch below reads this value, so the alignment step must come first.
                moreButton.Visible = false;
                alignmentSeparator.Visible = true;
            }
            else
            {
                if (!overflowPanel.rs7e().Contains(alignmentGroup))
                {
                    cC2p(alignmentGroup);
                    overflowPanel.InsertControl(1, alignmentGroup, true);
                }
                moreButton.Visible = true;
                alignmentSeparator.Visible = false;
            }
            if (width > textStyleThreshold)
            {
                if (!fontGroup.rs7e().Contains(textStyleGroup))
                {
                    overflowPanel.cC2p(textStyleGroup);
                    fontGroup.InsertControl(textStyleGroupIndex, textStyleGroup, true);
                }
                textStyleSeparator.Visible = false;
            }
            else
            {
                // Unlike the other branches, this one inserts the group into overflowPanel without
                // a cC2p call on fontGroup first.
                if (!overflowPanel.rs7e().Contains(textStyleGroup))
                {
                    overflowPanel.InsertControl(1, textStyleGroup, true);
                }
                // Shown so the text-style group keeps a trailing separator while it sits in the
                // overflow panel.
                textStyleSeparator.Visible = true;
            }
            if (width > visibilityThreshold)
            {
                if (!rs7e().Contains(visibilityGroup))
                {
                    overflowPanel.cC2p(visibilityGroup);
                    // visibilityGroupIndex was taken with the alignment group on the toolbar. When
                    // moreButton is visible that group is in the overflow, one control fewer
                    // precedes the slot, so the index drops by one; for example, 11 becomes 10.
                    InsertControl(visibilityGroupIndex - ((!moreButton.Visible) ? 0 : 1), visibilityGroup, true);
                }
            }
            else
            {
                if (!overflowPanel.rs7e().Contains(visibilityGroup))
                {
                    cC2p(visibilityGroup);
                    // Index 3 follows the text-style and alignment groups. Both were inserted at 1
                    // and are already in the panel whenever this branch is reached under the
                    // threshold order above.
                    overflowPanel.InsertControl(3, visibilityGroup, true);
                }
                alignmentSeparator.Visible = true;
            }
            // Minimum width the toolbar needs apart from the combo's own current width.
            double reserved = MinimumWidth + Margin.Width - baseStyleComboBox.Width;
            // Example: with MinimumWidth 900, zero margins and a 130-wide combo, reserved is 770.
            // The combo becomes 150 only if the host exceeds fullWidthThreshold and the toolbar is
            // wider than 920; otherwise it becomes 130.
            baseStyleComboBox.Width = ((!(width > fullWidthThreshold) || !(Width > 150.0 + reserved)) ? 130.0 : 150.0);
            isArranging = false;
        }

        protected override void cCDC()
        {
            moreButton = new Eff.wfO(uvO.Hv0.more, global::Quaratia.SizeD.Zero, false, false, null);
            moreButton.Margin = new global::Quaratia.RectD(8.0, 2.0, 8.0, 3.0);
            moreButton.Visible = false;
            moreButton.Size = new global::Quaratia.SizeD(20.0, 30.0);
            moreButton.esGr(false);
            moreButton.osDP(OnMoreButtonClick);
            // Panel of overflowed groups, seeded with two 9-wide spacers that stay at its ends.
            overflowPanel = new VnM.jni(false, 0.0, true, null);
            overflowPanel.tCsB(wxDc.FxDB.bJku(31478));
            overflowPanel.zsCZ(5.0);
            overflowPanel.AddControls(new GnV.JnP[2]
            {
            new GnV.JnP
            {
                Width = 9.0
            },
            new GnV.JnP
            {
                Width = 9.0
            }
            });
            isArranging = true;
            Vertical = false;
            zsCZ(5.0);
            MinimumHeight = 36.0;
            Height = 36.0;
            alignmentGroup = CreateAlignmentGroup();
            // The assignment inside the call keeps a reference to the separator so VtMw can show
            // or hide it.
            alignmentGroup.AddControl(alignmentSeparator = WtMt(), true);
            fillGroup = CreateFillGroup();
            fillSeparator = WtMt();
            fillGroup.AddControl(fillSeparator, true);
            visibilityGroup = CreateVisibilityGroup();
            fontGroup = CreateFontGroup();
            trailingSpacer = new GnV.JnP
            {
                Width = 9.0
            };
            // Fourteen children in one row: leading spacer, base style, font, alignment, fill,
            // shadow, border and visibility groups with separators between them, then moreButton
            // (hidden) and a trailing spacer.
            AddControls(new GnV.JnP[14]
            {
            new GnV.JnP
            {
                Width = 4.0
            },
            CreateBaseStyleGroup(),
            WtMt(),
            fontGroup,
            WtMt(),
            alignmentGroup,
            fillGroup,
            CreateShadowGroup(),
            WtMt(),
            CreateBorderGroup(),
            WtMt(),
            visibilityGroup,
            moreButton,
            trailingSpacer
            });
            // Read straight after all groups are added, with nothing yet in the overflow; this
            // right edge is the width the full layout needs.
            fullWidthThreshold = visibilityGroup.Right;
            // Moving alignment out frees its width but shows moreButton, so the button's width
            // plus 5 is added back.
            textStyleThreshold = fullWidthThreshold - alignmentGroup.Width + moreButton.Width + 5.0;
            // textStyleGroup is set inside CreateFontGroup, which must therefore run before this
            // line.
            visibilityThreshold = textStyleThreshold - textStyleGroup.Width;
            alignmentGroupIndex = IndexOfControl(alignmentGroup);
            visibilityGroupIndex = IndexOfControl(visibilityGroup);
            isArranging = false;
        }

        protected override bool qCDV()
        {
            return true;
        }

        protected override bool HCD7()
        {
            return true;
        }

        /// <summary>
        /// Makes a vertical separator; it is 9 wide when no width is given, and the font group uses
        /// 1.
        /// </summary>
        public static g0M.r0i WtMt(double? width = null)
        {
            g0M.r0i separator = new g0M.r0i(false);
            separator.Width = width ?? 9.0;
            separator.Vertical = true;
            separator.Xsw0(wxDc.FxDB.bJku(32224));
            return separator;
        }

        /// <summary>
        /// Every control here is built with this size and the context below, so changing either
        /// restyles the whole toolbar.
        /// </summary>
        public static ControlSize ptMJ()
        {
            return ControlSize.Regular;
        }

        public static ControlContext ttMq()
        {
            return ControlContext.Toolbar;
        }

        /// <summary>
        /// Builds the font row: three combos registered in kt3w under property names, a color
        /// button, and textStyleGroup. textStyleGroup holds bold, italic and underline (each
        /// tooltip carrying its Ctrl shortcut), a bulleted-list button and a hidden separator.
        /// </summary>
        private VnM.jni CreateFontGroup()
        {
            fontNameComboBox = PropertyPanels.PropertiesEditor.CreateFontSizeCombo(92.0, ptMJ(), ttMq(), false, false);
            fontNameComboBox.Margin = GetControlMargin();
            kt3w[fontNameComboBox] = PName.FONT_NAME;
            Qf6.QfZ typefaceComboBox = PropertyPanels.PropertiesEditor.CreateTypefaceCombo(92.0, ptMJ(), ttMq());
            typefaceComboBox.Margin = GetControlMargin();
            kt3w[typefaceComboBox] = PName.TYPEFACE;
            Qf6.QfZ fontSizeComboBox = PropertyPanels.PropertiesEditor.CreateFontNameCombo(44.0, ptMJ(), ttMq());
            fontSizeComboBox.Margin = GetControlMargin();
            kt3w[fontSizeComboBox] = PName.FONT_SIZE;
            VnM.jni emphasisButtons = new VnM.jni(false, 8.0, true, null);
            emphasisButtons.Margin = GetControlMargin();
            emphasisButtons.AddControls(new GnV.JnP[3]
            {
            StPd(PName.BOLD, uvO.Hv0.bold, true, false, EtM7, hVv.VV2.IT1i(wxDc.FxDB.bJku(36776), new object[1] { AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.B)) })),
            StPd(PName.ITALIC, uvO.Hv0.italic, true, false, EtM7, hVv.VV2.IT1i(wxDc.FxDB.bJku(36800), new object[1] { AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.I)) })),
            StPd(PName.UNDERLINE, uvO.Hv0.underline, true, false, EtM7, hVv.VV2.IT1i(wxDc.FxDB.bJku(36828), new object[1] { AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.U)) }))
            });
            Eff.wfO textColorButton = htP4(uvO.Hv0.text_color, norratra.HtN.avcn().PrimaryTextColor, PName.FORE_GROUND_FILL, ptMJ(), ttMq(), hVv.VV2.DT1g(wxDc.FxDB.bJku(36862)));
            textColorButton.Image = uvO.Hv0.text_color;
            textColorButton.Margin = GetControlMargin();
            textColorButton.esGr(false);
            Eff.wfO bulletsButton = StPd(PName.BULLETED_LIST, uvO.Hv0.bullets, true, true, EtM7, hVv.VV2.DT1g(wxDc.FxDB.bJku(36886)));
            bulletsButton.WsGT(ptMJ());
            bulletsButton.msQ7(ttMq());
            bulletsButton.Margin = GetControlMargin();
            bulletsButton.esGr(false);
            VnM.jni styleButtons = new VnM.jni(true, 0.0, true, null);
            styleButtons.Vertical = false;
            styleButtons.zsCZ(8.0);
            // Kept in a field because VtMw moves this sub-panel between fontGroup and the overflow
            // panel.
            textStyleGroup = styleButtons;
            textStyleSeparator = WtMt(1.0);
            textStyleSeparator.Visible = false;
            textStyleGroup.AddControls(new GnV.JnP[3]
            {
            emphasisButtons,
            bulletsButton,
            textStyleSeparator
            });
            VnM.jni group = new VnM.jni(true, 0.0, true, null);
            group.Vertical = false;
            group.zsCZ(8.0);
            VnM.jni fontBoxes = new VnM.jni(true, 0.0, true, null);
            fontBoxes.Vertical = false;
            fontBoxes.zsCZ(5.0);
            fontBoxes.AddControls(new GnV.JnP[3]
            {
            fontNameComboBox,
            typefaceComboBox,
            fontSizeComboBox
            });
            group.AddControls(new GnV.JnP[4]
            {
            fontBoxes,
            WtMt(1.0),
            textColorButton,
            textStyleGroup
            });
            // Here the fourth child, after the font boxes, separator and color button; VtMw
            // reinserts textStyleGroup at this index.
            textStyleGroupIndex = group.IndexOfControl(textStyleGroup);
            return group;
        }

        /// <summary>
        /// Builds two button sets, four horizontal alignments with Ctrl+Shift shortcuts and three
        /// vertical ones, and registers each in bt3y under its alignment property name.
        /// </summary>
        private VnM.jni CreateAlignmentGroup()
        {
            VnM.jni group = new VnM.jni(true, 0.0, true, null);
            group.Vertical = false;
            group.zsCZ(8.0);
            Sns.mfz horizontal = new Sns.mfz(true, Array.Empty<Eff.wfO>())
            {
                zslK = true
            };
            horizontal.bsIL(ptMJ());
            horizontal.Rslt(ControlContext.AlignmentControl);
            horizontal.Margin = GetControlMargin();
            Sns.mfz vertical = new Sns.mfz(true, Array.Empty<Eff.wfO>())
            {
                zslK = true
            };
            vertical.bsIL(ptMJ());
            vertical.Rslt(ControlContext.AlignmentControl);
            vertical.Margin = GetControlMargin();
            horizontal.cshi(3.0);
            horizontal.UsI7(new Eff.wfO[4]
            {
            ztP9(uvO.Hv0.left_align, false, false, EtM7, hVv.VV2.IT1i(wxDc.FxDB.bJku(36916), new object[1] { AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.L)) })),
            ztP9(uvO.Hv0.center_align, false, false, EtM7, hVv.VV2.IT1i(wxDc.FxDB.bJku(36952), new object[1] { AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.C)) })),
            ztP9(uvO.Hv0.right_align, false, false, EtM7, hVv.VV2.IT1i(wxDc.FxDB.bJku(36992), new object[1] { AppRuntime.AppHost.SitePageFileLookup.nCn0(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlShift, AxKeys.R)) })),
            ztP9(uvO.Hv0.justified_align, false, false, EtM7, hVv.VV2.DT1g(wxDc.FxDB.bJku(37030)))
            });
            vertical.cshi(3.0);
            vertical.UsI7(new Eff.wfO[3]
            {
            ztP9(uvO.Hv0.top, false, false, EtM7, hVv.VV2.DT1g(wxDc.FxDB.bJku(37048))),
            ztP9(uvO.Hv0.middle, false, false, EtM7, hVv.VV2.DT1g(wxDc.FxDB.bJku(37070))),
            ztP9(uvO.Hv0.bottom, false, false, EtM7, hVv.VV2.DT1g(wxDc.FxDB.bJku(37098)))
            });
            bt3y.Add((fnH.qnx<Eff.wfO>)horizontal, PName.HORIZONTAL_ALIGNMENT);
            bt3y.Add((fnH.qnx<Eff.wfO>)vertical, PName.VERTICAL_ALIGNMENT);
            group.AddControls(new GnV.JnP[2]
            {
            horizontal,
            vertical
            });
            return group;
        }

        /// <summary>
        /// Builds the base style combo, seeded with one entry and registered under
        /// PName.BASE_STYLE, next to a manage button created by hqn.Iqf.Jt34 with XtP1.
        /// </summary>
        private VnM.jni CreateBaseStyleGroup()
        {
            Qf6.QfZ comboBox = new Qf6.QfZ();
            comboBox.Cs1s(true);
            comboBox.ksk8(ptMJ());
            comboBox.Width = 130.0;
            comboBox.Ms3A(new string[1]
            {
            nxde.UxdK.em17
            });
            comboBox.yskr(true);
            comboBox.Mskh(ttMq());
            comboBox.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(35792));
            baseStyleComboBox = comboBox;
            baseStyleComboBox.Margin = GetControlMargin();
            kt3w[comboBox] = PName.BASE_STYLE;
            Eff.wfO manageButton = hqn.Iqf.Jt34(ptMJ(), XtP1, false);
            global::Quaratia.RectD margin = GetControlMargin();
            // Left margin -2 pulls the manage button toward the combo.
            margin.Left = -2.0;
            manageButton.Margin = margin;
            return new VnM.jni(false, 8.0, true, new GnV.JnP[2]
            {
            comboBox,
            manageButton
            });
        }

        /// <summary>
        /// Label and fill color button. gtMm hides or shows this whole group, including
        /// fillSeparator.
        /// </summary>
        private VnM.jni CreateFillGroup()
        {
            Eff.wfO fillButton = htP4(uvO.Hv0.fill_color_12, nxAg.NxAU.Rm8y(), PName.FILL, ptMJ(), ttMq(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37126)));
            fillButton.Margin = GetControlMargin();
            V0H.TextLabel label = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(37150)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            label.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
            return new VnM.jni(false, 5.0, true, new GnV.JnP[2]
            {
            label,
            fillButton
            });
        }

        private VnM.jni CreateShadowGroup()
        {
            Eff.wfO shadowButton = ktPt(uvO.Hv0.outer_shadow, PName.OUTER_SHADOW, ptMJ(), ttMq(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37162)), "", true);
            shadowButton.Margin = GetControlMargin();
            V0H.TextLabel label = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(37190)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            label.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
            return new VnM.jni(false, 5.0, true, new GnV.JnP[2]
            {
            label,
            shadowButton
            });
        }

        /// <summary>
        /// Four controls: a labeled border width input, a border fill button, a line pattern combo
        /// with eight dash styles and LineStyle.None as its default, and a line ends button.
        /// </summary>
        private VnM.jni CreateBorderGroup()
        {
            R0q.G07 borderWidth = xtPF(0L, 10000L, 34.0, PName.BORDER_WIDTH, hVv.VV2.DT1g(hVv.VV2.DT1g(wxDc.FxDB.bJku(37206))), ControlSize.Small, false, null);
            borderWidth.Margin = GetControlMargin();
            Eff.wfO borderFill = htP4(uvO.Hv0.fill_color_12, norratra.HtN.avcn().PrimaryBackgroundColor, PName.BORDER_FILL, ptMJ(), ttMq(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37228)));
            borderFill.Margin = GetControlMargin();
            Qf6.QfZ linePattern = StPC(wxDc.FxDB.bJku(37252), LineStyle.None, PName.LINE_PATTERN, 0, new GnV.JnP[8]
            {
            ktPb(LineStyle.Solid, uvO.Hv0.linePattern_0),
            ktPb(LineStyle.LongDash, uvO.Hv0.linePattern_1),
            ktPb(LineStyle.MediumDash, uvO.Hv0.linePattern_2),
            ktPb(LineStyle.ShortDash, uvO.Hv0.linePattern_3),
            ktPb(LineStyle.DashDot, uvO.Hv0.linePattern_4),
            ktPb(LineStyle.DashDotDot, uvO.Hv0.linePattern_5),
            ktPb(LineStyle.LongDashShortDash, uvO.Hv0.linePattern_6),
            ktPb(LineStyle.Dot, uvO.Hv0.linePattern_7)
            }, ptMJ(), ttMq(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37276)), 10.0);
            linePattern.Margin = GetControlMargin();
            linePattern.bskz(false);
            linePattern.Js3h(true);
            Eff.wfO lineEnds = ktPt(uvO.Hv0.arrow_toolbar_icon, PName.LINE_ENDS, ptMJ(), ttMq(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37304)), "", true);
            lineEnds.Margin = GetControlMargin();
            lineEnds.esGr(false);
            global::MelsaVan.Models.Grid.GridTrackSizeList labeledWidth = Jqt.Jqv.otka(hVv.VV2.DT1g(wxDc.FxDB.bJku(37330)), borderWidth, 4, ControlSize.Micro);
            return new VnM.jni(false, 8.0, true, new GnV.JnP[4]
            {
            labeledWidth,
            borderFill,
            linePattern,
            lineEnds
            });
        }

        /// <summary>
        /// Pairs the Yt49 control of a new FtMo, created with the toolbar's client, with a hide
        /// button given the show image through QsQA.
        /// </summary>
        private VnM.jni CreateVisibilityGroup()
        {
            Eff.wfO hideButton = StPd(PName.HIDDEN, uvO.Hv0.hide, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(37346)));
            hideButton.QsQA(uvO.Hv0.show);
            hideButton.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 5.0);
            FtMo = new fqX.Eqp(Client, true, null);
            ((GnV.JnP)FtMo.Yt49).Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 5.0);
            return new VnM.jni(false, 16.0, true, new GnV.JnP[2]
            {
            (GnV.JnP)FtMo.Yt49,
            hideButton
            });
        }

        public void gtMm(bool visible)
        {
            fillGroup.Visible = visible;
        }

        /// <summary>
        /// After the base paint, draws a line with the theme's 1.0 pen between Bounds.LChf() and
        /// Bounds.QChL(), both moved up by one unit.
        /// </summary>
        public override void OnPaint(rvy.pvb a)
        {
            base.OnPaint(a);
            Ix7j.jx7C graphics = a.uvkq();
            nxAg.NxAU theme = GetStyle();
            global::Strokes.StrokePen pen = theme.lm7n(1.0);
            gxqi.Qxqy bounds = Bounds;
            global::Geometry.Vector2D start = bounds.LChf() - new global::Geometry.Vector2D(0.0, 1.0);
            bounds = Bounds;
            graphics.oCyy(pen, start, bounds.QChL() - new global::Geometry.Vector2D(0.0, 1.0));
        }
    }
}
