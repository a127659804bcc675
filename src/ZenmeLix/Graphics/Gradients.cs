using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Wintellect.PowerCollections;

using ZenmeLix.Math;

namespace ZenmeLix.Graphics
{
    /// <summary>
    /// A base class for defining various colour gradients.
    /// </summary>
    public abstract class Gradient : Shape
    {
        private readonly OrderedBag<GradientStop> _stops;

        public readonly Vector2[] Points;

        /// <summary>
        /// The stops of the gradient, ordered by their offset.
        /// </summary>
        /// <value>The stops.</value>
        public IEnumerable<GradientStop> Stops { get => _stops; set { _stops.Clear(); _stops.AddMany(value); } }

        /// <summary>
        /// How many points are used to construct the gradient.
        /// </summary>
        /// <returns>The point count.</returns>
        protected virtual int PointCount() => 2;


        /// <summary>
        /// Initializes a new instance of the <see cref="Gradient"/> class.
        /// </summary>
        protected Gradient()
        {
            // Ordered by offset only; an ordered bag keeps stops with equal offsets instead of
            // dropping them.
            _stops = new OrderedBag<GradientStop>((x, y) => x.Offset.CompareTo(y.Offset));

            // The array length comes from a virtual call in the constructor, so overrides must not
            // rely on fields of the derived class.
            Points = new Vector2[PointCount()];
        }


        public abstract void Refresh();

        /// <summary>
        /// Adds a copy of the specified stop.
        /// </summary>
        /// <param name="stop">The stop to add.</param>
        public void AddStop(GradientStop stop) => _stops.Add(stop.Clone());

        /// <summary>
        /// Reports the first stop's colour and ignores writes; throws when there are no stops.
        /// </summary>
        public override Color Color { get => _stops[0].Color; set { } }

        /// <summary>
        /// Sets the center point and the end point from the first two entries.
        /// </summary>
        /// <param name="points">The points.</param>
        public virtual void SetPoints(Vector2[] points)
        {
            Center = points[0];
            EndPoint = points[1];
        }

        /// <summary>
        /// Gets or sets the center point.
        /// </summary>
        /// <value>The center.</value>
        public Vector2 Center
        {
            get => Points[0];
            set => Points[0] = value;
        }

        /// <summary>
        /// Gets or sets the point that together with the center point defines the gradient.
        /// </summary>
        /// <value>The point that defines the edge of the gradient.</value>
        public Vector2 EndPoint
        {
            get => Points[1];
            set => Points[1] = value;
        }

        public override bool IsHitTestable => false;

        public override bool IsTransparent => false;

        public override bool IsPath => false;

        public override bool IsGeometric => false;


        /// <summary>
        /// Creates a copy whose stop alphas are divided by the highest stop alpha.
        /// </summary>
        /// <returns>The highest stop alpha.</returns>
        /// <param name="actualColour">The copy with the scaled alphas.</param>
        public override double ExtractOpacity(out Shape actualColour)
        {
            // Throws on an empty stop list; a maximum alpha of zero makes the division below
            // divide by zero.
            var max = Stops.Max(stop => stop.Color.GetAlpha());

            // The alphas are changed on the copy, so this gradient's stops keep their original
            // opacity.
            actualColour = Copy();
            foreach (var gradientStop in ((Gradient)actualColour).Stops)
            {
                var color = gradientStop.Color;
                // Scaled so the most opaque stop becomes fully opaque; e.g. alphas 0.5 and 0.25
                // with max 0.5 become 1 and 0.5.
                var alpha = color.A / max;
                gradientStop.Color = color.WithAlpha(alpha);
            }

            return max;
        }

        /// <summary>
        /// Returns the colour at the specified offset, blending the nearest stops on either side.
        /// </summary>
        /// <returns>The colour.</returns>
        /// <param name="fraction">The offset to evaluate at.</param>
        public Color ColourFor(double fraction)
        {
            var offsetFraction = fraction;

            // Stop offsets are rounded to two decimals, so a match within 0.01 counts as landing
            // on the stop.
            var exact = _stops.FirstOrDefault(p => System.Math.Abs(offsetFraction - p.Offset) < 0.01);
            if (exact != null)
                return exact.Color;

            // Nearest stop strictly before the fraction; stops within 0.01 were already handled as
            // exact matches.
            var below = _stops.Where(p => offsetFraction - p.Offset > 0).OrderBy(p => offsetFraction - p.Offset).FirstOrDefault();
            // Nearest stop strictly after the fraction: differences are negative, so the last in
            // ascending order is closest to zero.
            var above = _stops.Where(p => offsetFraction - p.Offset < 0).OrderBy(p => offsetFraction - p.Offset).LastOrDefault();
            // With no stop on one side the colour clamps to the nearest stop on the other side;
            // with no stops at all, above is null.
            if (below == null)
                return above.Color;

            if (above == null)
                return below.Color;

            // Fraction of the way from below to above; e.g. stops at 0.2 and 0.6 evaluated at 0.5
            // give 0.75. Both offsets differ from the fraction, so the divisor is non-zero.
            var amount = (offsetFraction - below.Offset) / (above.Offset - below.Offset);
            var color = below.Color;
            return color.Lerp(above.Color, amount);
        }

