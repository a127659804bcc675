/*
 * Defines the base types for SVG elements and shapes. Each element holds raw data, bounds and an
 * optional transform, and Prepare derives TransformedBounds from them. Shapes add stroke, fill,
 * filter, dash and alignment settings. A shape's Prepare runs shape-specific and gradient
 * preparation, then the base step, then a stroke width scaled by the transform. Helper methods
 * gather stroke and fill attributes into dictionaries and write each entry to an output object
 * through eM1l, and NextId is a static counter shared by every element.
 */
using SvgElements;

namespace SvgElements
{
	public abstract class SvgElement: bAaI.rAaV
	{
        /// <summary>
        /// Shared by every SvgElement instance and advanced only through NextId.
        /// </summary>
        private static int idCounter;

        private string id;

        public string Data;

        public UAun.dAuv TransformedBounds;

        public global::Geometry.Rect Bounds;

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        private SvgImport.Transforms.SvgTransform transform;

        public SvgImport.Transforms.SvgTransform Transform
        {
            get
            {
                return transform;
            }
            set
            {
                transform = value;
            }
        }

        public static int NextId
        {
            get
            {
                // Reading this property changes state: the counter is incremented before it is
                // returned, so the first read gives 1, the next 2, and so on.
                idCounter++;
                return idCounter;
            }
        }

        /// <summary>
        /// Bounds and Transform must already be set, because TransformedBounds is built from both.
        /// Overrides call this as their base step.
        /// </summary>
        public virtual void Prepare(bool validate = true)
        {
            TransformedBounds = new UAun.dAuv(Bounds, Transform);
        }

        public static string AssignId(object x, object prefix)
        {
            // The prefix is cast to string, so a non-string prefix throws. For example, with
            // prefix "p" and a counter at 4, text becomes "p5".
            string text = (string)prefix + NextId.ToString();
            oM1j.fM1T.eM1l(x, lLQ0.ELQe.ULf1(52506), text);
            return text;
        }

        public static readonly System.Xml.Linq.XNamespace SvgNamespace;

        public static readonly System.Xml.Linq.XNamespace CustomNamespace;

        public static readonly System.Xml.Linq.XNamespace XlinkNamespace;

        protected SvgElement()
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// Each namespace is built from a looked-up string through the implicit
        /// string-to-XNamespace conversion.
        /// </summary>
        static SvgElement()
        {
            dLvA.DLvO.MTTr();
            SvgNamespace = lLQ0.ELQe.ULf1(428680);
            CustomNamespace = lLQ0.ELQe.ULf1(428736);
            XlinkNamespace = lLQ0.ELQe.ULf1(428796);
        }
	}
}
namespace SvgShapes
{
	public abstract class SvgShape: SvgElement
	{
		public double StrokeWidth;

		public double ScaledStrokeWidth;

		private oMML.kMMq stroke;

		private oMML.kMMq fill;

		private xMMo.uMMh filter;

		public Dast.Effects.Shadow StartMarker;

		public Dast.Effects.Shadow EndMarker;

		public double[] StrokeDashArray;

		private readonly Quaratia.Platform.Drawing.FillRuleSvg fillRule;

		public Quaratia.Platform.StrokeAlignment StrokeAlignment;

		public yMqd.kMqt StrokeAlignmentResolver;

		public double Opacity;

		public oMML.kMMq Fill
		{
			get
			{
				return fill;
			}
			set
			{
				fill = value;
			}
		}

		public xMMo.uMMh Filter
		{
			get
			{
				return filter;
			}
			set
			{
				filter = value;
			}
		}

		public oMML.kMMq Stroke
		{
			get
			{
				return stroke;
			}
			set
			{
				stroke = value;
			}
		}

		public Quaratia.Platform.Drawing.FillRuleSvg FillRule
		{
			get
			{
				return fillRule;
			}
		}

		internal static void WriteFillRule(object x, Quaratia.Platform.Drawing.FillRuleSvg a)
		{
			string text;
			if (a == Quaratia.Platform.Drawing.FillRuleSvg.EvenOdd)
			{
				text = lLQ0.ELQe.ULf1(428856);
			}
			else if (a == Quaratia.Platform.Drawing.FillRuleSvg.NonZero)
			{
				text = lLQ0.ELQe.ULf1(428874);
			}
			else
			{
				// Any fill rule other than EvenOdd or NonZero writes an empty value.
				text = "";
			}
			oM1j.fM1T.eM1l(x, lLQ0.ELQe.ULf1(428892), text);
		}

		protected SvgShape(double strokeWidth, oMML.kMMq stroke, double[] strokeDashArray, oMML.kMMq fill, Quaratia.Platform.Drawing.FillRuleSvg fillRule)
		{
			dLvA.DLvO.MTTr();
			// Starting with an empty array means a null argument still leaves StrokeDashArray
			// non-null, which WriteStrokeDetails relies on when it reads Length.
			StrokeDashArray = new double[0];
			StrokeWidth = strokeWidth;
			Stroke = stroke;
			Fill = fill;
			this.fillRule = fillRule;
			if (strokeDashArray == null)
			{
				return;
			}
			StrokeDashArray = strokeDashArray;
		}

