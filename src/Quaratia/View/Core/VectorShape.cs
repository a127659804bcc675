/*
 * Adds stroke and fill state to vector elements and turns it into attribute maps and XML output.
 * UpdateDerivedData lets the shape itself and a bound fill refresh first, then rebuilds the base
 * derived data, then derives a scaled stroke width from the combined transform. The Get*Attributes
 * methods merge stroke or fill pairs into new dictionaries, AddTransformAttribute may add a matrix
 * entry, and SetAttributes writes a map onto a context. WriteStroke writes the width and, when it
 * applies, a dash list scaled by that width.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace Quaratia.View.Core
{
    public abstract class VectorShape : VectorElement
    {
        public double StrokeWidth;
        public double ScaledStrokeWidth;
        private MrSQ.brSm line;
        public Quaratia.Platform.StrokeAlignment Alignment;
        private MrSQ.brSm fill;
        private NrSo.FilterDefinition filter;
        public VrxX.brxf StartMarker;
        public VrxX.brxf EndMarker;
        public double[] DashArray;
        private readonly FillRuleSvg fillRule;
        public erSt.FrSD StyleSheet;
        public double Extent;

        
        public MrSQ.brSm Line
        {
            get { return line; }
            set {
                line = value;
            }
        }

        public MrSQ.brSm Fill
        {
            get { return fill; }
            set {
                fill = value;
            }
        }

        public NrSo.FilterDefinition Filter
        {
            get { return filter; }
            set {
                filter = value;
            }
        }

        public FillRuleSvg FillRule
        {
            get { return fillRule; }
        }

        /// <summary>
        /// Only NonZero and EvenOdd select a named value, but the attribute is written in every
        /// case.
        /// </summary>
        internal static void WriteFillRule(object context, FillRuleSvg rule)
        {
            String ruleName = "";

            if (rule == FillRuleSvg.NonZero)
            {
                ruleName = fraD.xraI.qESJ(442274);
            }
            else if (rule == FillRuleSvg.EvenOdd)
            {
                ruleName = fraD.xraI.qESJ(442256);
            }

            MrnF.Trn1.LcuJ(context, fraD.xraI.qESJ(442292), ruleName);
        }

        protected VectorShape(double magnitude, MrSQ.brSm line, double[] dash,
                          MrSQ.brSm fill, FillRuleSvg fillRule)
        {
            // Defaults to an empty array so DashArray is not null after construction, and
            // WriteStroke can read its Length without a check.
            DashArray = new double[0];
            this.fillRule = fillRule;
            if (dash != null)
            {
                DashArray = dash;
            }
            Line = line;
            Fill = fill;
            StrokeWidth = magnitude;
        }


        public void ResolveStrokeAlignment()
        {
            Alignment = StyleSheet.Oc3u(StyleClass, Geometry + StrokeWidth*0.49);
        }

        public override void UpdateDerivedData(bool updateBounds = true)
        {
            // When this shape also implements that type, it refreshes first, and updateBounds is
            // passed through.
            prVB.NrV0 shape = this as prVB.NrV0;
            if (shape != null)
            {
                shape.znbA(updateBounds);
            }
            // A fill of this type is bound to the current geometry and effects, so it is updated
            // before the base rebuilds Derived.
            IrSB.arS0 boundFill = Fill as IrSB.arS0;
            if (boundFill != null)
            {
                boundFill.qFWW(Geometry, Effects);
            }
            base.UpdateDerivedData(true);
            // With a NaN or near-zero width, or with no transform, there is nothing to scale, so
            // the scaled width equals the raw one.
            if (global::MathUtilities.MathExtensions.IsNaN(StrokeWidth) || global::MathUtilities.MathExtensions.IsZero(StrokeWidth, 0.00001) || Effects == null)
            {
                ScaledStrokeWidth = StrokeWidth;
                return;
            }
            NU7.LU5 transform = Effects.GetCombinedMatrix();
            double scale = transform.k2ct();
            // For non-centered strokes with updateBounds set, StrokeWidth itself is halved, not
            // only the scaled copy.
            if ((Alignment != StrokeAlignment.Centered) & updateBounds)
            {
                StrokeWidth *= 0.5;
            }
            // Multiplies by the square root of the absolute scale; for example, width 2 and scale
            // -9 give 6, and a NaN scale keeps the width as it is.
            ScaledStrokeWidth = (global::MathUtilities.MathExtensions.IsNaN(scale) ? StrokeWidth : (StrokeWidth*Math.Sqrt(Math.Abs(scale))));
        }

        protected Dictionary<String, String> GetLineAttributes(out XElement lineElement)
        {
            Dictionary<String, String> dictionary =
                new Dictionary<String, string>();
            // A missing stroke yields an empty map and a null element rather than an error.
            if (line == null)
            {
                lineElement = null;
                return dictionary;
            }

            // Passes true here and false in GetFillAttributes, which is the only difference
            // between the two methods; the returned pairs are merged into the new dictionary.
            FHt.jHD.n21h<string, string>(dictionary, line.IFWV(true, out lineElement));
            return dictionary;
        }

        protected Dictionary<String, String> GetFillAttributes(out XElement fillElement)
        {
            Dictionary<String, String> dictionary =
                new Dictionary<String, 
                    string>();
            if (fill == null)
            {
                fillElement = null;
                return dictionary;
            }

            FHt.jHD.n21h<string, string>(dictionary,
                                        fill.IFWV(false, out fillElement));
            return dictionary;
        }

        protected void AddTransformAttribute(Dictionary<String, String> attributeMap)
        {
            NU7.LU5 transform;
            if (Effects == null)
            {
                return;
            }
            transform = Effects.GetCombinedMatrix();
            // The entry is set only when G2cb on the combined matrix returns false, and it
            // overwrites any value already stored under that key.
            if (!transform.G2cb())
            {
                attributeMap[fraD.xraI.qESJ(317784)] = 
                    SvgImport.MatrixTransforms.MatrixTransform.FormatMatrix(transform);
            }
        }

        protected static void SetAttributes(Dictionary<String, String> dict,
                                         object context)
        {
            // Writes every pair in the dictionary's enumeration order.
            foreach (String key in dict.Keys)
            {
                MrnF.Trn1.LcuJ(context, key, dict[key]);
            }
        }

        protected void WriteStroke(XElement elem)
        {
            MrnF.Trn1.CcuS(elem, fraD.xraI.qESJ(442314), StrokeWidth);
            // The dash list is written only when it has at least two entries and the width is
            // nonzero, since each entry is multiplied by the width.
            if (DashArray.Length > 1 && !global::MathUtilities.MathExtensions.IsZero(StrokeWidth, 0.00001))
            {
                String text;
                text = string.Join(fraD.xraI.qESJ(3172),
                                   FHt.jHD.Select<double, String>(DashArray,
                                           new kHp.VHP<double, String>(FormatDashValue)));
                MrnF.Trn1.LcuJ(elem, fraD.xraI.qESJ(442342), text);
            }
        }

        private String FormatDashValue(double f)
        {
            // Dash entries are stored relative to the stroke width; for example, 0.5 with width 4
            // writes 2.
            return hUM.aUs.f2Y2(f*StrokeWidth);
        }
    }
}
