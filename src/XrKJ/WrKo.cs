using System;
using System.Collections.Generic;

namespace XrKJ
{
	/// <summary>
	/// Colour stored as four bytes: alpha, red, green and blue. Every channel setter casts to byte,
	/// so in an unchecked context out-of-range ints wrap instead of clamping: 300 becomes 44 and -1
	/// becomes 255. default(WrKo) has all four channels at zero.
	/// </summary>
	public struct WrKo
	{
		public int A
		{
			get
			{
				return this.alphaByte;
			}
			set
			{
				this.alphaByte = (byte)value;
			}
		}

		public double tnQW()
		{
			return (double)this.A / 255.0;
		}

		public int R
		{
			get
			{
				return (int)this.redByte;
			}
			set
			{
				this.redByte = (byte)value;
			}
		}

		public int lnQH()
		{
			return (int)this.greenByte;
		}

		public void EnQV(int value)
		{
			this.greenByte = (byte)value;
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

		private double RedScaled()
		{
			return (double)this.redByte / 255.0;
		}

		private double GreenScaled()
		{
			return (double)this.greenByte / 255.0;
		}

		private double BlueScaled()
		{
			return (double)this.blueByte / 255.0;
		}

		/// <summary>
		/// Hue scaled to roughly 0..1 by dividing degrees by 359 and rounding to two decimals. Pure
		/// blue gives 240/359 = 0.6685, returned as 0.67. Grays return 0 before delta is used,
		/// because delta would be zero there.
		/// </summary>
		public double UnQ8()
		{
			if (this.R == this.lnQH() && this.lnQH() == this.B)
			{
				return 0.0;
			}
			double red = this.RedScaled();
			double green = this.GreenScaled();
			double blue = this.BlueScaled();
			double min = Math.Min(red, Math.Min(green, blue));
			double max = Math.Max(red, Math.Max(green, blue));
			double delta = max - min;
			double hue = 0.0;
			if (red == max)
			{
				hue = (green - blue) / delta;
			}
			else if (green == max)
			{
				hue = 2.0 + (blue - red) / delta;
			}
			else if (blue == max)
			{
				hue = 4.0 + (red - green) / delta;
			}
			hue = hue * 60.0;
			if (hue < 0.0)
			{
				hue = hue + 360.0;
			}
			return Math.Round(hue / 359.0, 2);
		}

		/// <summary>
		/// HSV saturation, (max - min) / max. The early return covers black only, where max is 0
		/// and the division would give NaN. Other grays reach the division and yield 0. Example:
		/// (200,100,100) gives (0.784 - 0.392) / 0.784 = 0.5.
		/// </summary>
		public double WnQz()
		{
			if (this.R == this.lnQH() && this.lnQH() == this.B && this.B == 0)
			{
				return 0.0;
			}
			double red = (double)this.R / 255.0;
			double green = (double)this.lnQH() / 255.0;
			double blue = (double)this.B / 255.0;
			double min = Math.Min(red, Math.Min(green, blue));
			double max = Math.Max(red, Math.Max(green, blue));
			return (max - min) / max;
		}

		public double Value
		{
			get
			{
				return Math.Max(this.R / 255.0, Math.Max((double)this.lnQH() / 255.0, this.B / 255.0));
			}
		}

		public double FnL7()
		{
			return this.Value;
		}

		public WrKo WithAlpha(byte alpha = 255)
		{
			return WrKo.fnUz((int)alpha, this);
		}

		public WrKo WithAlpha(int alpha = 255)
		{
			return WrKo.fnUz(alpha, this);
		}

		/// <summary>
		/// Alpha here is 0..1 and is clamped by ToByte. The int overload wraps instead.
		/// </summary>
		public WrKo WithAlpha(double alpha)
		{
			return WrKo.fnUz((int)WrKo.ToByte(alpha), this);
		}

		/// <summary>
		/// Darkens in HSL by lowering lightness, floored at 0. Alpha is kept.
		/// </summary>
		public WrKo HnU0(double amount)
		{
			double hue;
			double saturation;
			double lightness;
			this.ToHsl(out hue, out saturation, out lightness);
			return WrKo.FromHsl(this.A, hue, saturation, Math.Max(0.0, lightness - amount));
		}

		/// <summary>
		/// Each long keeps only its low 8 bits, so 256 becomes 0.
		/// </summary>
		public static WrKo knUC(long alpha, long red, long green, long blue)
		{
			WrKo result = default(WrKo);
			result.A = (int)((byte)alpha);
			result.R = (int)((byte)red);
			result.EnQV((int)((byte)green));
			result.B = (int)((byte)blue);
			return result;
		}

		public static WrKo snU8(int alpha, int red, int green, int blue)
		{
			WrKo result = default(WrKo);
			result.A = (byte)alpha;
			result.R = (byte)red;
			result.EnQV((byte)green);
			result.B = (byte)blue;
			return result;
		}

		/// <summary>
		/// Inputs are 0..1 per channel; out-of-range values are clamped, not wrapped.
		/// </summary>
		public static WrKo DnUt(double alpha, double red, double green, double blue)
		{
			return WrKo.snU8((int)WrKo.ToByte(alpha), (int)WrKo.ToByte(red), (int)WrKo.ToByte(green), (int)WrKo.ToByte(blue));
		}

		public static WrKo fnUz(int alpha, WrKo color)
		{
			return WrKo.snU8(alpha, color.R, color.lnQH(), color.B);
		}
		// The readable files know this color as AxColor and call these builders by the names
		// below; each forwards to the builder above or below that does the same.
		public static WrKo FromArgb(int alpha, int red, int green, int blue)
		{
			return WrKo.snU8(alpha, red, green, blue);
		}
		public static WrKo FromArgb(int alpha, WrKo color)
		{
			return WrKo.fnUz(alpha, color);
		}
		public static WrKo FromArgb(uint argb)
		{
			return WrKo.QnQG(argb);
		}
		public static WrKo FromAlpha(int alpha, WrKo color)
		{
			return WrKo.fnUz(alpha, color);
		}
		public static WrKo FromRgb(int red, int green, int blue)
		{
			return WrKo.inQj(red, green, blue);
		}
		public static WrKo White()
		{
			return WrKo.WnfR();
		}

		public static WrKo nnQr(long red, long green, long blue)
		{
			return WrKo.knUC(255L, red, green, blue);
		}

		public static WrKo inQj(int red, int green, int blue)
		{
			return WrKo.snU8(255, red, green, blue);
		}

		public static WrKo DnQ7(int gray)
		{
			return WrKo.snU8(255, gray, gray, gray);
		}

		/// <summary>
		/// An unchecked uint-to-int cast keeps the bit pattern, so words with alpha 128 or more
		/// become negative ints with unchanged bytes.
		/// </summary>
		public static WrKo QnQG(uint argb)
		{
			return WrKo.rnQO((int)argb);
		}

		/// <summary>
		/// Uses BitConverter in machine byte order. On little-endian hosts the word reads as
		/// 0xAARRGGBB. VnQg packs with the same call, so the two round-trip on any host.
		/// </summary>
		public static WrKo rnQO(int argb)
		{
			byte[] bytes = BitConverter.GetBytes(argb);
			WrKo result = default(WrKo);
			result.A = (int)bytes[3];
			result.R = (int)bytes[2];
			result.EnQV((int)bytes[1]);
			result.B = (int)bytes[0];
			return result;
		}

		/// <summary>
		/// Maps 0..1 to a byte, rounding half up and clamping to 0..255. For example 0.5 * 255 +
		/// 0.5 = 128 gives 128, and -0.1 gives 0.
		/// </summary>
		private static byte ToByte(double value)
		{
			return (byte)Math.Min(255, Math.Max(0, (int)(value * 255.0 + 0.5)));
		}

		public int VnQg()
		{
			return BitConverter.ToInt32(new byte[]
			{
				(byte)this.B,
				(byte)this.lnQH(),
				(byte)this.R,
				(byte)this.A
			}, 0);
		}

		/// <summary>
		/// Order is A, R, G, B, each scaled to 0..1.
		/// </summary>
		public ValueTuple<float, float, float, float> gnQq()
		{
			return new ValueTuple<float, float, float, float>((float)this.A / 255f, (float)this.R / 255f, (float)this.lnQH() / 255f, (float)this.B / 255f);
		}

		public Mrn8.Xrna unQY()
		{
			return new Mrn8.Xrna(this);
		}

		public PrKP.xrK4 mnQn()
		{
			return new FrKM.ErKs(this);
		}

		public Rendering.Stroke cnQc(double opacity = 1.0)
		{
			return new Rendering.Stroke(this, opacity);
		}

		// The readable files call the two above by these names: a solid brush of this colour, and a
		// stroke of this colour (the number is the stroke's width, as Rendering.Stroke takes it).
		public PrKP.xrK4 ToBrush()
		{
			return mnQn();
		}

		public Rendering.Stroke ToPen(double width = 1.0)
		{
			return cnQc(width);
		}

		public static bool operator ==(WrKo left, WrKo right)
		{
			if (left.A != right.A)
			{
				return false;
			}
			if (left.R != right.R)
			{
				return false;
			}
			if (left.lnQH() != right.lnQH())
			{
				return false;
			}
			return left.B == right.B;
		}

		public static bool operator !=(WrKo left, WrKo right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Applies only the 3x3 part of the saturation matrix to 0..255 channels. That matrix has
		/// no offsets, so its other rows and columns are not needed here. Products are truncated
		/// toward zero before snU8 packs them.
		/// </summary>
		public WrKo hnQI(double amount)
		{
			if (global::MathUtilities.MathExtensions.IsOne(amount, 1E-05))
			{
				return this;
			}
			double[][] matrix = WrKo.fnQu(amount);
			double[] redRow = matrix[0];
			double[] greenRow = matrix[1];
			double[] blueRow = matrix[2];
			int red = (int)((double)this.R * redRow[0] + (double)this.lnQH() * redRow[1] + (double)this.B * redRow[2]);
			int green = (int)((double)this.R * greenRow[0] + (double)this.lnQH() * greenRow[1] + (double)this.B * greenRow[2]);
			int blue = (int)((double)this.R * blueRow[0] + (double)this.lnQH() * blueRow[1] + (double)this.B * blueRow[2]);
			return WrKo.snU8(this.A, red, green, blue);
		}

		/// <summary>
		/// Contrast matrix; the last column is an offset in 0..1 units. Mid-gray is a fixed point:
		/// 0.5*amount + (1 - amount)*0.5 = 0.5.
		/// </summary>
		public static double[][] OnQE(double amount)
		{
			double offset = (1.0 - amount) * 0.5;
			return new double[][]
			{
				new double[]
				{
					amount,
					0.0,
					0.0,
					0.0,
					offset
				},
				new double[]
				{
					0.0,
					amount,
					0.0,
					0.0,
					offset
				},
				new double[]
				{
					0.0,
					0.0,
					amount,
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

		public static double[][] FnQe(double offset)
		{
			return new double[][]
			{
				new double[]
				{
					1.0,
					0.0,
					0.0,
					0.0,
					offset
				},
				new double[]
				{
					0.0,
					1.0,
					0.0,
					0.0,
					offset
				},
				new double[]
				{
					0.0,
					0.0,
					1.0,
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
		/// Builds a 5x5 hue-rotation matrix in 0..1 units: each RGB row is luminance + cos*cosRow +
		/// sin*sinRow. The three weights equal 1 minus the luminance weights (1 - 0.3086 = 0.6914),
		/// so at zero rotation every row reduces to an identity row. The fourth component of each
		/// row is 0 and only three columns are read back.
		/// </summary>
		public static double[][] qnQ1(double rotation)
		{
			double radians = global::MathUtilities.MathExtensions.ToRadians(rotation);
			double sin = Math.Sin(radians);
			double cos = Math.Cos(radians);
			double redWeight = 0.6914;
			double greenWeight = 0.39059999999999995;
			double blueWeight = 0.918;
			yHx.rHb luminance = new yHx.rHb(0.3086, 0.6094, 0.082, 0.0);
			yHx.rHb redCos = new yHx.rHb(redWeight, -0.6094, -0.082, 0.0);
			yHx.rHb greenCos = new yHx.rHb(-0.3086, greenWeight, -0.082, 0.0);
			yHx.rHb blueCos = new yHx.rHb(-0.3086, -0.6094, blueWeight, 0.0);
			yHx.rHb redSin = new yHx.rHb(-0.3086, -0.6094, blueWeight, 0.0);
			yHx.rHb greenSin = new yHx.rHb(0.164, 0.22659999999999997, -0.3906, 0.0);
			yHx.rHb blueSin = new yHx.rHb(-redWeight, 0.6094, 0.082, 0.0);
			yHx.rHb redRow = luminance + cos * redCos + sin * redSin;
			yHx.rHb greenRow = luminance + cos * greenCos + sin * greenSin;
			yHx.rHb blueRow = luminance + cos * blueCos + sin * blueSin;
			return new double[][]
			{
				new double[]
				{
					redRow.u2E6,
					redRow.d2Es,
					redRow.Q2Ex,
					0.0,
					0.0
				},
				new double[]
				{
					greenRow.u2E6,
					greenRow.d2Es,
					greenRow.Q2Ex,
					0.0,
					0.0
				},
				new double[]
				{
					blueRow.u2E6,
					blueRow.d2Es,
					blueRow.Q2Ex,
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
		/// Saturation matrix. The weights 0.3086 + 0.6094 + 0.082 sum to 1, so every row sums to 1
		/// and grays pass through unchanged for any amount. An amount of 0 gives all rows equal to
		/// the weights (greyscale), and 1 gives the identity.
		/// </summary>
		public static double[][] fnQu(double amount)
		{
			double inverse = 1.0 - amount;
			double red = 0.3086 * inverse;
			double green = 0.6094 * inverse;
			double blue = 0.082 * inverse;
			return new double[][]
			{
				new double[]
				{
					red + amount,
					green,
					blue,
					0.0,
					0.0
				},
				new double[]
				{
					red,
					green + amount,
					blue,
					0.0,
					0.0
				},
				new double[]
				{
					red,
					green,
					blue + amount,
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
		/// Hue comes out in turns, not degrees, and is not wrapped. When red is largest and blue
		/// exceeds green it is negative, down to -1/6. FromHsl wraps each offset by one turn, which
		/// covers that range.
		/// </summary>
		private void ToHsl(out double hue, out double saturation, out double lightness)
		{
			double red = (double)this.R / 255.0;
			double green = (double)this.lnQH() / 255.0;
			double blue = (double)this.B / 255.0;
			double max = global::MathUtilities.MathExtensions.MaxOf(new double[]
			{
				red,
				green,
				blue
			});
			double min = global::MathUtilities.MathExtensions.MinOf(new double[]
			{
				red,
				green,
				blue
			});
			lightness = (max + min) / 2.0;
			saturation = 0.0;
			hue = 0.0;
			// Grays keep hue and saturation at 0. This also avoids dividing by max - min = 0.
			if (Math.Abs(max - min) < 1E-06)
			{
				return;
			}
			if (lightness < 0.5)
			{
				saturation = (max - min) / (max + min);
			}
			else
			{
				saturation = (max - min) / (2.0 - max - min);
			}
			if (Math.Abs(max - red) < 1E-06)
			{
				hue = (green - blue) / (max - min);
			}
			else if (Math.Abs(max - green) < 1E-06)
			{
				hue = 2.0 + (blue - red) / (max - min);
			}
			else if (Math.Abs(max - blue) < 1E-06)
			{
				hue = 4.0 + (red - green) / (max - min);
			}
			hue = hue / 6.0;
		}

		/// <summary>
		/// Expects hue in turns, as ToHsl produces. The red, green and blue offsets are hue + 1/3,
		/// hue and hue - 1/3. Each offset is wrapped only once, so inputs from -1 to 2 stay in
		/// range. Channels are truncated rather than rounded, so 0.999 maps to 254.
		/// </summary>
		private static WrKo FromHsl(int alpha, double hue, double saturation, double lightness)
		{
			double red;
			double green;
			double blue;
			beg<double, double, double> hsl = new beg<double, double, double>(hue, saturation, lightness);
			if (hsl.L == 0.0)
			{
				red = 0.0;
				green = 0.0;
				blue = 0.0;
			}
			else if (hsl.S == 0.0)
			{
				red = hsl.L;
				green = hsl.L;
				blue = hsl.L;
			}
			else
			{
				double upper = (hsl.L <= 0.5) ? (hsl.L * (1.0 + hsl.S)) : (hsl.L + hsl.S - hsl.L * hsl.S);
				double lower = 2.0 * hsl.L - upper;
				double[] offsets = new double[]
				{
					hsl.H + 1.0 / 3.0,
					hsl.H,
					hsl.H - 1.0 / 3.0
				};
				double[] channels = new double[3];
				for (int n = 0; n < 3; n++)
				{
					if (offsets[n] < 0.0)
					{
						offsets[n] = offsets[n] + 1.0;
					}
					if (offsets[n] > 1.0)
					{
						offsets[n] = offsets[n] - 1.0;
					}
					if (6.0 * offsets[n] < 1.0)
					{
						channels[n] = lower + (upper - lower) * offsets[n] * 6.0;
					}
					else if (2.0 * offsets[n] < 1.0)
					{
						channels[n] = upper;
					}
					else if (3.0 * offsets[n] < 2.0)
					{
						channels[n] = lower + (upper - lower) * (2.0 / 3.0 - offsets[n]) * 6.0;
					}
					else
					{
						channels[n] = lower;
					}
				}
				red = channels[0];
				green = channels[1];
				blue = channels[2];
			}
			return WrKo.snU8(alpha, (int)(255.0 * red), (int)(255.0 * green), (int)(255.0 * blue));
		}

		/// <summary>
		/// Channels go in as 0..1 in red, green, blue, alpha order. On the way out the fourth
		/// component becomes alpha.
		/// </summary>
		public WrKo snQi(OrVn.SrVx transform)
		{
			yHx.rHb source = new yHx.rHb(this.RedScaled(), this.GreenScaled(), this.BlueScaled(), this.tnQW());
			yHx.rHb result = yHx.rHb.e2Ek(transform.WnvU(), source);
			return WrKo.DnUt(result.h2E9, result.u2E6, result.d2Es, result.Q2Ex);
		}

		public static WrKo NnLO()
		{
			return WrKo.rnQO(0);
		}

		public static WrKo znLg()
		{
			return WrKo.rnQO(16777215);
		}

		public static WrKo InLY()
		{
			return WrKo.QnQG(4293982463U);
		}

		public static WrKo InLc()
		{
			return WrKo.QnQG(4294634455U);
		}

		public static WrKo cnLE()
		{
			return WrKo.QnQG(4278255615U);
		}

		public static WrKo LnL1()
		{
			return WrKo.QnQG(4286578644U);
		}

		public static WrKo SnLl()
		{
			return WrKo.QnQG(4293984255U);
		}

		public static WrKo bnLi()
		{
			return WrKo.QnQG(4294309340U);
		}

		public static WrKo YnLF()
		{
			return WrKo.QnQG(4294960324U);
		}

		public static WrKo Black
		{
			get
			{
				return WrKo.QnQG(4278190080U);
			}
		}

		public static WrKo inLy()
		{
			return WrKo.QnQG(4294962125U);
		}

		public static WrKo qnL4()
		{
			return WrKo.QnQG(4278190335U);
		}

		public static WrKo jnLk()
		{
			return WrKo.QnQG(4287245282U);
		}

		public static WrKo anL6()
		{
			return WrKo.QnQG(4289014314U);
		}

		public static WrKo anLx()
		{
			return WrKo.QnQG(4292786311U);
		}

		public static WrKo tnLm()
		{
			return WrKo.QnQG(4284456608U);
		}

		public static WrKo QnLQ()
		{
			return WrKo.QnQG(4286578432U);
		}

		public static WrKo unLh()
		{
			return WrKo.QnQG(4291979550U);
		}

		public static WrKo JnLK()
		{
			return WrKo.QnQG(4294934352U);
		}

		public static WrKo InLT()
		{
			return WrKo.QnQG(4284782061U);
		}

		public static WrKo VnLP()
		{
			return WrKo.QnQG(4294965468U);
		}

		public static WrKo snLw()
		{
			return WrKo.QnQG(4292613180U);
		}

		public static WrKo lnLa()
		{
			return WrKo.QnQG(4278255615U);
		}

		public static WrKo TnLV()
		{
			return WrKo.QnQG(4278190219U);
		}

		public static WrKo DnLp()
		{
			return WrKo.QnQG(4278225803U);
		}

		public static WrKo WnLX()
		{
			return WrKo.QnQG(4290283019U);
		}

		public static WrKo lnLb()
		{
			return WrKo.QnQG(4278215680U);
		}

		public static WrKo AnL0()
		{
			return WrKo.QnQG(4290623339U);
		}

		public static WrKo WnL8()
		{
			return WrKo.QnQG(4287299723U);
		}

		public static WrKo LnLz()
		{
			return WrKo.QnQG(4283788079U);
		}

		public static WrKo Jnhj()
		{
			return WrKo.QnQG(4294937600U);
		}

		public static WrKo TnhG()
		{
			return WrKo.QnQG(4288230092U);
		}

		public static WrKo Unh2()
		{
			return WrKo.QnQG(4287299584U);
		}

		public static WrKo jnhq()
		{
			return WrKo.QnQG(4293498490U);
		}

		public static WrKo unhn()
		{
			return WrKo.QnQG(4287609995U);
		}

		public static WrKo MnhI()
		{
			return WrKo.QnQG(4282924427U);
		}

		public static WrKo Hnhe()
		{
			return WrKo.QnQG(4278243025U);
		}

		public static WrKo Snhu()
		{
			return WrKo.QnQG(4287889619U);
		}

		public static WrKo cnhR()
		{
			return WrKo.QnQG(4294907027U);
		}

		public static WrKo Xnh3()
		{
			return WrKo.QnQG(4278239231U);
		}

		public static WrKo OnhS()
		{
			return WrKo.QnQG(4280193279U);
		}

		public static WrKo Lnhy()
		{
			return WrKo.QnQG(4289864226U);
		}

		public static WrKo Anh4()
		{
			return WrKo.QnQG(4294966000U);
		}

		public static WrKo onhk()
		{
			return WrKo.QnQG(4280453922U);
		}

		public static WrKo lnh6()
		{
			return WrKo.QnQG(4294902015U);
		}

		public static WrKo nnhx()
		{
			return WrKo.QnQG(4292664540U);
		}

		public static WrKo Mnhm()
		{
			return WrKo.QnQG(4294506751U);
		}

		public static WrKo vnhQ()
		{
			return WrKo.QnQG(4294956800U);
		}

		public static WrKo Dnhh()
		{
			return WrKo.QnQG(4292519200U);
		}

		public static WrKo pnhK()
		{
			return WrKo.QnQG(4278222848U);
		}

		public static WrKo FnhT()
		{
			return WrKo.QnQG(4289593135U);
		}

		public static WrKo ynhP()
		{
			return WrKo.QnQG(4293984240U);
		}

		public static WrKo mnhw()
		{
			return WrKo.QnQG(4294928820U);
		}

		public static WrKo Lnha()
		{
			return WrKo.QnQG(4291648604U);
		}

		public static WrKo InhV()
		{
			return WrKo.QnQG(4283105410U);
		}

		public static WrKo Tnhp()
		{
			return WrKo.QnQG(4294967280U);
		}

		public static WrKo InhX()
		{
			return WrKo.QnQG(4293977740U);
		}

		public static WrKo nnhb()
		{
			return WrKo.QnQG(4292141821U);
		}

		public static WrKo Xnh0()
		{
			return WrKo.QnQG(4294963445U);
		}

		public static WrKo Pnh8()
		{
			return WrKo.QnQG(4286381056U);
		}

		public static WrKo knhz()
		{
			return WrKo.QnQG(4294965965U);
		}

		public static WrKo xnoj()
		{
			return WrKo.QnQG(4289583334U);
		}

		public static WrKo jnoG()
		{
			return WrKo.QnQG(4293951616U);
		}

		public static WrKo Eno2()
		{
			return WrKo.QnQG(4292935679U);
		}

		public static WrKo onoq()
		{
			return WrKo.QnQG(4294638290U);
		}

		public static WrKo Hnon()
		{
			return WrKo.QnQG(4287688336U);
		}

		public static WrKo GnoI()
		{
			return WrKo.QnQG(4294948545U);
		}

		public static WrKo Rnoe()
		{
			return WrKo.QnQG(4294942842U);
		}

		public static WrKo vnou()
		{
			return WrKo.QnQG(4280332970U);
		}

		public static WrKo wnoR()
		{
			return WrKo.QnQG(4287090426U);
		}

		public static WrKo cno3()
		{
			return WrKo.QnQG(4289774814U);
		}

		public static WrKo QnoS()
		{
			return WrKo.QnQG(4294967264U);
		}

		public static WrKo anoy()
		{
			return WrKo.QnQG(4278255360U);
		}

		public static WrKo ino4()
		{
			return WrKo.QnQG(4281519410U);
		}

		public static WrKo Knok()
		{
			return WrKo.QnQG(4294635750U);
		}

		public static WrKo Ano6()
		{
			return WrKo.QnQG(4294902015U);
		}

		public static WrKo Onox()
		{
			return WrKo.QnQG(4286578688U);
		}

		public static WrKo ynom()
		{
			return WrKo.QnQG(4284927402U);
		}

		public static WrKo XnoQ()
		{
			return WrKo.QnQG(4278190285U);
		}

		public static WrKo Tnoh()
		{
			return WrKo.QnQG(4290401747U);
		}

		public static WrKo qnoK()
		{
			return WrKo.QnQG(4287852763U);
		}

		public static WrKo YnoT()
		{
			return WrKo.QnQG(4282168177U);
		}

		public static WrKo TnoP()
		{
			return WrKo.QnQG(4286277870U);
		}

		public static WrKo Tnow()
		{
			return WrKo.QnQG(4278254234U);
		}

		public static WrKo Jnoa()
		{
			return WrKo.QnQG(4282962380U);
		}

		public static WrKo cnoV()
		{
			return WrKo.QnQG(4291237253U);
		}

		public static WrKo Lnop()
		{
			return WrKo.QnQG(4279834992U);
		}

		public static WrKo fnoX()
		{
			return WrKo.QnQG(4294311930U);
		}

		public static WrKo fnob()
		{
			return WrKo.QnQG(4294960353U);
		}

		public static WrKo ono0()
		{
			return WrKo.QnQG(4294960309U);
		}

		public static WrKo Pno8()
		{
			return WrKo.QnQG(4294958765U);
		}

		public static WrKo inoz()
		{
			return WrKo.QnQG(4278190208U);
		}

		public static WrKo VnKj()
		{
			return WrKo.QnQG(4294833638U);
		}

		public static WrKo unKG()
		{
			return WrKo.QnQG(4286611456U);
		}

		public static WrKo enK2()
		{
			return WrKo.QnQG(4285238819U);
		}

		public static WrKo cnKq()
		{
			return WrKo.QnQG(4294944000U);
		}

		public static WrKo unKn()
		{
			return WrKo.QnQG(4294919424U);
		}

		public static WrKo jnKI()
		{
			return WrKo.QnQG(4292505814U);
		}

		public static WrKo ynKe()
		{
			return WrKo.QnQG(4293847210U);
		}

		public static WrKo rnKu()
		{
			return WrKo.QnQG(4288215960U);
		}

		public static WrKo inKR()
		{
			return WrKo.QnQG(4289720046U);
		}

		public static WrKo YnK3()
		{
			return WrKo.QnQG(4292571283U);
		}

		public static WrKo WnKS()
		{
			return WrKo.QnQG(4294963157U);
		}

		public static WrKo YnKy()
		{
			return WrKo.QnQG(4294957753U);
		}

		public static WrKo cnK4()
		{
			return WrKo.QnQG(4291659071U);
		}

		public static WrKo WnKk()
		{
			return WrKo.QnQG(4294951115U);
		}

		public static WrKo rnK6()
		{
			return WrKo.QnQG(4292714717U);
		}

		public static WrKo fnKx()
		{
			return WrKo.QnQG(4289781990U);
		}

		public static WrKo ynKm()
		{
			return WrKo.QnQG(4286578816U);
		}

		public static WrKo GnKQ()
		{
			return WrKo.QnQG(4294901760U);
		}

		public static WrKo ynKh()
		{
			return WrKo.QnQG(4290547599U);
		}

		public static WrKo CnKK()
		{
			return WrKo.QnQG(4282477025U);
		}

		public static WrKo anKT()
		{
			return WrKo.QnQG(4287317267U);
		}

		public static WrKo JnKP()
		{
			return WrKo.QnQG(4294606962U);
		}

		public static WrKo YnKw()
		{
			return WrKo.QnQG(4294222944U);
		}

		public static WrKo cnKa()
		{
			return WrKo.QnQG(4281240407U);
		}

		public static WrKo GnKV()
		{
			return WrKo.QnQG(4294964718U);
		}

		public static WrKo qnKp()
		{
			return WrKo.QnQG(4288696877U);
		}

		public static WrKo wnKX()
		{
			return WrKo.QnQG(4290822336U);
		}

		public static WrKo UnKb()
		{
			return WrKo.QnQG(4287090411U);
		}

		public static WrKo enK0()
		{
			return WrKo.QnQG(4285160141U);
		}

		public static WrKo TnK8()
		{
			return WrKo.QnQG(4294966010U);
		}

		public static WrKo YnKz()
		{
			return WrKo.QnQG(4278255487U);
		}

		public static WrKo Fnfj()
		{
			return WrKo.QnQG(4282811060U);
		}

		public static WrKo qnfG()
		{
			return WrKo.QnQG(4291998860U);
		}

		public static WrKo fnf2()
		{
			return WrKo.QnQG(4278222976U);
		}

		public static WrKo Snfq()
		{
			return WrKo.QnQG(4292394968U);
		}

		public static WrKo Lnfn()
		{
			return WrKo.QnQG(4294927175U);
		}

		public static WrKo onfI()
		{
			return WrKo.QnQG(4282441936U);
		}

		public static WrKo infe()
		{
			return WrKo.QnQG(4293821166U);
		}

		public static WrKo Enfu()
		{
			return WrKo.QnQG(4294303411U);
		}

		public static WrKo WnfR()
		{
			return WrKo.QnQG(4294967295U);
		}

		public static WrKo dnf3()
		{
			return WrKo.QnQG(4294309365U);
		}

		public static WrKo JnfS()
		{
			return WrKo.QnQG(4294967040U);
		}

		public static WrKo lnfy()
		{
			return WrKo.QnQG(4288335154U);
		}

		public static WrKo Pnf4()
		{
			return WrKo.QnQG(4294243572U);
		}

		public static WrKo Jnfk()
		{
			return WrKo.QnQG(4293783021U);
		}

		public static WrKo knf6()
		{
			return WrKo.QnQG(4289309097U);
		}

		public static WrKo unfx()
		{
			return WrKo.QnQG(4286611584U);
		}

		public static WrKo qnfm()
		{
			return WrKo.QnQG(4283453520U);
		}

		public static WrKo QnfQ()
		{
			return WrKo.QnQG(4281479730U);
		}

		public static WrKo Cnfh()
		{
			return WrKo.QnQG(4286023833U);
		}

		public static WrKo FnfK()
		{
			return WrKo.QnQG(4285563024U);
		}

		public static WrKo enfT()
		{
			return WrKo.QnQG(4281290575U);
		}

		public static WrKo RnfP()
		{
			return WrKo.QnQG(4281186935U);
		}

		public static WrKo rnfw()
		{
			return WrKo.QnQG(4281357159U);
		}

		public static WrKo znfa()
		{
			return WrKo.QnQG(4279152576U);
		}

		public static WrKo LnfV()
		{
			return WrKo.QnQG(4279536536U);
		}

		public static WrKo Rnfp()
		{
			return WrKo.QnQG(4278239895U);
		}

		public static WrKo knfX()
		{
			return WrKo.QnQG(4294899785U);
		}

		public static WrKo Qnfb()
		{
			return WrKo.QnQG(4292961280U);
		}

		public static WrKo Snf0()
		{
			return WrKo.QnQG(4294921826U);
		}

		public static WrKo Hnf8()
		{
			return WrKo.QnQG(4281545523U);
		}

		public static WrKo fnfz()
		{
			return WrKo.QnQG(4293388263U);
		}

		public static WrKo dnTj()
		{
			return WrKo.QnQG(4294572537U);
		}

		public static WrKo anTG()
		{
			return WrKo.QnQG(4288256409U);
		}

		public static WrKo RnT2()
		{
			return WrKo.QnQG(4293980400U);
		}

		public static WrKo xnTq()
		{
			return WrKo.QnQG(4294177779U);
		}

		public static WrKo NnTn()
		{
			return WrKo.QnQG(4292796126U);
		}

		public static WrKo InTI()
		{
			return WrKo.QnQG(4288585374U);
		}

		public static WrKo BnTe()
		{
			return WrKo.QnQG(4283124555U);
		}

		public static WrKo InTu()
		{
			return WrKo.QnQG(4281282351U);
		}

		public static WrKo enTR()
		{
			return WrKo.QnQG(4280427042U);
		}

		public static WrKo SnT3()
		{
			return WrKo.QnQG(4280624680U);
		}

		public static WrKo SnTS()
		{
			return WrKo.QnQG(4279440147U);
		}

		public static WrKo inTy()
		{
			return WrKo.QnQG(4285741549U);
		}

		public static WrKo ynT4()
		{
			return WrKo.QnQG(4284660004U);
		}

		public static WrKo onTk()
		{
			return WrKo.QnQG(4280971254U);
		}

		public static WrKo xnT6()
		{
			return WrKo.QnQG(4293521407U);
		}

		public static WrKo jnTx()
		{
			return WrKo.QnQG(4292141821U);
		}

		public static WrKo Selection
		{
			get
			{
				return WrKo.QnQG(4278226912U);
			}
		}

		public static WrKo vnTU()
		{
			return WrKo.QnQG(4293600133U);
		}

		public static WrKo Edit
		{
			get
			{
				return WrKo.QnQG(4286107135U);
			}
		}

		public static WrKo QnTh()
		{
			return WrKo.QnQG(4292867071U);
		}

		public static WrKo BnTK()
		{
			return WrKo.QnQG(4294114303U);
		}

		public static WrKo inTT()
		{
			return WrKo.QnQG(4281504458U);
		}

		public static WrKo TnTP()
		{
			return WrKo.QnQG(4278272100U);
		}

		public static WrKo EnTw()
		{
			return WrKo.QnQG(4278200640U);
		}

		public static WrKo KnTa()
		{
			return WrKo.QnQG(4292247807U);
		}

		public static WrKo SnTV()
		{
			return WrKo.QnQG(4282682365U);
		}

		public static WrKo BnTp()
		{
			return WrKo.QnQG(4294913839U);
		}

		public static WrKo OnTX()
		{
			return WrKo.QnQG(4292660021U);
		}

		public static WrKo OnTb()
		{
			return WrKo.QnQG(4294961975U);
		}

		public static WrKo lnT0()
		{
			return WrKo.QnQG(4278230473U);
		}

		public static WrKo BnT8()
		{
			return WrKo.QnQG(4285840145U);
		}

		public static WrKo qnTz()
		{
			return WrKo.QnQG(4294508666U);
		}

		/// <summary>
		/// Any alpha below 255 counts, not only full transparency.
		/// </summary>
		public bool XnZj()
		{
			return (int)this.A < 255;
		}

		public bool InZG()
		{
			return (int)this.A == 0;
		}

		/// <summary>
		/// True only for grays strictly between black and white.
		/// </summary>
		public bool nnZ2()
		{
			if (this.R == 0 || this.R == 255)
			{
				return false;
			}
			if (this.R != (int)this.lnQH())
			{
				return false;
			}
			return (int)this.lnQH() == (int)this.B;
		}

		/// <summary>
		/// Compares against WnfR() on all four channels, including alpha. Any fully transparent
		/// colour also counts.
		/// </summary>
		public bool BnZq()
		{
			if (this == WrKo.WnfR())
			{
				return true;
			}
			return this.InZG();
		}

		public bool HnZn()
		{
			if (this == WrKo.WnfR() || this == WrKo.Black)
			{
				return true;
			}
			return this.InZG();
		}

		/// <summary>
		/// Weighted luma with 0.299/0.587/0.114; true when the colour is below half brightness.
		/// Pure blue gives 1 - 0.114 = 0.886, which is true. Pure green gives 0.413, which is
		/// false.
		/// </summary>
		public bool RnZI()
		{
			return 1.0 - (0.299 * (double)this.R + 0.587 * (double)this.lnQH() + 0.114 * (double)this.B) / 255.0 > 0.5;
		}

		public bool fnQ3(WrKo other)
		{
			return this == other;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is WrKo))
			{
				return false;
			}
			return this.fnQ3((WrKo)obj);
		}

		/// <summary>
		/// Combines all four channels, so it stays consistent with ==.
		/// </summary>
		public override int GetHashCode()
		{
			int num = (this.A * 397 ^ this.R) * 397 ^ this.lnQH();
			return num * 397 ^ this.B;
		}

		/// <summary>
		/// Alpha is appended only when not fully opaque, passed as a 0..100 percentage; A = 128
		/// gives 50.196 before T2cE.
		/// </summary>
		public string jnQF()
		{
			string result = string.Format(fraD.xraI.qESJ(2238), this.R, this.lnQH(), this.B);
			if (this.A == 255)
			{
				return result;
			}
			return string.Format(fraD.xraI.qESJ(141324), result, global::MathUtilities.MathExtensions.Round(this.tnQW() * 100.0, 0, MidpointRounding.AwayFromZero));
		}

		public string anQS()
		{
			return string.Format(fraD.xraI.qESJ(439838), this.R, this.lnQH(), this.B);
		}

		public string nnQ5()
		{
			return string.Format(fraD.xraI.qESJ(439880), this.R, this.lnQH(), this.B).ToUpper();
		}

		public override string ToString()
		{
			return string.Format(fraD.xraI.qESJ(439920), new object[]
			{
				this.R,
				this.lnQH(),
				this.B,
				this.A
			});
		}

		/// <summary>
		/// Sum of absolute RGB differences, ignoring alpha. Bytes promote to int before
		/// subtracting, so nothing wraps; the range is 0..765.
		/// </summary>
		public int JnQy(WrKo other)
		{
			return Math.Abs((int)(this.redByte - other.redByte)) + Math.Abs((int)(this.greenByte - other.greenByte)) + Math.Abs((int)(this.blueByte - other.blueByte));
		}

		/// <summary>
		/// Linear blend of all four channels. Amount is not clamped, but ToByte clamps the result.
		/// Black and white at 0.5 give 127.5/255, which ToByte rounds to 128.
		/// </summary>
		public WrKo unQJ(WrKo other, double amount)
		{
			double weight = amount;
			double inverse = 1.0 - weight;
			double red = (double)this.R * inverse + (double)other.R * weight;
			double green = (double)this.lnQH() * inverse + (double)other.lnQH() * weight;
			double blue = (double)this.B * inverse + (double)other.B * weight;
			return WrKo.DnUt(((double)this.A * inverse + (double)other.A * weight) / 255.0, red / 255.0, green / 255.0, blue / 255.0);
		}

		/// <summary>
		/// Alpha is inverted too, so an opaque colour comes back fully transparent.
		/// </summary>
		public WrKo PnQ4()
		{
			int red = 255 - (int)this.R;
			int green = 255 - (int)this.lnQH();
			int blue = 255 - (int)this.B;
			return WrKo.snU8(255 - (int)this.A, red, green, blue);
		}

		/// <summary>
		/// Complement by rotating HSV hue half a turn. Grays have saturation 0 and map to
		/// themselves.
		/// </summary>
		public WrKo JnQd()
		{
			return WrKo.LnQL((this.UnQ8() + 0.5) % 1.0, this.WnQz(), this.Value, this.tnQW());
		}

		/// <summary>
		/// Step must be positive. With zero or a negative step, the first loop never ends whenever
		/// Value + step &lt; upperLimit. Lighter variants come first in rising value, then darker
		/// ones in falling value; both limits are exclusive.
		/// </summary>
		public WrKo[] GnQk(double step, double upperLimit, double lowerLimit)
		{
			List<WrKo> list = new List<WrKo>();
			double lighter = this.Value + step;
			while (lighter < upperLimit)
			{
				list.Add(WrKo.LnQL(this.UnQ8(), this.WnQz(), lighter, this.tnQW()));
				lighter = lighter + step;
			}
			double darker = this.Value - step;
			while (darker > lowerLimit)
			{
				list.Add(WrKo.LnQL(this.UnQ8(), this.WnQz(), darker, this.tnQW()));
				darker = darker - step;
			}
			return list.ToArray();
		}

		/// <summary>
		/// C# % keeps the sign of the dividend. Value 0.9 with a = 0.2 wraps to 0.1, while 0.1 -
		/// 0.2 stays at -0.1, and ToByte then clamps its channels to 0.
		/// </summary>
		public WrKo[] RnQA(double a = 0.2)
		{
			return new WrKo[]
			{
				WrKo.LnQL(this.UnQ8(), this.WnQz(), (this.Value + a) % 1.0, this.tnQW()),
				WrKo.LnQL(this.UnQ8(), this.WnQz(), (this.Value - a) % 1.0, this.tnQW())
			};
		}

		public WrKo[] InQ6(double a)
		{
			return new WrKo[]
			{
				WrKo.LnQL(this.UnQ8(), this.WnQz(), Math.Min(1.0, this.Value + a), this.tnQW()),
				WrKo.LnQL(this.UnQ8(), this.WnQz(), Math.Min(1.0, this.Value + a * 2.0), this.tnQW())
			};
		}

		public WrKo[] YnQs(double a)
		{
			return new WrKo[]
			{
				WrKo.LnQL(this.UnQ8(), this.WnQz(), Math.Max(0.0, this.Value - a), this.tnQW()),
				WrKo.LnQL(this.UnQ8(), this.WnQz(), Math.Max(0.0, this.Value - a * 2.0), this.tnQW())
			};
		}

		/// <summary>
		/// The lower hue can be negative, because % keeps the sign. LnQL wraps it: hue 0.1 with a =
		/// 0.16 gives -0.06, treated as 0.94.
		/// </summary>
		public WrKo[] enQx(double a = 0.16)
		{
			double lowerHue = (this.UnQ8() - a) % 1.0;
			double upperHue = (this.UnQ8() + a) % 1.0;
			return new WrKo[]
			{
				WrKo.LnQL(lowerHue, this.WnQz(), this.Value, this.tnQW()),
				WrKo.LnQL(upperHue, this.WnQz(), this.Value, this.tnQW())
			};
		}

		public WrKo[] SnQ9()
		{
			WrKo complement = this.JnQd();
			return complement.enQx(0.16);
		}

		public WrKo[] nnQm()
		{
			return this.enQx(0.33);
		}

		/// <summary>
		/// Four hues a quarter turn apart: the complement, the +0.25 hue and that hue's complement.
		/// </summary>
		public WrKo[] jnQU()
		{
			WrKo complement = this.JnQd();
			WrKo quarter = WrKo.LnQL((this.UnQ8() + 0.25) % 1.0, this.WnQz(), this.Value, this.tnQW());
			WrKo quarterComplement = quarter.JnQd();
			return new WrKo[]
			{
				complement,
				quarter,
				quarterComplement
			};
		}

		/// <summary>
		/// HSL to RGB with hue in turns. Negative hues wrap as 1 - (-h % 1), so -0.25 becomes 0.75.
		/// Exactly 1.0 lands in the last sector with second = 0, which gives the same result as hue
		/// 0.
		/// </summary>
		public static WrKo RnQQ(double hue, double saturation, double lightness, double alpha = 1.0)
		{
			double chroma = (1.0 - Math.Abs(2.0 * lightness - 1.0)) * saturation;
			double sector = hue;
			if (sector < 0.0)
			{
				sector = 1.0 - -sector % 1.0;
			}
			if (sector > 1.0)
			{
				sector = sector % 1.0;
			}
			sector = sector * 6.0;
			double second = chroma * (1.0 - Math.Abs(sector % 2.0 - 1.0));
			double red;
			double green;
			double blue;
			if (sector < 1.0)
			{
				red = chroma;
				green = second;
				blue = 0.0;
			}
			else if (sector < 2.0)
			{
				red = second;
				green = chroma;
				blue = 0.0;
			}
			else if (sector < 3.0)
			{
				red = 0.0;
				green = chroma;
				blue = second;
			}
			else if (sector < 4.0)
			{
				red = 0.0;
				green = second;
				blue = chroma;
			}
			else if (sector < 5.0)
			{
				red = second;
				green = 0.0;
				blue = chroma;
			}
			else
			{
				red = chroma;
				green = 0.0;
				blue = second;
			}
			double match = lightness - 0.5 * chroma;
			return WrKo.DnUt(alpha, red + match, green + match, blue + match);
		}

		/// <summary>
		/// HSV to RGB with hue in turns, wrapped the same way as in RnQQ. Here chroma = s * v and
		/// the offset added to each channel is v - chroma. For example s = 1 and v = 0.5 gives
		/// chroma 0.5 and offset 0.
		/// </summary>
		public static WrKo LnQL(double hue, double saturation, double value, double alpha = 1.0)
		{
			double chroma = saturation * value;
			double sector = hue;
			if (sector < 0.0)
			{
				sector = 1.0 - -sector % 1.0;
			}
			if (sector > 1.0)
			{
				sector = sector % 1.0;
			}
			sector = sector * 6.0;
			double second = chroma * (1.0 - Math.Abs(sector % 2.0 - 1.0));
			double red;
			double green;
			double blue;
			if (sector < 1.0)
			{
				red = chroma;
				green = second;
				blue = 0.0;
			}
			else if (sector < 2.0)
			{
				red = second;
				green = chroma;
				blue = 0.0;
			}
			else if (sector < 3.0)
			{
				red = 0.0;
				green = chroma;
				blue = second;
			}
			else if (sector < 4.0)
			{
				red = 0.0;
				green = second;
				blue = chroma;
			}
			else if (sector < 5.0)
			{
				red = second;
				green = 0.0;
				blue = chroma;
			}
			else
			{
				red = chroma;
				green = 0.0;
				blue = second;
			}
			double match = value - chroma;
			return WrKo.DnUt(alpha, red + match, green + match, blue + match);
		}

		public static WrKo snQh(double a, double b, double c, double d = 1.0)
		{
			return WrKo.LnQL(a, b, c, d);
		}

		/// <summary>
		/// Only values above 359 are reduced. Negative degrees pass through and LnQL wraps them.
		/// Example: 480 becomes 120, which is 1/3 of a turn at full saturation and value.
		/// </summary>
		public static WrKo enQo(double degrees)
		{
			if (degrees > 359.0)
			{
				degrees = degrees % 360.0;
			}
			return WrKo.LnQL(degrees / 360.0, 1.0, 1.0, 1.0);
		}

		/// <summary>
		/// Inverts the RGB bits. ORing with -16777216 sets all alpha bits, so the result is always
		/// opaque.
		/// </summary>
		public static WrKo CnQK(WrKo color)
		{
			return WrKo.rnQO(~color.VnQg() | -16777216);
		}

		/// <summary>
		/// Compares channel sums; ties return false.
		/// </summary>
		public bool YnQf(WrKo other)
		{
			return other.R + other.lnQH() + other.B > this.R + this.lnQH() + this.B;
		}

		/// <summary>
		/// Hands out xnZR entries round-robin under a lock, so concurrent callers never share an
		/// index step. With an empty array the reset leaves the index at 0 and the read then
		/// throws.
		/// </summary>
		public static WrKo hnQT()
		{
			lock (WrKo.paletteLock)
			{
				if (WrKo.paletteIndex == WrKo.xnZR.Length)
				{
					WrKo.paletteIndex = 0;
				}
				return WrKo.xnZR[WrKo.paletteIndex++];
			}
		}

		private static readonly object paletteLock;

		private static int paletteIndex;

		private byte alphaByte;

		private byte redByte;

		private byte greenByte;

		private byte blueByte;

		public static readonly WrKo[] xnZR;

		static WrKo()
		{
			Lraj.eraw.uYtZJ6();
			WrKo.xnZR = new WrKo[12]
			{
				WrKo.GnKQ(),
				WrKo.qnL4(),
				WrKo.pnhK(),
				WrKo.ynKm(),
				WrKo.JnfS(),
				WrKo.cnK4(),
				WrKo.ino4(),
				WrKo.WnKk(),
				WrKo.lnLa(),
				WrKo.jnLk(),
				WrKo.unLh(),
				WrKo.DnLp()
			};
			WrKo.paletteLock = new object();
		}
	}
}
