/*
 * Defines a single-line text object that acts as a button. It lists the formatting capabilities
 * and interaction events it accepts, and offers two click-based quick interactions and a
 * mouse-over style effect. Its text area is inset from its padding, and it draws its background
 * inside an opacity scope before the inherited text rendering.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using System;
using System.Collections.Generic;
using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;
using Rect = gxqi.Qxqy;

namespace Quaratia.DocumentModel.Objects
{
    public class Button : PlainTextObject
    {
        public override Capabilities Capabilities
        {
            get
            {
                return Capabilities.FontBasics | Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern | Capabilities.AllFill | Capabilities.AllBorders | Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight | Capabilities.Opacity | Capabilities.CornerRadius | Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility;
            }
        }

        /// <summary>
        /// Six events in one array instance, returned by both SupportedIxEventTypes and
        /// PrimaryInteractionEventTypes, so the two lists stay identical for every Button.
        /// </summary>
        private static readonly IxEventType[] iBoxEvents = new IxEventType[] {           IxEventType.OnClick,           IxEventType.OnMove,           IxEventType.OnResize,           IxEventType.OnShow,           IxEventType.OnHide,           IxEventType.OnLoad,       };

        public override IEnumerable<IxEventType> SupportedIxEventTypes
        {
            get { return iBoxEvents; }
        }

        protected override IEnumerable<IxEventType> PrimaryInteractionEventTypes => iBoxEvents;

        public override IEnumerable<(IxEventType, string)> CommonInteractions
        {
            get
            {
                // A new array is built on each read; both entries use OnClick and differ only in
                // their label.
                return new (IxEventType, string)[]
                {
                    (IxEventType.OnClick, "On Click"),
                    (IxEventType.OnClick, "Follow Link")
                };
            }
        }

        public override IEnumerable<IxStyleState> CommonStyleEffects
        {
            get
            {
                return new[]
                {
                    IxStyleState.MouseOver,
                };
            }
        }

        /// <summary>
        /// Passes null as the id, where the other constructor forwards a given Guid.
        /// </summary>
        public Button(gzw.qzn context) : base(context, null)
        {
        }

        public Button(gzw.qzn context, Guid id) : base(context, id)
        {
        }

        public override string TypeName => Strings.PlainTextObject_Button;

        internal override bool Multiline => false;

        /// <summary>
        /// Left padding is used as is, while top, right and bottom each lose 2: padding of 10 on
        /// all sides gives insets of 10, 8, 8, 8 taken from Rect.
        /// </summary>
        public override Rect GetTextArea()
        {
            return Rect - new global::Quaratia.RectD(this.PaddingLeft, this.PaddingTop - 2, this.PaddingRight - 2, this.PaddingBottom - 2);
        }

        public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext c)
        {
            // Only the background is drawn inside the scope built from the object's Opacity; the
            // scope is disposed before base.Render, so the rest is drawn outside it.
            using (exQj.dxQC.km68(c.z0uW(), default(global::Geometry.Vector2D), Opacity, double.NaN))
            {
                RenderBackground(c);
            }

            base.Render(c);
        }
    }
}
