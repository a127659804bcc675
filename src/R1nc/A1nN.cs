/*
 * Command that moves a set of shapes between layers on a page, with an optional wrapped command
 * L1nM run alongside the move. In single-shape mode Commit removes the shapes from the source
 * layer and adds them to the target layer. Otherwise Commit runs the wrapped command first, then
 * detaches each shape from its current owner and adds it to the source layer. vLCy runs the
 * opposite pair of steps in reverse order. Commit snapshots the page's object list and vLCy
 * restores it through K1vE.L1vQ, so vLCy needs Commit to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using eI6b;
using eIpl;
using I1vw;
using SIDp;
using vyxV;
using Layer = Quaratia.DocumentModel.Objects.Layer;

namespace R1nc
{
    public class A1nN : R1w1.D1wy
    {
        private readonly List<FI6j> j1n1;
        private readonly Layer W1nU;
        private readonly Layer K1nO;
        /// <summary>
        /// This stays -1 when twist is false, and Commit then skips the L1vQ reorder.
        /// </summary>
        private readonly int c1nA = -1;
        private readonly R1w1.D1wy L1nM;
        private readonly bool g1nq;
        private List<FI6j> w1nL;
        private readonly xID2 n1nF;
        private tyxc DiagramObjects => n1nF.DiagramObjects;

        public A1nN(xID2 page, IEnumerable<FI6j> shapes,
            Layer sourceLayer, Layer targetLayer, R1w1.D1wy cmd = null, bool singleShape = false, bool twist = true) : base(true)
        {
            n1nF = page;

            j1n1 = shapes.ToList();
            W1nU = sourceLayer;
            K1nO = targetLayer;
            L1nM = cmd;
            g1nq = singleShape;

            if (twist)
            {
                // In single-shape mode the index comes from the source layer, otherwise from the
                // first shape, and First throws if no shapes were passed.
                c1nA = (g1nq ? W1nU : j1n1.First()).eI4e();
                if (!g1nq)
                {
                    // Multi-shape case reorders the shapes through GIpK.IntersectFrom against the page
                    // objects before they are stored.
                    j1n1 = DiagramObjectExtensions.IntersectFrom(j1n1, DiagramObjects).ToList();
                }
            }
        }

        public override void Commit()
        {
            // This snapshot is the only place w1nL is set, and vLCy restores it.
            w1nL = DiagramObjects.ToList();

            if (g1nq)
            {
                p1nI();
                L1nM?.Commit();

                if (c1nA != -1)
                {
                    K1vE.L1vQ(n1nF, DiagramObjects.vyxo(j1n1, c1nA));
                }
            }
            else
            {
                L1nM?.Commit();
                t1nV();

                if (c1nA != -1)
                {
                    // The multi-shape reorder passes the Layer items taken from the source layer
                    // instead of the moved shapes.
                    K1vE.L1vQ(n1nF, DiagramObjects.vyxo(eVaz.mVap.yVDZ<Layer>(W1nU), c1nA));
                }
            }

            n1nF.BICz();
            base.Commit();
        }

        public override void vLCy()
        {
            if (g1nq)
            {
                L1nM?.vLCy();
                t1nV();
            }
            else
            {
                p1nI();
                L1nM?.vLCy();
            }

            K1vE.L1vQ(n1nF, w1nL);

            n1nF.BICz();

            base.vLCy();
        }

        public override void nL5j()
        {
            L1nM?.nL5j();
            base.nL5j();
        }

        private void t1nV()
        {
            // Shapes whose yI8y returns null are not detached, but every shape is still added to
            // the source layer below.
            foreach (var obj in j1n1.Where(obj => obj.yI8y() != null))
            {
                obj.yI8y().Remove(obj);
            }

            W1nU.Add(j1n1);
        }

        private void p1nI()
        {
            W1nU.Remove(j1n1);
            // With no target layer the shapes are only removed from the source layer.
            K1nO?.Add(j1n1);
        }

        public override IEnumerable<FI6j> ELC1(bool a = false)
        {
            // The source layer's items are returned when a equals g1nq, so a=false with single
            // mode off returns them, and a=true with single mode off returns the stored shapes.
            if (!(a ^ g1nq))
            {
                return eVaz.mVap.yVDZ<FI6j>(W1nU);
            }

            return j1n1;
        }
    }
}
