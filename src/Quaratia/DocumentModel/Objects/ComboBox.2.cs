using Quaratia.Constants;
using Quaratia.Platform;
using System;
using System.Linq;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Point = global::Geometry.Vector2D;
using PlatformContext = global::Ix7j.jx7C;
using RenderContext = global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext;
using ClipSnapshot = global::Qx74.Nx7L;

namespace Quaratia.DocumentModel.Objects
{
    /// <summary>
    /// The painting of ComboBox on build C's Render(RenderContext) and PlainTextObject's
    /// RenderBackground/GetTextBounds/EnsureTextFits/DrawText; out of build until C twins of the
    /// pieces still on build A exist: the render context's mouse-over flag IyN7, and the model's
    /// Font.
    /// </summary>
    public partial class ComboBox
    {
        public override void Render(RenderContext graphics)
        {
            PlatformContext gfxPlain = graphics.z0uW();
            using (exQj.dxQC.km68(gfxPlain, new Point(), Opacity, double.NaN))
            {
                this.RenderBackground(graphics);

                DrawDropDownArrow(graphics, gfxPlain, graphics.IyN7(), Rect);
            }

            base.Render(graphics);
        }

        private void DrawDropDownArrow(RenderContext graphics, PlatformContext _g, bool fMouseOver, Rect rect)
        {
            // The arrow and the selected text are drawn only while the mouse is over the control.
            if (!fMouseOver) return;

            Size border = Size.One;
            // The arrow sits against the right edge, one pixel plus the border width in from it,
            // and spans the height inside the top and bottom borders.
            Rect hovRect = new Rect(rect.X + rect.Width - RenderUtilities.GetArrowSize() - 1 - border.Width,
                rect.Y + border.Width, RenderUtilities.GetArrowSize(), rect.Height - 2 * border.Height);

            using (Disposables.DisposableAction.Guard(val => _g.rCyS(val), _g.sCyU()))
            {
                RenderUtilities.DrawArrow(_g, hovRect, Platform.Direction.Down, false);
            }

            DrawSelectedText(graphics, _g);
        }

        private void DrawSelectedText(RenderContext graphics, PlatformContext g)
        {
            string s;

            // With nothing selected the first option is shown; with no options the text stays
            // empty and nothing is drawn.
            if (!SelectedObjects.Any())
                s = Options.Any() ? Options.First().lmmb() : "";
            else
                s = SelectedObjects.First().lmmb();

            if (string.IsNullOrEmpty(s)) return;

            var rect = GetTextBounds();

            ClipSnapshot? path = null;
            var temp = g.XCxp("Ixy", Font, 65000, true);
            // Centres one text line vertically; for a 30 high rect and 16 high text the shift is
            // 7, never negative.
            var shift = Math.Max(0, Math.Ceiling((rect.Height - temp.Height) / 2));
            rect.Location = new Point(rect.X, rect.Y + shift);
            rect.Height = rect.Height - shift;

            // The text area leaves room for the arrow on the right.
            EnsureTextFits(rect - new Size(RenderUtilities.GetArrowSize(), 0), rect, ref path, g);

            DrawText(graphics, g, s, rect + TextBoundsAdjustment, null);

            // Only a clip that was actually set is released.
            if (path != null)
            {
                g.kCyG(path);
            }
        }
    }
}