        /// <summary>
        /// Gets the points that the gradient travels between, rescaling the stop offsets
        /// to the range 0 to 1 when they do not already span it.
        /// </summary>
        /// <returns><c>true</c> if the stops were left unchanged.</returns>
        /// <param name="a">The start point.</param>
        /// <param name="b">The end point.</param>
        protected bool NormalizeStops(out Vector2 a, out Vector2 b)
        {
            // Throws on an empty stop list.
            var max = Stops.Max(stop => stop.Offset);
            var min = Stops.Min(stop => stop.Offset);

            a = Center;
            b = EndPoint;
            // Stops already spanning 0 to 1 keep the defining points as they are.
            if (Quaratia.Platform.MathUtil.IsOne(max, 0.00001) && Quaratia.Platform.MathUtil.IsZero(min, 0.00001))
                return true;

            // Coincident stops cannot be rescaled: the divisor below would be zero.
            if (Quaratia.Platform.MathUtil.AreClose(max, min, 0.00001))
                return true;

            // The new points are taken before offsets change, because they depend on the old min
            // and max. E.g. offsets 0.25 to 0.75 move a and b a quarter of the way in from each
            // end.
            a = Interpolation.Lerp(Center, EndPoint, min);
            b = Interpolation.Lerp(Center, EndPoint, max);
            var offsetDiff = max - min;
            foreach (var gradientStop in Stops)
                gradientStop.Offset = (gradientStop.Offset - min) / offsetDiff;

            return false;
        }

        /// <summary>
        /// Transforms the gradient using a matrix.
        /// </summary>
        /// <param name="matrix">The transformation matrix.</param>
        public void Transform(Matrix33 matrix)
        {
            // Every defining point is transformed, including any beyond the center and end point.
            for (var i = 0; i < Points.Length; i++)
                Points[i] = matrix * Points[i];
        }
    }

    /// <summary>
    /// Represents a stop within a gradient: a colour at an offset along the gradient's vector.
    /// </summary>
    public class GradientStop
    {
        private double _offset;
        private Color _color;

        public Vector2[] Points;

        public GradientStop(double offset, Color color)
        {
            Offset = offset;
            Color = color;
        }


        /// <summary>
        /// Gets or sets the offset of the GradientStop along the gradient vector, rounded to two decimals.
        /// </summary>
        /// <value>The offset.</value>
        public double Offset
        {
            get => _offset;
            // Rounding keeps offsets comparable with the 0.01 tolerances used in matching and
            // equality.
            set => _offset = Quaratia.Platform.MathUtil.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Gets or sets color of the GradientStop.
        /// </summary>
        /// <value>The color.</value>
        public Color Color
        {
            get => _color;
            set => _color = value;
        }
            

        public static bool operator ==(GradientStop a, GradientStop b)
        {
            if ((object)a == null)
                return (object)b == null;

            return a.Equals(b);
        }

        public static bool operator !=(GradientStop a, GradientStop b) => !(a == b);


        public override bool Equals(object b) => Equals(b as GradientStop);



        public bool Equals(GradientStop b)
        {
            if (b == null)
                return false;

            if (Color != b.Color)
                return false;

            // Offsets within 0.01 are equal, yet the hash uses the exact offset, so equal stops
            // can hash differently.
            return Quaratia.Platform.MathUtil.AreClose(Offset, b.Offset, 0.01);
        }



        public override int GetHashCode()
        {
            double@object = Offset;
            return@object.GetHashCode() * 397 
                   ^ Color.GetHashCode();
        }


        public GradientStop Clone() => new GradientStop(Offset, Color);

        public GradientStop WithAlpha(byte alpha = byte.MaxValue) => new GradientStop(Offset, Color.WithAlpha(alpha));

        public override string ToString() => GetType().Name
                                             + ">\r\nColor: " + Color.ToString()
                                             + " <\r\nOffset: " + Offset.ToString();
    }
}
