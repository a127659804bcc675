/*
 * Mutable value type wrapping one Size2D whose width and height can be set in place. Addition and
 * subtraction work per component and return new values with no clamping: for example (4,3) + (1,2)
 * gives (5,5), and (4,3) - (5,5) gives (-1,-2). Equality, hashing, ToString and IsEmpty are all
 * passed to Size2D.
 */
using Size2D = global::Geometry.Size2D;

namespace Geometry.Sizes
{
    public struct SizeValue 
    {
        private global::Geometry.Size2D size;

        public SizeValue(double width, double height)  
        {
            size = new global::Geometry.Size2D(width, height);
        }

        /// <summary>
        /// Built from Size2D.Zero through FromSize, which copies its width and height.
        /// </summary>
        public static SizeValue Empty()
        {
            return FromSize(global::Geometry.Size2D.Zero);
        }

        public double Height 
        {
            get { return size.Height; }
            set { size.Height = value; }
        }

        public double Width 
        {
            get { return size.Width; }
            set { size.Width = value; }
        }

        public bool IsEmpty
        {
            get
            {
                return size.IsEmpty();
            }
        }

        public override string ToString()
        {
            return size.ToString();
        }

        internal static SizeValue FromSize(global::Geometry.Size2D source)
        {
            return new SizeValue(source.Width, source.Height);
        }

        public static SizeValue operator + (SizeValue left, SizeValue right)
        {
            return new SizeValue(left.Width + right.Width, left.Height + right.Height);
        }

        public static SizeValue operator - (SizeValue left, SizeValue right)
        {
            return new SizeValue(left.Width - right.Width, left.Height - right.Height);
        }

        public override int GetHashCode()
        {
            return size.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool result;

            // A null or non-SizeValue obj makes the cast throw; the catch returns false for those
            // cases.
            try 
            {
                SizeValue other = (SizeValue)obj;
                
                result = (size == other.size);
            } 
            catch
            {
                result = false;
            }

            return result;
        }

        public static bool operator == (SizeValue left, SizeValue right)
        {
            return left.size == right.size;
        }

        public static bool operator != (SizeValue left, SizeValue right)
        {
            return left.size != right.size;
        }
    }
}
