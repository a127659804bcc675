/*
 * Builds a filter as an ordered list of steps (QMMk) linked through named nodes, and converts it
 * to and from a Dast.Effects.Shadow. The static factories hMMZ, KMMu and cMMK each create a fresh
 * instance, register nodes with AddNode and append steps in pipeline order. eMMv and gMMW go the
 * other way, reading the first offset, blur and color-matrix steps back into a shadow, or
 * returning false when the steps don't fit that shape. jMMa writes the steps, in list order, as
 * children of one SVG-namespace element whose region attributes come from sMMS. RMMf hands out
 * nodes by name and creates a versioned node when the existing one is already taken.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using dMMP;
using System.Collections.Generic;

namespace xMMo
{
    public class uMMh
    {
        /// <summary>
        /// Steps in the order they were added; jMMa emits them in this order, and the readers take
        /// the first step of each kind.
        /// </summary>
        internal readonly List<AMM6> QMMk = new List<AMM6>();

        /// <summary>
        /// Nodes keyed by their name, including versioned names made by CreateVersionedName.
        /// </summary>
        private readonly Dictionary<string, HMMz.oMMp> nodes = new Dictionary<string, HMMz.oMMp>();
        public bool mMMD;

        private global::Geometry.Rect filterRegion;

        /// <summary>
        /// Maps a base name to the last version number handed out and the name built from it.
        /// </summary>
        private readonly Dictionary<string, ValueTypes.ValuePair<int, string>> nameVersions = new Dictionary<string, ValueTypes.ValuePair<int, string>>();

        /// <summary>
        /// The first call for a name yields version 0 and each later call adds one (0, 1, 2…). The
        /// versioned name is recorded so RMMf can find the newest node for the base name.
        /// </summary>
        private string CreateVersionedName(string baseName)
        {
            string versionedName;
            int version;
            version = 0;
            if (nameVersions.ContainsKey(baseName))
            {
                ValueTypes.ValuePair<int, string> previous;
                previous = nameVersions[baseName];
                version = previous.First + 1;
            }
            versionedName = string.Format(lLQ0.ELQe.ULf1(526090), baseName, version);
            nameVersions[baseName] = new ValueTypes.ValuePair<int, string>(version, versionedName);
            return versionedName;
        }

        /// <summary>
        /// Returns the node for name a, creating it on first use. Otherwise it looks up the newest
        /// version of that name. If that node already has uMqg set (when b is true) or fMqN set
        /// (when b is false), it makes a fresh versioned node instead of reusing it.
        /// </summary>
        internal HMMz.oMMp RMMf(string a, bool b)
        {
            if (!nodes.ContainsKey(a))
            {
                HMMz.oMMp created;
                created = new HMMz.oMMp();
                created.xMqr = a;
                nodes[a] = created;
                return created;
            }
            // A base name with versions resolves to its latest versioned node, so a reused name
            // always refers to the most recent one.
            string currentName;
            if (nameVersions.ContainsKey(a))
            {
                ValueTypes.ValuePair<int, string> version;
                version = nameVersions[a];
                currentName = version.Second;
            }
            else
            {
                currentName = a;
            }
            HMMz.oMMp node;
            node = nodes[currentName];
            bool alreadyUsed;
            if (b)
            {
                alreadyUsed = node.uMqg != null;
            }
            else
            {
                alreadyUsed = node.fMqN != null;
            }
            if (alreadyUsed)
            {
                currentName = CreateVersionedName(a);
                HMMz.oMMp versioned;
                versioned = new HMMz.oMMp();
                versioned.xMqr = currentName;
                node = versioned;
                nodes[currentName] = node;
            }
            return node;
        }

        /// <summary>
        /// Rebuilds a shadow from this filter's steps. Offset and color come from the first offset
        /// and color-matrix steps, and the blur value comes from GetBlurScale. The disabled shadow
        /// uses the same positions with zeros, 10 and a null color.
        /// </summary>
        public bool eMMv(KABK.fABu a, out Dast.Effects.Shadow b)
        {
            global::Quaratia.Geometry.Vector2D offset;
            offset = GetOffset();
            List<IMqj.iMqT> composites;
            composites = eVaz.mVap.lVD1<IMqj.iMqT>(eVaz.mVap.qVk1<IMqj.iMqT>(QMMk));
            ApplyColorMatrix(ref a);
            double scale;
            scale = GetBlurScale();
            // An Arithmetic composite whose bMqB node name contains the given text means the steps
            // can't be read as a shadow, so false is returned.
            if (eVaz.mVap.AV7e<IMqj.iMqT>(composites, composite => composite.iMqi == Quaratia.Platform.Drawing.PorterDuffOperation.Arithmetic && composite.bMqB.xMqr.Contains(lLQ0.ELQe.ULf1(547178))))
            {
                b = new Dast.Effects.Shadow(false, 0d, 0d, 10d, 0d, (KABK.fABu?)null);
                return false;
            }
            b = new Dast.Effects.Shadow(true, offset.X, offset.Y, scale, 0d, (KABK.fABu?)a);
            return true;
        }

        /// <summary>
        /// Doubles the first blur step's NMqH, undoing the halving in hMMZ and KMMu. For example,
        /// BlurRadius 6 is stored as 3 and read back as 6. With no blur step it returns 0.
        /// </summary>
        private double GetBlurScale()
        {
            double scale;
            scale = 0d;
            List<MMq9.WMqs> blurs;
            blurs = eVaz.mVap.lVD1<MMq9.WMqs>(eVaz.mVap.qVk1<MMq9.WMqs>(QMMk));
            if (eVaz.mVap.yV7Q<MMq9.WMqs>(blurs))
            {
                scale = eVaz.mVap.First<MMq9.WMqs>(blurs).NMqH * 2d;
            }
            return scale;
        }

        /// <summary>
        /// Replaces color a with the first color-matrix step's fMqI result; with no such step a is
        /// left unchanged.
        /// </summary>
        private void ApplyColorMatrix(ref KABK.fABu a)
        {
            List<OMqV.bMqc> matrices;
            matrices = eVaz.mVap.lVD1<OMqV.bMqc>(eVaz.mVap.qVk1<OMqV.bMqc>(QMMk));
            if (eVaz.mVap.yV7Q<OMqV.bMqc>(matrices))
            {
                a = eVaz.mVap.First<OMqV.bMqc>(matrices).fMqI(a);
            }
        }

        /// <summary>
        /// Zero when there is no offset step; otherwise the first one's nMqF.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D GetOffset()
        {
            global::Quaratia.Geometry.Vector2D offset;
            offset = global::Quaratia.Geometry.Vector2D.Zero;
            List<BMqL.RMqq> offsets;
            offsets = eVaz.mVap.lVD1<BMqL.RMqq>(eVaz.mVap.qVk1<BMqL.RMqq>(QMMk));
            if (eVaz.mVap.yV7Q<BMqL.RMqq>(offsets))
            {
                offset = eVaz.mVap.First<BMqL.RMqq>(offsets).nMqF;
            }
            return offset;
        }

        /// <summary>
        /// Like eMMv, but it also reads an angle from the NMqU steps, which feeds the fifth Shadow
        /// argument.
        /// </summary>
        public bool gMMW(KABK.fABu a, out Dast.Effects.Shadow b)
        {
            global::Quaratia.Geometry.Vector2D offset;
            offset = global::Quaratia.Geometry.Vector2D.Zero;
            List<BMqL.RMqq> offsets;
            offsets = eVaz.mVap.lVD1<BMqL.RMqq>(eVaz.mVap.qVk1<BMqL.RMqq>(QMMk));
            if (eVaz.mVap.yV7Q<BMqL.RMqq>(offsets))
            {
                offset = eVaz.mVap.First<BMqL.RMqq>(offsets).nMqF;
            }
            double angle;
            angle = 0d;
            List<rMqO.NMqU> lights;
            lights = eVaz.mVap.lVD1<rMqO.NMqU>(eVaz.mVap.qVk1<rMqO.NMqU>(QMMk));
            // With any lights present, the two checks below return false unless every light has
            // kMqA false. If all are true, the first check fires; if they are mixed, the second
            // one fires. Only then is the first light's zMqM taken.
            if (eVaz.mVap.yV7Q<rMqO.NMqU>(lights))
            {
                if (!eVaz.mVap.AV7e<rMqO.NMqU>(lights, x => !x.kMqA))
                {
                    b = new Dast.Effects.Shadow(false, 0d, 0d, 10d, 0d, (KABK.fABu?)null);
                    return false;
                }
                if (eVaz.mVap.AV7e<rMqO.NMqU>(lights, x => x.kMqA))
                {
                    b = new Dast.Effects.Shadow(false, 0d, 0d, 10d, 0d, (KABK.fABu?)null);
                    return false;
                }
                angle = eVaz.mVap.First<rMqO.NMqU>(lights).zMqM;
            }
            ApplyColorMatrix(ref a);
            double scale;
            scale = GetBlurScale();
            b = new Dast.Effects.Shadow(true, offset.X, offset.Y, scale, angle, (KABK.fABu?)a);
            return true;
        }

        /// <summary>
        /// Unlike RMMf, this overwrites any existing entry with the same name without versioning;
        /// the factories call it only on a fresh instance.
        /// </summary>
        private HMMz.oMMp AddNode(string a)
        {
            HMMz.oMMp node;
            node = new HMMz.oMMp();
            node.xMqr = a;
            nodes[a] = node;
            return node;
        }

        /// <summary>
        /// Argument a must be a Dast.Effects.Shadow, or the casts throw. The offset step moves the
        /// source, the blur step blurs that result, and the composite puts the blur Atop the
        /// source. The color matrix step then acts on the composite result.
        /// </summary>
        public static uMMh hMMZ(object a)
        {
            uMMh filter;
            filter = new uMMh();
            HMMz.oMMp source;
            source = filter.AddNode(lLQ0.ELQe.ULf1(526114));
            HMMz.oMMp offsetResult;
            offsetResult = filter.AddNode(lLQ0.ELQe.ULf1(526140));
            filter.AddNode(lLQ0.ELQe.ULf1(526178));
            HMMz.oMMp compositeResult;
            compositeResult = filter.AddNode(lLQ0.ELQe.ULf1(526204));
            HMMz.oMMp blurResult;
            blurResult = filter.AddNode(lLQ0.ELQe.ULf1(526238));
            filter.QMMk.Add(new BMqL.RMqq
            {
                bMMJ = source,
                bMM2 = offsetResult,
                nMqF = ((Dast.Effects.Shadow)a).TA2H()
            }
            );
            // The radius is halved here and doubled back by GetBlurScale.
            filter.QMMk.Add(new MMq9.WMqs
            {
                bMMJ = offsetResult,
                bMM2 = blurResult,
                NMqH = ((Dast.Effects.Shadow)a).BlurRadius * 0.5
            }
            );
            filter.QMMk.Add(new IMqj.iMqT
            {
                bMqB = blurResult,
                bMMJ = source,
                bMM2 = compositeResult,
                iMqi = Quaratia.Platform.Drawing.PorterDuffOperation.Atop
            }
            );
            double colorScale;
            // Equals 1/255, so a channel value of 255 becomes 1.0 and 128 about 0.502.
            colorScale = 0.00392156862745098;
            double[][] matrix;
            // In the first three rows only the last column holds the scaled channel. The fourth
            // row holds the scaled alpha in its fourth column.
            matrix = new double[][]{new double[]{0.0, 0.0, 0.0, 0.0, ((Dast.Effects.Shadow)a).Color.R * colorScale},
                new double[]{0.0, 0.0, 0.0, 0.0, ((Dast.Effects.Shadow)a).Color.NAYn() * colorScale}, 
                new double[]{0.0, 0.0, 0.0, 0.0, ((Dast.Effects.Shadow)a).Color.B * colorScale}, 
                new double[]{0.0, 0.0, 0.0, ((Dast.Effects.Shadow)a).Color.A * colorScale, 0.0}};
            filter.QMMk.Add(new OMqV.bMqc
            {
                bMMJ = compositeResult,
                qMq1 = matrix
            }
            );
            return filter;
        }

        internal void sMMS(global::Geometry.Rect a)
        {
            filterRegion = a;
        }

        /// <summary>
        /// A reduced form of hMMZ with only the offset and blur steps; the blur step's bMM2 is left
        /// unset.
        /// </summary>
        public static uMMh KMMu(object a)
        {
            uMMh filter;
            filter = new uMMh();
            HMMz.oMMp source;
            source = filter.AddNode(lLQ0.ELQe.ULf1(526114));
            HMMz.oMMp offsetResult;
            offsetResult = filter.AddNode(lLQ0.ELQe.ULf1(526140));
            filter.QMMk.Add(new BMqL.RMqq
            {
                bMMJ = source,
                bMM2 = offsetResult,
                nMqF = ((Dast.Effects.Shadow)a).TA2H()
            }
            );
            filter.QMMk.Add(new MMq9.WMqs
            {
                bMMJ = offsetResult,
                NMqH = ((Dast.Effects.Shadow)a).BlurRadius * 0.5
            }
            );
            return filter;
        }

        /// <summary>
        /// Argument a must be an object[] whose first four elements are double[] rows. The rows are
        /// the caller's arrays themselves, not copies, so changing them later changes this matrix.
        /// </summary>
        public static uMMh cMMK(object a)
        {
            uMMh filter;
            filter = new uMMh();
            HMMz.oMMp input;
            input = filter.AddNode(lLQ0.ELQe.ULf1(526270));
            double[][] matrix;
            matrix = new double[][]{(double[])((object[])a)[0], (double[])((object[])a)[1], (double[])((object[])a)[2], (double[])((object[])a)[3]};
            filter.QMMk.Add(new OMqV.bMqc
            {
                bMMJ = input,
                qMq1 = matrix
            }
            );
            return filter;
        }

        /// <summary>
        /// Moves a toward zero by b and clamps to 0 inside the band: (5, 2) gives 3, (-5, 2) gives
        /// -3, and (1, 2) gives 0.
        /// </summary>
        private static double ShrinkTowardZero(double a, double b)
        {
            if (System.Math.Abs(a) < b)
            {
                return 0;
            }
            if (a > 0)
            {
                return a - b;
            }
            return a + b;
        }

        /// <summary>
        /// Builds the element, sets its four region attributes and an attribute chosen by the
        /// branch, assigns an id, and appends each step's RFcf() output in QMMk order.
        /// </summary>
        public XElement jMMa()
        {
            XElement element;
            element = new XElement(SvgElements.SvgElement.SvgNamespace + lLQ0.ELQe.ULf1(295418));
            // When filterRegion.xA4n() holds, the attributes get the fixed values -0.5, -0.5, 2
            // and 2 via UM1K. Otherwise they get the region's X, Y, Width and Height in the same
            // order via QM1u, with a different value for the last attribute.
            if (filterRegion.xA4n())
            {
                oM1j.fM1T.UM1K(element, lLQ0.ELQe.ULf1(79912), -0.5);
                oM1j.fM1T.UM1K(element, lLQ0.ELQe.ULf1(79918), -0.5);
                oM1j.fM1T.UM1K(element, lLQ0.ELQe.ULf1(79924), 2d);
                oM1j.fM1T.UM1K(element, lLQ0.ELQe.ULf1(79938), 2d);
                oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(526300), lLQ0.ELQe.ULf1(526326));
            }
            else
            {
                oM1j.fM1T.QM1u(element, lLQ0.ELQe.ULf1(79912), filterRegion.X);
                oM1j.fM1T.QM1u(element, lLQ0.ELQe.ULf1(79918), filterRegion.Y);
                oM1j.fM1T.QM1u(element, lLQ0.ELQe.ULf1(79924), filterRegion.Width);
                oM1j.fM1T.QM1u(element, lLQ0.ELQe.ULf1(79938), filterRegion.Height);
                oM1j.fM1T.eM1l(element, lLQ0.ELQe.ULf1(526300), lLQ0.ELQe.ULf1(525644));
            }
            SvgElements.SvgElement.AssignId(element, lLQ0.ELQe.ULf1(295418));
            foreach (AMM6 step in QMMk)
            {
                element.Add(step.RFcf());
            }
            return element;
        }
    }
}
