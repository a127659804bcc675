/*
 * Describes a filter as an ordered list of primitives that are wired together by named nodes. The
 * list is built either by the static factories or by callers that resolve nodes through
 * ResolveNode. The factories turn a brxf shadow, or a raw matrix, into offset, blur, composite and
 * color-matrix primitives. TryReadShadow and TryReadSpreadShadow go the other way, rebuilding a
 * brxf from the first primitive of each kind. The blur is stored at half the shadow's BlurRadius
 * and doubled on read, so the two directions round-trip. ToXml writes the region and then every
 * primitive in list order.
 */
namespace NrSo
{
    using Quaratia.Platform.Drawing;
    using FHt;
    using fraD;
    using frSq;
    using IrSR;
    using irxv;
    using jrS6;
    using JrSi;
    using Kdn;
    using lrS3;
    using MrSf;
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using VrxX;
    using WrSU;
    using XrKJ;

    public class FilterDefinition
    {
        /// <summary>
        /// Kept in insertion order: the read-back methods use only the first primitive of each
        /// type, and ToXml emits them in this order.
        /// </summary>
        internal readonly List<FilterPrimitive> primitives;
        /// <summary>
        /// Keyed by node name. AddNode overwrites an existing entry, while ResolveNode creates a
        /// new, uniquely named node instead.
        /// </summary>
        private readonly Dictionary<string, FilterNode> nodes;
        public bool Enabled;
        /// <summary>
        /// Bounds written by ToXml. When Sc7D() returns true, fixed values are written instead of
        /// its X, Y, Width and Height.
        /// </summary>
        private DrxM.prxs region;
        /// <summary>
        /// For each base name, holds the last index handed out by CreateUniqueName and the name
        /// built from it. ResolveNode uses that name to find the newest node for the base.
        /// </summary>
        private readonly Dictionary<string, ValueTypes.ValuePair<int, string>> nameCounters;

        internal FilterDefinition()
        {
            this.region = DrxM.prxs.tc7z;
            this.primitives = new List<FilterPrimitive>();
            this.nodes = new Dictionary<string, FilterNode>();
            this.nameCounters = new Dictionary<string, ValueTypes.ValuePair<int, string>>();
        }

        /// <summary>
        /// Indexes start at 0 for a base name with no counter and rise by one per call, so three
        /// calls for the same base use 0, 1 and 2.
        /// </summary>
        private string CreateUniqueName(string baseName)
        {
            int index = 0;
            if (this.nameCounters.ContainsKey(baseName))
            {
                ValueTypes.ValuePair<int, string> counter = this.nameCounters[baseName];
                index = counter.First + 1;
            }
            string name = string.Format(xraI.qESJ(538210), baseName, index);
            this.nameCounters[baseName] = new ValueTypes.ValuePair<int, string>(index, name);
            return name;
        }

        /// <summary>
        /// Reuses the node when it is still free on the requested side, and otherwise registers a
        /// new node under a generated name. With checkConsumer true, a node is reused only while
        /// its Consumer is null; with false, only while its Producer is null.
        /// </summary>
        internal FilterNode ResolveNode(string name, bool checkConsumer)
        {
            if (!this.nodes.ContainsKey(name))
            {
                FilterNode created = new FilterNode();
                created.Name = name;
                this.nodes[name] = created;
                return created;
            }
            // Once a name has been suffixed, lookups go to the most recent generated node rather
            // than the first one, so repeated calls always test the newest node.
            string key = this.nameCounters.ContainsKey(name) ? this.nameCounters[name].Second : name;
            FilterNode node = this.nodes[key];
            if (checkConsumer ? node.Consumer == null : node.Producer == null)
            {
                return node;
            }
            string uniqueName = this.CreateUniqueName(name);
            FilterNode next = new FilterNode();
            next.Name = uniqueName;
            this.nodes[uniqueName] = next;
            return next;
        }

        public bool TryReadShadow(WrKo color, out brxf shadow)
        {
            srxh offset = this.GetOffset();
            List<urSY> composites = jHD.c2ed<urSY>(jHD.S2Eh<urSY>(this.primitives));
            // The color and blur are computed before the composite check and are discarded if it
            // fails.
            this.ApplyColorMatrix(ref color);
            double blurRadius = this.GetBlurRadius();
            // An arithmetic composite whose yc3n node name contains the given text makes the
            // filter unreadable as a plain shadow. The fallback brxf carries the false flag, zero
            // offset, 10 as blur and no color.
            if (jHD.b2eI<urSY>(composites, composite => composite.dc3Y == PorterDuffOperation.Arithmetic && composite.yc3n.Name.Contains(xraI.qESJ(558852))))
            {
                shadow = new brxf(false, 0.0, 0.0, 10.0, 0.0, null);
                return false;
            }
            shadow = new brxf(true, offset.X, offset.Y, blurRadius, 0.0, color);
            return true;
        }

