using System;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace LxE
{
    #region RPColor struct
    /// <summary>
    /// A color defined by ARGB components.
    /// </summary>
    [DebuggerDisplay("RPColor: ARBG = ({A}, {R}, {G}, {B})")]
    public struct RPColor
    {
        /// <summary>
        /// Setters keep only the low 8 bits, so out-of-range values wrap instead of clamping: 256
        /// stores 0 and -1 stores 255.
        /// </summary>
        public int A { get { return this.m_A; } set { this.m_A = (byte)value; } }
        public int R { get { return this.m_R; } set { this.m_R = (byte)value; } }
        public int G { get { return this.m_G; } set { this.m_G = (byte)value; } }
        public int B { get { return this.m_B; } set { this.m_B = (byte)value; } }
        byte m_A, m_R, m_G, m_B;

        /// <summary>
        /// Create an ARGB color
        /// </summary>
        public static RPColor FromArgb(int A, int R, int G, int B)
        {
            return new RPColor()
            {
                A = (Byte)A,
                R = (Byte)R,
                G = (Byte)G,
                B = (Byte)B,
            };
        }

        /// <summary>
        /// Create this color, but with a different alpha value
        /// </summary>
        public static RPColor FromArgb(int A, RPColor baseColor)
        {
            return FromArgb(A, baseColor.R, baseColor.G, baseColor.B);
        }

        /// <summary>
        /// Create an opaque RGB color
        /// </summary>
        public static RPColor FromRGB(int R, int G, int B)
        {
            return RPColor.FromArgb(255, R, G, B);
        }

        /// <summary>
        /// Create an ARGB color from UInt32
        /// </summary>
        public static RPColor FromArgb(UInt32 color)
        {
            // The cast reinterprets the bits, so 0xFF000000 becomes a negative Int32 with the same
            // bytes.
            return FromArgb((Int32)color);
        }

        /// <summary>
        /// Create a color
        /// </summary>
        public static RPColor FromArgb(Int32 color)
        {
            // On a little-endian machine b[0] is the lowest byte, so 0x80FF0000 gives A=0x80,
            // R=0xFF, G=0, B=0.
            byte[] b = BitConverter.GetBytes(color);
            return new RPColor()
            {
                A = (Byte)(b[3]),
                R = (Byte)(b[2]),
                G = (Byte)(b[1]),
                B = (Byte)(b[0])
            };
        }
        
        /// <summary>
        /// Cast to a string.
        /// </summary>
        public override string ToString()
        {
            return string.Format("RPColor ({0}, {1}, {2}, {3})", this.A, this.R, this.G, this.B);
        }

        /// <summary>
        /// Convert to a hex string; the alpha value is included only when the color is not opaque.
        /// </summary>
        public string ToHexString()
        {
            // Opaque colours give six digits, e.g. "FF0000"; others put alpha first, e.g.
            // "80FF0000".
            if (this.A == 255)
                return string.Format("{0:X2}{1:X2}{2:X2}", this.R, this.G, this.B);
            else
                return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", this.A, this.R, this.G, this.B);
        }
        
        /// <summary>
        /// Converts to an integer value.
        /// </summary>
        public System.Int32 ToInt32()
        {
            // Bytes go lowest first, so the result reads 0xAARRGGBB on little-endian machines and
            // round-trips through FromArgb(Int32).
            byte[] c = new byte[] { (Byte)(this.B), (Byte)(this.G), (Byte)(this.R), (Byte)this.A }; //reversed byte order
            return BitConverter.ToInt32(c, 0);
        }
        
        
        public static bool operator ==(RPColor a, RPColor b)
        {
            return a.G == b.G && a.B == b.B && a.R == b.R && a.A == b.A;
        }
        public static bool operator !=(RPColor a, RPColor b)
        {
            return !(a == b);
        }
        
        public bool Equals(RPColor o) { return this == o; }
        public override bool Equals(object o)
        {
            if (o == null) return false;
            if (!(o is RPColor)) return false;
            return this.Equals((RPColor)o);
        }
        public override int GetHashCode()
        {
            int hash = this.A;
            // The multiplication may overflow and wrap; equal colours still always hash alike,
            // which is what == requires.
            hash = 397 * hash ^ this.R;
            hash = 397 * hash ^ this.G;
            hash = 397 * hash ^ this.B;

            return hash;
        }
    }
    #endregion
}
