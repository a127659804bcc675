/*
 * Paints a 50 by 22 two-part toggle, a colour swatch on the left and a swatches icon on the right,
 * and records which half was last clicked in ItemSelected. Clicks go through the property setter,
 * which raises SelectChanged only when the selection actually flips. Painting outlines the
 * selected half's icon area with the theme accent colour.
 */
using System;

namespace uVw
{
    public class jVW : Ywq.Gwu
    {
        private readonly EventHelpers.WeakEvent _selectChangedHandlers;
        private bool _ItemSelected;
        private rV2.OVC _colorPicker;
        public event EventHandler SelectChanged
        {
            add { _selectChangedHandlers.Add(value, true); }
            remove { _selectChangedHandlers.Remove(value); }
        }
        private void OnSelectChanged(EventArgs args)
        {
            _selectChangedHandlers.Raise(this, args);
        }

        public bool ItemSelected
        {
            get { return _ItemSelected; }
            set
            {
                // Assigning the current value again raises nothing.
                if (_ItemSelected != value)
                {
                    _ItemSelected = value;
                    OnSelectChanged(EventArgs.Empty);
                }
            }
        }

        public jVW(rV2.OVC colorPicker)
        {
            _selectChangedHandlers = new EventHelpers.WeakEvent();
            Width = 50;
            Height = 22;
            LYL7(new xrnm.wrnp(Width, Height));
            bYLx(false);
            _colorPicker = colorPicker;
        }
        public override void OnPaint(N7s.v7P e)
        {
            var swatchRect = new DrxM.prxs(0, 0, 16, 12);
            DrxM.prxs iconRect = new DrxM.prxs(0, 0, 16, 16);
            var regionRect = new DrxM.prxs(1, 1, 23, 20);
            var drawIconRect = lrVk.hrVA.Center(iconRect, regionRect);
            var swatchClipRect = lrVk.hrVA.Center(swatchRect, regionRect);
            var swatchesRegionRect = new DrxM.prxs(26, 1, 23, 20);
            var swatchesIconRect = lrVk.hrVA.Center(iconRect, swatchesRegionRect);
            var graphics = e.OqSN(); // Get graphics device from the PaintingEventArgs
            var selectedRect = ItemSelected ? drawIconRect : swatchesIconRect;
            // The outline is the selected 16 by 16 area moved up and left by 4 and grown by 8 each
            // way, leaving a 4 unit margin on every side, 24 by 24 in all.
            graphics.rF5z(hOX.TOf.Uqam().PrimaryUiAccentColor.cnQc(1d),
                selectedRect - new irxv.srxh(4d, 4d) + new xrnm.wrnp(8d, 8d));
            var clip = new ShapeGeometry.ShapePath(1d, Quaratia.Platform.BoxModel.BorderBox);
            clip.RoundedRectangle((zrxP.Erx4)swatchClipRect, 2d, Quaratia.Platform.Position.All);
            // Both branches fill the swatch with a gradient clipped to the centred rounded
            // rectangle of radius 2; they differ in end colour and alpha values.
            if (hOX.TOf.Current.zqaQ())
            {
                graphics.kFQ9(new crKZ.LinearGradient((zrxP.Erx4)swatchRect, XrKJ.WrKo.fnfz().WithAlpha(250), XrKJ.WrKo.Hnf8().WithAlpha(200), 125d), clip);
            }
            else
            {
                graphics.kFQ9(new crKZ.LinearGradient((zrxP.Erx4)swatchRect, XrKJ.WrKo.fnfz().WithAlpha(150), XrKJ.WrKo.Black.WithAlpha(190), 125d), clip);
            }
            graphics.YFQM(t7O.c77.swatches, swatchesIconRect);
        }
        protected override void JFvA(P57.H55 e)
        {
            var leftRect = new DrxM.prxs(0, 0, 25, 22);
            var rightRect = new DrxM.prxs(25, 0, 25, 22);
            // A point inside neither half leaves ItemSelected unchanged and raises no event.
            if (leftRect.Contains(e.GqFY()))
            {
                ItemSelected = true;
            }
            else if (rightRect.Contains(e.GqFY()))
            {
                ItemSelected = false;
            }
        }
    }
}