        /// <summary>
        /// Doubles the stored value because the factories store BlurRadius * 0.5: a BlurRadius of 8
        /// is stored as 4 and read back as 8. Returns 0 when there is no blur primitive.
        /// </summary>
        private double GetBlurRadius()
        {
            List<DrSX> blurs = jHD.c2ed<DrSX>(jHD.S2Eh<DrSX>(this.primitives));
            double radius = 0.0;
            if (jHD.F2en<DrSX>(blurs))
            {
                radius = jHD.First<DrSX>(blurs).Oc3g * 2.0;
            }
            return radius;
        }

        /// <summary>
        /// Only the first color-matrix primitive is applied. With none, color is left as passed in.
        /// </summary>
        private void ApplyColorMatrix(ref WrKo color)
        {
            List<IrSu> matrices = jHD.c2ed<IrSu>(jHD.S2Eh<IrSu>(this.primitives));
            if (jHD.F2en<IrSu>(matrices))
            {
                color = jHD.First<IrSu>(matrices).tc3r(color);
            }
        }

        /// <summary>
        /// Falls back to srxh.BcjK when no offset primitive exists.
        /// </summary>
        private srxh GetOffset()
        {
            srxh offset = srxh.BcjK;
            List<DrSd> offsets = jHD.c2ed<DrSd>(jHD.S2Eh<DrSd>(this.primitives));
            if (jHD.F2en<DrSd>(offsets))
            {
                offset = jHD.First<DrSd>(offsets).dc32;
            }
            return offset;
        }

        /// <summary>
        /// Uses the same offset lookup as GetOffset, plus a spread taken from the first morphology
        /// primitive.
        /// </summary>
        public bool TryReadSpreadShadow(WrKo color, out brxf shadow)
        {
            srxh offset = srxh.BcjK;
            List<DrSd> offsets = jHD.c2ed<DrSd>(jHD.S2Eh<DrSd>(this.primitives));
            if (jHD.F2en<DrSd>(offsets))
            {
                offset = jHD.First<DrSd>(offsets).dc32;
            }
            double spread = 0.0;
            List<HrSG> morphologies = jHD.c2ed<HrSG>(jHD.S2Eh<HrSG>(this.primitives));
            if (jHD.F2en<HrSG>(morphologies))
            {
                // For a non-empty list, this test is true exactly when at least one morphology has
                // cc3G set. Flags {false, true} therefore fail, while {false, false} pass.
                if (!jHD.b2eI<HrSG>(morphologies, x => !x.cc3G) || jHD.b2eI<HrSG>(morphologies, x => x.cc3G))
                {
                    shadow = new brxf(false, 0.0, 0.0, 10.0, 0.0, null);
                    return false;
                }
                spread = jHD.First<HrSG>(morphologies).Vc3O;
            }
            // Unlike in TryReadShadow, the color is transformed only after the morphology check
            // has passed.
            this.ApplyColorMatrix(ref color);
            double blurRadius = this.GetBlurRadius();
            shadow = new brxf(true, offset.X, offset.Y, blurRadius, spread, color);
            return true;
        }

        /// <summary>
        /// Overwrites any node of the same name and leaves nameCounters untouched, so ResolveNode
        /// sees no suffix for names added here.
        /// </summary>
        private FilterNode AddNode(string name)
        {
            FilterNode node = new FilterNode();
            node.Name = name;
            this.nodes[name] = node;
            return node;
        }

