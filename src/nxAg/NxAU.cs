/*
 * Represents a colour as four 8-bit channels (alpha, red, green, blue) in a value type. It can be
 * built from integers, 0–1 fractions, packed 32-bit ARGB, HSV or HSL, and converted back to packed
 * ints, float tuples or formatted strings. Hue, saturation and value are derived on a 0–1 scale,
 * and the harmony methods feed them back through the HSV builder to make lighter, darker,
 * complementary and neighbouring colours. Static methods build 5×5 colour matrices, and many
 * static accessors decode fixed packed ARGB constants. A twelve-entry palette taken from some of
 * those accessors is handed out in rotation under a lock.
 */
namespace nxAg
{
    public struct NxAU
    {
        /// <summary>
        /// Channels are stored as bytes. Every setter and integer factory therefore keeps only the
        /// low 8 bits of a wider value instead of clamping it: in an unchecked context 300 becomes
        /// 44 and −1 becomes 255.
        /// </summary>
        private byte alpha;
        private byte red;
        private byte green;
        private byte blue;
        /// <summary>
        /// Palette of twelve colours filled by the static constructor in a fixed order; Emoi
        /// returns its entries in that order. Only the array reference is readonly, so its elements
        /// are still assignable.
        /// </summary>
        public static readonly NxAU[] cm2w;
        /// <summary>
        /// Lock taken by Emoi so that reading the current palette index and advancing it happen as
        /// one step across threads.
        /// </summary>
        private static readonly object paletteLock;
        /// <summary>
        /// Index of the next palette entry Emoi returns. It starts at zero, as static fields do,
        /// and is reset to zero once it reaches the palette length.
        /// </summary>
        private static int paletteIndex;

        /// <summary>
        /// Alpha as an int in 0–255; the setter keeps only the low byte of the assigned value, like
        /// the other channel setters.
        /// </summary>
        public int A
        {
            get
            {
                return (int) alpha;
            }
            set
            {
                alpha = (byte) value;
            }
        }

        /// <summary>
        /// Alpha as a fraction of full opacity: 255 gives 1.0, 128 gives about 0.502 and 0 gives
        /// 0.0. Sm7j, the HSV helpers and the blending methods read alpha through this.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double cmok()
        {
            return (double) A / (double) byte.MaxValue;
        }

        public int R
        {
            get
            {
                return (int) red;
            }
            set
            {
                red = (byte) value;
            }
        }

        /// <summary>
        /// Green channel read as an int. Most of the struct reads green through this method and
        /// writes it through rmoG, while the fraction helpers and omoh read the field directly.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public int OmoQ()
        {
            return (int) green;
        }

        /// <summary>
        /// Setter for green; it truncates to the low byte in the same way as the A, R and B
        /// setters.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void rmoG(int value)
        {
            green = (byte) value;
        }

        public int B
        {
            get
            {
                return (int) blue;
            }
            set
            {
                blue = (byte) value;
            }
        }

