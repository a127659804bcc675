/*
 * Shows a saturation/value square for the hue held by its OVC owner. The draggable Pointer's
 * position maps to saturation (X over Width) and value (1 minus Y over Height), and getColor and
 * GetPosition convert between positions and colors. Painting fills the bounds with the pure hue
 * and then draws a cached gradient overlay. Pointer changes raise HsvColorChanged, which the owner
 * forwards as ValueChanged back into Owner_ValueChanged, where _updating decides whether WYUT
 * runs.
 */
using System;

namespace bVl
{
    public class LVj : Qw3.kwG
    {
        private readonly rV2.OVC _owner;
        public readonly Wby.DoubleHandleSnapPoint Pointer;
        private BrbP.Jrb4 _Image;
        private bool _updating;
        private readonly EventHelpers.WeakEvent _hsvColorChangedHandlers;

        /// <summary>
        /// Assigning a different image disposes the previous one; the ReferenceEquals check keeps a
        /// reassignment of the same image from disposing it.
        /// </summary>
        private BrbP.Jrb4 GradientImage
        {
            get { return _Image; }
            set
            {
                if (!ReferenceEquals(_Image, value))
                {
                    if (_Image != null)
                        _Image.Dispose();
                    _Image = value;
                }
            }
        }
        public LVj(rV2.OVC owner, xrnm.wrnp size)
        {
            _hsvColorChangedHandlers = new EventHelpers.WeakEvent();
            _owner = owner;
            Pointer = new Wby.DoubleHandleSnapPoint(this);
            lYUx(Pointer, true);
            Size = size;
            Pointer.eYhR(Pointer_Changed);
            _owner.ValueChanged += Owner_ValueChanged;
        }

        private void Owner_ValueChanged(object sender, EventArgs e)
        {
            // This also runs when ValueChanged was itself started by this field's HsvColorChanged.
            if (_updating)
                return;
            WYUT(true, false);
        }

        private void Pointer_Changed(object sender, EventArgs e)
        {
            // The event is raised inside a DisposableAction scope bound to SetUpdating, which sets
            // the _updating flag that Owner_ValueChanged checks when the chain returns through the
            // owner.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), false))
            {
                OnHsvColorChanged(e);
            }
        }

        protected override void OnResize(e7a.X7Z resizeEvent)
        {
            XrKJ.WrKo color;

            // The color is read before the base resize, while the old Width and Height still
            // apply. After re-rendering, it is mapped to the new size; for example, X 50 at width
            // 100 (saturation 0.5) becomes X 100 at width 200.
            color = getColor(Pointer.Center);
            base.OnResize(resizeEvent);
            RenderGradient();
            Pointer.Center = GetPosition(color);
        }

        public override void GFvf(K7T.C7v e)
        {
            base.GFvf(e);
            if (!yYLP())
                return;
            Focus();
            // When FYQh holds, the click leaves the pointer where it is.
            if (Pointer.FYQh())
                return;
            Pointer.Center = e.Location;
            WYUT(true, false);
            Pointer.Focus();
        }

        private void RenderGradient()
        {
            lrbk.FrbA graphics;
            XrKJ.WrKo color;

            // A zero width or height keeps the previous image instead of creating an empty one.
            if (Size.Width == 0)
                return;
            if (Size.Height == 0)
                return;

            GradientImage = B7o.O78.oqyr().dFWL(Size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphics, false, true);

            // The columns' first DnUt argument falls from 1 at the left edge, and the rows' rises
            // from 0 at the top. Neither depends on hue, so only a resize re-renders the image.
            for (int indexX = 0; indexX < Width; indexX += 1)
            {
                color = XrKJ.WrKo.DnUt(1d - indexX / Width, 255d, 255d, 255d);
                graphics.dF52(new Rendering.Stroke(color), indexX, 0d, indexX, Height); //vertical
            }
            for (int index = 0; index < Height; index += 1)
            {
                color = XrKJ.WrKo.DnUt(index / Height, 0d, 0d, 0d);
                graphics.dF52(new Rendering.Stroke(color), 0d, index, Width, index); // horizontal
            }
            graphics.Dispose();
        }
        public void SetHSV(XrKJ.WrKo newColor)
        {
            // Each setter rebuilds Pointer.Center from one axis and keeps the other.
            Saturation = newColor.WnQz();
            Value = newColor.Value;
            WYUT(true, false);
        }