        /// <summary>
        /// The argument must be a brxf; any other type throws InvalidCastException at the first
        /// cast.
        /// </summary>
        public static FilterDefinition CreateShadow(object a)
        {
            FilterDefinition filter = new FilterDefinition();
            FilterNode source = filter.AddNode(xraI.qESJ(538234));
            FilterNode offsetResult = filter.AddNode(xraI.qESJ(538260));
            filter.AddNode(xraI.qESJ(538298));
            FilterNode compositeResult = filter.AddNode(xraI.qESJ(538324));
            FilterNode blurResult = filter.AddNode(xraI.qESJ(538358));
            // Order matters: the offset feeds the blur, the blurred image is composited Atop the
            // source, and the matrix recolors that result.
            filter.primitives.Add(new DrSd { Input = source, Result = offsetResult, dc32 = ((brxf) a).kc2q() });
            filter.primitives.Add(new DrSX { Input = offsetResult, Result = blurResult, Oc3g = ((brxf) a).BlurRadius * 0.5 });
            filter.primitives.Add(new urSY { yc3n = blurResult, Input = source, Result = compositeResult, dc3Y = PorterDuffOperation.Atop });
            // This is 1/255, so a channel value of 255 becomes 1.0 and 128 becomes about 0.502.
            double scale = 0.00392156862745098;
            WrKo color = ((brxf) a).Color;
            IrSu matrix = new IrSu();
            matrix.Input = compositeResult;
            // Only the last column of the first three rows and the fourth entry of the last row
            // are nonzero. The first three outputs are therefore constants taken from the shadow
            // color, and the fourth is the fourth input scaled by the color's A.
            matrix.ec37 = new double[][]
            {
                new double[] { 0.0, 0.0, 0.0, 0.0, color.R * scale },
                new double[] { 0.0, 0.0, 0.0, 0.0, color.lnQH() * scale },
                new double[] { 0.0, 0.0, 0.0, 0.0, color.B * scale },
                new double[] { 0.0, 0.0, 0.0, color.A * scale, 0.0 }
            };
            filter.primitives.Add(matrix);
            return filter;
        }

        internal void SetRegion(DrxM.prxs a)
        {
            this.region = a;
        }

        public static FilterDefinition CreateBlurredOffset(object a)
        {
            FilterDefinition filter = new FilterDefinition();
            FilterNode source = filter.AddNode(xraI.qESJ(538234));
            FilterNode offsetResult = filter.AddNode(xraI.qESJ(538260));
            filter.primitives.Add(new DrSd { Input = source, Result = offsetResult, dc32 = ((brxf) a).kc2q() });
            // This blur primitive gets no Result node, unlike the one in CreateShadow.
            filter.primitives.Add(new DrSX { Input = offsetResult, Oc3g = ((brxf) a).BlurRadius * 0.5 });
            return filter;
        }

        public static FilterDefinition CreateColorMatrix(object a)
        {
            FilterDefinition filter = new FilterDefinition();
            FilterNode input = filter.AddNode(xraI.qESJ(538390));
            // Expects an object[] holding at least four double[] rows. Extra entries are ignored,
            // and fewer rows throw IndexOutOfRangeException. The row arrays are referenced rather
            // than copied, so later changes to them show in the matrix.
            object[] rows = (object[]) a;
            double[][] matrix = new double[][] { (double[]) rows[0], (double[]) rows[1], (double[]) rows[2], (double[]) rows[3] };
            filter.primitives.Add(new IrSu { Input = input, ec37 = matrix });
            return filter;
        }

        /// <summary>
        /// Moves a toward zero by b and clamps at zero. With b = 2, a = 5 gives 3, a = -5 gives -3,
        /// and a = 1 gives 0.
        /// </summary>
        private static double ShrinkTowardZero(double a, double b)
        {
            if (Math.Abs(a) < b)
            {
                return 0.0;
            }
            if (a > 0.0)
            {
                return (a - b);
            }
            return (a + b);
        }

        public XElement ToXml()
        {
            XElement element = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + xraI.qESJ(287336));
            // The two branches write the same four attribute names; only the values and the final
            // attribute's value differ.
            if (this.region.Sc7D())
            {
                MrnF.Trn1.Ucuy(element, xraI.qESJ(80440), -0.5);
                MrnF.Trn1.Ucuy(element, xraI.qESJ(80446), -0.5);
                MrnF.Trn1.Ucuy(element, xraI.qESJ(80452), 2.0);
                MrnF.Trn1.Ucuy(element, xraI.qESJ(80466), 2.0);
                MrnF.Trn1.LcuJ(element, xraI.qESJ(538420), xraI.qESJ(538446));
            }
            else
            {
                MrnF.Trn1.Fcu5(element, xraI.qESJ(80440), this.region.X);
                MrnF.Trn1.Fcu5(element, xraI.qESJ(80446), this.region.Y);
                MrnF.Trn1.Fcu5(element, xraI.qESJ(80452), this.region.Width);
                MrnF.Trn1.Fcu5(element, xraI.qESJ(80466), this.region.Height);
                MrnF.Trn1.LcuJ(element, xraI.qESJ(538420), xraI.qESJ(537764));
            }
            Quaratia.View.Core.VectorElement.SetUniqueName(element, xraI.qESJ(287336));
            // Child elements appear in the order the primitives were added.
            foreach (FilterPrimitive primitive in this.primitives)
            {
                element.Add(primitive.ToXml());
            }
            return element;
        }
    }
}
