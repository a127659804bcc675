/*
 * Combines a hue slider and an LVj saturation/value field into one HSV color. Changes from either
 * part raise ValueChanged unless _updating is set. qFmQ pushes a color into both parts inside a
 * scope bound to SetUpdating.
 */
using System;
using System.Collections.Generic;

namespace rV2
{
    public class OVC : cwp.AwM, sbb.obV
    {
        private readonly Lbn.rbx _context;
        public readonly bVl.LVj ColorField;
        private readonly jVL.OVt _hueSlider;
        private bool _updating;
        private readonly EventHelpers.WeakEvent _valueChangedHandlers;
        public OVC(Lbn.rbx context) : base(true, 0d, true, (IEnumerable<Qw3.kwG>)null)
        {
            _valueChangedHandlers = new EventHelpers.WeakEvent();
            Vertical = false;
            NYxC(9d);
            bYLx(true);
            _context = context;
            _hueSlider = new jVL.OVt();
            // ColorField reads Hue through this owner's _hueSlider, so the slider is created
            // first.
            ColorField = new bVl.LVj(this, new xrnm.wrnp(178d, 122d));
            LYU6(new Qw3.kwG[] { ColorField, _hueSlider });
            // This runs before the handlers below are attached, so the initial color does not
            // reach ValueChanged through them.
            qFmQ(XrKJ.WrKo.WnfR());
            _hueSlider.DYsk((sender, e) =>
            {
                if (_updating)
                    return;
                OnValueChanged(e);
            });
            ColorField.HsvColorChanged += (sender, e) =>
            {
                if (_updating)
                    return;
                OnValueChanged(e);
            };
        }
        public double Hue
        {
            get { return _hueSlider.npF(); }
        }
        public double Saturation
        {
            get { return ColorField.Saturation; }
        }
        public double Value { get { return ColorField.Value; } }
        public XrKJ.WrKo dFm5()
        {
            // Rebuilds the color from the current parts with alpha 1.
            return XrKJ.WrKo.LnQL(Hue, Saturation, Value, 1d);
        }
        public void qFmQ(XrKJ.WrKo value)
        {
            // SetUpdating is bound with the current _updating value rather than a fixed false.
            using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), _updating))
            {
                // The slider takes the color's UnQ8 result, and SetHSV gives the field its
                // saturation and value.
                _hueSlider.zpS(value.UnQ8());
                ColorField.SetHSV(value);
            }
        }
        public event EventHandler ValueChanged
        {
            add { _valueChangedHandlers.Add(value, true); }
            remove { _valueChangedHandlers.Remove(value); }
        }
        private void OnValueChanged(EventArgs args)
        {
            _valueChangedHandlers.Raise(this, args);
        }
        public void Draw(lrbk.FrbA graphics, DrxM.prxs bounds)
        {
            ColorField.Draw(graphics, bounds);
        }
        private void SetUpdating(bool b)
        {
            _updating = b;
        }
    }
}
