/*
 * Describes how a line is drawn: width, miter limit, a brush and color kept in step, a dash style
 * that selects a fixed pattern or a stored custom one, cap, join and dash offset. Stroke also
 * makes derived copies (other opacity, doubled width), compares strokes, tests whether one would
 * draw nothing, and maps any dash array to the nearest LineStyle. That mapping compares dash and
 * gap statistics against a static table built on first use. TextFormat holds horizontal and
 * vertical alignment and trimming, and Default builds a fresh instance on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rendering {
public class Stroke
{
    private double width;
    /// <summary>
    /// Every constructor sets this to 16; Equals compares it within 0.00001.
    /// </summary>
    public double MiterLimit;
    /// <summary>
    /// Read back only when DashStyle is Custom; it holds a private copy so callers can't change it
    /// afterwards.
    /// </summary>
    private double[] customDashPattern;
    private XrKJ.WrKo color;
    private PrKP.xrK4 brush;
    private Quaratia.Platform.AxDashStyle dashStyle;
    private Quaratia.Platform.AxDashCap dashCap;
    private Quaratia.Platform.Drawing.LineJoin lineJoin;
    /// <summary>
    /// Cache for GetLineStyleStatistics, null until its first call.
    /// </summary>
    private static Dictionary<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>> lineStyleStatistics;
    public double DashOffset;

    public PrKP.xrK4 Brush
    {
        get
        {
            return brush;
        }
        // Only a FrKM.ErKs brush updates color; any other brush leaves color at its previous
        // value.
        private set
        {
            brush = value;
            var solidBrush = value as FrKM.ErKs;
            if (solidBrush != null)
            {
                color = solidBrush.Color;
            }
        }
    }

    public XrKJ.WrKo Color
    {
        get
        {
            return color;
        }
        // Assigning a color always replaces the brush with a new FrKM.ErKs, so any earlier brush
        // is dropped.
        set
        {
            color = value;
            brush = new FrKM.ErKs(value);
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

    /// <summary>
    /// Each pattern property returns a new array, so callers may change the result without touching
    /// the shared patterns.
    /// </summary>
    private static double[] SolidPattern
    {
        get
        {
            return new[]{1.0d};
        }
    }

    private static double[] DashedPattern
    {
        get
        {
            return new[]{3.0d, 1.0d};
        }
    }

    private static double[] DashDotPattern
    {
        get
        {
            return new[]{3.0d, 1.0d, 1.0d, 1.0d};
        }
    }

    private static double[] DashDotDotPattern
    {
        get
        {
            return new[]{3.0d, 1.0d, 1.0d, 1.0d, 1.0d, 1.0d};
        }
    }

    private static double[] DottedPattern
    {
        get
        {
            return new[]{1.0d, 1.0d};
        }
    }

    public Stroke(XrKJ.WrKo color, double width) : this(color)
    {
        Width = width;
    }

    public Stroke(XrKJ.WrKo color, double width, Quaratia.Platform.AxDashStyle dashStyle) : this(color)
    {
        Width = width;
        DashStyle = dashStyle;
    }

    /// <summary>
    /// Has no body; the stroke stays usable after calling it.
    /// </summary>
    public void Dispose() {
    }

    public Stroke(XrKJ.WrKo color)
    {
        MiterLimit = 16;
        Color = color;
        Width = 1.0d;
    }

    public Stroke(PrKP.xrK4 brush)
    {
        MiterLimit = 16;
        Brush = brush;
        Width = 1.0d;
    }

    /// <summary>
    /// Because the solid-brush branch then assigns Color, a FrKM.ErKs argument ends up replaced by
    /// a new FrKM.ErKs of the same color. Brush then no longer refers to the object passed in,
    /// which matters for the reference check in Equals.
    /// </summary>
    public Stroke(PrKP.xrK4 brush, double width)
    {
        MiterLimit = 16;
        Width = width;
        Brush = brush;
        var solidBrush = brush as FrKM.ErKs;
        if (solidBrush == null)
        {

        }
        else
        {
            Color = solidBrush.Color;
        }
    }

    /// <summary>
    /// The offset is half the width, so a width of 2 gives an offset of 1.
    /// </summary>
    public static Stroke CreateDashed(XrKJ.WrKo color, double width) {
        Stroke stroke = new Stroke(color, width);
        stroke.DashStyle = Quaratia.Platform.AxDashStyle.Dash;
        stroke.DashOffset = 0.5 * width;
        return stroke;
    }

    public Quaratia.Platform.AxDashStyle DashStyle
    {
        get
        {
            return dashStyle;
        }
        set
        {
            dashStyle = value;
        }
    }

    public Quaratia.Platform.AxDashCap DashCap
    {
        get
        {
            return dashCap;
        }
        set
        {
            dashCap = value;
        }
    }

    public double[] DashPattern
    {
        get
        {
            // Values outside the listed styles throw ArgumentOutOfRangeException. Custom needs a
            // pattern to have been assigned first, because it clones the stored array.
            switch (DashStyle)
            {
                case Quaratia.Platform.AxDashStyle.Solid:
                    return SolidPattern;
                case Quaratia.Platform.AxDashStyle.Dash:
                    return DashedPattern;
                case Quaratia.Platform.AxDashStyle.Dot:
                    return DottedPattern;
                case Quaratia.Platform.AxDashStyle.DashDot:
                    return DashDotPattern;
                case Quaratia.Platform.AxDashStyle.DashDotDot:
                    return DashDotDotPattern;
                case Quaratia.Platform.AxDashStyle.Custom:
                    return (double[])customDashPattern.Clone();
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        set
        {
            // Stores a clone; the pattern is read back only after DashStyle is set to Custom.
            customDashPattern = (double[])value.Clone();
        }
    }

    public Quaratia.Platform.Drawing.LineJoin LineJoin
    {
        get
        {
            return lineJoin;
        }
        set
        {
            lineJoin = value;
        }
    }

    /// <summary>The brush the stroke is drawn with.</summary>
    public PrKP.xrK4 SnaC() {
        return Brush;
    }

    /// <summary>
    /// UnHe, jnH1, ynHR and jnH5 are method forms of the DashStyle, DashCap and LineJoin
    /// properties.
    /// </summary>
    public Quaratia.Platform.AxDashStyle UnHe() {
        return DashStyle;
    }

    public void jnH1(Quaratia.Platform.AxDashStyle value) {
        DashStyle = value;
    }

    /// <summary>The dash pattern; see DashPattern.</summary>
    public double[] qnH3() {
        return DashPattern;
    }

    /// <summary>Stores a copy of the pattern; DashStyle is left as it is.</summary>
    public void hnHF(double[] value) {
        DashPattern = value;
    }

    public void ynHR(Quaratia.Platform.AxDashCap value) {
        DashCap = value;
    }

    public Quaratia.Platform.Drawing.LineJoin jnH5() {
        return LineJoin;
    }

    public Stroke WithOpacity(double opacity) {
        // An opacity within 0.00001 of one returns this same instance, not a copy.
        if (global::MathUtilities.MathExtensions.IsOne(opacity, 0.00001d))
        {
            return this;
        }
        // The copy is built through the brush constructor, so its MiterLimit is the constructor's
        // 16, not this stroke's value.
        Stroke copy = new Stroke(Brush.jnUh(opacity), Width);
        copy.DashCap = DashCap;
        copy.DashPattern = DashPattern;
        copy.DashStyle = DashStyle;
        copy.LineJoin = LineJoin;
        copy.DashOffset = DashOffset;
        return copy;
    }

    /// <summary>
    /// LineJoin is not compared. Brush must be the same object, so two strokes with equal but
    /// separately built brushes are unequal. DashOffset must match exactly, while widths and miter
    /// limits need only agree within 0.00001.
    /// </summary>
    public bool Equals(Stroke other) {
        if (ReferenceEquals(other, null))
        {
            return false;
        }
        if (!(other.Color == Color))
        {
            return false;
        }
        if (!global::MathUtilities.MathExtensions.IsClose(other.Width, Width, 0.00001d))
        {
            return false;
        }
        if (!global::MathUtilities.MathExtensions.IsClose(other.MiterLimit, MiterLimit, 0.00001d))
        {
            return false;
        }
        if (other.DashCap != DashCap)
        {
            return false;
        }
        if (!other.DashPattern.SequenceEqual(DashPattern))
        {
            return false;
        }
        if (other.DashStyle != DashStyle)
        {
            return false;
        }
        if (!ReferenceEquals(other.Brush, Brush))
        {
            return false;
        }
        return other.DashOffset == DashOffset;
    }

    public override bool Equals(object obj) {
        return Equals(obj as Stroke);
    }

    public static bool HaveSameColorAndWidth(object first, object second) {
        // Two nulls or the same object count as equal. A non-null argument that is not a Stroke
        // throws InvalidCastException at the cast.
        if (first == second)
        {
            return true;
        }
        if (second == null || first == null)
        {
            return false;
        }
        if (!(((Stroke)first).Color == ((Stroke)second).Color))
        {
            return false;
        }
        return global::MathUtilities.MathExtensions.IsClose(((Stroke)first).Width, ((Stroke)second).Width, 0.00001d);
    }

    /// <summary>
    /// Only the brush, the doubled width and a halved pattern carry over. Offset, cap, join and
    /// miter limit take the constructor's values. For example, a Dash stroke of width 2 becomes
    /// width 4 with a Custom pattern of {1.5, 0.5}.
    /// </summary>
    public Stroke WithDoubledWidth() {
        double doubledWidth = Width * 2;
        Stroke stroke = new Stroke(Brush, doubledWidth);
        // A single-entry pattern such as Solid's {1} is left alone, and the new stroke keeps its
        // default style.
        if (FHt.jHD.Count<double>(DashPattern) > 1)
        {
            double[] pattern = DashPattern;
            double[] halvedPattern = FHt.jHD.T2ep<double>(FHt.jHD.Select<double, double>(pattern, interval => interval * 0.5));
            stroke.DashStyle = Quaratia.Platform.AxDashStyle.Custom;
            stroke.DashPattern = halvedPattern;
        }
        return stroke;
    }

    private static Dictionary<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>> GetLineStyleStatistics() {
        var statistics = lineStyleStatistics;
        // The table has seven entries and no Solid entry, so the nearest-style search never picks
        // Solid from it.
        if (statistics == null)
        {
            statistics = new Dictionary<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>>();
            statistics[Quaratia.Platform.LineStyle.ShortDash] = GetPatternStatistics(DashedPattern);
            statistics[Quaratia.Platform.LineStyle.Dot] = GetPatternStatistics(DottedPattern);
            statistics[Quaratia.Platform.LineStyle.LongDash] = GetPatternStatistics((double[])l50.i5Q.Wq3A[Quaratia.Platform.LineStyle.LongDash]);
            statistics[Quaratia.Platform.LineStyle.MediumDash] = GetPatternStatistics((double[])l50.i5Q.Wq3A[Quaratia.Platform.LineStyle.MediumDash]);
            statistics[Quaratia.Platform.LineStyle.DashDot] = GetPatternStatistics((double[])l50.i5Q.Wq3A[Quaratia.Platform.LineStyle.DashDot]);
            statistics[Quaratia.Platform.LineStyle.DashDotDot] = GetPatternStatistics((double[])l50.i5Q.Wq3A[Quaratia.Platform.LineStyle.DashDotDot]);
            statistics[Quaratia.Platform.LineStyle.LongDashShortDash] = GetPatternStatistics((double[])l50.i5Q.Wq3A[Quaratia.Platform.LineStyle.LongDashShortDash]);
            lineStyleStatistics = statistics;
        }

        return statistics;
    }

    /// <summary>
    /// Returns (dash mean, gap mean, dash standard deviation, gap standard deviation), treating
    /// even positions as dashes and odd ones as gaps. An odd-length array is not split: its overall
    /// average fills both means and both deviations are zero.
    /// </summary>
    private static Tuple<double, double, double, double> GetPatternStatistics(object pattern) {

        if (((System.Array)pattern).Length % 2 == 1)
        {
            double average = FHt.jHD.Average((IEnumerable<double>)pattern);
            return Tuple.Create(average, average, 0.0, 0.0);
        }

        double[] values = (double[])pattern;
        double dashSum = 0.0;
        double gapSum = 0.0;
        double dashSquareSum = 0.0;
        double gapSquareSum = 0.0;
        // The sum is over each dash-gap pair, and the variance is mean of squares minus squared
        // mean. For example, {3,1,1,1} gives two pairs, a dash mean of 2 and a dash variance of
        // 10/2 - 4 = 1, so a deviation of 1. The gap mean is 1 with a deviation of 0.
        double pairCount = values.Length / 2.0;
        for (int index = 0; index < values.Length; index += 2)
        {
            dashSum += values[index];
            dashSquareSum += values[index] * values[index];
            int gapIndex = index + 1;
            gapSum += values[gapIndex];
            gapSquareSum += values[gapIndex] * values[gapIndex];
        }

        double dashMean = dashSum / pairCount;
        double dashVariance = dashSquareSum / pairCount - dashMean * dashMean;
        double gapMean = gapSum / pairCount;
        double gapVariance = gapSquareSum / pairCount - gapMean * gapMean;
        return Tuple.Create(dashMean, gapMean, Math.Sqrt(dashVariance), Math.Sqrt(gapVariance));
    }

    public static Quaratia.Platform.LineStyle FindClosestLineStyle(object dashPattern) {
        if (dashPattern == null)
        {
            return Quaratia.Platform.LineStyle.Solid;
        }
        // The argument must be an array, or this cast throws.
        if (((System.Array)dashPattern).Length == 0)
        {
            return Quaratia.Platform.LineStyle.Solid;
        }

        Tuple<double, double, double, double> statistics = GetPatternStatistics(dashPattern);
        bool noDashes = global::MathUtilities.MathExtensions.IsZero(statistics.Item1, 0.00001d);
        // A zero gap mean is tested before a zero dash mean, so an all-zero pattern maps to Solid,
        // not None.
        if (global::MathUtilities.MathExtensions.IsZero(statistics.Item2, 0.00001d))
        {
            return Quaratia.Platform.LineStyle.Solid;
        }
        if (noDashes)
        {
            return Quaratia.Platform.LineStyle.None;
        }

        // Means and dash deviation are compared with dash terms weighted double. For example,
        // {6,2} gives (6,2,0,0), which is 2*3+1 = 7 from ShortDash's (3,1,0,0) and 2*5+1 = 11 from
        // Dot's (1,1,0,0). Strict < keeps the first of equal distances, and ShortDash is returned
        // if no distance falls below 100000.
        double closestDistance = 100000.0;
        Quaratia.Platform.LineStyle closestStyle = Quaratia.Platform.LineStyle.ShortDash;
        foreach (KeyValuePair<Quaratia.Platform.LineStyle, Tuple<double, double, double, double>> entry in GetLineStyleStatistics())
        {
            Tuple<double, double, double, double> candidate = entry.Value;
            double distance = 2.0 * Math.Abs(candidate.Item1 - statistics.Item1) + Math.Abs(candidate.Item2 - statistics.Item2) + 2.0 * Math.Abs(candidate.Item3 - statistics.Item3) + Math.Abs(candidate.Item4 - statistics.Item4);
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestStyle = entry.Key;
            }
        }
        return closestStyle;
    }

    /// <summary>
    /// Zero or negative width, or a false result from FHt.jHD.F2en on the pattern, makes the stroke
    /// invisible. After that, a brush that is not FrKM.ErKs counts as visible, and a FrKM.ErKs
    /// brush defers to its color's InZG.
    /// </summary>
    public bool IsInvisible() {
        if (global::MathUtilities.MathExtensions.IsZero(Width, 0.00001d))
        {
            return true;
        }
        if (Width < 0.0)
        {
            return true;
        }
        if (!FHt.jHD.F2en<double>(DashPattern))
        {
            return true;
        }
        var solidBrush = Brush as FrKM.ErKs;
        if (solidBrush == null)
        {
            return false;
        }
        return solidBrush.Color.InZG();
    }
}
}
namespace TextFormatting {
public partial class TextFormat
{
    private Quaratia.Platform.AxStringAlignment horizontalAlignment;
    private Quaratia.Platform.AxStringAlignment verticalAlignment;
    private Quaratia.Platform.AxStringTrimming trimming;

    public static TextFormat Default {
        get {
            // The constructor is given Trimming None, but the lines after it set Trimming to Word,
            // so Default ends with Word trimming and Near for both alignments.
            var format = new TextFormat(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None);
            format.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            format.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Near;
            format.Trimming = Quaratia.Platform.AxStringTrimming.Word;
            return format;
        }
    }

    public Quaratia.Platform.AxStringAlignment HorizontalAlignment
    {
        get
        {
            return horizontalAlignment;
        }
        set
        {
            horizontalAlignment = value;
        }
    }

    public Quaratia.Platform.AxStringAlignment VerticalAlignment
    {
        get
        {
            return verticalAlignment;
        }
        set
        {
            verticalAlignment = value;
        }
    }

    public Quaratia.Platform.AxStringTrimming Trimming
    {
        get
        {
            return trimming;
        }
        set
        {
            trimming = value;
        }
    }
}
}
