namespace yr1 
{
    using System;
    using System.Diagnostics;

    [DebuggerDisplay("RPColor: ARBG = ({A}, {R}, {G}, {B})")]
    public struct RPColor
    {
        private byte _alpha;

        private byte _red;

        private byte _green;

        private byte _blue;
        
        /// <summary>
        /// What is RPColor's alpha value
        /// </summary>
        public int A
        {
            get => _alpha;
            // The cast keeps only the low 8 bits and does not throw, so 300 becomes 44 and -1
            // becomes 255.
            set => _alpha = (byte) value;
        }

        /// <summary>
        /// What is RPColor's red value
        /// </summary>
        public int R
        {

            get => _red;
            set => _red = (byte) value;
        }

        /// <summary>
        /// What is RPColor's green value
        /// </summary>
        public int G
        {
            get => _green;
            set => _green = (byte) value;
        }

        /// <summary>
        /// What is RPColor's blue value
        /// </summary>
        public int B
        {
            get => _blue;
            set => _blue = (byte) value;
        }

        /// <summary>
        /// Creates an RPColor.
        /// </summary>
        /// <param name="a">RPColor alpha value.</param>
        /// <param name="r">RPColor red value.</param>
        /// <param name="g">RPColor green value.</param>
        /// <param name="b">RPColor blue value.</param>
        public static RPColor Create(int a, int r, int g, int b)
            => new RPColor {A = (byte) a, R = (byte) r, G = (byte) g, B = (byte) b};

        /// <summary>
        /// Keeps the RGB of color and replaces only alpha.
        /// </summary>
        public static RPColor FromAlpha(int alpha, RPColor color)
            => Create(alpha, color.R, color.G, color.B);

        /// <summary>
        /// Creates an opaque RPColor.
        /// </summary>
        /// <param name="r">RPColor red value.</param>
        /// <param name="g">RPColor green value.</param>
        /// <param name="b">RPColor blue value.</param>
        public static RPColor FromRGB(int r, int g, int b)
            => Create(255, r, g, b);

        /// <summary>
        /// Creates an RPColor.
        /// </summary>
        /// <param name="c">uint to use to create our RPColor.</param>
        public static RPColor FromUint(uint c)
            => FromInt((int) c);

        /// <summary>
        /// Creates an RPColor.
        /// </summary>
        /// <param name="c">int to use to create our RPColor.</param>
        public static RPColor FromInt(int c)
        {
            // BitConverter uses the platform byte order. On little-endian hosts bytes[0] is the
            // lowest byte, so the int is read as 0xAARRGGBB. For example, 0x80FF0000 gives A=128,
            // R=255, G=0, B=0.
            var bytes = BitConverter.GetBytes(c);
            RPColor col = new RPColor {A = bytes[3], R = bytes[2], G = bytes[1], B = bytes[0]};
            return col;
        }

        public override string ToString()
            => $"RPColor: ARBG = ({A}, {R}, {B}, {G})";

        public string ToCssColorString()
        {
            // The shorter rgb form is used only when fully opaque.
            if (A != 255)
                return FormattableString.Invariant($"rgba({R}, {G}, {B}, {A / 255.0})");
            return $"rgb({R}, {G}, {B})";
        }


        /// <summary>
        /// This is the inverse of FromInt: the byte order is reversed the same way, so
        /// FromInt(c).ToInt() returns c.
        /// </summary>
        public int ToInt()
            => BitConverter.ToInt32(new[] {(byte) B, (byte) G, (byte) R, (byte) A}, 0);

        public static bool operator ==(RPColor a, RPColor b)
            => a.A == b.A && a.R == b.R && a.G == b.G && a.B == b.B;

        public static bool operator !=(RPColor a, RPColor b)
            => !(a == b);

        public bool Equals(RPColor other)
            => this == other;

        public override bool Equals(object? other)
        {
            if (other == null)
                return false;
            if (other is RPColor a)
                return Equals(a);
            return false;
        }

        /// <summary>
        /// Hashes the same four channels that == compares, so equal colours hash equally.
        /// </summary>
        public override int GetHashCode()
            => (((A * 397) ^ R) * 397 ^ G) * 397 ^ B;
    }
}
