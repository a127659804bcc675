/*
 * Wraps a single Yuri.PixChan.Core.Color as a ColorBase, so that colors the application has no
 * type for can still be used. Every query (comment color, transparency, dark or light, opacity) is
 * delegated to the wrapped color. Painting operations return a SolidPaint built from that color.
 * The constructor and the Color setter are the only places that replace the stored value, and
 * SetOpacity goes through the setter.
 */
using Pelvetor.Consts;
using Pelvetor.Modules;
using Pelvetor.Model.Color;
using Yuri.PixChan.Core;

namespace Pelvetor.Purimitive
{
    /// <summary>
    ///  some real color is not defined in our application.
    ///  We want to make compatibility with such color.
    /// </summary>

    public class DummyColor : ColorBase
    {
        Yuri.PixChan.Core.Color _color;
        public DummyColor(Yuri.PixChan.Core.Color color)
        {
            _color = color;
        }

        public override Yuri.PixChan.Core.Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        public override bool isComentColor()
        {
            return Color.isDefault();
        }

        public override bool IsTransparent => Color.HasOpacity();

        public override bool IsDark()
        {
            return Color.IsDark();
        }

        public override bool IsLight()
        {
            return Color.IsLight();
        }

        /// <summary>
        /// Each factory call, including every read of the Black getter, returns a new instance, so
        /// callers can change the result with SetOpacity without affecting other holders.
        /// </summary>
        public static DummyColor White()
        {
            return new DummyColor(Yuri.PixChan.Core.Color.White());
        }

        public static DummyColor Black
        {
            get
            {
                return new DummyColor(Yuri.PixChan.Core.Color.Black);
            }
        }

        public static DummyColor Red()
        {
            return new DummyColor(Yuri.PixChan.Core.Color.Red());
        }
        public override PaintBase modulate(ModulatorBase factor, bool left = false)
        {
            return new SolidPaint(Color);

        }
        public override PaintBase lighten(Mult factor)
        {
            return new SolidPaint(Yuri.PixChan.Core.Color.FromARGB(255, Color));
        }

        public override ColorBase Copy()
        {
            return new DummyColor(Color);
        }

        public override string ToString()
        {
            return base.ToString() + " : " + Color.ToString();
        }

        public override void SetOpacity(double value)
        {
            Color = Color.SetOpacity(value);
        }

        /// <summary>
        /// Equality holds only against another DummyColor whose wrapped color compares equal with
        /// ==; GetHashCode hashes that same color, so the two stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            var another = obj as DummyColor;
            if (another == null) return false;
            return Color == another.Color;
        }

        public override int GetHashCode()
        {
            return Color.GetHashCode();
        }

        /// <summary>
        /// Returns the wrapped color's opacity and, through o, hands out a new DummyColor built
        /// from the color with its alpha set to 255.
        /// </summary>
        public override double getOpacity(out ColorBase o)
        {
            var v = Color;
            var copy = v.WithAlpha(255);
            o = new DummyColor(copy);
            return Color.GetOpacity();
        }
    }
}
