using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using System;
using System.Collections.Generic;
using System.Linq;
using Size = global::Quaratia.SizeD;
using Rectangle = global::gxqi.Qxqy;
using Point = global::Geometry.Vector2D;
using PlatformContext = global::Ix7j.jx7C;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using ElementStyle = global::Sxxh.ixxc;
using ClipSnapshot = global::Qx74.Nx7L;
using AttributedString = global::Y2a.I2u;
using AdaptiveView = global::Jm8.Pma;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// PlainTextObject's members that wait on pieces the tree lacks (DuplicateContext, TargetedText,
    /// RenderUtilities, AdaptiveViews); nothing calls them yet.
    /// </summary>
    public abstract partial class PlainTextObject
    {
        bool showsDefaultText;

        public override void Duplicate(DuplicateContext a)
        {
            // The panel is replaced with a copy owned by this object before the base duplication
            // runs. The copy carries only the text.
            textPanel.ProtectedRewrite(a, (b) => new PlainTextPanel(this, b.Text));
            base.Duplicate(a);
        }

        public override void ResetTargetedText()
        {
            Text = TargetedText.Validate(Text);
        }

        public override IEnumerable<string> GetTextChoices()
        {
            yield return Text;
        }

        /// <summary>
        /// Draws the up and down arrows at the right edge of the field.
        /// </summary>
        /// <param name="g">Graphics context.</param>
        /// <param name="area">The area of the field.</param>
        protected void DrawSpinner(PlatformContext g, Rectangle area)
        {
            // The field rectangle is shrunk by 1 before the button is placed at its right edge.
            // The button spans the full height, and each arrow is a square of arrow size at the
            // top or bottom.
            var bounds = area - 1.0;
            int size = RenderUtilities.GetArrowSize();
            double left = bounds.Right - size;
            double top = bounds.Top;
            var buttonBounds = new Rectangle(left, top, size, bounds.Height);
            RenderUtilities.DrawButton(g, buttonBounds, false, false);
            RenderUtilities.DrawArrow(g, new Rectangle(left, top, size, size), Quaratia.Platform.Direction.Up, false);
            RenderUtilities.DrawArrow(g, new Rectangle(left, buttonBounds.Bottom - size, size, size), Quaratia.Platform.Direction.Down, false);
        }

        /// <summary>
        /// Gets whether this text object shows its default text, re-evaluating it first if requested.
        /// </summary>
        public virtual bool ShowsPlaceholderText(bool a)
        {
            // With false, the cached result of the last evaluation is returned. Re-evaluation can
            // switch adaptive views and update the object, so it is expensive.
            if (a)
                showsDefaultText = EvaluateAcrossViews(new Func<bool>(HasDefaultText));
            return showsDefaultText;
        }

        /// <summary>
        /// Returns true as soon as any adaptive view in which the object is placed reports true.
        /// The remaining views are skipped after the first match. Without adaptive views, the check
        /// runs once on the current state.
        /// </summary>
        private bool EvaluateAcrossViews(Func<bool> a)
        {
            bool result = false;
            bool updated = false;
            if (AdaptiveViews.GetViewSet(this).HasAdaptiveViews())
            {
                updated = true;
                foreach (AdaptiveView view in AdaptiveViews.GetViews(this))
                {
                    B00k(view);
                    Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, false, true));
                    if (!Placed || !a())
                        continue;
                    result = true;
                    break;
                }
                // Clears the view override so that the object goes back to its base view after the
                // loop.
                B00k(null);
            }
            else
            {
                result = a();
            }
            // After the views were iterated, the object is updated once more so that its state
            // matches the restored view.
            if (updated)
            {
                // Restore this object.
                Update(Qwt.awv.Normal(CurrentAdaptiveView, false, false, false, true));
            }
            return result;
        }

        private bool HasDefaultText()
        {
            return IsShowingDefaultText();
        }
    }
}
