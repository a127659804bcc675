/*
 * Two abstract base classes for drawing elements: CWidgetBase holds an id, a geometry and an
 * optional transform, and CPathDataCommon adds stroke, fill and fill rule and writes them out as
 * XML attributes. Recalculate is the shared step. The derived class first refreshes its stroke and
 * any transformable fill, then the base rebuilds TransformedGeometry from Geometry and Transform,
 * and last the stroke width is scaled by the transform. Ids for written elements come from one
 * static counter that all instances share, so each new id uses the next number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace sxQR
{
    using gxqi;
    using Kxaq;
    using PxQv;
    using UxQM;

    public abstract class CWidgetBase : NxQ2
    {
        private string id;

        public string ReferenceName;

        private nxa7 transform;

        public xxQi TransformedGeometry;

        public Qxqy Geometry;

        private bool processed;

        public static readonly XNamespace PrimaryNamespace;

        public static readonly XNamespace SecondaryNamespace;

        public static readonly XNamespace TertiaryNamespace;

        private static int idCounter;

        public string Id
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public nxa7 Transform
        {
            get
            {
                return this.transform;
            }
            set
            {
                this.transform = value;
            }
        }

        public virtual void Recalculate(bool full = true)
        {
            // TransformedGeometry is rebuilt from the current Geometry and Transform on every
            // call, so both should be set before Recalculate runs.
            this.TransformedGeometry = new xxQi(this.Geometry, this.Transform);
        }

        /// <summary>
        /// Marks the element as taken over by an import, so it is not converted a second time.
        /// </summary>
        public void SetProcessed(bool value)
        {
            this.processed = value;
        }

        public static int NextIdNumber
        {
            get
            {
                // Pre-increments the shared counter, so the first id number is 1 and each read
                // uses up a number even if the result is ignored.
                return CWidgetBase.idCounter = CWidgetBase.idCounter + 1;
            }
        }

        /// <summary>
        /// Combines the string prefix with the next counter number (prefix "p" with the counter at
        /// 4 gives "p5"), writes it as an attribute on element and returns it; the instance Id
        /// property is not changed.
        /// </summary>
        public static string AssignNewId(object element, object prefix)
        {
            int number = CWidgetBase.NextIdNumber;
            string newId = (string)prefix + number.ToString();
            Nxuv.vxu2.DWRv(element, wxDc.FxDB.bJku(53662), newId);
            return newId;
        }

        protected CWidgetBase()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// The three namespaces, in the order of build A's SvgElement (428680, 428736, 428796) and
        /// build B's VectorElement (442080, 442136, 442196). The first two are C's SvgImage's
        /// namespaces (442158 for the element prefix 529060, 442214 for 529720); the third is a
        /// hidden string whose build C id is not known, so it is left unset. dBc writes
        /// SecondaryNamespace where A's HtmlWriter writes CustomNamespace.
        /// </summary>
        static CWidgetBase()
        {
            VxDz.txDm.oWct5B();
            PrimaryNamespace = wxDc.FxDB.bJku(442158);
            SecondaryNamespace = wxDc.FxDB.bJku(442214);
        }
    }
}


namespace FxQy
{
    using Quaratia.Platform;
    using Quaratia.Platform.Drawing;

    using sxQR;

    using SxaK;
    using VxaU;
    using Uxqk;

    public abstract class CPathDataCommon : CWidgetBase
    {
        public double StrokeWidth;

        public double RenderedStrokeWidth;

        private txaS strokeFill;

        private txaS fill;

        private SvgFilters.SvgFilter filter;

        public uxqN StrokeStyle;

        public uxqN FillStyle;

        public double[] StrokeDashArray;

        private readonly FillRuleSvg fillRule;

        public StrokeAlignment StrokeAlignment;

        public yxah.Bxac StrokeAlignmentSource;

        public double Opacity;

        public txaS StrokeFill
        {
            get
            {
                return this.strokeFill;
            }
            set
            {
                this.strokeFill = value;
            }
        }

        public txaS Fill
        {
            get
            {
                return this.fill;
            }
            set
            {
                this.fill = value;
            }
        }

        public SvgFilters.SvgFilter Filter
        {
            get
            {
                return this.filter;
            }
            set
            {
                this.filter = value;
            }
        }

        public FillRuleSvg FillRule
        {
            get
            {
                return this.fillRule;
            }
        }

        /// <summary>
        /// Maps the two known fill rules to their attribute text. Any other value leaves value at
        /// its initial literal, and the attribute is still written.
        /// </summary>
        internal static void WriteFillRule(object element, FillRuleSvg fillRule)
        {
            string value = "";
            if (fillRule == FillRuleSvg.Nonzero)
            {
                value = wxDc.FxDB.bJku(442352);
            }
            else if (fillRule == FillRuleSvg.EvenOdd)
            {
                value = wxDc.FxDB.bJku(442334);
            }
            Nxuv.vxu2.DWRv(element, wxDc.FxDB.bJku(442370), value);
        }

        protected CPathDataCommon(double strokeWidth, txaS strokeFill, double[] strokeDashArray, txaS fill, FillRuleSvg fillRule)
        {
            VxDz.txDm.oWct5B();
            // Defaults to an empty array, so a null argument never leaves StrokeDashArray null;
            // WriteStrokeAttributes reads its Length with no null check.
            this.StrokeDashArray = new double[0];
            this.StrokeWidth = strokeWidth;
            this.StrokeFill = strokeFill;
            this.Fill = fill;
            this.fillRule = fillRule;
            if (strokeDashArray != null)
            {
                this.StrokeDashArray = strokeDashArray;
            }
        }

        public void UpdateStrokeAlignment()
        {
            // Passes the result of Geometry plus just under half the stroke width (width 2 adds
            // 0.98), together with ReferenceName, to the alignment source, so Geometry and
            // StrokeWidth must be set first.
            this.StrokeAlignment = this.StrokeAlignmentSource.iWiL(this.ReferenceName, this.Geometry + this.StrokeWidth * 0.49);
        }

        public override void Recalculate(bool full = true)
        {
            // Paths re-stroke and transformable fills take the current geometry and transform
            // before base.Recalculate rebuilds TransformedGeometry.
            vxQD.Path shape = this as vxQD.Path;
            if (shape != null)
            {
                shape.Stroke(full);
            }
            rxaD.wxae transformableFill = this.Fill as rxaD.wxae;
            if (transformableFill != null)
            {
                transformableFill.uChe(this.Geometry, this.Transform);
            }
            base.Recalculate(true);
            // A NaN or near-zero width (tolerance 1e-5), or no transform, keeps the rendered width
            // equal to StrokeWidth and skips the alignment step below.
            if (global::Shared.Numerics.NumberExtensions.IsNaN(this.StrokeWidth) || global::Shared.Numerics.NumberExtensions.IsZero(this.StrokeWidth, 1e-05) || this.Transform == null)
            {
                this.RenderedStrokeWidth = this.StrokeWidth;
                return;
            }
            global::Geometry.AffineTransform matrix = this.Transform.QWa7();
            double determinant = matrix.Determinant();
            // For a non-centered alignment on a full recalculation, StrokeWidth itself is halved
            // before scaling, so this stored field changes and is not just the rendered copy.
            if (this.StrokeAlignment != StrokeAlignment.Centered && full)
            {
                this.StrokeWidth = this.StrokeWidth * 0.5;
            }
            if (global::Shared.Numerics.NumberExtensions.IsNaN(determinant))
            {
                this.RenderedStrokeWidth = this.StrokeWidth;
            }
            else
            {
                // Scales by the square root of the area factor: a uniform scale of 2 gives
                // determinant 4, so width 3 renders as 6; Abs keeps mirrored transforms (negative
                // determinant) valid.
                this.RenderedStrokeWidth = this.StrokeWidth * Math.Sqrt(Math.Abs(determinant));
            }
        }

        protected System.Collections.Generic.Dictionary<string, string> GetStrokeAttributes(out XElement pattern)
        {
            System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
            if (this.StrokeFill == null)
            {
                // With no stroke paint, the dictionary is empty and pattern is null. Otherwise the
                // paint's TCha, called with true for stroke, sets pattern and its result goes to
                // kT45 with the dictionary.
                pattern = null;
            }
            else
            {
                Wgh.zgc.kT45<string, string>(dictionary, this.StrokeFill.TCha(true, out pattern));
            }
            return dictionary;
        }

        protected System.Collections.Generic.Dictionary<string, string> GetFillAttributes(out XElement pattern)
        {
            System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>();
            if (this.Fill == null)
            {
                pattern = null;
            }
            else
            {
                // Same as the stroke case, but TCha gets false to mark a fill paint.
                Wgh.zgc.kT45<string, string>(dictionary, this.Fill.TCha(false, out pattern));
            }
            return dictionary;
        }

        protected void AddTransformAttribute(System.Collections.Generic.Dictionary<string, string> attributes)
        {
            if (this.Transform != null)
            {
                global::Geometry.AffineTransform matrix = this.Transform.QWa7();
                // Identity matrices are skipped, so an untransformed element gets no transform
                // attribute.
                if (!matrix.IsIdentity())
                {
                    attributes[wxDc.FxDB.bJku(317948)] = Txaa.Txau.YWaH(matrix);
                }
            }
        }

        protected static void WriteAttributes(System.Collections.Generic.Dictionary<string, string> attributes, object element)
        {
            System.Collections.Generic.Dictionary<string, string>.KeyCollection.Enumerator enumerator = attributes.Keys.GetEnumerator();
            try
            {
                // Writes every key with its value onto element, in the dictionary's enumeration
                // order.
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    Nxuv.vxu2.DWRv(element, current, attributes[current]);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        protected void WriteStrokeAttributes(XElement element)
        {
            // The stroke width is always written, even when it is zero.
            Nxuv.vxu2.JWRy(element, wxDc.FxDB.bJku(442392), this.StrokeWidth);
            // A dash array is written only when it has more than one entry and the stroke width is
            // not near zero. Each entry goes through FormatDashLength and the results are joined
            // with a separator.
            if (this.StrokeDashArray.Length > 1 && !global::Shared.Numerics.NumberExtensions.IsZero(this.StrokeWidth, 1e-05))
            {
                string dashArray = string.Join(wxDc.FxDB.bJku(3172), Wgh.zgc.Select<double, string>((IEnumerable<double>)this.StrokeDashArray, new YgM.igb<double, string>(this.FormatDashLength)));
                Nxuv.vxu2.DWRv(element, wxDc.FxDB.bJku(442420), dashArray);
            }
        }

        private string FormatDashLength(double length)
        {
            // Dash entries are relative to the stroke width: [2, 1] with width 3 becomes lengths 6
            // and 3, as culture-formatted strings.
            return global::MelsaVan.StringExtensions.ToCultureString(length * this.StrokeWidth);
        }
    }
}