        /// <summary>
        /// Each of these three helpers maps its channel from 0–255 onto 0.0–1.0. They feed the hue
        /// calculation and the filter path in Sm7j.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private double RedFraction()
        {
            return (double) red / (double) byte.MaxValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private double GreenFraction()
        {
            return (double) green / (double) byte.MaxValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private double BlueFraction()
        {
            return (double) blue / (double) byte.MaxValue;
        }

        /// <summary>
        /// Hue on a 0–1 scale, rounded to two decimals. The channel holding the maximum selects a
        /// sector formula, the sector is multiplied by 60 to give degrees, and the degrees are
        /// divided by 359. Pure green (0,255,0) gives (0−0)/1 + 2 = 2, then 120 degrees, then
        /// 120/359, which rounds to 0.33. Pure blue gives 240/359, which rounds to 0.67.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double fmo8()
        {
            // Greys have no hue and would make delta zero in the divisions below, so they return 0
            // before any division. Black and the all-255 colour take this exit.
            if (this.R == this.OmoQ() && this.OmoQ() == this.B)
                return 0.0;
            double redPart = this.RedFraction();
            double greenPart = this.GreenFraction();
            double bluePart = this.BlueFraction();
            double max = System.Math.Max(redPart, System.Math.Max(greenPart, bluePart));
            double min = System.Math.Min(redPart, System.Math.Min(greenPart, bluePart));
            double delta = max - min;
            double hue = 0.0;
            // Ties are settled in red, green, blue order. For yellow (255,255,0) red matches max
            // first, giving (1−0)/1 = 1, which is 60 degrees and rounds to 0.17.
            if (redPart == max)
                hue = (greenPart - bluePart) / delta;
            else if (greenPart == max)
                hue = (bluePart - redPart) / delta + 2.0;
            else if (bluePart == max)
                hue = (redPart - greenPart) / delta + 4.0;
            hue *= 60.0;
            // Only the red branch can produce a negative value. Magenta (255,0,255) gives (0−1)/1
            // = −1, which is −60 degrees and wraps to 300, giving 0.84.
            if (hue < 0.0)
                hue += 360.0;
            // Dividing by 359 maps 359 degrees to exactly 1.0, so results stay within 0 to 1.0.
            return System.Math.Round(hue / 359.0, 2);
        }

        /// <summary>
        /// HSV saturation, computed as (max − min) / max over the channel fractions. (255,128,0)
        /// gives (1 − 0)/1 = 1.0, and (200,100,100) gives (0.784 − 0.392)/0.784 = 0.5. Alpha plays
        /// no part.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double Gmo9()
        {
            // Greys, black included, return 0 here. Any colour that gets past this check has some
            // non-zero channel, so max cannot be zero in the division below.
            if (this.R == this.OmoQ() && this.OmoQ() == this.B)
                return 0.0;
            double redPart = (double) this.R / (double) byte.MaxValue;
            double greenPart = (double) this.OmoQ() / (double) byte.MaxValue;
            double bluePart = (double) this.B / (double) byte.MaxValue;
            double min = System.Math.Min(redPart, System.Math.Min(greenPart, bluePart));
            double max = System.Math.Max(redPart, System.Math.Max(greenPart, bluePart));
            return (max - min) / max;
        }

        /// <summary>
        /// HSV value: the largest of the three colour channels as a fraction, ignoring alpha. For
        /// example (64,128,32) gives 128/255 ≈ 0.502.
        /// </summary>
        public double Value
        {
            get
            {
                return System.Math.Max((double) this.R / (double) byte.MaxValue, System.Math.Max((double) this.OmoQ() / (double) byte.MaxValue, (double) this.B / (double) byte.MaxValue));
            }
        }

        /// <summary>
        /// Returns the same result as Value, in method form.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double emoV()
        {
            return this.Value;
        }

        /// <summary>
        /// Returns a copy with a new alpha and the same colour channels. The byte and int overloads
        /// both default to 255; the int overload keeps only the low byte of its argument.
        /// </summary>
        public NxAU WithAlpha(byte alpha = byte.MaxValue)
        {
            return NxAU.Ym79((int) alpha, this);
        }

        public NxAU WithAlpha(int alpha = (int) byte.MaxValue)
        {
            return NxAU.Ym79(alpha, this);
        }

        /// <summary>
        /// Treats its argument as a fraction: ToByte rounds and clamps it, so 0.5 gives 128, 1.2
        /// gives 255 and −0.1 gives 0.
        /// </summary>
        public NxAU WithAlpha(double alpha)
        {
            return NxAU.Ym79((int) NxAU.ToByte(alpha), this);
        }

        /// <summary>
        /// Darkens the colour by subtracting amount (on a 0–1 scale) from its HSL lightness,
        /// floored at 0, while keeping hue, saturation and alpha. The colour goes through ToHsl and
        /// back through FromHsl, which truncates each channel toward zero when scaling back to
        /// 0–255.
        /// </summary>
        public NxAU Um77(double amount)
        {
            double hue;
            double saturation;
            double lightness;
            this.ToHsl(out hue, out saturation, out lightness);
            // The alpha byte is passed through as an int, so the result keeps this colour's
            // opacity exactly.
            return NxAU.FromHsl((int) this.A, hue, saturation, System.Math.Max(0.0, lightness - amount));
        }

        /// <summary>
        /// Builds a colour from long components by keeping the low byte of each, so 256 becomes 0
        /// and −1 becomes 255. Nothing is clamped.
        /// </summary>
        public static NxAU Im7o(long alpha, long red, long green, long blue)
        {
            NxAU color = default(NxAU);
            color.alpha = (byte) alpha;
            color.red = (byte) red;
            // Green is cast to a byte first and then written through its setter, which receives a
            // value already in 0–255.
            color.rmoG((int) (byte) green);
            color.blue = (byte) blue;
            return color;
        }

        /// <summary>
        /// Int counterpart of Im7o with the same low-byte truncation. Most factories, conversions
        /// and matrix methods in this struct finish by calling it.
        /// </summary>
        public static NxAU zm78(int alpha, int red, int green, int blue)
        {
            NxAU color = default(NxAU);
            color.alpha = (byte) alpha;
            color.red = (byte) red;
            color.rmoG((int) (byte) green);
            color.blue = (byte) blue;
            return color;
        }

        /// <summary>
        /// Builds a colour from fractions given in alpha, red, green, blue order. Each one is
        /// scaled by 255, rounded half up and clamped to 0–255, so (1, 0.5, 0, 2) gives alpha 255,
        /// red 128, green 0, blue 255.
        /// </summary>
        public static NxAU Am7d(double alpha, double red, double green, double blue)
        {
            return NxAU.zm78((int) NxAU.ToByte(alpha), (int) NxAU.ToByte(red), (int) NxAU.ToByte(green), (int) NxAU.ToByte(blue));
        }

        /// <summary>
        /// Replaces only alpha. Red, green and blue are copied from the given colour, and the new
        /// alpha is truncated to its low byte by zm78.
        /// </summary>
        public static NxAU Ym79(int alpha, NxAU color)
        {
            return NxAU.zm78(alpha, (int) color.R, color.OmoQ(), (int) color.B);
        }

        /// <summary>
        /// Fully opaque colour from long red, green and blue values, each truncated to a byte.
        /// </summary>
        public static NxAU Mm7H(long red, long green, long blue)
        {
            return NxAU.Im7o(255L, red, green, blue);
        }

        /// <summary>
        /// Fully opaque colour from int red, green and blue values, each truncated to a byte.
        /// </summary>
        public static NxAU Um7F(int red, int green, int blue)
        {
            return NxAU.zm78((int) byte.MaxValue, red, green, blue);
        }

        /// <summary>
        /// Fully opaque grey with all three colour channels set to the same truncated value.
        /// </summary>
        public static NxAU Im7V(int gray)
        {
            return NxAU.zm78((int) byte.MaxValue, gray, gray, gray);
        }

        /// <summary>
        /// Reinterprets the unsigned packed value as an int with the same bits and decodes it
        /// through Um7f. Almost every fixed colour accessor below goes through here.
        /// </summary>
        public static NxAU vm72(uint argb)
        {
            return NxAU.Um7f((int) argb);
        }

        /// <summary>
        /// Decodes a packed 0xAARRGGBB int. BitConverter returns the bytes in machine order, so
        /// indices 3 down to 0 hold alpha, red, green and blue on a little-endian host. For
        /// example, 0x80FF0000 gives alpha 128, red 255, green 0 and blue 0.
        /// </summary>
        public static NxAU Um7f(int argb)
        {
            NxAU color = default(NxAU);
            byte[] bytes = System.BitConverter.GetBytes(argb);
            color.alpha = bytes[3];
            color.red = bytes[2];
            color.rmoG((int) bytes[1]);
            color.blue = bytes[0];
            return color;
        }

        /// <summary>
        /// Converts a 0–1 fraction to a byte: scale by 255, add 0.5, truncate, then clamp to 0–255.
        /// An input of 0.2 gives (int)51.5 = 51, and 0.998 gives (int)254.99 = 254.
        /// </summary>
        private static byte ToByte(double fraction)
        {
            return(byte)System.Math.Min((int) byte.MaxValue, System.Math.Max(0, (int) (fraction * (double) byte.MaxValue + 0.5)));
        }

        /// <summary>
        /// Packs the colour back into 0xAARRGGBB, the inverse of Um7f. The bytes are listed blue
        /// first so that ToInt32 places alpha in the top byte on a little-endian host. Gmox relies
        /// on this layout.
        /// </summary>
        public int rm7e()
        {
            return System.BitConverter.ToInt32(new byte[] { (byte) B, (byte) OmoQ(), (byte) R, (byte) A }, 0);
        }

        /// <summary>
        /// Returns the channels as floats in 0–1, in alpha, red, green, blue order; that order
        /// differs from the constructor argument orders used elsewhere.
        /// </summary>
        public (float, float, float, float) Jm7c()
        {
            return ((float) A / (float) byte.MaxValue, (float) R / (float) byte.MaxValue, (float) OmoQ() / (float) byte.MaxValue, (float) B / (float) byte.MaxValue);
        }

        /// <summary>
        /// Cm7N, Pm7S and lm7n each pass this colour to a constructor of another type. lm7n also
        /// passes an opacity that defaults to 1.0.
        /// </summary>
        public hxuX.Dxup Cm7N()
        {
            return new hxuX.Dxup(this);
        }

        public yxAb.GxAR Pm7S()
        {
            return new bxAi.MxAy(this);
        }

        public global::Strokes.StrokePen lm7n(double opacity = 1.0)
        {
            return new global::Strokes.StrokePen(this, opacity);
        }

        /// <summary>
        /// Two colours are equal only when all four channels match, alpha included. Two fully
        /// transparent colours with different red, green or blue values are therefore not equal.
        /// </summary>
        public static bool operator ==(NxAU left, NxAU right)
        {
            if ((int) left.A == (int) right.A && (int) left.R == (int) right.R && left.OmoQ() == right.OmoQ())
                return left.B == right.B;
            else
                return false;
        }

        public static bool operator !=(NxAU left, NxAU right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Adjusts saturation by multiplying red, green and blue by the 3×3 colour block of the
        /// Lm7p matrix. A value of 0 turns (255,0,0) into 255·0.3086 = 78.69, truncated to 78 on
        /// every channel, which is a grey. Each product sum is truncated toward zero and zm78 then
        /// keeps only its low byte.
        /// </summary>
        public NxAU nm7U(double saturation)
        {
            // A saturation that NumberExtensions.IsOne accepts at a 1e-5 tolerance returns the
            // colour untouched, so no truncation happens.
            if (global::Shared.Numerics.NumberExtensions.IsOne(saturation, 1E-05))
                return this;
            double[][] matrix = NxAU.Lm7p(saturation);
            double[] redRow = matrix[0];
            double[] greenRow = matrix[1];
            double[] blueRow = matrix[2];
            // Only the first three columns of rows 0–2 are read; the alpha column, the fifth
            // column and the last two rows of the matrix are not used here.
            int newRed = (int) ((double) this.R * redRow[0] + (double) this.OmoQ() * redRow[1] + (double) this.B * redRow[2]);
            int newGreen = (int) ((double) this.R * greenRow[0] + (double) this.OmoQ() * greenRow[1] + (double) this.B * greenRow[2]);
            int newBlue = (int) ((double) this.R * blueRow[0] + (double) this.OmoQ() * blueRow[1] + (double) this.B * blueRow[2]);
            return NxAU.zm78((int) this.A, newRed, newGreen, newBlue);
        }

        /// <summary>
        /// Builds a contrast matrix with one row per output channel. Each colour row scales its own
        /// channel by contrast and holds offset in the fifth column, while the alpha row and the
        /// last row are identity. With a fifth input of 1, the offset keeps mid-grey fixed: for
        /// contrast 2, 0.5·2 − 0.5 = 0.5.
        /// </summary>
        public static double[][] Cm7Y(double contrast)
        {
            // Contrast 1 gives offset 0 and an identity matrix. Contrast 0 gives zero scaling and
            // offset 0.5, so every colour channel maps to 0.5.
            double offset = (1.0 - contrast) * 0.5;
            return new double[][]
            {
                new double[]
                {
                    contrast,
                    0.0,
                    0.0,
                    0.0,
                    offset
                },
                new double[]
                {
                    0.0,
                    contrast,
                    0.0,
                    0.0,
                    offset
                },
                new double[]
                {
                    0.0,
                    0.0,
                    contrast,
                    0.0,
                    offset
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    1.0,
                    0.0
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    0.0,
                    1.0
                }
            };
        }

        /// <summary>
        /// Builds a brightness matrix: identity, with brightness in the fifth column of the three
        /// colour rows. Each colour channel gains the same constant and alpha keeps a plain
        /// identity row.
        /// </summary>
        public static double[][] tm76(double brightness)
        {
            return new double[][]
            {
                new double[]
                {
                    1.0,
                    0.0,
                    0.0,
                    0.0,
                    brightness
                },
                new double[]
                {
                    0.0,
                    1.0,
                    0.0,
                    0.0,
                    brightness
                },
                new double[]
                {
                    0.0,
                    0.0,
                    1.0,
                    0.0,
                    brightness
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    1.0,
                    0.0
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    0.0,
                    1.0
                }
            };
        }

        /// <summary>
        /// Builds a hue-rotation matrix. Each colour row is the luminance weights plus cos times
        /// one vector plus sin times another, combined with zga.agu arithmetic and unpacked into
        /// the first three columns. At 0 degrees sin is 0 and cos is 1, so with componentwise sums
        /// the rows come out as (1,0,0), (0,1,0) and (0,0,1), the identity.
        /// </summary>
        public static double[][] Im7r(double degrees)
        {
            double angle = global::Shared.Numerics.NumberExtensions.ToRadians(degrees);
            double sin = System.Math.Sin(angle);
            double cos = System.Math.Cos(angle);
            // The same three weights appear in Lm7p; they sum to exactly 1.0, which keeps greys
            // grey under the rotation.
            zga.agu luminance = new zga.agu(0.3086, 0.6094, 0.082, 0.0);
            zga.agu redCos = new zga.agu(0.6914, -0.6094, -0.082, 0.0);
            zga.agu greenCos = new zga.agu(-0.3086, 0.39059999999999995, -0.082, 0.0);
            zga.agu blueCos = new zga.agu(-0.3086, -0.6094, 0.918, 0.0);
            zga.agu redSin = new zga.agu(-0.3086, -0.6094, 0.918, 0.0);
            zga.agu greenSin = new zga.agu(0.164, 0.22659999999999997, -0.3906, 0.0);
            zga.agu blueSin = new zga.agu(-0.6914, 0.6094, 0.082, 0.0);
            zga.agu redRow = luminance + cos * redCos + sin * redSin;
            zga.agu greenRow = luminance + cos * greenCos + sin * greenSin;
            zga.agu blueRow = luminance + cos * blueCos + sin * blueSin;
            return new double[][]
            {
                new double[]
                {
                    redRow.UTu8,
                    redRow.LTud,
                    redRow.PTu9,
                    0.0,
                    0.0
                },
                new double[]
                {
                    greenRow.UTu8,
                    greenRow.LTud,
                    greenRow.PTu9,
                    0.0,
                    0.0
                },
                new double[]
                {
                    blueRow.UTu8,
                    blueRow.LTud,
                    blueRow.PTu9,
                    0.0,
                    0.0
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    1.0,
                    0.0
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    0.0,
                    1.0
                }
            };
        }

        /// <summary>
        /// Builds a saturation matrix: each colour row is the luminance weights scaled by (1 − s),
        /// plus s on the diagonal. Since the weights sum to 1, every row sums to 1 for any s, so
        /// greys stay grey. s = 1 gives the identity, and s = 0 makes all three rows equal, which
        /// reduces a colour to its weighted grey.
        /// </summary>
        public static double[][] Lm7p(double saturation)
        {
            double inverse = 1.0 - saturation;
            double redWeight = 0.3086 * inverse;
            double greenWeight = 0.6094 * inverse;
            double blueWeight = 0.082 * inverse;
            return new double[][]
            {
                new double[]
                {
                    redWeight + saturation,
                    greenWeight,
                    blueWeight,
                    0.0,
                    0.0
                },
                new double[]
                {
                    redWeight,
                    greenWeight + saturation,
                    blueWeight,
                    0.0,
                    0.0
                },
                new double[]
                {
                    redWeight,
                    greenWeight,
                    blueWeight + saturation,
                    0.0,
                    0.0
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    1.0,
                    0.0
                },
                new double[]
                {
                    0.0,
                    0.0,
                    0.0,
                    0.0,
                    1.0
                }
            };
        }

        /// <summary>
        /// Converts RGB to HSL with all three results in 0–1. Lightness is the midpoint of max and
        /// min; saturation divides the spread by max + min below lightness 0.5 and by 2 − max − min
        /// otherwise; hue is the sector value divided by 6. For (255,0,0): l = 0.5, which is not
        /// below 0.5, so s = 1/(2 − 1) = 1 and h = 0.
        /// </summary>
        private void ToHsl(out double h, out double s, out double l)
        {
            double redPart = (double) this.R / (double) byte.MaxValue;
            double greenPart = (double) this.OmoQ() / (double) byte.MaxValue;
            double bluePart = (double) this.B / (double) byte.MaxValue;
            double max = global::Shared.Numerics.NumberExtensions.MaxOf(new double[]
            {
                redPart,
                greenPart,
                bluePart
            });
            double min = global::Shared.Numerics.NumberExtensions.MinOf(new double[]
            {
                redPart,
                greenPart,
                bluePart
            });
            l = (max + min) / 2.0;
            h = s = 0.0;
            // When max and min are within 1e-6 the colour is grey. Returning here keeps hue and
            // saturation at 0 and avoids dividing by max − min.
            if (System.Math.Abs(max - min) < 1E-06)
                return;
            s = l < 0.5 ? (max - min) / (max + min) : (max - min) / (2.0 - max - min);
            // Channels are matched to max with a 1e-6 tolerance, checked in red, green, blue
            // order. A negative red-branch value is not wrapped: magenta gives −1 and therefore h
            // = −1/6. FromHsl brings this back into range by adding 1 to each shifted hue that
            // falls below zero.
            if (System.Math.Abs(max - redPart) < 1E-06)
                h = (greenPart - bluePart) / (max - min);
            else if (System.Math.Abs(max - greenPart) < 1E-06)
                h = (bluePart - redPart) / (max - min) + 2.0;
            else if (System.Math.Abs(max - bluePart) < 1E-06)
                h = (redPart - greenPart) / (max - min) + 4.0;
            h = h / 6.0;
        }

        /// <summary>
        /// Converts HSL (all in 0–1) back to a colour with the given alpha. Two bounds, upper and
        /// lower, are worked out first; red, green and blue then sample the hue shifted by +1/3, 0
        /// and −1/3. Lightness 0 returns black and saturation 0 returns a grey at the lightness
        /// level; both exits come before the general path.
        /// </summary>
        private static NxAU FromHsl(int alpha, double hue, double saturation, double lightness)
        {
            bee<double, double, double> hsl = new bee<double, double, double>(hue, saturation, lightness);
            double redPart;
            double greenPart;
            double bluePart;
            if (hsl.L == 0.0)
            {
                redPart = greenPart = bluePart = 0.0;
            }
            else if (hsl.S == 0.0)
            {
                redPart = greenPart = bluePart = hsl.L;
            }
            else
            {
                // upper is the largest channel value and lower the smallest: l = 0.5, s = 1 gives
                // upper 1 and lower 0, and l = 0.25, s = 1 gives upper 0.5 and lower 0.
                double upper = hsl.L <= 0.5 ? hsl.L * (1.0 + hsl.S) : hsl.L + hsl.S - hsl.L * hsl.S;
                double lower = 2.0 * hsl.L - upper;
                double[] numArray = new double[3]
                {
                    hsl.H + 1.0 / 3.0,
                    hsl.H,
                    hsl.H - 1.0 / 3.0
                };
                double[] channels = new double[3];
                for (int index = 0; index < 3; ++index)
                {
                    // Each shifted hue is brought back into 0–1 by a single addition or
                    // subtraction of 1.
                    if (numArray[index] < 0.0)
                        ++numArray[index];
                    if (numArray[index] > 1.0)
                        --numArray[index];
                    // This is a piecewise ramp. The channel rises from lower to upper over the
                    // first sixth, stays at upper up to one half, falls back to lower by two
                    // thirds, and stays at lower after that. For red at h = 0, t = 1/3: 6t = 2
                    // fails the first test and 2t < 1 passes the second, so red = upper.
                    if (6.0 * numArray[index] < 1.0)
                        channels[index] = lower + (upper - lower) * numArray[index] * 6.0;
                    else if (2.0 * numArray[index] < 1.0)
                        channels[index] = upper;
                    else if (3.0 * numArray[index] < 2.0)
                        channels[index] = lower + (upper - lower) * (2.0 / 3.0 - numArray[index]) * 6.0;
                    else
                        channels[index] = lower;
                }
                redPart = channels[0];
                greenPart = channels[1];
                bluePart = channels[2];
            }
            // Channels are scaled by 255 and truncated rather than rounded, so 0.999 becomes 254.
            return NxAU.zm78(alpha, (int) (255.0 * redPart), (int) (255.0 * greenPart), (int) (255.0 * bluePart));
        }

        /// <summary>
        /// Applies a colour transform. The colour is packed as fractions (red, green, blue, alpha)
        /// into a zga.agu and combined with the filter's em6R value by gTu7. The result's
        /// components are read back in alpha, red, green, blue order through Am7d, which rounds and
        /// clamps each one to 0–255.
        /// </summary>
        public NxAU Sm7j(ColorTransforms.ImageColorTransform filter)
        {
            zga.agu color = new zga.agu(this.RedFraction(), this.GreenFraction(), this.BlueFraction(), this.cmok());
            zga.agu result = zga.agu.gTu7(filter.em6R(), color);
            return NxAU.Am7d(result.CTuH, result.UTu8, result.LTud, result.PTu9);
        }

        /// <summary>
        /// All four channels are zero, decoded from a packed value of 0.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU fmof()
        {
            return NxAU.Um7f(0);
        }

        /// <summary>
        /// The packed int sets the red, green and blue bytes to 255 and leaves the alpha byte at 0,
        /// giving colour channels of 255 with alpha 0, so the colour is fully transparent.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Lmoe()
        {
            return NxAU.Um7f((int) byte.MaxValue | (int) byte.MaxValue << 8 | (int) byte.MaxValue << 16);
        }

        /// <summary>
        /// Each accessor from here to the palette decodes a fixed packed ARGB constant through
        /// vm72. Nothing is cached, so every call decodes the constant again and returns a new
        /// value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU mmoN()
        {
            return NxAU.vm72(4293982463U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU wmon()
        {
            return NxAU.vm72(4294634455U);
        }

        /// <summary>
        /// Decodes the same packed constant as fm8K, so the two results compare equal.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU UmoY()
        {
            return NxAU.vm72(4278255615U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Cmor()
        {
            return NxAU.vm72(4286578644U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU HmoX()
        {
            return NxAU.vm72(4293984255U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU kmoj()
        {
            return NxAU.vm72(4294309340U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU hmoz()
        {
            return NxAU.vm72(4294960324U);
        }

        /// <summary>
        /// Exposed as a property rather than a method; kmV6 compares colours against it with ==,
        /// alpha included.
        /// </summary>
        public static NxAU Black
        {
            get
            {
                return NxAU.vm72(4278190080U);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU sm8h()
        {
            return NxAU.vm72(4294962125U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Rm8y()
        {
            return NxAU.vm72(4278190335U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Fm80()
        {
            return NxAU.vm72(4287245282U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU gm8s()
        {
            return NxAU.vm72(4289014314U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Mm8W()
        {
            return NxAU.vm72(4292786311U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU rm8J()
        {
            return NxAU.vm72(4284456608U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU am8q()
        {
            return NxAU.vm72(4286578432U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU wm8O()
        {
            return NxAU.vm72(4291979550U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU tm8x()
        {
            return NxAU.vm72(4294934352U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU gm8i()
        {
            return NxAU.vm72(4284782061U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Dm8P()
        {
            return NxAU.vm72(4294965468U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Nm83()
        {
            return NxAU.vm72(4292613180U);
        }

        /// <summary>
        /// Same packed constant as UmoY.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU fm8K()
        {
            return NxAU.vm72(4278255615U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU ym8G()
        {
            return NxAU.vm72(4278190219U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU sm8I()
        {
            return NxAU.vm72(4278225803U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU wm8Z()
        {
            return NxAU.vm72(4290283019U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU em8b()
        {
            return NxAU.vm72(4278215680U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU fm87()
        {
            return NxAU.vm72(4290623339U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bm88()
        {
            return NxAU.vm72(4287299723U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Fm89()
        {
            return NxAU.vm72(4283788079U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU mm8F()
        {
            return NxAU.vm72(4294937600U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU em82()
        {
            return NxAU.vm72(4288230092U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU hm85()
        {
            return NxAU.vm72(4287299584U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU tm8c()
        {
            return NxAU.vm72(4293498490U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Nm8S()
        {
            return NxAU.vm72(4287609995U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU am8U()
        {
            return NxAU.vm72(4282924427U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU gm86()
        {
            return NxAU.vm72(4278243025U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Om8p()
        {
            return NxAU.vm72(4287889619U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Gm8A()
        {
            return NxAU.vm72(4294907027U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU em8L()
        {
            return NxAU.vm72(4278239231U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU smdw()
        {
            return NxAU.vm72(4280193279U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU smdh()
        {
            return NxAU.vm72(4289864226U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Imdy()
        {
            return NxAU.vm72(4294966000U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU emd0()
        {
            return NxAU.vm72(4280453922U);
        }

        /// <summary>
        /// Same packed constant as pm9s, so the two compare equal.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU omds()
        {
            return NxAU.vm72(4294902015U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU VmdW()
        {
            return NxAU.vm72(4292664540U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU vmdJ()
        {
            return NxAU.vm72(4294506751U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU smdq()
        {
            return NxAU.vm72(4294956800U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU wmdO()
        {
            return NxAU.vm72(4292519200U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bmdx()
        {
            return NxAU.vm72(4278222848U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU lmdi()
        {
            return NxAU.vm72(4289593135U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU AmdP()
        {
            return NxAU.vm72(4293984240U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bmd3()
        {
            return NxAU.vm72(4294928820U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU YmdK()
        {
            return NxAU.vm72(4291648604U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU rmdG()
        {
            return NxAU.vm72(4283105410U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU PmdI()
        {
            return NxAU.vm72(4294967280U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU MmdZ()
        {
            return NxAU.vm72(4293977740U);
        }

        /// <summary>
        /// Same packed constant as fmVW.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Kmdb()
        {
            return NxAU.vm72(4292141821U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU smd7()
        {
            return NxAU.vm72(4294963445U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU ymd8()
        {
            return NxAU.vm72(4286381056U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Jmd9()
        {
            return NxAU.vm72(4294965965U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU GmdF()
        {
            return NxAU.vm72(4289583334U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU emd2()
        {
            return NxAU.vm72(4293951616U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Kmd5()
        {
            return NxAU.vm72(4292935679U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU imdc()
        {
            return NxAU.vm72(4294638290U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU WmdS()
        {
            return NxAU.vm72(4287688336U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU MmdU()
        {
            return NxAU.vm72(4294948545U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Kmd6()
        {
            return NxAU.vm72(4294942842U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Kmdp()
        {
            return NxAU.vm72(4280332970U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU TmdA()
        {
            return NxAU.vm72(4287090426U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU MmdL()
        {
            return NxAU.vm72(4289774814U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Hm9w()
        {
            return NxAU.vm72(4294967264U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bm9h()
        {
            return NxAU.vm72(4278255360U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU hm9y()
        {
            return NxAU.vm72(4281519410U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU xm90()
        {
            return NxAU.vm72(4294635750U);
        }

        /// <summary>
        /// Duplicates omds.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU pm9s()
        {
            return NxAU.vm72(4294902015U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU im9W()
        {
            return NxAU.vm72(4286578688U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Am9J()
        {
            return NxAU.vm72(4284927402U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Fm9q()
        {
            return NxAU.vm72(4278190285U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Qm9O()
        {
            return NxAU.vm72(4290401747U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Gm9x()
        {
            return NxAU.vm72(4287852763U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Cm9i()
        {
            return NxAU.vm72(4282168177U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU um9P()
        {
            return NxAU.vm72(4286277870U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU mm93()
        {
            return NxAU.vm72(4278254234U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Um9K()
        {
            return NxAU.vm72(4282962380U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU gm9G()
        {
            return NxAU.vm72(4291237253U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Xm9I()
        {
            return NxAU.vm72(4279834992U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU um9Z()
        {
            return NxAU.vm72(4294311930U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU qm9b()
        {
            return NxAU.vm72(4294960353U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Im97()
        {
            return NxAU.vm72(4294960309U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Bm98()
        {
            return NxAU.vm72(4294958765U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU xm99()
        {
            return NxAU.vm72(4278190208U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU dm9F()
        {
            return NxAU.vm72(4294833638U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU em92()
        {
            return NxAU.vm72(4286611456U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU rm95()
        {
            return NxAU.vm72(4285238819U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Nm9c()
        {
            return NxAU.vm72(4294944000U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Km9S()
        {
            return NxAU.vm72(4294919424U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU km9U()
        {
            return NxAU.vm72(4292505814U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Gm96()
        {
            return NxAU.vm72(4293847210U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Rm9p()
        {
            return NxAU.vm72(4288215960U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Cm9A()
        {
            return NxAU.vm72(4289720046U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU Hm9L()
        {
            return NxAU.vm72(4292571283U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU YmHw()
        {
            return NxAU.vm72(4294963157U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU GmHh()
        {
            return NxAU.vm72(4294957753U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU fmHy()
        {
            return NxAU.vm72(4291659071U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU JmH0()
        {
            return NxAU.vm72(4294951115U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU CmHs()
        {
            return NxAU.vm72(4292714717U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU zmHW()
        {
            return NxAU.vm72(4289781990U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU umHJ()
        {
            return NxAU.vm72(4286578816U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU ImHq()
        {
            return NxAU.vm72(4294901760U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU MmHO()
        {
            return NxAU.vm72(4290547599U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU pmHx()
        {
            return NxAU.vm72(4282477025U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU UmHi()
        {
            return NxAU.vm72(4287317267U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU ymHP()
        {
            return NxAU.vm72(4294606962U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU kmH3()
        {
            return NxAU.vm72(4294222944U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU mmHK()
        {
            return NxAU.vm72(4281240407U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU nmHG()
        {
            return NxAU.vm72(4294964718U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU QmHI()
        {
            return NxAU.vm72(4288696877U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU AmHZ()
        {
            return NxAU.vm72(4290822336U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU FmHb()
        {
            return NxAU.vm72(4287090411U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU HmH7()
        {
            return NxAU.vm72(4285160141U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU KmH8()
        {
            return NxAU.vm72(4294966010U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU hmH9()
        {
            return NxAU.vm72(4278255487U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU jmHF()
        {
            return NxAU.vm72(4282811060U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU pmH2()
        {
            return NxAU.vm72(4291998860U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU zmH5()
        {
            return NxAU.vm72(4278222976U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU PmHc()
        {
            return NxAU.vm72(4292394968U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bmHS()
        {
            return NxAU.vm72(4294927175U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU XmHU()
        {
            return NxAU.vm72(4282441936U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU JmH6()
        {
            return NxAU.vm72(4293821166U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU HmHp()
        {
            return NxAU.vm72(4294303411U);
        }

        /// <summary>
        /// uint.MaxValue sets all four bytes, so every channel is 255. KmVU and kmV6 compare
        /// against this colour.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU gmHA()
        {
            return NxAU.vm72(uint.MaxValue);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU qmHL()
        {
            return NxAU.vm72(4294309365U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU jmFw()
        {
            return NxAU.vm72(4294967040U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU NmFh()
        {
            return NxAU.vm72(4288335154U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU ImFy()
        {
            return NxAU.vm72(4294243572U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU AmF0()
        {
            return NxAU.vm72(4293783021U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU VmFs()
        {
            return NxAU.vm72(4289309097U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU kmFW()
        {
            return NxAU.vm72(4286611584U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU nmFJ()
        {
            return NxAU.vm72(4283453520U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU DmFq()
        {
            return NxAU.vm72(4281479730U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU vmFO()
        {
            return NxAU.vm72(4286023833U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU DmFx()
        {
            return NxAU.vm72(4285563024U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU YmFi()
        {
            return NxAU.vm72(4281290575U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU lmFP()
        {
            return NxAU.vm72(4281186935U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU KmF3()
        {
            return NxAU.vm72(4281357159U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU VmFK()
        {
            return NxAU.vm72(4279152576U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU mmFG()
        {
            return NxAU.vm72(4279536536U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU AmFI()
        {
            return NxAU.vm72(4278239895U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU qmFZ()
        {
            return NxAU.vm72(4294899785U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bmFb()
        {
            return NxAU.vm72(4292961280U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU hmF7()
        {
            return NxAU.vm72(4294921826U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU AmF8()
        {
            return NxAU.vm72(4281545523U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU mmF9()
        {
            return NxAU.vm72(4293388263U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU cmFF()
        {
            return NxAU.vm72(4294572537U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU wmF2()
        {
            return NxAU.vm72(4288256409U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU rmF5()
        {
            return NxAU.vm72(4293980400U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU AmFc()
        {
            return NxAU.vm72(4294177779U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU smFS()
        {
            return NxAU.vm72(4292796126U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU BmFU()
        {
            return NxAU.vm72(4288585374U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU KmF6()
        {
            return NxAU.vm72(4283124555U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU dmFp()
        {
            return NxAU.vm72(4281282351U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU ymFA()
        {
            return NxAU.vm72(4280427042U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU vmFL()
        {
            return NxAU.vm72(4280624680U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU YmVw()
        {
            return NxAU.vm72(4279440147U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU umVh()
        {
            return NxAU.vm72(4285741549U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU omVy()
        {
            return NxAU.vm72(4284660004U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU rmV0()
        {
            return NxAU.vm72(4280971254U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU bmVs()
        {
            return NxAU.vm72(4293521407U);
        }

        /// <summary>
        /// Same packed constant as Kmdb.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU fmVW()
        {
            return NxAU.vm72(4292141821U);
        }

        /// <summary>
        /// Property accessor decoded the same way as the methods above; Edit follows the same
        /// pattern.
        /// </summary>
        public static NxAU Selection
        {
            get
            {
                return NxAU.vm72(4278226912U);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU FmVu()
        {
            return NxAU.vm72(4293600133U);
        }

        public static NxAU Edit
        {
            get
            {
                return NxAU.vm72(4286107135U);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU zmVO()
        {
            return NxAU.vm72(4292867071U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU BmVx()
        {
            return NxAU.vm72(4294114303U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU NmVi()
        {
            return NxAU.vm72(4281504458U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU EmVP()
        {
            return NxAU.vm72(4278272100U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU pmV3()
        {
            return NxAU.vm72(4278200640U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU wmVK()
        {
            return NxAU.vm72(4292247807U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU EmVG()
        {
            return NxAU.vm72(4282682365U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU JmVI()
        {
            return NxAU.vm72(4294913839U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU zmVZ()
        {
            return NxAU.vm72(4292660021U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU omVb()
        {
            return NxAU.vm72(4294961975U);
        }

        /// <summary>
        /// Passes a signed int straight to Um7f instead of going through vm72; tmV8 does the same.
        /// The bytes are read the same way in either case.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU GmV7()
        {
            return NxAU.Um7f(536870912);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU tmV8()
        {
            return NxAU.Um7f(1358954495);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU WmV9()
        {
            return NxAU.vm72(4278230473U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU RmVF()
        {
            return NxAU.vm72(4285840145U);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static NxAU imV2()
        {
            return NxAU.vm72(4294508666U);
        }

        /// <summary>
        /// Runs once, before the type is first used. It builds the palette from twelve accessors in
        /// the order Emoi returns them, then creates the lock that Emoi takes.
        /// </summary>
        static NxAU()
        {
            VxDz.txDm.oWct5B();
            NxAU.cm2w = new NxAU[12]
            {
                NxAU.ImHq(),
                NxAU.Rm8y(),
                NxAU.bmdx(),
                NxAU.umHJ(),
                NxAU.jmFw(),
                NxAU.fmHy(),
                NxAU.hm9y(),
                NxAU.JmH0(),
                NxAU.fm8K(),
                NxAU.Fm80(),
                NxAU.wm8O(),
                NxAU.sm8I()
            };
            // Both the palette and the lock exist before any call to Emoi, because the static
            // constructor finishes before static members are used.
            NxAU.paletteLock = new object();
        }

        /// <summary>
        /// True for any alpha below 255, that is, for every colour that is not fully opaque.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool smV5()
        {
            return this.A < (int) byte.MaxValue;
        }

        /// <summary>
        /// True only when alpha is exactly 0.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool SmVc()
        {
            return this.A == 0;
        }

        /// <summary>
        /// True for greys strictly between the two extremes: all three colour channels equal and
        /// red neither 0 nor 255. Alpha is ignored. (128,128,128) passes, while (0,0,0) and
        /// (255,255,255) fail.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool MmVS()
        {
            if (this.R == 0 || this.R == 255)
                return false;
            if (this.R != this.OmoQ())
                return false;
            return this.OmoQ() == this.B;
        }

        /// <summary>
        /// True for the all-255 colour or for any fully transparent colour. Because == compares
        /// alpha too, RGB 255,255,255 with alpha 100 gives false.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool KmVU()
        {
            if (this != NxAU.gmHA())
                return this.SmVc();
            return true;
        }

        /// <summary>
        /// Like KmVU, but Black also counts. The comparisons include alpha, so only exact matches
        /// with these two colours pass, along with any colour whose alpha is 0.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool kmV6()
        {
            if (!(this == NxAU.gmHA()) && !(this == NxAU.Black))
                return this.SmVc();
            return true;
        }

        /// <summary>
        /// Tests for a dark colour: 1 minus the luminance weighted 0.299, 0.587 and 0.114 and
        /// divided by 255 must exceed 0.5. (100,100,100) gives 1 − 100/255 ≈ 0.608, which is true;
        /// (200,200,200) gives about 0.216, which is false. Alpha is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool cmVp()
        {
            return 1.0 - (0.299 * (double) this.R + 0.587 * (double) this.OmoQ() + 0.114 * (double) this.B) / (double) byte.MaxValue > 0.5;
        }

        /// <summary>
        /// Gives the same answer as ==.
        /// </summary>
        public bool Om7L(NxAU other)
        {
            return this == other;
        }

        /// <summary>
        /// Any object that is not a boxed colour, null included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is NxAU)
                return this.Om7L((NxAU) obj);
            else
                return false;
        }

        /// <summary>
        /// Mixes the same four channels that == compares, multiplying by 397 between each, so equal
        /// colours always get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return (((int) this.A * 397 ^ (int) this.R) * 397 ^ this.OmoQ()) * 397 ^ (int) this.B;
        }

        /// <summary>
        /// Formats red, green and blue with a looked-up format string. When alpha is not 255, a
        /// second format appends the alpha as a whole percentage rounded half away from zero: alpha
        /// 128 gives 50.2, which becomes 50.
        /// </summary>
        public string Am7z()
        {
            string str = string.Format(wxDc.FxDB.bJku(2238), (object) this.R, (object) this.OmoQ(), (object) this.B);
            if ((int) this.A != (int) byte.MaxValue)
                str = string.Format(wxDc.FxDB.bJku(141674), (object) str, (object) global::Shared.Numerics.NumberExtensions.Round(this.cmok() * 100.0, 0, System.MidpointRounding.AwayFromZero));
            return str;
        }

        /// <summary>
        /// Formats red, green and blue with its own looked-up format; alpha is not used.
        /// </summary>
        public string smow()
        {
            return string.Format(wxDc.FxDB.bJku(439916), (object) this.R, (object) this.OmoQ(), (object) this.B);
        }

        /// <summary>
        /// Formats red, green and blue, then converts the whole string to upper case.
        /// </summary>
        public string Smot()
        {
            return string.Format(wxDc.FxDB.bJku(439958), (object) this.R, (object) this.OmoQ(), (object) this.B).ToUpper();
        }

        /// <summary>
        /// Passes red, green, blue and then alpha as four format arguments.
        /// </summary>
        public override string ToString()
        {
            return string.Format(wxDc.FxDB.bJku(439998), (object) this.R, (object) this.OmoQ(), (object) this.B, (object) this.A);
        }

        /// <summary>
        /// Sums the absolute differences of red, green and blue, ignoring alpha, which gives a
        /// result from 0 to 765. (10,20,30) against (13,18,30) gives 3 + 2 + 0 = 5.
        /// </summary>
        public int omoh(NxAU other)
        {
            return System.Math.Abs((int) this.red - (int) other.red) + System.Math.Abs((int) this.green - (int) other.green) + System.Math.Abs((int) this.blue - (int) other.blue);
        }

        /// <summary>
        /// Blends all four channels linearly: amount 0 gives this colour and 1 gives other. With
        /// 0.25, red 0 and red 200 blend to 50. Each blended channel is divided by 255 so that Am7d
        /// can round and clamp it.
        /// </summary>
        public NxAU imoM(NxAU other, double amount)
        {
            double inverse = 1.0 - amount;
            return NxAU.Am7d(((double) this.A * inverse + (double) other.A * amount) / (double) byte.MaxValue, ((double) this.R * inverse + (double) other.R * amount) / (double) byte.MaxValue, ((double) this.OmoQ() * inverse + (double) other.OmoQ() * amount) / (double) byte.MaxValue, ((double) this.B * inverse + (double) other.B * amount) / (double) byte.MaxValue);
        }

        /// <summary>
        /// The colour seen when above is laid over this one (source-over): an opaque above gives
        /// above, a fully transparent above gives this colour. Two fully transparent colours give
        /// transparent black.
        /// </summary>
        public NxAU vWJt(NxAU above)
        {
            double top = above.cmok();
            // under is this colour's alpha scaled by what the upper colour lets through. A top of
            // 0.5 over an opaque colour gives under 0.5 and a combined alpha of 1.
            double under = this.cmok() * (1.0 - top);
            double alpha = top + under;
            if (alpha == 0.0)
                return default(NxAU);
            // Each channel is the alpha-weighted sum divided by the combined alpha, which turns
            // the mix back into a straight colour, and is then divided by 255 for Am7d. Red 200 at
            // 0.5 over opaque red 100 gives (100 + 50)/1 = 150.
            return NxAU.Am7d(alpha, (above.R * top + this.R * under) / alpha / byte.MaxValue, (above.OmoQ() * top + this.OmoQ() * under) / alpha / byte.MaxValue, (above.B * top + this.B * under) / alpha / byte.MaxValue);
        }

        /// <summary>
        /// Inverts every channel, alpha included, so an opaque colour becomes fully transparent.
        /// Alpha 255 with RGB (10,20,30) becomes alpha 0 with (245,235,225).
        /// </summary>
        public NxAU Ymoy()
        {
            return NxAU.zm78(255 - this.A, 255 - this.R, 255 - this.OmoQ(), 255 - this.B);
        }

        /// <summary>
        /// Moves the hue half a turn through HSV while keeping saturation, value and alpha; a hue
        /// of 0.17 becomes 0.67. The hue comes from fmo8, which is already rounded to two decimals.
        /// </summary>
        public NxAU rmoT()
        {
            return NxAU.Bmo4((this.fmo8() + 0.5) % 1.0, this.Gmo9(), this.Value, this.cmok());
        }

        /// <summary>
        /// Returns shades at this colour's hue and saturation. Values run upward from Value + step
        /// while they stay below max, then downward from Value − step while they stay above min,
        /// and all the lighter ones come first. Value 0.5, step 0.25, max 0.9, min 0.1 gives values
        /// 0.75 then 0.25.
        /// </summary>
        public NxAU[] Kmo0(double step, double max, double min)
        {
            System.Collections.Generic.List<NxAU> shades = new System.Collections.Generic.List<NxAU>();
            double lighter = this.Value + step;
            // The comparisons are strict, so a value that lands exactly on max or min is left out;
            // accumulated floating error can decide whether an end point is kept.
            while (lighter < max)
            {
                shades.Add(NxAU.Bmo4(this.fmo8(), this.Gmo9(), lighter, this.cmok()));
                lighter += step;
            }
            double darker = this.Value - step;
            while (darker > min)
            {
                shades.Add(NxAU.Bmo4(this.fmo8(), this.Gmo9(), darker, this.cmok()));
                darker -= step;
            }
            return shades.ToArray();
        }

        /// <summary>
        /// Returns two variants with value moved up and down by amount and reduced with % 1.0.
        /// Value 0.9 plus 0.2 gives about 0.1. The remainder keeps the sign of its left operand, so
        /// a negative result stays negative, Bmo4 produces non-positive channels, and Am7d clamps
        /// them to 0.
        /// </summary>
        public NxAU[] Hmov(double amount = 0.2)
        {
            return new NxAU[2]
            {
                NxAU.Bmo4(this.fmo8(), this.Gmo9(), (this.Value + amount) % 1.0, this.cmok()),
                NxAU.Bmo4(this.fmo8(), this.Gmo9(), (this.Value - amount) % 1.0, this.cmok())
            };
        }

        /// <summary>
        /// Two lighter variants at Value + amount and Value + 2·amount, each capped at 1.
        /// </summary>
        public NxAU[] bmos(double amount)
        {
            return new NxAU[2]
            {
                NxAU.Bmo4(this.fmo8(), this.Gmo9(), System.Math.Min(1.0, this.Value + amount), this.cmok()),
                NxAU.Bmo4(this.fmo8(), this.Gmo9(), System.Math.Min(1.0, this.Value + amount * 2.0), this.cmok())
            };
        }

        /// <summary>
        /// Two darker variants at Value − amount and Value − 2·amount, each floored at 0.
        /// </summary>
        public NxAU[] rmom(double amount)
        {
            return new NxAU[2]
            {
                NxAU.Bmo4(this.fmo8(), this.Gmo9(), System.Math.Max(0.0, this.Value - amount), this.cmok()),
                NxAU.Bmo4(this.fmo8(), this.Gmo9(), System.Math.Max(0.0, this.Value - amount * 2.0), this.cmok())
            };
        }

        /// <summary>
        /// Returns the neighbouring hues on either side, at hue minus and hue plus angle, measured
        /// as a fraction of a turn, with saturation, value and alpha unchanged. A lower hue that
        /// comes out negative stays negative after %, and Bmo4 then wraps it, so −0.06 becomes
        /// 0.94.
        /// </summary>
        public NxAU[] nmoW(double angle = 0.16)
        {
            double lowerHue = (this.fmo8() - angle) % 1.0;
            double upperHue = (this.fmo8() + angle) % 1.0;
            return new NxAU[2]
            {
                NxAU.Bmo4(lowerHue, this.Gmo9(), this.Value, this.cmok()),
                NxAU.Bmo4(upperHue, this.Gmo9(), this.Value, this.cmok())
            };
        }

        /// <summary>
        /// Returns the two hues 0.16 of a turn on either side of the complement.
        /// </summary>
        public NxAU[] MmoB()
        {
            return this.rmoT().nmoW(0.16);
        }

        /// <summary>
        /// Returns the neighbours a third of a turn away on either side (0.33), which together with
        /// this colour make three evenly spaced hues.
        /// </summary>
        public NxAU[] VmoJ()
        {
            return this.nmoW(0.33);
        }

        /// <summary>
        /// Returns the complement, the hue a quarter turn on, and that colour's complement; this
        /// colour itself is not in the array.
        /// </summary>
        public NxAU[] jmou()
        {
            NxAU complement = this.rmoT();
            NxAU quarter = NxAU.Bmo4((this.fmo8() + 0.25) % 1.0, this.Gmo9(), this.Value, this.cmok());
            NxAU quarterComplement = quarter.rmoT();
            return new NxAU[3]
            {
                complement,
                quarter,
                quarterComplement
            };
        }

        /// <summary>
        /// Converts HSL to a colour, with hue given in turns. chroma = (1 − |2l − 1|)·s, the second
        /// component depends on where the hue sits inside its sector, and match = l − chroma/2
        /// lifts all three channels. With h 0, s 1, l 0.5: chroma is 1, the sector is 0, second is
        /// 0 and match is 0, giving (255, 0, 0).
        /// </summary>
        public static NxAU Gmoq(double hue, double saturation, double lightness, double alpha = 1.0)
        {
            double chroma = (1.0 - System.Math.Abs(2.0 * lightness - 1.0)) * saturation;
            // Negative hues wrap into 0–1, so −0.25 gives 1 − 0.25 = 0.75. Hues above 1 keep only
            // their fractional part. Exactly 1 is left as it is, falls into the last sector with
            // second 0, and gives the same colour as 0.
            if (hue < 0.0)
                hue = 1.0 - -hue % 1.0;
            if (hue > 1.0)
                hue %= 1.0;
            double sector = hue * 6.0;
            double second = chroma * (1.0 - System.Math.Abs(sector % 2.0 - 1.0));
            double redPart;
            double greenPart;
            double bluePart;
            // Each sixth of the turn assigns chroma, second and zero to the channels in a
            // different order.
            if (sector < 1.0)
            {
                redPart = chroma;
                greenPart = second;
                bluePart = 0.0;
            }
            else if (sector < 2.0)
            {
                redPart = second;
                greenPart = chroma;
                bluePart = 0.0;
            }
            else if (sector < 3.0)
            {
                redPart = 0.0;
                greenPart = chroma;
                bluePart = second;
            }
            else if (sector < 4.0)
            {
                redPart = 0.0;
                greenPart = second;
                bluePart = chroma;
            }
            else if (sector < 5.0)
            {
                redPart = second;
                greenPart = 0.0;
                bluePart = chroma;
            }
            else
            {
                redPart = chroma;
                greenPart = 0.0;
                bluePart = second;
            }
            double match = lightness - 0.5 * chroma;
            return NxAU.Am7d(alpha, redPart + match, greenPart + match, bluePart + match);
        }

        /// <summary>
        /// Converts HSV to a colour using the same sector scheme as Gmoq, with chroma = s·v and
        /// match = v − chroma. With h 0.25, s 1, v 0.8: the sector is 1.5, second = 0.8·(1 − 0.5) =
        /// 0.4, and the second branch gives (102, 204, 0). Alpha defaults to fully opaque.
        /// </summary>
        public static NxAU Bmo4(double hue, double saturation, double value, double alpha = 1.0)
        {
            double chroma = saturation * value;
            if (hue < 0.0)
                hue = 1.0 - -hue % 1.0;
            if (hue > 1.0)
                hue %= 1.0;
            double sector = hue * 6.0;
            double second = chroma * (1.0 - System.Math.Abs(sector % 2.0 - 1.0));
            double redPart;
            double greenPart;
            double bluePart;
            if (sector < 1.0)
            {
                redPart = chroma;
                greenPart = second;
                bluePart = 0.0;
            }
            else if (sector < 2.0)
            {
                redPart = second;
                greenPart = chroma;
                bluePart = 0.0;
            }
            else if (sector < 3.0)
            {
                redPart = 0.0;
                greenPart = chroma;
                bluePart = second;
            }
            else if (sector < 4.0)
            {
                redPart = 0.0;
                greenPart = second;
                bluePart = chroma;
            }
            else if (sector < 5.0)
            {
                redPart = second;
                greenPart = 0.0;
                bluePart = chroma;
            }
            else
            {
                redPart = chroma;
                greenPart = 0.0;
                bluePart = second;
            }
            double match = value - chroma;
            return NxAU.Am7d(alpha, redPart + match, greenPart + match, bluePart + match);
        }

        /// <summary>
        /// Passes its arguments straight to Bmo4.
        /// </summary>
        public static NxAU XmoO(double hue, double saturation, double value, double alpha = 1.0)
        {
            return NxAU.Bmo4(hue, saturation, value, alpha);
        }

        /// <summary>
        /// Returns a fully saturated, full-value colour for a hue given in degrees. Values above
        /// 359 are reduced mod 360 first, so 480 becomes 120 and gives hue 1/3.
        /// </summary>
        public static NxAU BmoR(double degrees)
        {
            if (degrees > 359.0)
                degrees %= 360.0;
            return NxAU.Bmo4(degrees / 360.0, 1.0, 1.0);
        }

        /// <summary>
        /// Inverts red, green and blue by complementing the packed value, then ORs in 0xFF000000
        /// (−16777216 as an int) so the result is always opaque. Alpha 255 with RGB (10,20,30)
        /// becomes (245,235,225) at alpha 255.
        /// </summary>
        public static NxAU Gmox(NxAU color)
        {
            return NxAU.Um7f(~color.rm7e() | -16777216);
        }

        /// <summary>
        /// True when other's plain sum of red, green and blue is larger than this colour's. Alpha
        /// is ignored and equal sums give false.
        /// </summary>
        public bool imoa(NxAU other)
        {
            return (int) other.R + (int) other.OmoQ() + (int) other.B > (int) this.R + (int) this.OmoQ() + (int) this.B;
        }

        /// <summary>
        /// Returns palette colours round-robin. Under the lock, the index wraps to 0 once it
        /// reaches the length, then the current entry is returned and the index moves on. The
        /// thirteenth call starts again from the first entry.
        /// </summary>
        public static NxAU Emoi()
        {
            lock (NxAU.paletteLock)
            {
                // The check comes before the read because the previous call can leave the index
                // equal to the length.
                if (NxAU.paletteIndex == NxAU.cm2w.Length)
                    NxAU.paletteIndex = 0;
                return NxAU.cm2w[NxAU.paletteIndex++];
            }
        }
    }
}
