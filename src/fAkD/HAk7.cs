/*
 * Models a meeting point of two shapes' segment paths, keeping per-exit-direction data in
 * dictionaries keyed by ExitDirection. yAkR and HAkP create one node per segment of each closed
 * segment list, one for the first shape and one for the second. Each node is paired with the
 * segment before it in its list. PAkC sorts one intersection record per exit and links the four
 * exits into a ring through the next and previous maps. Static tables give each exit's counterpart
 * on the other shape and group the exits by shape.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Quaratia.Platform.Drawing;

namespace fAkD
{
    [DebuggerDisplay("{_Location} - {_Curve1.SegmentID}")]
    public partial class HAk7
    {
        /// <summary>
        /// Private, so nodes are built inside the class, as yAkR and HAkP do with object
        /// initializers; every per-direction dictionary starts empty.
        /// </summary>
        private HAk7()
        {
            dLvA.DLvO.MTTr();
            this.DADC = new Dictionary<ExitDirection, iA8Z.nA8X>();
            this.GAD7 = new Dictionary<ExitDirection, RelativeOrientation>();
            this.zADD = new Dictionary<ExitDirection, HAk7>();
            this.tADk = new Dictionary<ExitDirection, bool>();
            this.WADz = new Dictionary<ExitDirection, ExitDirection>();
            this.VACx = new Dictionary<ExitDirection, ExitDirection>();
            this.pADS = new Dictionary<ExitDirection, int>();
            this.AADu = new Dictionary<ExitDirection, int>();
            this.JACr = new Dictionary<ExitDirection, int>();
        }

        private readonly Dictionary<ExitDirection, int> pADS;
        private readonly Dictionary<ExitDirection, int> AADu;

        private bool jADK;
        private bool wADl;
        private HAk7 eADa;
        private readonly Dictionary<ExitDirection, bool> tADk;
        private readonly Dictionary<ExitDirection, RelativeOrientation> GAD7;
        private readonly Dictionary<ExitDirection, HAk7> zADD;
        private readonly Dictionary<ExitDirection, iA8Z.nA8X> DADC;
        private double PADR;
        private double tAD6;
        private iA8Z.nA8X TADP;
        private iA8Z.nA8X lAD5;
        private iA8Z.nA8X HAD4;
        private iA8Z.nA8X vAD8;
        internal global::Quaratia.Geometry.Vector2D GADJ;

        private bool PAD2;
        private bool wADp;
        private void PAkC()
        {
            // Builds one record per exit. For the lower exits it uses SFNb of each segment at one
            // minus its parameter, and for the higher exits the segment itself at its parameter;
            // all positions are NaN. With PADR 0.3, the Shape1Lower record uses 0.7.
            var n = new PathGeometry.Intersections.SegmentIntersection(TADP.SFNb(), 1.0 - PADR, global::Quaratia.Geometry.Vector2D.NaN);
            var b = new PathGeometry.Intersections.SegmentIntersection(lAD5.SFNb(), 1.0 - tAD6, global::Quaratia.Geometry.Vector2D.NaN);
            var c = new PathGeometry.Intersections.SegmentIntersection(TADP, PADR, global::Quaratia.Geometry.Vector2D.NaN);
            var d = new PathGeometry.Intersections.SegmentIntersection(lAD5, tAD6, global::Quaratia.Geometry.Vector2D.NaN);

            var magnets = new Dictionary<PathGeometry.Intersections.SegmentIntersection, ExitDirection>{[n] = ExitDirection.Shape1Lower, [c] = ExitDirection.Shape1Higher, [b] = ExitDirection.Shape2Lower, [d] = ExitDirection.Shape2Higher};

            // Link every exit to its neighbours in sorted order, closing the ring from the last to the first.
            var sorted = eVaz.mVap.lVD1(magnets.Keys);
            sorted.Sort(new IntersectionComparer());
            // Starting from the last element closes the ring: for sorted records A, B, C, D, the
            // first pass links D to A.
            var previous = eVaz.mVap.Last(sorted);
            foreach (var p in sorted)
            {
                // WADz holds the next exit and VACx the previous one, so each undoes the other
                // over the four exits.
                WADz[magnets[previous]] = magnets[p];
                VACx[magnets[p]] = magnets[previous];
                previous = p;
            }
            // Null maps to itself, so a lookup for a missing exit still finds an entry.
            WADz[ExitDirection.Null] = ExitDirection.Null;
            VACx[ExitDirection.Null] = ExitDirection.Null;
        }

        /// <summary>
        /// True only for Shape1Lower and Shape1Higher; Null and both Shape2 exits give false.
        /// </summary>
        internal static bool RAk4(ExitDirection direction)
        {
            return direction == ExitDirection.Shape1Lower || direction == ExitDirection.Shape1Higher;
        }

        /// <summary>
        /// Adds a first-shape node at each segment's mAJg position, with HAD4 set to the preceding
        /// segment. Because previous starts at the list's last element, the first segment pairs
        /// with the last. PADR is 0, and the second-shape parameter tAD6 is NaN.
        /// </summary>
        private static void yAkR<TSegment>(List<List<TSegment>> segmentLists, List<HAk7> results) where TSegment : iA8Z.nA8X
        {
            foreach (var segments in segmentLists)
            {
                var previous = eVaz.mVap.Last(segments);
                foreach (var segment in segments)
                {
                    results.Add(new HAk7
                    {
                        GADJ = segment.mAJg,
                        TADP = segment,
                        HAD4 = previous,
                        PADR = 0d,
                        tAD6 = double.NaN,
                        jADK = false,
                        PAD2 = true,
                        wADp = false,
                    });
                    previous = segment;
                }
            }
        }

        /// <summary>
        /// Second-shape counterpart of yAkR: lAD5 and vAD8 hold the segment and its predecessor,
        /// tAD6 is 0, and PADR is NaN.
        /// </summary>
        private static void HAkP<TSegment>(List<List<TSegment>> segmentLists, List<HAk7> results) where TSegment : iA8Z.nA8X
        {
            foreach (var segments in segmentLists)
            {
                var previous = eVaz.mVap.Last(segments);
                foreach (var segment in segments)
                {
                    results.Add(new HAk7
                    {
                        GADJ = segment.mAJg,
                        lAD5 = segment,
                        vAD8 = previous,
                        tAD6 = 0d, // Yes, that is right!
                        PADR = double.NaN, // Yes, that is right!
                        jADK = false,
                        PAD2 = false,
                        wADp = true,
                    });
                    previous = segment;
                }
            }
        }

        /// <summary>
        /// True when the segment is TADP. It is also true when the segment is HAD4 and PAD2 is set,
        /// as in nodes made by yAkR.
        /// </summary>
        private bool qAk8(iA8Z.nA8X segment)
        {
            if (segment == this.TADP) return true;

            return this.PAD2 && segment == this.HAD4;
        }

        /// <summary>
        /// True when the segment is lAD5. It is also true when the segment is vAD8 and wADp is set,
        /// as in nodes made by HAkP.
        /// </summary>
        private bool qAkJ(iA8Z.nA8X segment)
        {
            if (segment == this.lAD5) return true;

            return this.wADp && segment == this.vAD8;
        }

        /// <summary>
        /// Pairs each exit with the other shape's exit at the opposite end, in both directions:
        /// Shape1Lower with Shape2Higher, and Shape1Higher with Shape2Lower.
        /// </summary>
        internal static readonly Dictionary<ExitDirection, ExitDirection> CACg = new Dictionary<ExitDirection, ExitDirection>()
        {
            {ExitDirection.Null, ExitDirection.Null},
            {ExitDirection.Shape1Lower, ExitDirection.Shape2Higher},
            {ExitDirection.Shape2Higher, ExitDirection.Shape1Lower},
            {ExitDirection.Shape1Higher, ExitDirection.Shape2Lower},
            {ExitDirection.Shape2Lower, ExitDirection.Shape1Higher}
        };

        /// <summary>
        /// IACN lists the exits on the first shape, and hACc below lists those on the second.
        /// </summary>
        internal static readonly List<ExitDirection> IACN = new List<ExitDirection> { ExitDirection.Shape1Lower, ExitDirection.Shape1Higher };
        internal static readonly List<ExitDirection> hACc = new List<ExitDirection> { ExitDirection.Shape2Lower, ExitDirection.Shape2Higher };

        /// <summary>
        /// Next exit around the sorted ring filled by PAkC; VACx holds the previous exit.
        /// </summary>
        private readonly Dictionary<ExitDirection, ExitDirection> WADz;
        private readonly Dictionary<ExitDirection, ExitDirection> VACx;

        private readonly Dictionary<ExitDirection, int> JACr;

        private static HAk7 GHgA;
    }
}
