/*
 * Describes how a line is stroked: a brush with a mirrored color, width, miter limit, dash style
 * with an optional custom pattern, dash cap, line join and dash offset. GetDashPattern alone turns
 * the style into intervals, and equality, invisibility, doubling and copying all go through it.
 * Static helpers map any interval array to the nearest platform LineStyle by comparing the mean
 * and spread of its on and off intervals against a table built on first use.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AxShape
{
    /// <summary>
    /// Pen for drawing lines
    /// </summary>
    public class AxLinePen
    {
        double width;
        public double MiterLimit;
        double[] customDash;
        /// <summary>
        /// Kept in step with brush. The Color setter replaces any brush with a new ColorBrush of
        /// the value, and SetBrush copies the color back only when given a ColorBrush. For any
        /// other brush, color keeps its previous value.
        /// </summary>
        KABK.fABu color;
        uABq.BrushBase brush;
        AxDashStyle dashStyle;
        AxDashCap dashCap;
        Quaratia.Platform.Drawing.LineJoin lineJoin;

        /// <summary>
        /// Filled on first use by LineStyleStatistics and reused after that. Each value holds the
        /// mean on-length, the mean off-length and their standard deviations, as returned by
        /// Statistics.
        /// </summary>
        static Dictionary<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>> styleStatistics = null;
        public double DashOffset;

        public uABq.BrushBase Brush()
        {
            return brush;
        }

        void SetBrush(uABq.BrushBase a)
        {
            brush = a;
            var b = a as oABs.ColorBrush;
            if (b != null)
            {
                color = b.Color;
            }
        }

        public KABK.fABu Color
        {
            get
            {
                return color;
            }

            set
            {
                color = value;
                brush = new oABs.ColorBrush(value);
            }
        }

        public double Width
        {
            get
            {
                return width;
            }

            set
            {
                width = value;
            }
        }

        static double[] SolidPattern()
        {
            return new double[] { 1 };
        }

        static double[] DashPattern()
        {
            return new double[] { 3, 1 };
        }

        static double[] DashDotPattern()
        {
            return new double[] { 3, 1, 1, 1 };
        }

        static double[] DashDotDotPattern()
        {
            return new double[] { 3, 1, 1, 1, 1, 1 };
        }

        static double[] DotPattern()
        {
            return new double[] { 1, 1 };
        }

        /// <summary>
        /// Constructs a new pen using the given color, width and dash style
        /// </summary>
        public AxLinePen(KABK.fABu a, double b, AxDashStyle c) : this(a)
        {
            Width = b;
            UpdateDash(c);
        }

        public void Refresh()
        {
        }

        /// <summary>
        /// Constructs a new pen using the given color and width, with a solid line.
        /// </summary>
        public AxLinePen(KABK.fABu a, double b) : this(a)
        {
            Width = b;
        }

        public AxLinePen(KABK.fABu a)
        {
            MiterLimit = 16;
            Width = 1;
            Color = a;
        }

        public AxLinePen(uABq.BrushBase a)
        {
            MiterLimit = 16;
            Width = 1;
            SetBrush(a);
        }

        /// <summary>
        /// When the brush is a ColorBrush, the Color assignment after SetBrush swaps it for a new
        /// ColorBrush of the same color. Brush() then no longer returns the passed instance, which
        /// matters to IsEqual's reference check.
        /// </summary>
        public AxLinePen(uABq.BrushBase a, double b)
        {
            MiterLimit = 16;
            SetBrush(a);
            var c = a as oABs.ColorBrush;
            if (c != null)
            {
                Color = c.Color;
            }
            Width = b;
        }

        public static AxLinePen CreateDashed(KABK.fABu a, double b)
        {
            AxLinePen c = new AxLinePen(a, b);
            c.UpdateDash(AxDashStyle.Dash);
            // The offset is half the width, so width 2 gives a dash offset of 1.
            c.DashOffset = 0.5 * b;
            return c;
        }

        public AxDashStyle GetDashStyle()
        {
            return dashStyle;
        }

        public void UpdateDash(AxDashStyle a)
        {
            dashStyle = a;
        }

        public AxDashCap GetDashCap()
        {
            return dashCap;
        }

        public void SetDashCap(AxDashCap a)
        {
            dashCap = a;
        }

        public double[] GetDashPattern()
        {
            switch (GetDashStyle())
            {
                case AxDashStyle.Solid:
                    {
                        return SolidPattern();
                    }

                case AxDashStyle.Dash:
                    {
                        return DashPattern();
                    }

                case AxDashStyle.Dot:
                    {
                        return DotPattern();
                    }

                case AxDashStyle.DashDot:
                    {
                        return DashDotPattern();
                    }

                case AxDashStyle.DashDotDot:
                    {
                        return DashDotDotPattern();
                    }

                case AxDashStyle.Custom:
                    {
                        // Returns a copy so the caller cannot alter the stored array. This case
                        // needs SetDash to have run first.
                        return (double[])customDash.Clone();
                    }

                default:
                    {
                        throw new ArgumentOutOfRangeException();
                    }
            }
        }

        public void SetDash(double[] a)
        {
            // Stores a copy, so later changes to the caller's array do not reach the pen. The
            // array is read only while the style is Custom.
            customDash = (double[])a.Clone();
        }

        public Quaratia.Platform.Drawing.LineJoin GetLineJoin()
        {
            return lineJoin;
        }

        public void SetLineJoin(Quaratia.Platform.Drawing.LineJoin a)
        {
            lineJoin = a;
        }

        public AxLinePen Rotate(double a)
        {
            // Any argument within 1e-05 of 1 returns this same pen rather than a copy.
            if (global::Utilities.Numerics.NumericExtensions.IsOne(a, 1e-05))
            {
                return this;
            }

            // Otherwise builds a new pen from the brush's WithAlpha result and the same width,
            // then copies cap, pattern, style, join and offset. MiterLimit takes the constructor's
            // 16.
            AxLinePen b = new AxLinePen(Brush().WithAlpha(a), Width);
            b.SetDashCap(GetDashCap());
            b.SetDash(GetDashPattern());
            b.UpdateDash(GetDashStyle());
            b.SetLineJoin(GetLineJoin());
            b.DashOffset = DashOffset;
            return b;
        }

        public bool IsEqual(AxLinePen a)
        {
            if (a == null)
            {
                return false;
            }

            if (a.Color != Color)
            {
                return false;
            }

            if (!global::Utilities.Numerics.NumericExtensions.IsNear(a.Width, Width, 1e-05))
            {
                return false;
            }

            if (!global::Utilities.Numerics.NumericExtensions.IsNear(a.MiterLimit, MiterLimit, 1e-05))
            {
                return false;
            }

            if (a.GetDashCap() != GetDashCap())
            {
                return false;
            }

            // Patterns are compared element by element, so two Custom pens with equal but distinct
            // arrays still match.
            if (!a.GetDashPattern().SequenceEqual(GetDashPattern()))
            {
                return false;
            }

            if (a.GetDashStyle() != GetDashStyle())
            {
                return false;
            }

            // Brushes must be the same instance. Two separately built brushes of equal color make
            // the pens unequal even though the Color check passed.
            if ((object)a.Brush() != (object)Brush())
            {
                return false;
            }

            // Dash offsets must match exactly, unlike width and miter limit, which allow a
            // tolerance of 1e-05.
            return a.DashOffset == DashOffset;
        }

        public override bool Equals(object a)
        {
            return IsEqual(a as AxLinePen);
        }

        public static bool IsSimilar(object a, object b)
        {
            // Only color and width (within 1e-05) are compared, so pens that differ in dash, cap
            // or join count as similar. Non-null arguments that are not AxLinePen make the casts
            // throw.
            if (a == b)
            {
                return true;
            }

            if (b == null)
            {
                return false;
            }

            if (a == null)
            {
                return false;
            }

            if (((AxLinePen)a).Color != ((AxLinePen)b).Color)
            {
                return false;
            }

            return global::Utilities.Numerics.NumericExtensions.IsNear(((AxLinePen)a).Width, ((AxLinePen)b).Width, 1e-05);
        }

        public AxLinePen DoubleWidth()
        {
            double a = Width * 2;
            AxLinePen b = new AxLinePen(Brush(), a);
            // Only patterns with more than one interval are rewritten: each interval is halved and
            // the copy switches to Custom, so Dash {3,1} becomes {1.5,0.5}. A one-entry pattern
            // leaves the copy with its constructor's dash settings.
            if (GetDashPattern().Count() > 1)
            {
                double[] d = GetDashPattern().Select(interval => interval * 0.5).ToArray();
                b.UpdateDash(AxDashStyle.Custom);
                b.SetDash(d);
            }
            return b;
        }

        static Dictionary<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>> LineStyleStatistics()
        {
            // The whole table is built into a local and stored in the static field only after
            // every entry is in place. ShortDash and Dot use this class's own patterns; the other
            // styles come from the platform table.
            var a = styleStatistics;

            if (a == null)
            {
                a = new Dictionary<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>>();
                a[Quaratia.Platform.LineStyle.ShortDash] = Statistics(DashPattern());
                a[Quaratia.Platform.LineStyle.Dot] = Statistics(DotPattern());
                a[Quaratia.Platform.LineStyle.LongDash] = Statistics((double[])global::Quaratia.Platform.PlatformEnumExtensions.O15B[Quaratia.Platform.LineStyle.LongDash]);
                a[Quaratia.Platform.LineStyle.MediumDash] = Statistics((double[])global::Quaratia.Platform.PlatformEnumExtensions.O15B[Quaratia.Platform.LineStyle.MediumDash]);
                a[Quaratia.Platform.LineStyle.DashDot] = Statistics((double[])global::Quaratia.Platform.PlatformEnumExtensions.O15B[Quaratia.Platform.LineStyle.DashDot]);
                a[Quaratia.Platform.LineStyle.DashDotDot] = Statistics((double[])global::Quaratia.Platform.PlatformEnumExtensions.O15B[Quaratia.Platform.LineStyle.DashDotDot]);
                a[Quaratia.Platform.LineStyle.LongDashShortDash] = Statistics((double[])global::Quaratia.Platform.PlatformEnumExtensions.O15B[Quaratia.Platform.LineStyle.LongDashShortDash]);
                styleStatistics = a;
            }

            return a;
        }

        static Tuple<double, double, double, double> Statistics(object a)
        {
            var p = (double[])a;
            // An odd-length pattern cannot be split into on/off pairs, so both means are its
            // average and both deviations are zero. For example, {1} gives (1,1,0,0).
            if (p.Length % 2 == 1)
            {
                double c = p.Average();
                return Tuple.Create(c, c, 0d, 0d);
            }
            double e = 0;
            double n, s, gw;
            double v = e;
            gw = e;
            s = e;
            n = e;
            // i counts the on/off pairs. The loop sums the even entries (on-lengths) and the odd
            // entries (off-lengths), along with their squares.
            double i = p.Length / 2d;
            for (int x = 0; x < p.Length; x += 2)
            {
                n += p[x];
                gw += p[x] * p[x];
                int u = x + 1;
                s += p[u];
                v += p[u] * p[u];
            }
            double st, de, ui, kx;
            // Means and population variances come from these sums. Dash {3,1} gives (3,1,0,0).
            // DashDotDot {3,1,1,1,1,1} gives on mean 5/3 and variance 11/3 − 25/9 = 8/9, so a
            // deviation of about 0.943, with off mean 1 and deviation 0.
            st = n / i;
            de = gw / i - st * st;
            ui = s / i;
            kx = v / i - ui * ui;
            return Tuple.Create(st, ui, Math.Sqrt(de), Math.Sqrt(kx));
        }

        public static Quaratia.Platform.LineStyle ToLineStyle(object a)
        {
            // A null or empty array counts as Solid. Any other value must be a double[], or the
            // cast in Statistics throws.
            if (a == null || ((Array)a).Length == 0)
            {
                return Quaratia.Platform.LineStyle.Solid;
            }

            var d = Statistics(a);

            bool f = global::Utilities.Numerics.NumericExtensions.IsZero(d.Item1, 1e-05);

            // A zero mean off-length means there are no gaps, so Solid is chosen before the
            // on-length test. Only after that does a zero mean on-length give None.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(d.Item2, 1e-05))
            {
                return Quaratia.Platform.LineStyle.Solid;
            }

            if (f)
            {
                return Quaratia.Platform.LineStyle.None;
            }
            else
            {
                // Picks the table entry with the smallest weighted distance, with the on-length
                // mean and deviation counted twice. For example, {6,2} scores 2·3 + 1 = 7 against
                // ShortDash's (3,1,0,0). On a tie, the strict comparison keeps the earlier entry
                // in dictionary order.
                double h = 100000;
                Quaratia.Platform.LineStyle gx = Quaratia.Platform.LineStyle.ShortDash;

                foreach (var j in LineStyleStatistics())
                {
                    var k = j.Value;
                    double m = 2 * Math.Abs(k.Item1 - d.Item1) + Math.Abs(k.Item2 - d.Item2) + 2 * Math.Abs(k.Item3 - d.Item3) + Math.Abs(k.Item4 - d.Item4);

                    if (m < h)
                    {
                        h = m;
                        gx = j.Key;
                    }
                }

                return gx;
            }
        }

        /// <summary>
        /// Line pens are invisible if they have no width or no dash intervals.
        /// </summary>
        public bool IsInvisible()
        {
            // Negative widths also count as invisible. An empty pattern can only come from an
            // empty custom array, since each fixed pattern has entries.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(Width, 1e-05) || Width < 0 || !GetDashPattern().Any())
            {
                return true;
            }

            var a = Brush() as oABs.ColorBrush;
            if (a != null)
            {
                KABK.fABu c = a.Color;
                // For a color brush, the answer is the color's VAd2 result. Brushes of any other
                // type are treated as visible.
                return c.VAd2();
            }

            return false;
        }

        // The accessors below carry the names build A's callers use for the members above.

        public uABq.BrushBase qAnO()
        {
            return Brush();
        }

        public AxDashStyle wAnE()
        {
            return GetDashStyle();
        }

        public void qAnw(AxDashStyle a)
        {
            UpdateDash(a);
        }

        public double[] aAno()
        {
            return GetDashPattern();
        }

        public void QAnx()
        {
            Refresh();
        }

        public AxLinePen eAng(double a)
        {
            return Rotate(a);
        }

        public void iAnQ(double[] a)
        {
            SetDash(a);
        }

        public void pAnm(AxDashCap a)
        {
            SetDashCap(a);
        }

        public Quaratia.Platform.Drawing.LineJoin rAnv()
        {
            return GetLineJoin();
        }

        public void yAnn(Quaratia.Platform.Drawing.LineJoin a)
        {
            SetLineJoin(a);
        }

        public double AAnk
        {
            get
            {
                return DashOffset;
            }

            set
            {
                DashOffset = value;
            }
        }

        public double fAnW
        {
            get
            {
                return MiterLimit;
            }

            set
            {
                MiterLimit = value;
            }
        }

        public bool KAnU()
        {
            return IsInvisible();
        }

        /// <summary>
        /// A separate copy of this pen, so the copy's width or dash can change without touching
        /// this one.
        /// </summary>
        public AxLinePen vAnV()
        {
            // SetDash copies the current pattern before UpdateDash restores the style, so the copy
            // of a Custom pen holds its own array. A later SetDash on either pen leaves the other
            // alone.
            AxLinePen b = new AxLinePen(Brush(), Width);
            b.MiterLimit = MiterLimit;
            b.SetDashCap(GetDashCap());
            b.SetDash(GetDashPattern());
            b.UpdateDash(GetDashStyle());
            b.SetLineJoin(GetLineJoin());
            b.DashOffset = DashOffset;
            return b;
        }

        public static AxLinePen sAnr(KABK.fABu a, double b)
        {
            return CreateDashed(a, b);
        }

        public static Quaratia.Platform.LineStyle vAn1(object a)
        {
            // Forwards to ToLineStyle, so the same null, empty and nearest-match rules apply.
            return ToLineStyle(a);
        }
    }
}
