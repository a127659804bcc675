/*
 * A mutable rectangle value stored as a location plus a size, with edges derived on demand. Two
 * rectangles are equal only when both location and size compare equal. ToString and GetHashCode
 * build a pA5n from the same two fields.
 */
using pA5n = global::Geometry.Rect;
using dAPE = global::Geometry.Vector2D;
using Size2D = global::Geometry.Size2D;

namespace Geometry.Rects
{
    public struct RectValue 
    {
        private dAPE location;
        private global::Geometry.Size2D size;

        public RectValue(double x, double y, double width, double height)
        {
            // Setters below change these fields in place, which only sticks on a variable, not on
            // a copy returned from a property or method.
            location = new dAPE(x, y);  

            size = new global::Geometry.Size2D(width, height);
        }

        public double X // Left 
        {
            get 
            {
                return location.X;
            }

            set 
            {
                location.X = value;
            }
        }

        public double Y // Top
        {
            get 
            {
                return location.Y;
            }

            set 
            {
                location.Y = value;
            }
        }

        public double Width 
        {
            get 
            {
                return size.Width;
            }

            set 
            {
                size.Width = value;
            }
        }

        public double Height 
        {
            get 
            {
                return size.Height;
            }

            set 
            {
                size.Height = value;
            }
        }

        public dAPE Location // Point
        {
            get 
            {
                // Returns a fresh vector, so changing the result leaves this rectangle as it is.
                return new dAPE(X, Y);
            }
        }

        public static RectValue Empty() 
        {
            return new RectValue(0,0,0,0);
        }

        public double Left 
        {
            get { return X; }
        }

        public double Right
        {
            // Computed as X + Width with no normalisation. For example, X = 10 and Width = 5 give
            // 15, while a negative width puts Right left of Left.
            get { return X + Width; }
        }

        public double Top
        {
            get { return Y; }
        }

        public double Bottom
        {
            get { return Y + Height; }
        }

        public override string ToString()
        {
            return new pA5n(location, size).ToString();
        }

        internal static RectValue FromRect(pA5n rect)
        {
            return new RectValue(rect.X, rect.Y, rect.Width, rect.Height);
        }

        public override bool Equals(object obj)
        {
            bool result;

            try
            {
                // Unboxing null or a boxed value of another type throws, and the catch below turns
                // that into false.
                RectValue other = (RectValue)obj;
                
                result = (this == other);
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public override int GetHashCode()
        {
            pA5n rect = new pA5n(location, size);
            return rect.GetHashCode();
        }

        public static bool operator == (RectValue left, RectValue right)
        {
            if (left.location == right.location)
                return left.size == right.size;
            else
                return false;
        }

        public static bool operator != (RectValue left, RectValue right)
        {
            // Mirrors ==: true once the locations differ, otherwise decided by the sizes.
            if (left.location == right.location)
                return left.size != right.size;
            else 
                return true;
        }
    }
}