		public void UpdateStrokeAlignment()
		{
			// The bounds passed to the resolver are widened by StrokeWidth * 0.49, so a width of 2
			// adds 0.98. StrokeAlignmentResolver must be assigned before this call.
			StrokeAlignment = StrokeAlignmentResolver.cMqo(Data, Bounds + StrokeWidth * 0.49);
		}

		public override void Prepare(bool validate = true)
		{
			if (this is KAKc.HAKN shape)
			{
				shape.cAKT(validate);
			}
			if (Fill is BMMT.yMMH gradient)
			{
				gradient.KFcQ(Bounds, Transform);
			}
			base.Prepare(validate);
			// A NaN width, a width within 1e-05 of zero, or a missing transform leaves the width
			// unscaled.
			if (global::Utilities.Numerics.NumericExtensions.IsNaN(StrokeWidth) || global::Utilities.Numerics.NumericExtensions.IsZero(StrokeWidth, 1e-05) || Transform == null)
			{
				ScaledStrokeWidth = StrokeWidth;
				return;
			}
			global::Geometry.Matrix matrix = Transform.GetCombinedMatrix();
			double determinant = matrix.RVKo();
			if (StrokeAlignment != Quaratia.Platform.StrokeAlignment.Centered && validate)
			{
				// StrokeWidth itself is halved, so every call with validate true on a non-centred
				// stroke halves it again.
				StrokeWidth *= 0.5;
			}
			// The square root of the absolute determinant gives the transform's average linear
			// scale. A uniform scale of 3 has a determinant of 9, so a width of 2 becomes 6.
			ScaledStrokeWidth = global::Utilities.Numerics.NumericExtensions.IsNaN(determinant) ? StrokeWidth : StrokeWidth * System.Math.Sqrt(System.Math.Abs(determinant));
		}

		protected System.Collections.Generic.Dictionary<string, string> GetStrokeAttributes(out System.Xml.Linq.XElement result)
		{
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			// A null Stroke yields an empty dictionary and a null result. Otherwise the entries
			// returned by sFcm(true, …) are added to the dictionary. GetFillAttributes does the
			// same for Fill, but passes false.
			if (Stroke == null)
			{
				result = null;
			}
			else
			{
				eVaz.mVap.QV6r(dictionary, Stroke.sFcm(true, out result));
			}
			return dictionary;
		}

		protected System.Collections.Generic.Dictionary<string, string> GetFillAttributes(out System.Xml.Linq.XElement result)
		{
			System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
			if (Fill == null)
			{
				result = null;
			}
			else
			{
				eVaz.mVap.QV6r(dictionary, Fill.sFcm(false, out result));
			}
			return dictionary;
		}

		protected void AddTransformAttribute(System.Collections.Generic.Dictionary<string, string> dictionary)
		{
			if (Transform == null)
			{
				return;
			}
			global::Geometry.Matrix matrix = Transform.GetCombinedMatrix();
			// The transform attribute is written only when UVKw returns false for the combined
			// matrix.
			if (!matrix.UVKw())
			{
				dictionary[lLQ0.ELQe.ULf1(325720)] = SvgImport.Transforms.MatrixTransform.FormatMatrix(matrix);
			}
		}

		protected static void WriteAttributes(System.Collections.Generic.Dictionary<string, string> dictionary, object x)
		{
			foreach (string current in dictionary.Keys)
			{
				oM1j.fM1T.eM1l(x, current, dictionary[current]);
			}
		}

		protected void WriteStrokeDetails(System.Xml.Linq.XElement x)
		{
			oM1j.fM1T.FM1S(x, lLQ0.ELQe.ULf1(428914), StrokeWidth);
			// Dashes are written only when there are at least two entries and a non-zero width.
			if (StrokeDashArray.Length <= 1 || global::Utilities.Numerics.NumericExtensions.IsZero(StrokeWidth, 1e-05))
			{
				return;
			}
			// Each dash value is multiplied by StrokeWidth: [2, 1] with a width of 3 gives 6 and
			// 3, joined by the looked-up separator.
			string text = string.Join(lLQ0.ELQe.ULf1(3172), eVaz.mVap.Select(StrokeDashArray, FormatDashValue));
			oM1j.fM1T.eM1l(x, lLQ0.ELQe.ULf1(428942), text);
		}

		private string FormatDashValue(double dashValue)
		{
			// The invariant-culture formatting keeps the decimal separator independent of the
			// machine's locale.
			return EVXj.StringExtensions.ToInvariantString(dashValue * StrokeWidth);
		}
	}
}
