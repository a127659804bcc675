/*
 * Builds a styling panel with a base-style selector, page alignment, color style, fill with an
 * image-fill popup, a border row with an options popup, and a shadow group. AddProperties creates
 * the property objects and hands each to uNgJ. The Add…Group methods then fetch properties by
 * PName through YNg2 and place the finished groups with vOFS. CreateImageFillButton must run
 * before the IMAGE property and the fill group are built, and AddFillGroup must run before ANcR
 * because ANcR reads fillGroup. Base-style changes are re-raised to handlers that subscribe
 * through sNVU and unsubscribe through lNVO.
 */
namespace iNcD
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using bNgR;
    using JU8a;
    using mtr;
    using OOzw;
    using Qv5;
    using XOFN;

    public class tNc7 : TNgC
    {
        /// <summary>
        /// Height given to the box that hosts the page alignment property in AddPageAlignmentGroup.
        /// </summary>
        private readonly double pageAlignmentHeight;
        private Jtx baseStyleGroup;
        private Jtx pageAlignmentGroup;
        private Popup borderOptionsPopup;
        private TVqU borderVisibilityProperty;
        private Jtx fillGroup;
        private bvP imageFillButton;
        /// <summary>
        /// Label/value pairs for the PAGE_ALIGNMENT choice editor created in AddProperties.
        /// </summary>
        private readonly ValueTypes.ValuePair<string, string>[] pageAlignmentOptions;
        /// <summary>
        /// Preset widths, used for BORDER_WIDTH only when AddProperties is called with
        /// useBorderWidthPresets set to true.
        /// </summary>
        private readonly ValueTypes.ValuePair<string, string>[] borderWidthOptions;
        /// <summary>
        /// Weak list of base-style listeners; OnBaseStyleChanged raises it and sNVU and lNVO change
        /// its contents.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent baseStyleChangedHandlers;

        /// <summary>
        /// The Select is deferred, so each GetProperty lookup runs when the result is enumerated
        /// and not when this method is called.
        /// </summary>
        protected IEnumerable<YOFg> ONcC(params PName[] names)
        {
            return names.Select(GetProperty);
        }

        /// <summary>
        /// Switches the panel between the full view and a fill-only view by toggling the visibility
        /// of every child group other than fillGroup.
        /// </summary>
        public void ANcR(bool fillOnly)
        {
            foreach (var current in mOsB())
            {
                // The fill group always stays visible; only its title text changes with the mode.
                if (current != fillGroup)
                {
                    current.Visible = !fillOnly;
                }
                else
                {
                    string text;
                    if (!fillOnly)
                    {
                        text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54056));
                    }
                    else
                    {
                        text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138032));
                    }

                    current.Text = text;
                }

                // Takes the children of the first child of fillGroup.Utw() as a list, so fillGroup
                // must already be set and the list needs at least five entries. For fillOnly =
                // true, entry 3 is hidden and entry 4 is shown; false reverses this.
                var fillChildren = eVaz.mVap.lVD1(eVaz.mVap.First(fillGroup.Utw().mOsB()).mOsB());
                fillChildren[3].Visible = !fillOnly;
                fillChildren[4].Visible = fillOnly;
            }
        }

        /// <summary>
        /// The null check lets this be called before AddPageAlignmentGroup has run.
        /// </summary>
        public void hNc6(bool value)
        {
            if (pageAlignmentGroup != null)
            {
                pageAlignmentGroup.zt3().nO94(value);
            }
        }

        /// <summary>
        /// The base-style selector is the LVFx combo box of the gOzE obtained through iNg5;
        /// AddBaseStyleGroup styles it and places it.
        /// </summary>
        public Quaratia.Components.ComboBox JNVy()
        {
            return this.iNg5<gOzE>().LVFx;
        }

        /// <summary>
        /// Stacks the style selector, 164 wide, above the given content in a 230-wide stack with 8
        /// spacing, and keeps the group in baseStyleGroup.
        /// </summary>
        private void AddBaseStyleGroup(YOFg content)
        {
            var styleSelector = JNVy();
            styleSelector.DOr8(ControlSize.Regular);
            styleSelector.Width = 164.0;
            var stack = new hOM0.wOMe(false, 0.0, true, null)
            {
                Width = 230.0
            };
            stack.KO99(new BAW8.BoundingBox(15.0, 0.0, 0.0, 16.0));
            stack.IOM4(8.0);
            stack.WOFX(new YOFg[] { styleSelector, content });
            var group = new Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138048)), null, false, false, -1.0, false);
            group.Xtt(new vUEa.oUEl(LayoutAlignment.Far, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
            {
                Content = stack
            });
            group.gtu(true);
            baseStyleGroup = group;
            vOFS(baseStyleGroup, true);
        }

        /// <summary>
        /// Wraps the PAGE_ALIGNMENT property in a box whose height is pageAlignmentHeight, and
        /// stores the group so hNc6 can reach it.
        /// </summary>
        private void AddPageAlignmentGroup()
        {
            var alignmentBox = new vUEa.oUEl(LayoutAlignment.Near, LayoutAlignment.Center, default(BAW8.BoundingBox))
            {
                Height = pageAlignmentHeight,
                Width = frvO.rrvU.PrnJ()
            };
            alignmentBox.vOFS(YNg2(PName.PAGE_ALIGNMENT, true, -1.0), true);
            var group = new Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138072)), lLQ0.ELQe.ULf1(138096), false, false, 38.0, false);
            group.atG(alignmentBox);
            group.gtu(true);
            pageAlignmentGroup = group;
            vOFS(pageAlignmentGroup, true);
        }

        /// <summary>
        /// The color style group is not kept in a field, so other methods reach it only by
        /// enumerating children, as ANcR does.
        /// </summary>
        private void AddColorStyleGroup()
        {
            var colorStyleBox = new vUEa.oUEl(LayoutAlignment.Far, LayoutAlignment.Stretch, default(BAW8.BoundingBox))
            {
                Content = YNg2(PName.COLOR_STYLE, true, -1.0)
            };
            colorStyleBox.KO99(new BAW8.BoundingBox(0.0, 0.0, 15.0, 0.0));
            var group = new Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138126)), lLQ0.ELQe.ULf1(138160), false, false, -1.0, false);
            group.Xtt(colorStyleBox);
            group.gtu(true);
            group.ite(true);
            vOFS(group, true);
        }

        /// <summary>
        /// Builds one row of border fill, border width and an overflow button. BORDER_VISIBILITY
        /// goes into the button's popup instead of the row and is kept in borderVisibilityProperty.
        /// </summary>
        private void AddBorderGroup(bool expanded = true)
        {
            var borderWidth = YNg2(PName.BORDER_WIDTH, true, 30.0);
            var borderFill = YNg2(PName.BORDER_FILL, true, -1.0);
            borderVisibilityProperty = YNg2(PName.BORDER_VISIBILITY, true, -1.0);
            var overflowButton = new oOIL.zOIq(pU1q.HU1M.overflow_icon, global::Geometry.Size2D.Zero, false, false, null);
            overflowButton.JOyk(false);
            var buttonSize = new global::Geometry.Size2D(20.0, 20.0);
            // The size is set before the popup position is computed, so the Height read for that
            // position is 20.
            BO9L(buttonSize);
            overflowButton.Size = buttonSize;
            overflowButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63090));
            overflowButton.GOLJ(OnBorderOptionsClick);
            var popupContent = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BAW8.BoundingBox))
            {
                HorizontalAlignment = LayoutAlignment.Fit,
                VerticalAlignment = LayoutAlignment.Fit
            };
            var optionsPanel = new WUWq.GridDefinition
            {
                Width = 120.0
            };
            // One column and two rows, holding the header and the visibility row added below.
            optionsPanel.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.PUWI
            });
            optionsPanel.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            optionsPanel.KO99(new BAW8.BoundingBox(16.0, 12.0, 16.0, 22.0));
            optionsPanel.EUW5(16.0);
            var header = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63132)).ToUpper(), gUig.yUir.Current.PUYh(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            var visibilityRow = new hOM0.wOMe(true, 10.0, true, null);
            var visibilityLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(63164)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true);
            visibilityRow.WOFX(new YOFg[] { visibilityLabel, borderVisibilityProperty });
            optionsPanel.WOFX(new YOFg[] { header, visibilityRow });
            popupContent.vOFS(optionsPanel, true);
            var popup = new Popup(true);
            popup.CloseOnClickOutside = true;
            popup.Host = overflowButton;
            // Anchors the popup below its host button: with the 20×20 size set above, the offset
            // is (0, 20).
            popup.Position = new global::Quaratia.Geometry.Vector2D(0.0, overflowButton.Height);
            popup.Content = popupContent;
            borderOptionsPopup = popup;
            // BORDER_FILL must be an EVFi, otherwise the cast throws.
            var fillProperty = (EVFi)borderFill;
            var borderRow = frvO.rrvU.urnH(borderFill, fillProperty.oVFE.X5j(), borderWidth, overflowButton, null, null);
            vOFS(borderRow, true);
        }

        private void OnBorderOptionsClick(object sender, EventArgs e)
        {
            // The popup opens only when CO95 passes and the popup itself reports IsSettled as true; a
            // click otherwise does nothing.
            if (CO95())
            {
                if (borderOptionsPopup.IsSettled)
                {
                    borderOptionsPopup.Show();
                }
            }
        }

        /// <summary>
        /// The expanded flag is passed to ite on the shadow group.
        /// </summary>
        private void AddShadowGroup(bool expanded = true)
        {
            var group = frvO.rrvU.UrnF(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(62996)), lLQ0.ELQe.ULf1(36044), YNg2(PName.OUTER_SHADOW, true, -1.0), null);
            group.ite(expanded);
            vOFS(group, true);
        }

        /// <summary>
        /// Builds the fill group and stores it in fillGroup for ANcR. The image panel is attached
        /// only if CreateImageFillButton has already created imageFillButton.
        /// </summary>
        private void AddFillGroup(bool expanded = true, bool compact = false, bool withImageLabel = false)
        {
            if (imageFillButton != null)
            {
                // Replaces the content of the button's popup with a new image panel that is built
                // around that same popup.
                imageFillButton.mvC().Content = CreateImagePanel(imageFillButton.mvC());
            }

            nUd5.yUdP imageLabel = null;
            if (withImageLabel)
            {
                imageLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138186)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Micro, true)
                {
                    Width = 117.0
                };
                imageLabel.Font = gUig.yUir.Current.HUYG();
            }

            var fill = (EVFi)YNg2(PName.FILL, true, -1.0);
            var group = frvO.rrvU.mrnO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(54056)), lLQ0.ELQe.ULf1(54068), fill, fill.oVFE.X5j(), imageFillButton, imageLabel);
            group.ite(expanded);
            group.gtu(compact);
            vOFS(group, true);
            fillGroup = group;
        }

        /// <summary>
        /// Each call replaces imageFillButton with a new button that owns its own popup, which
        /// closes on an outside click.
        /// </summary>
        private void CreateImageFillButton()
        {
            var popup = new Popup(true);
            popup.CloseOnClickOutside = true;
            imageFillButton = new bvP(pU1q.HU1M.image_fill, popup, ControlSize.RegularWide, ControlContext.Panel, "", false);
        }

        /// <summary>
        /// Stores the popup in the IMAGE property's Info before composing the image, alignment and
        /// repeat editors into one panel. IMAGE must be a VVFQ, otherwise the cast throws.
        /// </summary>
        private hOM0.wOMe CreateImagePanel(Popup popup = null)
        {
            var imageProperty = (VVFQ)YNg2(PName.IMAGE, true, -1.0);
            imageProperty.Info = popup;
            return frvO.rrvU.crnM(imageProperty, YNg2(PName.IMAGE_ALIGNMENT, true, -1.0), YNg2(PName.IMAGE_REPEAT, true, 144.0));
        }

        /// <summary>
        /// Order matters here: CreateImageFillButton runs before the IMAGE property is built,
        /// because that property receives imageFillButton.
        /// </summary>
        private void AddProperties(bool showSections, bool useBorderWidthPresets)
        {
            var baseStyle = new vVLe<gOzE>(PName.BASE_STYLE, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138314)), rNN3(null, 140.0, true), showSections, LayoutAlignment.Near);
            // Base-style changes go to OnBaseStyleChanged, which forwards them to the subscribed
            // handlers.
            baseStyle.NVLX(OnBaseStyleChanged);
            uNgJ(baseStyle);
            var pageAlignment = this.vNNq<LayoutAlignment>(PName.PAGE_ALIGNMENT, lLQ0.ELQe.ULf1(138338), pageAlignmentOptions);
            pageAlignment.EVFb.ButtonContext = ControlContext.AlignmentControl;
            // Applies the alignment context to each existing button as well as to the group, so
            // all of the buttons match.
            eVaz.mVap.OVRL(pageAlignment.EVFb.Buttons, button => button.TOIt(ControlContext.AlignmentControl));
            uNgJ(pageAlignment);
            AddColorProperty(PName.FILL, lLQ0.ELQe.ULf1(138362), lLQ0.ELQe.ULf1(136906));
            CreateImageFillButton();
            uNgJ(new VVFQ(PName.IMAGE, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84232)), new global::Geometry.Size2D(190.0, 108.0), imageFillButton, true, true));
            var imageOptions = new ANVB.ImageRepeatOptions();
            uNgJ(new rVFA(PName.IMAGE_ALIGNMENT, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138376)), imageOptions.ScaleControl));
            uNgJ(new zVLk<ImageRepeat>(PName.IMAGE_REPEAT, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138402)), imageOptions.RepeatComboBox, imageOptions.RepeatValues, 72.0, LayoutAlignment.Near));
            uNgJ(new pVFq(showSections));
            var opacityInput = VNNH(140.0, PNND(), ControlContext.Form, true, false);
            // An indeterminate opacity displays as empty text. On commit, an empty or null string
            // leaves the value unchanged, yet the converter still returns true, so empty input is
            // accepted without an error.
            uNgJ(nNNr<string>(PName.OPACITY, lLQ0.ELQe.ULf1(55718), opacityInput, prop => !prop.Indeterminate ? FontServices.FontSpec.CAQg(prop.Value) : "", (prop, text) =>
            {
                if (EVXj.StringExtensions.IsNotNullOrEmpty(text))
                {
                    prop.Value = FontServices.FontSpec.YAQN(text);
                }

                return true;
            }, 72.0, LayoutAlignment.Near));
            // Presets give a fixed choice from borderWidthOptions; otherwise BORDER_WIDTH uses a
            // free numeric editor that is 72 wide.
            if (useBorderWidthPresets)
            {
                uNgJ(this.vNNq<double>(PName.BORDER_WIDTH, lLQ0.ELQe.ULf1(138418), borderWidthOptions));
            }
            else
            {
                uNgJ(new sVFV(PName.BORDER_WIDTH, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(138418)), false, 72.0));
            }

            uNgJ(this.TNgz<Position>(PName.BORDER_VISIBILITY, lLQ0.ELQe.ULf1(137432), lLQ0.ELQe.ULf1(138442), ControlSize.Regular));
            uNgJ(new sVFV(PName.CORNER_RADIUS, "", false, 72.0));
            uNgJ(this.TNgz<Position>(PName.CORNER_VISIBILITY, lLQ0.ELQe.ULf1(137494), lLQ0.ELQe.ULf1(137532), ControlSize.Regular));
            AddColorProperty(PName.BORDER_FILL, lLQ0.ELQe.ULf1(36082), lLQ0.ELQe.ULf1(137032));
            uNgJ(new hVFw<Dast.Effects.Shadow>(PName.OUTER_SHADOW, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36016)), new evc.ivN(PName.OUTER_SHADOW, true, null)));
        }

        /// <summary>
        /// Wraps the color editor from PNgp so it is registered like the other properties.
        /// </summary>
        private void AddColorProperty(PName name, string title, string id)
        {
            uNgJ(PNgp(name, title, id));
        }

        /// <summary>
        /// Wraps the given button group in a cVF9 choice property of TValue and registers it.
        /// </summary>
        private void AddDropdownProperty<TValue>(PName name, string title, KOUv.ButtonGroup<oOIL.zOIq> items)
        {
            uNgJ(new cVF9<TValue>(name, title, items));
        }

        public void sNVU(EventHandler handler)
        {
            baseStyleChangedHandlers.Add(handler, true);
        }

        public void lNVO(EventHandler handler)
        {
            baseStyleChangedHandlers.Remove(handler);
        }

        /// <summary>
        /// Forwards the original sender and event arguments unchanged to every subscribed handler.
        /// </summary>
        private void OnBaseStyleChanged(object sender, EventArgs e)
        {
            baseStyleChangedHandlers.Raise(sender, e);
        }

        /// <summary>
        /// Passes false as the second YNg2 argument, whereas the group builders pass true.
        /// </summary>
        private TVqU GetProperty(PName name)
        {
            return YNg2(name, false, -1.0);
        }
    }
}
