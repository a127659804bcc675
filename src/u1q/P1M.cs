/*
 * Stores an ARGB color as four bytes, with builders from components or a packed 32-bit value,
 * packing back to an int, string output and value equality; green is reached through I1G and P1E
 * instead of a property.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace u1q
{
    [DebuggerDisplay("RPColor: ARBG = ({A}, {R}, {G}, {B})")]
    public struct P1M
    {
        private byte alphaByte;
        private byte redByte;
        private byte greenByte;
        private byte blueByte;

        public int A
        {
            get
            {
                return this.alphaByte;
            }
            // The cast keeps only the low 8 bits, so 300 becomes 44 and -1 becomes 255.
            set
            {
                this.alphaByte = (byte)value;
            }
        }

        public int R
        {
            get
            {
                return this.redByte;
            }
            set
            {
                this.redByte = (byte)value;
            }
        }

        public int I1G()
        {
            return (int)this.greenByte;
        }

        public void P1E(int green)
        {
            this.greenByte = (byte)green;
        }

        public int B
        {
            get
            {
                return (int)this.blueByte;
            }
            set
            {
                this.blueByte = (byte)value;
            }
        }

        /// <summary>
        /// Each component is truncated to a byte before storing, in the same way as the setters.
        /// </summary>
        public static P1M Y1L(int alpha, int red, int green, int blue)
        {
			P1M color = new P1M
			{
				A = (byte)alpha,
				R = (byte)red,
				B = (byte)blue
			};
			color.P1E((byte)green);
			return color;
        }

        public static P1M W1F(int alpha, P1M color)
        {
            return P1M.Y1L(alpha, color.R, color.I1G(), color.B);
        }

        /// <summary>
        /// Alpha is fixed at byte.MaxValue, 255, so the color is fully opaque.
        /// </summary>
        public static P1M q1s(int red, int green, int blue)
        {
            return P1M.Y1L(byte.MaxValue, red, green, blue);
        }

        public static P1M q19(uint argb)
        {
            // By default the uint-to-int cast keeps the bit pattern, so 0xFF000000 reaches z1H as
            // a negative int with the same bytes.
            return P1M.z1H((int)argb);
        }

        public static P1M z1H(int argb)
        {
            // GetBytes follows the machine's byte order; on little-endian hardware 0x80FF0010
            // gives bytes 10, 00, FF, 80, so A=0x80, R=0xFF, G=0x00, B=0x10.
            byte[] bytes = BitConverter.GetBytes(argb);
			P1M color = new P1M
			{
				A = bytes[3],
				R = bytes[2],
				B = bytes[0]
			};
			color.P1E(bytes[1]);
			return color;
        }

        public override string ToString()
        {
            return string.Format(",({0}, {1}, {2}, {3})", new object[]
            {
                this.A,
                this.R,
                this.I1G(),
                this.B
            });
        }

        public string w1T()
        {
            return (this.A == 255) ? string.Format("ffffff", (int)this.R, (int)this.I1G(), (int)this.B) : string.Format("ffffff", new object[]
            {
                this.A,
                this.R,
                this.I1G(),
                this.B
            });
        }

        public int A1j()
        {
            // Reverses z1H by laying out B, G, R, A and reading them back as an int, so
            // z1H(c.A1j()) returns c.
            return BitConverter.ToInt32(new byte[]
            {
                (byte)this.B,
                (byte)this.I1G(),
                (byte)this.R,
                (byte)this.A
            }, 0);
        }

        public static bool operator ==(P1M left, P1M right)
        {
            return left.R == right.R && left.A == right.A && left.I1G() == right.I1G() && left.B == right.B;
        }

        public static bool operator !=(P1M left, P1M right)
        {
            return !(left == right);
        }

        public bool s1b(P1M other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj != null && obj is P1M && this.s1b((P1M)obj);
        }

        /// <summary>
        /// Folds the four components with the multiplier 397 so colors differing in one channel
        /// usually hash apart; equal colors always hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return (((this.A * 397 ^ this.R) * 397 ^ this.I1G()) * 397) ^ this.B;
        }
    }
}