        private double Hue
        {
            get { return _owner.Hue; }
        }

        public double Saturation
        {
            get { return Pointer.Center.X / Width; }
            private set { Pointer.Center = new irxv.srxh(value * Width, Pointer.Center.Y); }
        }

        public double Value
        {
            // Y grows downward, so the top row is value 1; with a height of 122, Y 30.5 gives
            // 0.75.
            get { return 1d - Pointer.Center.Y / Height; }
            private set { Pointer.Center = new irxv.srxh(Pointer.Center.X, (1d - value) * Height); }
        }

        public XrKJ.WrKo getColor(irxv.srxh position)
        {
            double saturation = default;
            double brightness = default;

            saturation = position.X / Width;
            brightness = 1 - position.Y / Height;

            return XrKJ.WrKo.LnQL(Hue, saturation, brightness, 1d);
        }

        public irxv.srxh GetPosition(XrKJ.WrKo color)
        {
            // This is the inverse of getColor and ignores hue.
            double X = color.WnQz() * Width;
            double Y = (1 - color.Value) * Height;

            return new irxv.srxh(X, Y);
        }
        public event EventHandler HsvColorChanged
        {
            add { _hsvColorChangedHandlers.Add(value, true); }
            remove { _hsvColorChangedHandlers.Remove(value); }
        }
        private void OnHsvColorChanged(EventArgs args)
        {
            _hsvColorChangedHandlers.Raise(this, args);
        }
        public override void OnPaint(N7s.v7P e)
        {
            var graphics = e.OqSN(); // Get graphics device from the PaintingEventArgs

            var clip = new ShapeGeometry.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
            clip.RoundedRectangle((zrxP.Erx4)CYQ8(), 4d, Quaratia.Platform.Position.All);

            // The pure hue is filled into the rounded clip under the gradient, and base.OnPaint
            // runs afterwards, so what it draws lands on top.
            using (lrVk.hrVA.vnvb(graphics, default(irxv.srxh), double.NaN, double.NaN))
            {
                // Set the clip to the rounded bounds
                graphics.gFQB(clip, Quaratia.Platform.Drawing.CombineMode.Replace);

                // Draw the image
                graphics.FFQD(new FrKM.ErKs(XrKJ.WrKo.LnQL(Hue, 1d, 1d, 1d)), CYQ8());
                graphics.YFQM(GradientImage, CYQ8().Location);
            }

            base.OnPaint(e);
        }
        public void Draw(lrbk.FrbA graphics, DrxM.prxs bounds)
        {
            var clip = new ShapeGeometry.ShapePath(0d, Quaratia.Platform.BoxModel.BorderBox);
            clip.RoundedRectangle((zrxP.Erx4)bounds, 4d, Quaratia.Platform.Position.All);

            graphics.gFQB(clip, Quaratia.Platform.Drawing.CombineMode.Replace);

            // Draw the image
            graphics.FFQD(new FrKM.ErKs(XrKJ.WrKo.LnQL(Hue, 1d, 1d, 1d)), bounds);
            // Unlike OnPaint, this draws into caller-supplied bounds from a source rectangle 0.6
            // times the image size, with no vnvb scope.
            graphics.YFQM(GradientImage, bounds, new DrxM.prxs(irxv.srxh.BcjK, GradientImage.Size * 0.6), (double[][])null);
        }
        public override void Dispose()
        {
            // Assigning null through the setter disposes the cached image.
            GradientImage = null;

            base.Dispose();
        }

        private void SetUpdating(bool value)
        {
            _updating = value;
        }
    }
}
