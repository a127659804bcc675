/*
 * Defines an abstract text object that draws a square button beside its rich-text label, with
 * subclasses supplying the button shape and the selection mark. ApplyVerticalAlignment places the
 * text panel next to the button and sizes the object around both. CalculateButtonRect places the
 * square against the text according to VerticalAlignment and AlignRight. Render paints the button
 * and then the mark, drawing the mark only for the selected state. PreviewState forces Selected
 * and Disabled for a scope, and Render reads the resulting previewingState flag.
 */
namespace Quaratia.DocumentModel.Objects
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using Quaratia.Platform.ObjectPersistanceContext;
    using Quaratia.Platform.RichTextServices;

    /// <summary>
    /// Subclasses provide the button outline through GetButtonShape and draw the checked mark
    /// through PaintSelectionMark.
    /// </summary>
    public abstract class SelectionButton : TextRectObject
    {
        private static readonly IxEventType[] supportedEventTypes;
        private static readonly IxEventType[] primaryEventTypes;

        /// <summary>
        /// When true, the button sits at the object's right edge and the text starts at
        /// PaddingLeft. When false, the button sits at X and the text is shifted right by the
        /// button width.
        /// </summary>
        private bool alignRight;
        /// <summary>
        /// True only while a PreviewState scope is open. While it is set, Render ignores V0yD and
        /// draws the mark from Selected alone.
        /// </summary>
        private bool previewingState;

        /// <summary>
        /// New objects start with their label set to FriendlyTypeName. The id constructor below
        /// leaves Text as it is.
        /// </summary>
        protected SelectionButton(gzw.qzn document, string name = null) : base(document, name)
        {
            Text = FriendlyTypeName;
        }

        protected SelectionButton(gzw.qzn document, Guid id) : base(document, id)
        {
        }

        protected abstract Shape GetButtonShape();

        /// <summary>
        /// buttonRect is the square from CalculateButtonRect. Render calls this only when the mark
        /// is due and no distinct state image replaces it.
        /// </summary>
        protected abstract void PaintSelectionMark(Ix7j.jx7C graphics, gxqi.Qxqy buttonRect);

        public override Capabilities Capabilities
        {
            get
            {
                return Capabilities.AllFont | Capabilities.AllHorizontalAlign | Capabilities.AllVerticalAlign | Capabilities.StyleName
                    | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth
                    | Capabilities.AllStates | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow
                    | Capabilities.InnerShadow | Capabilities.TextShadow | Capabilities.AllBackImage | Capabilities.CharacterSpacing
                    | Capabilities.TextBaseline | Capabilities.LetterCase | Capabilities.ButtonSize | Capabilities.Strikethrough;
            }
        }

        public override IEnumerable<IxEventType> SupportedIxEventTypes
        {
            get { return supportedEventTypes; }
        }

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes
        {
            get { return primaryEventTypes; }
        }

        public override IEnumerable<(IxEventType, string)> CommonInteractions
        {
            get
            {
                return new (IxEventType, string)[]
                {
                    (IxEventType.OnSelect, lLQ0.ELQe.ULf1(58326)),
                    (IxEventType.OnUnselect, lLQ0.ELQe.ULf1(58394))
                };
            }
        }

        public override IEnumerable<IxStyleState> CommonStyleEffects
        {
            get { return new IxStyleState[] { IxStyleState.Focused }; }
        }

        public override MovementFreedom SizingFreedoms
        {
            get
            {
                // Horizontal sizing is always allowed, and Semi is added only when AutoFitWidth is
                // on.
                MovementFreedom freedom = MovementFreedom.Horizontal;
                if (AutoFitWidth)
                    freedom |= MovementFreedom.Semi;
                return freedom;
            }
        }

        public double ButtonSize
        {
            // Read from r00O() on every access and used as both sides of the square button.
            get { return r00O().ButtonSize; }
        }

        private global::Quaratia.SizeD SELECTION_BUTTON_SIZE
        {
            get { return new global::Quaratia.SizeD(ButtonSize, ButtonSize); }
        }

        public override bool NaturalFocus
        {
            get { return true; }
        }

        public bool AlignRight
        {
            get { return alignRight; }
            set
            {
                // Assigning the same value does nothing. A change first re-lays out the text and
                // bounds, then calls k0hw(false, null).
                if (alignRight != value)
                {
                    alignRight = value;
                    ApplyVerticalAlignment();
                    k0hw(false, null);
                }
            }
        }

        protected override void PropChangedInternal(uv8.Tvu<PName> changedProperties, bool update = true)
        {
            // Grows a non-empty object whose button no longer fits, before the base handling runs.
            // For example, ButtonSize 20, Width 16 and panel width 50 pass a width of 70 with the
            // current height to G0hG.
            if (changedProperties.FvP9(PName.BUTTON_SIZE) && !IsEmpty && ButtonSize > Width)
            {
                G0hG(new global::Quaratia.SizeD(ButtonSize + RichTextPanel.Width, Height), false, true);
            }
            base.PropChangedInternal(changedProperties, update);
        }

        protected override double AdditionalWidthPadding
        {
            // This equals ButtonSize and is the shift applied to the text when the button sits on
            // the left.
            get { return ButtonSize; }
        }

        protected override void ApplyVerticalAlignment()
        {
            var panel = RichTextPanel;
            double textTop = 0d;
            bool textShorterThanButton = panel.Height < ButtonSize;

            // Only text shorter than the button is placed vertically inside the button height;
            // taller text stays at top 0. With ButtonSize 20, panel height 12 and both paddings 2:
            // Near gives 2, Center gives 0.5*(20-12+2-2)=4, and the remaining case gives
            // 20-12-2=6.
            if (textShorterThanButton)
            {
                AxStringAlignment alignment = VerticalAlignment;
                if (alignment == AxStringAlignment.Near)
                    textTop = PaddingTop;
                else if (alignment == AxStringAlignment.Center)
                    textTop = 0.5 * (ButtonSize - panel.Height + PaddingTop - PaddingBottom);
                else
                    textTop = ButtonSize - panel.Height - PaddingBottom;
            }

            double textLeft = AlignRight ? PaddingLeft : PaddingLeft + AdditionalWidthPadding;
            panel.Layout(new global::Geometry.Vector2D(textLeft, textTop));

            // The button rect and the panel rect are combined through Em6r. The width is then
            // reset to the current width, and the height is set to ButtonSize when the text is
            // shorter than the button.
            gxqi.Qxqy buttonRect = GetButtonRect();
            gxqi.Qxqy bounds = exQj.dxQC.Em6r(buttonRect, panel.Size.ToRect(Location - panel.Location), true);
            bounds.Width = Size.Width;
            if (textShorterThanButton)
                bounds.Height = ButtonSize;

            G0hG(bounds.Size, false, true);
        }

        /// <summary>
        /// The 2x2 offset is converted through jmrm for the given graphics and is used only to
        /// inset the Near and bottom placements.
        /// </summary>
        protected gxqi.Qxqy CalculateButtonRect(Ix7j.jx7C graphics)
        {
            global::Quaratia.SizeD offset = exQj.dxQC.jmrm(new global::Quaratia.SizeD(2d, 2d), graphics);
            double top;

            // An empty label or text shorter than the button pins the button to the top of the
            // object, matching the height set in ApplyVerticalAlignment.
            if (IsEmpty || RichTextPanel.Height < ButtonSize)
            {
                top = Y;
            }
            else
            {
                // Moves the panel rect into diagram coordinates so the top matches Y and Rect.
                // With a text rect at Y 100 and height 40, Center with ButtonSize 16 gives top
                // 120-8=112.
                gxqi.Qxqy textRect = RichTextPanel.Rect + LocationInDiagram;
                AxStringAlignment alignment = VerticalAlignment;
                if (alignment == AxStringAlignment.Near)
                    top = textRect.Y + offset.Height;
                else if (alignment == AxStringAlignment.Center)
                    top = textRect.Center.Y - ButtonSize / 2d;
                else
                    top = textRect.Bottom - offset.Height - ButtonSize;
            }

            // With a Rect right edge of 200 and ButtonSize 16, the button's left edge is 184.
            if (AlignRight)
            {
                gxqi.Qxqy rect = Rect;
                return new gxqi.Qxqy(rect.Right - ButtonSize, top, SELECTION_BUTTON_SIZE);
            }
            return new gxqi.Qxqy(X, top, SELECTION_BUTTON_SIZE);
        }

        public gxqi.Qxqy GetButtonRect()
        {
            // Builds a graphics object from QChJ with default line height options and applies the
            // current transform to it. This lets the rect be computed without a render context,
            // and the graphics object is disposed once the rect is returned.
            using (Ix7j.jx7C graphics = AppRuntime.AppHost.DebugConsole.QChJ(LineHeightOptions.Default))
            {
                ApplyCurrentTransform(graphics);
                return CalculateButtonRect(graphics);
            }
        }

        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext ctx)
        {
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(val => ctx.z0uW().rCyS(val)), ctx.z0uW().sCyU()))
            {
                Ix7j.jx7C graphics = ctx.z0uW();
                var style = e00q();
                // Everything below is drawn inside a scope that uses the style's opacity.
                using (exQj.dxQC.km68(graphics, default(global::Geometry.Vector2D), style.Value.Opacity, double.NaN))
                {
                    BmV.ImageAsset image = r00O().Image;
                    gxqi.Qxqy buttonRect = CalculateButtonRect(graphics);
                    // This state is restored through kCyG after the mark, so base.Render does not
                    // inherit changes made here.
                    Qx74.Nx7L savedState = graphics.Save();
                    // The painter draws the button background and border inside the button square,
                    // using the shape from the subclass and the border box model.
                    jxqo.yxqY painter = jxqo.yxqY.dWvW(style, GetButtonShape(), buttonRect, style.Value.BorderWidth, BoxModel.BorderBox, null, 0d, false);
                    painter.iCh4();

                    // The outer shadow uses the button rect shifted by OffsetByShadow.
                    using (exQj.dxQC.am6V(graphics, OuterShadow, PlainTextObject.OffsetByShadow(buttonRect, this)))
                    {
                        global::Strokes.StrokePen fill = w0hz((nxqb.IPointQuad)buttonRect, style.Value);
                        IxqF.nxqJ paintOptions = ctx.CreateRenderOptions();
                        if (paintOptions.MWvs.HasValue)
                        {
                            // Shifts the paint option's value by OffsetToEditorDiagram so it applies relative to
                            // this object.
                            paintOptions.MWvs = paintOptions.MWvs.Value - OffsetToEditorDiagram(null);
                        }
                        painter.vWsv(paintOptions, fill, image, null, false, true);
                    }

                    // The mark is drawn for the selected state, or for what V0yD reports when no
                    // preview is running. During a preview, only the forced Selected value counts.
                    if (Selected || !previewingState && V0yD())
                    {
                        BmV.ImageAsset normalImage;
                        // Reads the Normal-state image inside the O0MG scope so it can be compared
                        // with the image for the current state.
                        using (O0MG(IxStyleState.Normal, C00P(), true, false))
                        {
                            normalImage = r00O().Image;
                        }
                        // The mark is drawn when the current state has no image, or when its image
                        // equals a non-empty Normal image. A distinct state-specific image
                        // suppresses the mark.
                        if (image.IsEmpty() || !normalImage.IsEmpty() && normalImage.Equals(image))
                        {
                            PaintSelectionMark(graphics, buttonRect);
                        }
                    }

                    graphics.kCyG(savedState);
                }
            }
            // Base rendering runs last, after the button and mark are drawn and the graphics state
            // is restored.
            base.Render(ctx);
        }

        internal override bool NeedsImage(bool a, cBB.QBo b)
        {
            return false;
        }

        internal IDisposable PreviewState(bool selected, bool disabled)
        {
            // Each previous value is captured so that nested previews restore the outer values,
            // including the outer previewingState. The forced values stay in effect until the
            // caller disposes the result.
            bool wasPreviewing = previewingState;
            previewingState = true;
            bool wasDisabled = Disabled;
            Disabled = disabled;
            bool wasSelected = Selected;
            Selected = selected;
            return new Disposables.DisposableAction(new Lg5.Ogg(() =>
            {
                Disabled = wasDisabled;
                Selected = wasSelected;
                previewingState = wasPreviewing;
            }), null);
        }
    }
}
