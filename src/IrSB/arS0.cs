/*
 * Keeps a sorted list of SrVL stops, a flag and an optional local transform, read from one or more
 * XElements and written back as child elements. vcik fills all three state fields through rciJ and
 * qci4, and qFWW later hands DFWx the combined matrix. kciA writes the stops as child elements
 * under a parent and returns a two-key dictionary that points at that parent. Dcid, VFW5 and vFWQ
 * read or recolor the same list.
 */
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using DrxM;
using Quaratia.View.Core;
using erSr;
using MrSQ;
using MrnF;
using XrKJ;
using NU7;
using MathUtilities;
using jrVc;
using hUM;
namespace IrSB
{
    public abstract class arS0 : brSm
    {
        /// <summary>
        /// Set only by vcik; while it stays false, qFWW makes an extra DFWx call with the context's
        /// matrix.
        /// </summary>
        protected bool lcis;
        protected SvgImport.Transforms.Transform Wcix;
        /// <summary>
        /// Kept sorted by gnNW, because qci4 re-sorts the whole list after each element it adds.
        /// </summary>
        protected readonly List<SrVL> Pci9;
        protected arS0()
        {
            Pci9 = new List<SrVL>();
        }
        internal abstract void DFWx(LU5 transform);
        protected static XAttribute rciJ(object attributeName, IEnumerable<XElement> elements)
        {
            // Searches the elements in order and returns the first one's attribute with that name,
            // or null when none has it or the sequence is empty.
            var result = elements.Select(element => element.Attribute((XName)(string)attributeName)).FirstOrDefault(found => found != null); return result;
        }
        protected static void qci4(object source, List<SrVL> stops)
        {
            // Each stop gets its color and alpha from a style built from the stop element's
            // unprefixed and selected-namespace attributes, and turns Black when the color is
            // blank. ToDictionary throws if two kept attributes share a local name.
            var ns = ((XElement) source).Name.Namespace; var stopElements = ((XContainer) source).Elements(ns + fraD.xraI.qESJ(531988)); foreach (var stopElement in stopElements) { var stop = new SrVL(erSr.BrSy.pcRc(stopElement.Attribute((XName) fraD.xraI.qESJ(219046))), WrKo.znLg()); var attributes = from attribute in stopElement.Attributes() where attribute.Name.NamespaceName.Contains(fraD.xraI.qESJ(529642)) || attribute.Name.NamespaceName.Equals("") || attribute.Name.NamespaceName.Contains(fraD.xraI.qESJ(270930)) select attribute; var style = new SvgImport.Attributes.SvgAttributeSet(); style.Values = attributes.ToList().ToDictionary(k => k.Name.LocalName, v => v.Value); style.ApplyStyle(); var color = style.GetValue(fraD.xraI.qESJ(538146)); if (!string.IsNullOrWhiteSpace(color)) { stop.Color = erSr.BrSy.ScRn(color); var alpha = style.GetValue(fraD.xraI.qESJ(538170)); if (!string.IsNullOrWhiteSpace(alpha)) { stop.Color = stop.Color.WithAlpha(erSr.BrSy.UcRE(alpha, true)); } } else { stop.Color = WrKo.Black; } stops.Add(stop); } stops.Sort((x, y) => x.gnNW().CompareTo(y.gnNW())); }
        internal virtual void qFWW(prxs context, SvgImport.Transforms.Transform parentTransform)
        {
            // This runs before the combined call below, so a derived class sees two DFWx calls
            // when the flag is false.
            if ((!(lcis))) { DFWx(context.qFWI()); }
            // The parent's combined matrix is multiplied in before Wcix's local matrix; either
            // step is skipped when its transform is null.
            LU5 transform = LU5.s2Ii(); if ((parentTransform != null)) { transform *= parentTransform.GetCombinedMatrix(); } if ((Wcix != null)) { transform *= Wcix.LocalMatrix; } DFWx(transform);
        }
        protected IEnumerable<SrVL> Dcid (double opacity)
        {
            // When opacity is within 1e-05 of one, the new list shares Pci9's SrVL instances, so
            // changing those stops also changes Pci9.
            IEnumerable<SrVL> stops = (MathExtensions.IsOne(opacity, 1e-05)) ? new List<SrVL>(Pci9) : Pci9.Select(stop => new SrVL(stop.gnNW(), stop.Color.WithAlpha(opacity))).ToList(); return stops;
        }
        protected static void vcik(IEnumerable<XElement> elements, object target)
        {
            // The flag keeps its earlier value when no element carries the attribute. Stops from
            // every element are merged into one list.
            var flagAttribute = rciJ(fraD.xraI.qESJ(537718), elements); string value; if ((flagAttribute != null)) { value = erSr.BrSy.bcRq(flagAttribute,""); ((arS0)target).lcis = !aUs.D2qK(value) && value.Trim().Equals(fraD.xraI.qESJ(537764)); } foreach (var element in elements) { qci4(element, ((arS0) target).Pci9); } var matrixAttribute = rciJ(fraD.xraI.qESJ(537796), elements); if ((matrixAttribute != null)) { ((arS0)target).Wcix = erSr.BrSy.GclN(erSr.BrSy.bcRq(matrixAttribute, "")); }
        }
        public override WrKo VFW5()
        {
            WrKo color = WrKo.Black;
            // Returns the color of the first stop placed above 0. Otherwise it returns the last
            // stop's color, or Black if there are no stops. For stops (0, A) and (0.5, B) the
            // result is B.
            foreach (var stop in Pci9) { color = stop.Color; if (stop.gnNW() > 0) { break; } }
            return color;
        }
        internal override void vFWQ(double factor)
        {
            // Recolors the shared stops in place, so copies from Dcid made at opacity one change
            // as well.
            foreach (var stop in Pci9) { stop.Color = kci5(factor, stop.Color); }
        }
        protected Dictionary <string, string> kciA (bool primary, XElement parent, string id)
        {
            string reference = VectorElement.SetUniqueName(parent, id); 
            // Neighboring stops within 1e-05 in position and equal in color collapse to the
            // earlier one. For (0,A),(0,A),(0.5,B) only two elements are written. The primary flag
            // decides which key gets the wrapped reference and which gets the fixed value.
            if ((FHt.jHD.F2en(Pci9))) { var current = Pci9.First(); var merged = new List<SrVL>(); foreach (var stop in Pci9.Skip(1)) { if ((!(MathExtensions.IsClose(stop.gnNW(), current.gnNW(), 1e-05) && stop.Color == current.Color))) { merged.Add(current); current = stop; } } merged.Add(current); foreach (var item in merged) { var stopElement = new XElement(VectorElement.StandardNamespace + fraD.xraI.qESJ(531988)); VectorElement.SetUniqueName(stopElement, fraD.xraI.qESJ(538198)); Trn1.LcuJ(stopElement, fraD.xraI.qESJ(538146), item.Color.anQS()); if ((!(MathExtensions.IsOne(item.Color.tnQW(), 1e-05)))) { Trn1.CcuS(stopElement, fraD.xraI.qESJ(538170), item.Color.tnQW()); } Trn1.CcuS(stopElement, fraD.xraI.qESJ(219046), item.gnNW()); parent.Add(stopElement); } } string valueKey, noneKey; if ((primary)) { valueKey = fraD.xraI.qESJ(532500); noneKey = fraD.xraI.qESJ(270808); } else { noneKey = fraD.xraI.qESJ(532500); valueKey = fraD.xraI.qESJ(270808); } Dictionary<string, string> result = new Dictionary<string, string>(); result[valueKey] = fraD.xraI.qESJ(530058) + reference + fraD.xraI.qESJ(22070); result[noneKey] = fraD.xraI.qESJ(271030); 
            return result;
        }
        protected static double Cci6(List<XElement> elements, object attributeName, double fallback)
        {
            // Any element in the list may supply the attribute; the first match is parsed.
            var attribute = rciJ(attributeName, elements); if ((attribute != null)) { return erSr.BrSy.pcRc(attribute); } return fallback; 
        }
    }
}
