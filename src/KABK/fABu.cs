namespace KABK
{
    /// <summary>
    /// Colour value of build A: four 8-bit channels, alpha, red, green and blue. default(fABu) has
    /// every channel zero, i.e. fully transparent black. Build B's XrKJ.WrKo and build C's
    /// nxAg.NxAU are the same type under those builds' names.
    /// </summary>
    public struct fABu
    {
        private byte alpha;
        private byte red;
        private byte green;
        private byte blue;
        private static readonly fABu[] palette;
        private static readonly object paletteLock;
        private static int paletteIndex;

        /// <summary>
        /// The setter casts to byte, so values outside 0-255 wrap rather than clamp.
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
        /// Alpha as a 0 to 1 fraction; 128 gives about 0.502.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double DAYo()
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

        [System.Runtime.CompilerServices.SpecialName]
        public int NAYn()
        {
            return (int) green;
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

        private double RedFraction()
        {
            return (double) red / (double) byte.MaxValue;
        }

        private double GreenFraction()
        {
            return (double) green / (double) byte.MaxValue;
        }

        private double BlueFraction()
        {
            return (double) blue / (double) byte.MaxValue;
        }

        /// <summary>
        /// Hue as a fraction of a turn. Greys return 0 before the division, because the spread
        /// would be zero. Degrees are divided by 359 and rounded to two places, so pure blue (240
        /// degrees) gives 0.67.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double TAYk()
        {
            if (R == NAYn() && NAYn() == B)
                return 0.0;
            double redPart = RedFraction();
            double greenPart = GreenFraction();
            double bluePart = BlueFraction();
            double max = System.Math.Max(redPart, System.Math.Max(greenPart, bluePart));
            double min = System.Math.Min(redPart, System.Math.Min(greenPart, bluePart));
            double delta = max - min;
            double hue = 0.0;
            if (redPart == max)
                hue = (greenPart - bluePart) / delta;
            else if (greenPart == max)
                hue = (bluePart - redPart) / delta + 2.0;
            else if (bluePart == max)
                hue = (redPart - greenPart) / delta + 4.0;
            hue *= 60.0;
            if (hue < 0.0)
                hue += 360.0;
            return System.Math.Round(hue / 359.0, 2);
        }

        /// <summary>
        /// HSV saturation, (max - min) / max. Greys, black included, return 0 first, which keeps
        /// max from being zero.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public double qAYD()
        {
            if (R == NAYn() && NAYn() == B)
                return 0.0;
            double redPart = RedFraction();
            double greenPart = GreenFraction();
            double bluePart = BlueFraction();
            double min = System.Math.Min(redPart, System.Math.Min(greenPart, bluePart));
            double max = System.Math.Max(redPart, System.Math.Max(greenPart, bluePart));
            return (max - min) / max;
        }

        /// <summary>
        /// HSV value: the largest of red, green and blue as a fraction; alpha is ignored.
        /// </summary>
        public double Value
        {
            get
            {
                return System.Math.Max(RedFraction(), System.Math.Max(GreenFraction(), BlueFraction()));
            }
        }

        /// <summary>
        /// Returns a copy with a new alpha and leaves the receiver unchanged. The int overload
        /// wraps like jABk; the double overload takes a 0 to 1 fraction and clamps.
        /// </summary>
        public fABu WithAlpha(int alpha = (int) byte.MaxValue)
        {
            return fABu.HABD(alpha, this);
        }

        public fABu WithAlpha(double alpha)
        {
            return fABu.HABD((int) fABu.ToByte(alpha), this);
        }

        /// <summary>
        /// Darkens by subtracting amount from HSL lightness, floored at 0; hue, saturation and
        /// alpha are kept.
        /// </summary>
        public fABu IABl(double amount)
        {
            double hue;
            double saturation;
            double lightness;
            ToHsl(out hue, out saturation, out lightness);
            return fABu.FromHsl(A, hue, saturation, System.Math.Max(0.0, lightness - amount));
        }

        /// <summary>
        /// Each int is cast straight to byte, keeping only the low eight bits: 256 becomes 0 and
        /// -1 becomes 255.
        /// </summary>
        public static fABu jABk(int alpha, int red, int green, int blue)
        {
            fABu color = default(fABu);
            color.alpha = (byte) alpha;
            color.red = (byte) red;
            color.green = (byte) green;
            color.blue = (byte) blue;
            return color;
        }

        /// <summary>
        /// Fraction inputs, alpha first. Each is scaled to 0-255 and clamped.
        /// </summary>
        public static fABu MAB7(double alpha, double red, double green, double blue)
        {
            return fABu.jABk((int) fABu.ToByte(alpha), (int) fABu.ToByte(red), (int) fABu.ToByte(green), (int) fABu.ToByte(blue));
        }

        public static fABu HABD(int alpha, fABu color)
        {
            return fABu.jABk(alpha, color.R, color.NAYn(), color.B);
        }

        /// <summary>
        /// Opaque colour from red, green and blue.
        /// </summary>
        public static fABu iABR(int red, int green, int blue)
        {
            return fABu.jABk((int) byte.MaxValue, red, green, blue);
        }

        /// <summary>
        /// Packed 0xAARRGGBB value; the uint is reinterpreted bit for bit as an int.
        /// </summary>
        public static fABu OABP(uint argb)
        {
            return fABu.wAB5(unchecked((int) argb));
        }

        /// <summary>
        /// Reads the int as 0xAARRGGBB: the top byte is alpha and the lowest is blue, so
        /// 0x80FF0000 gives A 128, R 255, G 0, B 0.
        /// </summary>
        public static fABu wAB5(int argb)
        {
            fABu color = default(fABu);
            color.alpha = (byte) (argb >> 24);
            color.red = (byte) (argb >> 16);
            color.green = (byte) (argb >> 8);
            color.blue = (byte) argb;
            return color;
        }

        /// <summary>
        /// Scales to 0-255, adds 0.5 and truncates, then clamps: 0.5 gives 128, 1.2 gives 255 and
        /// -0.1 gives 0.
        /// </summary>
        private static byte ToByte(double fraction)
        {
            return (byte) System.Math.Min((int) byte.MaxValue, System.Math.Max(0, (int) (fraction * (double) byte.MaxValue + 0.5)));
        }

        /// <summary>
        /// Inverse of wAB5: alpha in the top byte and blue in the lowest, so
        /// fABu.wAB5(c.TAB8()) == c for every colour.
        /// </summary>
        public int TAB8()
        {
            return A << 24 | R << 16 | NAYn() << 8 | B;
        }

        /// <summary>
        /// Tuple in A, R, G, B order, each a float in 0 to 1.
        /// </summary>
        public (float, float, float, float) CABJ()
        {
            return ((float) A / (float) byte.MaxValue, (float) R / (float) byte.MaxValue, (float) NAYn() / (float) byte.MaxValue, (float) B / (float) byte.MaxValue);
        }

        /// <summary>
        /// Solid fill of this colour.
        /// </summary>
        public gAlY.qAlB PAB2()
        {
            return new global::QuaratiaRP.QMc4(this);
        }

        /// <summary>
        /// Brush of this colour.
        /// </summary>
        public uABq.BrushBase pABp()
        {
            return new oABs.ColorBrush(this);
        }

        /// <summary>
        /// Pen of this colour; width is the line width, 1 by default.
        /// </summary>
        public AxShape.AxLinePen VABz(double width = 1.0)
        {
            return new AxShape.AxLinePen(this, width);
        }

        /// <summary>
        /// Exact comparison of all four channels, so colours that differ only in alpha are unequal.
        /// </summary>
        public static bool operator ==(fABu left, fABu right)
        {
            return left.A == right.A && left.R == right.R && left.NAYn() == right.NAYn() && left.B == right.B;
        }

        public static bool operator !=(fABu left, fABu right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Changes the saturation through the JAYc matrix, applied to the 0-255 channels; alpha is
        /// kept. A factor of 1 returns the colour unchanged.
        /// </summary>
        public fABu tAYx(double saturation)
        {
            if (System.Math.Abs(saturation - 1.0) < 1E-05)
                return this;
            double[][] matrix = fABu.JAYc(saturation);
            double[] redRow = matrix[0];
            double[] greenRow = matrix[1];
            double[] blueRow = matrix[2];
            int newRed = (int) ((double) R * redRow[0] + (double) NAYn() * redRow[1] + (double) B * redRow[2]);
            int newGreen = (int) ((double) R * greenRow[0] + (double) NAYn() * greenRow[1] + (double) B * greenRow[2]);
            int newBlue = (int) ((double) R * blueRow[0] + (double) NAYn() * blueRow[1] + (double) B * blueRow[2]);
            return fABu.jABk(A, newRed, newGreen, newBlue);
        }

        /// <summary>
        /// Contrast matrix in the 5x5 layout used here: rows give red, green, blue and alpha, and
        /// the fifth column is a constant added to each output. The offset (1 - contrast) / 2 keeps
        /// mid grey fixed on 0-1 channels. Alpha passes through.
        /// </summary>
        public static double[][] EAYr(double contrast)
        {
            double offset = (1.0 - contrast) * 0.5;
            return new double[][]
            {
                new double[] { contrast, 0.0, 0.0, 0.0, offset },
                new double[] { 0.0, contrast, 0.0, 0.0, offset },
                new double[] { 0.0, 0.0, contrast, 0.0, offset },
                new double[] { 0.0, 0.0, 0.0, 1.0, 0.0 },
                new double[] { 0.0, 0.0, 0.0, 0.0, 1.0 }
            };
        }

        /// <summary>
        /// Brightness matrix: the identity plus brightness added to red, green and blue through the
        /// fifth column; alpha is untouched.
        /// </summary>
        public static double[][] tAYg(double brightness)
        {
            return new double[][]
            {
                new double[] { 1.0, 0.0, 0.0, 0.0, brightness },
                new double[] { 0.0, 1.0, 0.0, 0.0, brightness },
                new double[] { 0.0, 0.0, 1.0, 0.0, brightness },
                new double[] { 0.0, 0.0, 0.0, 1.0, 0.0 },
                new double[] { 0.0, 0.0, 0.0, 0.0, 1.0 }
            };
        }

        /// <summary>
        /// Hue rotation by degrees about the luminance axis (weights 0.3086, 0.6094, 0.082); each
        /// row is luminance + cos * cosine part + sin * sine part. Alpha passes through.
        /// </summary>
        public static double[][] RAYN(double degrees)
        {
            double angle = degrees * System.Math.PI / 180.0;
            double sin = System.Math.Sin(angle);
            double cos = System.Math.Cos(angle);
            double[] luminance = { 0.3086, 0.6094, 0.082 };
            double[] redCos = { 0.6914, -0.6094, -0.082 };
            double[] greenCos = { -0.3086, 0.39059999999999995, -0.082 };
            double[] blueCos = { -0.3086, -0.6094, 0.918 };
            double[] redSin = { -0.3086, -0.6094, 0.918 };
            double[] greenSin = { 0.164, 0.22659999999999997, -0.3906 };
            double[] blueSin = { -0.6914, 0.6094, 0.082 };
            double[][] matrix = new double[5][];
            double[][] cosParts = { redCos, greenCos, blueCos };
            double[][] sinParts = { redSin, greenSin, blueSin };
            for (int row = 0; row < 3; ++row)
            {
                matrix[row] = new double[5];
                for (int column = 0; column < 3; ++column)
                    matrix[row][column] = luminance[column] + cos * cosParts[row][column] + sin * sinParts[row][column];
            }
            matrix[3] = new double[] { 0.0, 0.0, 0.0, 1.0, 0.0 };
            matrix[4] = new double[] { 0.0, 0.0, 0.0, 0.0, 1.0 };
            return matrix;
        }

        /// <summary>
        /// Saturation matrix with the same luminance weights: 1 is the identity and 0 turns every
        /// colour into its grey.
        /// </summary>
        public static double[][] JAYc(double saturation)
        {
            double inverse = 1.0 - saturation;
            double redWeight = 0.3086 * inverse;
            double greenWeight = 0.6094 * inverse;
            double blueWeight = 0.082 * inverse;
            return new double[][]
            {
                new double[] { redWeight + saturation, greenWeight, blueWeight, 0.0, 0.0 },
                new double[] { redWeight, greenWeight + saturation, blueWeight, 0.0, 0.0 },
                new double[] { redWeight, greenWeight, blueWeight + saturation, 0.0, 0.0 },
                new double[] { 0.0, 0.0, 0.0, 1.0, 0.0 },
                new double[] { 0.0, 0.0, 0.0, 0.0, 1.0 }
            };
        }

        private void ToHsl(out double h, out double s, out double l)
        {
            double redPart = RedFraction();
            double greenPart = GreenFraction();
            double bluePart = BlueFraction();
            double max = System.Math.Max(redPart, System.Math.Max(greenPart, bluePart));
            double min = System.Math.Min(redPart, System.Math.Min(greenPart, bluePart));
            l = (max + min) / 2.0;
            h = s = 0.0;
            // Achromatic within 1E-06: hue and saturation stay 0, which also keeps the saturation
            // divisors below away from zero.
            if (System.Math.Abs(max - min) < 1E-06)
                return;
            s = l < 0.5 ? (max - min) / (max + min) : (max - min) / (2.0 - max - min);
            if (System.Math.Abs(max - redPart) < 1E-06)
                h = (greenPart - bluePart) / (max - min);
            else if (System.Math.Abs(max - greenPart) < 1E-06)
                h = (bluePart - redPart) / (max - min) + 2.0;
            else if (System.Math.Abs(max - bluePart) < 1E-06)
                h = (redPart - greenPart) / (max - min) + 4.0;
            h = h / 6.0;
        }

        /// <summary>
        /// Hue as a fraction of a turn, saturation and lightness in 0 to 1. Output channels are
        /// truncated, so a ToHsl/FromHsl round trip can lose one step per channel.
        /// </summary>
        private static fABu FromHsl(int alpha, double hue, double saturation, double lightness)
        {
            double redPart;
            double greenPart;
            double bluePart;
            if (lightness == 0.0)
            {
                redPart = greenPart = bluePart = 0.0;
            }
            else if (saturation == 0.0)
            {
                redPart = greenPart = bluePart = lightness;
            }
            else
            {
                double upper = lightness <= 0.5 ? lightness * (1.0 + saturation) : lightness + saturation - lightness * saturation;
                double lower = 2.0 * lightness - upper;
                double[] hues = { hue + 1.0 / 3.0, hue, hue - 1.0 / 3.0 };
                double[] channels = new double[3];
                for (int index = 0; index < 3; ++index)
                {
                    if (hues[index] < 0.0)
                        ++hues[index];
                    if (hues[index] > 1.0)
                        --hues[index];
                    if (6.0 * hues[index] < 1.0)
                        channels[index] = lower + (upper - lower) * hues[index] * 6.0;
                    else if (2.0 * hues[index] < 1.0)
                        channels[index] = upper;
                    else if (3.0 * hues[index] < 2.0)
                        channels[index] = lower + (upper - lower) * (2.0 / 3.0 - hues[index]) * 6.0;
                    else
                        channels[index] = lower;
                }
                redPart = channels[0];
                greenPart = channels[1];
                bluePart = channels[2];
            }
            return fABu.jABk(alpha, (int) (255.0 * redPart), (int) (255.0 * greenPart), (int) (255.0 * bluePart));
        }

        /// <summary>
        /// Applies the template's colour matrix (yAZN.mAZg.xAZI) to the 0-1 channels: each of the
        /// first four rows gives red, green, blue and alpha, and its fifth column is added as a
        /// constant. Results outside 0 to 1 clamp.
        /// </summary>
        public fABu MAYy(yAZN.mAZg template)
        {
            double[][] matrix = template.xAZI();
            double[] input = { RedFraction(), GreenFraction(), BlueFraction(), DAYo() };
            double[] output = new double[4];
            for (int row = 0; row < 4; ++row)
            {
                double sum = matrix[row][4];
                for (int column = 0; column < 4; ++column)
                    sum += matrix[row][column] * input[column];
                output[row] = sum;
            }
            return fABu.MAB7(output[3], output[0], output[1], output[2]);
        }

        /// <summary>
        /// Red, green and blue at 255 with alpha 0: transparent white.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static fABu QAY8()
        {
            return fABu.wAB5(16777215);
        }

        /// <summary>
        /// Red, green and blue at 255 with alpha 0: transparent white.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static fABu kAY5()
        {
            return fABu.wAB5(16777215);
        }

        public static fABu Black
        {
            get
            {
                return fABu.OABP(4278190080u);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu KA3L()
        {
            return fABu.OABP(4278190335u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu YA3Q()
        {
            return fABu.OABP(4292613180u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu zA3P()
        {
            return fABu.OABP(4288230092u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu uAGM()
        {
            return fABu.OABP(4289864226u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu uAGH()
        {
            return fABu.OABP(4294902015u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu AAGe()
        {
            return fABu.OABP(4283105410u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu qAEM()
        {
            return fABu.OABP(4278255360u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu KAwi()
        {
            return fABu.OABP(4286578816u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu nAwY()
        {
            return fABu.OABP(4294901760u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu qAwj()
        {
            return fABu.OABP(4289781990u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu PAEJ()
        {
            return fABu.OABP(4294944000u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu jAt1()
        {
            return fABu.OABP(4294967295u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu UAtJ()
        {
            return fABu.OABP(4294243572u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu tAtj()
        {
            return fABu.OABP(4289309097u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu GAti()
        {
            return fABu.OABP(4286611584u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu jAth()
        {
            return fABu.OABP(4281290575u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu vAtv()
        {
            return fABu.OABP(4281357159u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu EAtZ()
        {
            return fABu.OABP(4278239895u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu tAtD()
        {
            return fABu.OABP(4281545523u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu OAtR()
        {
            return fABu.OABP(4293388263u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu FAt4()
        {
            return fABu.OABP(4288256409u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu kAtp()
        {
            return fABu.OABP(4294177779u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu YAdx()
        {
            return fABu.OABP(4292796126u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu IAdg()
        {
            return fABu.OABP(4288585374u);
        }

        public static fABu Charcoal
        {
            get
            {
                return fABu.OABP(4283124555u);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu rAdV()
        {
            return fABu.OABP(4281282351u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu VAdy()
        {
            return fABu.OABP(4280427042u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu DAdU()
        {
            return fABu.OABP(4280624680u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu LAdA()
        {
            return fABu.OABP(4279440147u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu tAdq()
        {
            return fABu.OABP(4285741549u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu rAd9()
        {
            return fABu.OABP(4280971254u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu lAdT()
        {
            return fABu.OABP(4293521407u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu aAdb()
        {
            return fABu.OABP(4292141821u);
        }

        public static fABu Selection
        {
            get
            {
                return fABu.OABP(4278226912u);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu PAdY()
        {
            return fABu.OABP(4293600133u);
        }

        public static fABu Edit
        {
            get
            {
                return fABu.OABP(4286107135u);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu OAdE()
        {
            return fABu.OABP(4292867071u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu LAdt()
        {
            return fABu.OABP(4294114303u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu dMitevex()
        {
            return fABu.OABP(4281504458u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu rAdo()
        {
            return fABu.OABP(4278272100u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu GAdf()
        {
            return fABu.OABP(4278200640u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu rAdn()
        {
            return fABu.OABP(4292247807u);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static fABu fAd0()
        {
            return fABu.OABP(4282682365u);
        }

        /// <summary>
        /// Black at alpha 0x20, a faint darkening overlay.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static fABu LAda()
        {
            return fABu.wAB5(536870912);
        }

        /// <summary>
        /// White at alpha 0x50, a faint lightening overlay.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public static fABu xAd7()
        {
            return fABu.wAB5(1358954495);
        }

        static fABu()
        {
            fABu.palette = new fABu[12]
            {
                fABu.nAwY(),
                fABu.KA3L(),
                fABu.OABP(4278222848u),
                fABu.KAwi(),
                fABu.OABP(4294967040u),
                fABu.OABP(4291659071u),
                fABu.OABP(4281519410u),
                fABu.OABP(4294951115u),
                fABu.OABP(4278255615u),
                fABu.OABP(4287245282u),
                fABu.OABP(4291979550u),
                fABu.OABP(4278225803u)
            };
            fABu.paletteLock = new object();
        }

        /// <summary>
        /// True when the colour is not fully opaque.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool aAd8()
        {
            return A < (int) byte.MaxValue;
        }

        /// <summary>
        /// True when alpha is zero.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool VAd2()
        {
            return A == 0;
        }

        /// <summary>
        /// True for opaque white or any fully transparent colour.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool dAmr()
        {
            if (this != fABu.jAt1())
                return VAd2();
            return true;
        }

        /// <summary>
        /// Like dAmr, but also true for an exact match with Black.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool BAmN()
        {
            if (!(this == fABu.jAt1()) && !(this == fABu.Black))
                return VAd2();
            return true;
        }

        /// <summary>
        /// The colour seen when above is laid over this one (source-over): an opaque above gives
        /// above, a fully transparent above gives this colour; two fully transparent colours give
        /// transparent black. Build C's twin is nxAg.NxAU.vWJt.
        /// </summary>
        public fABu Mkhp(fABu above)
        {
            double top = above.DAYo();
            double under = this.DAYo() * (1.0 - top);
            double alpha = top + under;
            if (alpha == 0.0)
                return default(fABu);
            return fABu.MAB7(alpha, (above.R * top + this.R * under) / alpha / byte.MaxValue, (above.NAYn() * top + this.NAYn() * under) / alpha / byte.MaxValue, (above.B * top + this.B * under) / alpha / byte.MaxValue);
        }

        /// <summary>
        /// Only a boxed fABu can be equal; anything else, null included, gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is fABu)
                return this == (fABu) obj;
            else
                return false;
        }

        /// <summary>
        /// Mixes all four channels with the multiplier 397, so colours equal under == share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ((A * 397 ^ R) * 397 ^ NAYn()) * 397 ^ B;
        }

        /// <summary>
        /// Linear blend per channel, alpha included: amount 0 returns this colour and 1 returns
        /// other. Results clamp, so black and white at 0.5 give 128.
        /// </summary>
        public fABu hAYq(fABu other, double amount)
        {
            double inverse = 1.0 - amount;
            return fABu.MAB7(((double) A * inverse + (double) other.A * amount) / (double) byte.MaxValue, ((double) R * inverse + (double) other.R * amount) / (double) byte.MaxValue, ((double) NAYn() * inverse + (double) other.NAYn() * amount) / (double) byte.MaxValue, ((double) B * inverse + (double) other.B * amount) / (double) byte.MaxValue);
        }

        /// <summary>
        /// HSV to RGB with hue as a fraction of a turn. Chroma is S * V and match = V - C; alpha is
        /// a 0 to 1 fraction. Negative hues wrap from the top, hues above 1 are reduced mod 1.
        /// Example: hue 0.5, S 1, V 1 gives (0, 255, 255).
        /// </summary>
        public static fABu qAY3(double hue, double saturation, double value, double alpha = 1.0)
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
            return fABu.MAB7(alpha, redPart + match, greenPart + match, bluePart + match);
        }

        public static fABu fAYG(double hue, double saturation, double value, double alpha = 1.0)
        {
            return fABu.qAY3(hue, saturation, value, alpha);
        }

        /// <summary>
        /// Hands out the palette colours in turn and starts over after the last one, so the
        /// thirteenth call returns the first again. The lock keeps the read and the increment
        /// together.
        /// </summary>
        public static fABu JAYd()
        {
            lock (fABu.paletteLock)
            {
                if (fABu.paletteIndex == fABu.palette.Length)
                    fABu.paletteIndex = 0;
                return fABu.palette[fABu.paletteIndex++];
            }
        }
    }
}
