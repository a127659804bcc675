using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;
using CxA6;
using LxAn;
using Wgh;
using YgM;

namespace rx7U
{
    public partial class Jx7X
    {
        static Jx7X()
        {
            // Maps each exit to the opposite direction on the same shape, so a walk does not turn
            // straight back. Null maps to itself for the start node.
            BmzG = new Dictionary<ExitDirection, ExitDirection>
            {
                { ExitDirection.Shape1Lower, ExitDirection.Shape1Higher },
                { ExitDirection.Shape1Higher, ExitDirection.Shape1Lower },
                { ExitDirection.Shape2Lower, ExitDirection.Shape2Higher },
                { ExitDirection.Shape2Higher, ExitDirection.Shape2Lower },
                { ExitDirection.Null, ExitDirection.Null }
            };
            // The order here is the order in which candidates are tried: lower before higher,
            // shape 1 before shape 2.
            xmzE = new List<ExitDirection>
            {
                ExitDirection.Shape1Lower,
                ExitDirection.Shape2Lower,
                ExitDirection.Shape1Higher,
                ExitDirection.Shape2Higher
            };
            mmzI = new List<ExitDirection>
            {
                ExitDirection.Shape1Higher,
                ExitDirection.Shape2Higher
            };
        }

        [Serializable]
        private sealed class brn
        {
            public static readonly brn nxy = new brn();

            public static igb<Jx7X, Jx7X> nxz;

            public static igb<List<xxAf>, List<lxAZ>> nya;

            public static igb<xxAf, bool> nyb;

            public static igb<xxAf, xxAf> nza;

            public static igb<Jx7X, bool> nzb;

            public static igb<Jx7X, bool> nzc;

            public static igb<axjS, List<xxAf>> nzd;

            public static igb<axjS, List<xxAf>> nze;

            internal Jx7X nzf(Jx7X x)
            {
                return x.zmzB;
            }

            internal List<lxAZ> nzg(List<xxAf> x)
            {
                return zgc.ITqD(qxug.jxuU.SWqc(x));
            }

            internal bool nzh(xxAf curve)
            {
                return !curve.LmUt;
            }

            internal List<xxAf> oah(List<xxAf> loop)
            {
                // A new list of copies of the segments, in the same order.
                return zgc.ITqD(zgc.Select(loop, nza ?? (nza = nxy.oai)));
            }

            internal xxAf oai(xxAf curve)
            {
                return curve.nmnt();
            }

            internal bool oaj(List<xxAf> x)
            {
                return x != null;
            }

            internal bool oak(Jx7X node)
            {
                bta closure = new bta();
                closure.node = node;
                if (!closure.node.Tmzm)
                {
                    return false;
                }
                return zgc.WTqi(xmzE, new igb<ExitDirection, bool>(closure.oft));
            }

            internal bool oal(Jx7X node)
            {
                btb closure = new btb();
                closure.node = node;
                if (!closure.node.Tmzm)
                {
                    return false;
                }
                if (!zgc.WTqi(xmzE, new igb<ExitDirection, bool>(closure.ofu)))
                {
                    return false;
                }
                // Requires some direction to pass ofu and no direction to pass ofv.
                return !zgc.WTqi(xmzE, new igb<ExitDirection, bool>(closure.ofv));
            }

            internal List<xxAf> oam(axjS shape)
            {
                return shape.pB0h;
            }

            internal List<xxAf> oan(axjS shape)
            {
                return shape.pB0h;
            }
        }
    }
}
