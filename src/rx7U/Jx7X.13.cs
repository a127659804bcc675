/*
 * Small closure classes nested in Jx7X that hold captured values in public fields and expose
 * predicate methods, which callers wrap in YgM.igb delegates. Each predicate tests one candidate
 * (a node, an exit direction, a zone or a path) against those captured values, so the fields must
 * be set before the delegate runs. Several predicates build a further closure to test an inner
 * collection through Wgh.zgc.WTqi, as bsh does with bsj and bsl, bsr with bss and bst, and btc
 * with bte. Node matching relies on reference identity, on a 0.1 tolerance between numeric fields,
 * and on exQj.dxQC.Im6z with a radius. Direction tests read node.ymzu, an orientation per exit
 * direction, and node.HmzJ, a flag per exit direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Quaratia.Platform.Drawing;
using System.Windows.Forms;
namespace rx7U
{
    public partial class Jx7X
    {
        private sealed partial class bsh
        {
            // The merges of kmLG's two passes (start node to its partner end node, or null) and
            // its match radius.
            public Dictionary<Jx7X, Jx7X> dict1;
            public Dictionary<Jx7X, Jx7X> dict2;
            /// <summary>
            /// Besides oee and oef, bsi and bsk read this value through their oeh and oek fields,
            /// so a single bsh instance sets the position tolerance for both kinds of match.
            /// </summary>
            public double radius;

            /// <summary>
            /// Captures node in a fresh bsj and hands bsj.oej over dict1's keys to WTqi; oej pairs
            /// a key with node when both hold the same Fmzx reference, not merely an equal one.
            /// </summary>
            internal bool oed(Jx7X node)
            {
                Jx7X.bsj closure = new Jx7X.bsj();
                closure.node = node;
                return Wgh.zgc.WTqi<Jx7X>(dict1.Keys, new YgM.igb<Jx7X, bool>(closure.oej));
            }

            internal bool oee(Jx7X node)
            {
                // Compares node.ymzP with the kWTe point of node.nmza using radius; oef below does
                // the same check against VWT5.
                return exQj.dxQC.Im6z(node.ymzP, node.nmza.kWTe, radius);
            }

            internal bool oef(Jx7X node)
            {
                return exQj.dxQC.Im6z(node.ymzP, node.nmza.VWT5, radius);
            }

            /// <summary>
            /// Same shape as oed, but runs over dict2's keys and matches on a shared nmza reference
            /// through bsl.oem.
            /// </summary>
            internal bool oeg(Jx7X node)
            {
                Jx7X.bsl closure = new Jx7X.bsl();
                closure.node = node;
                return Wgh.zgc.WTqi<Jx7X>(dict2.Keys, new YgM.igb<Jx7X, bool>(closure.oem));
            }
        }

        /// <summary>
        /// Tests whether a start node can pair with the captured endNode; oeh supplies the radius
        /// and must be set before oei runs.
        /// </summary>
        private sealed class bsi
        {
            public Jx7X endNode;
            public Jx7X.bsh oeh;

            internal bool oei(Jx7X startNode)
            {
                // The start node's Umzi must be the very object held in the end node's Fmzx; the
                // cheap reference checks come before the distance test.
                if (!object.ReferenceEquals(startNode.Umzi, endNode.Fmzx))
                {
                    return false;
                }
                if (!object.ReferenceEquals(startNode.nmza, endNode.nmza))
                {
                    return false;
                }
                // zmzR must differ by less than 0.1, so 2.00 against 2.05 passes (difference 0.05)
                // while 2.00 against 2.20 fails (difference 0.2).
                if (!(Math.Abs(startNode.zmzR - endNode.zmzR) < 0.1))
                {
                    return false;
                }
                if (!exQj.dxQC.Im6z(startNode.ymzP, endNode.ymzP, oeh.radius))
                {
                    return false;
                }
                // Even if every earlier check passes, a node is never paired with itself.
                return !object.ReferenceEquals(startNode, endNode);
            }
        }

        private sealed class bsj
        {
            public Jx7X node;

            internal bool oej(Jx7X startNode)
            {
                return object.ReferenceEquals(startNode.Fmzx, node.Fmzx);
            }
        }

        /// <summary>
        /// Mirror of bsi: it links Jmzg to nmza, requires a shared Fmzx and applies the 0.1
        /// tolerance to OmzO rather than zmzR, taking the radius from oek.
        /// </summary>
        private sealed class bsk
        {
            public Jx7X endNode;
            public Jx7X.bsh oek;

            internal bool oel(Jx7X startNode)
            {
                if (!object.ReferenceEquals(startNode.Jmzg, endNode.nmza))
                {
                    return false;
                }
                if (!object.ReferenceEquals(startNode.Fmzx, endNode.Fmzx))
                {
                    return false;
                }
                if (!(Math.Abs(startNode.OmzO - endNode.OmzO) < 0.1))
                {
                    return false;
                }
                if (!exQj.dxQC.Im6z(startNode.ymzP, endNode.ymzP, oek.radius))
                {
                    return false;
                }
                return !object.ReferenceEquals(startNode, endNode);
            }
        }

        private sealed class bsl
        {
            public Jx7X node;

            internal bool oem(Jx7X startNode)
            {
                return object.ReferenceEquals(startNode.nmza, node.nmza);
            }
        }

        private sealed class bsm
        {
            public Jx7X node1;

            /// <summary>
            /// Uses a fixed 0.5 tolerance rather than a bsh radius, and only pair.First is
            /// compared; pair.Second plays no part.
            /// </summary>
            internal bool oen(ValueTypes.ValuePair<global::Geometry.Vector2D, global::Geometry.Vector2D> pair)
            {
                return exQj.dxQC.Im6z(node1.ymzP, pair.First, 0.5);
            }
        }

        /// <summary>
        /// Holds a static instance in oeo and a static delegate slot in oep, so a delegate stored
        /// there is shared by every use with the same T; oeq simply returns x.VCxa().
        /// </summary>
        [Serializable]
        private sealed class bsn<T> where T : lxqe.mxqK
        {
            public static readonly Jx7X.bsn<T> oeo = new Jx7X.bsn<T>();
            public static YgM.igb<T, gxqi.Qxqy> oep;

            internal gxqi.Qxqy oeq(T x)
            {
                return x.VCxa();
            }
        }

        /// <summary>
        /// The four lists are captured together so that paths can be filtered in two ways: oer and
        /// oes drop paths already in an intersecting list, and oet and oev keep paths that GmLh
        /// does not report as ThisIsInside the other curve set.
        /// </summary>
        private sealed class bso
        {
            public List<List<LxAn.xxAf>> thisIntersectingPaths;
            public List<List<LxAn.xxAf>> otherIntersectingPaths;
            public List<List<LxAn.xxAf>> curveSet2;
            public List<List<LxAn.xxAf>> curveSet1;

            internal bool oer(List<LxAn.xxAf> path1)
            {
                // List<T>.Contains on lists of lists falls back to reference equality, so a path
                // counts as present only when it is the same list object, not a list with equal
                // elements.
                return !thisIntersectingPaths.Contains(path1);
            }

            internal bool oes(List<LxAn.xxAf> path1)
            {
                return !otherIntersectingPaths.Contains(path1);
            }

            internal bool oet(List<LxAn.xxAf> path)
            {
                return Jx7X.GmLh<LxAn.xxAf>(path, curveSet2) != Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
            }

            internal bool oev(List<LxAn.xxAf> path)
            {
                return Jx7X.GmLh<LxAn.xxAf>(path, curveSet1) != Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
            }
        }

        private sealed class bsp
        {
            public Jx7X node;

            /// <summary>
            /// True only for a direction that points Outwards and whose HmzJ flag is still false.
            /// </summary>
            internal bool oew(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards && !node.HmzJ[x];
            }
        }

        private sealed class bsq
        {
            public Jx7X node;

            /// <summary>
            /// oex accepts Parallel directions whose flag is unset, whereas oey accepts Outwards
            /// directions whose flag is set.
            /// </summary>
            internal bool oex(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Parallel && !node.HmzJ[x];
            }

            internal bool oey(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards && node.HmzJ[x];
            }
        }

        private sealed class bsr
        {
            public List<Jx7X.axjS> decompose2Copy;
            public List<Jx7X.axjS> decompose1Copy;

            /// <summary>
            /// Returns the negation of WTqi over decompose2Copy, where each element is tested by
            /// bss.ofb comparing its zB0y with zone1.zB0y through RWMn; ofa does the same against
            /// decompose1Copy.
            /// </summary>
            internal bool oez(Jx7X.axjS zone1)
            {
                Jx7X.bss closure = new Jx7X.bss();
                closure.zone1 = zone1;
                return !Wgh.zgc.WTqi<Jx7X.axjS>(decompose2Copy, new YgM.igb<Jx7X.axjS, bool>(closure.ofb));
            }

            internal bool ofa(Jx7X.axjS zone1)
            {
                Jx7X.bst closure = new Jx7X.bst();
                closure.zone1 = zone1;
                return !Wgh.zgc.WTqi<Jx7X.axjS>(decompose1Copy, new YgM.igb<Jx7X.axjS, bool>(closure.ofc));
            }
        }

        private sealed class bss
        {
            public Jx7X.axjS zone1;

            internal bool ofb(Jx7X.axjS x)
            {
                return x.zB0y.RWMn(zone1.zB0y);
            }
        }

        private sealed class bst
        {
            public Jx7X.axjS zone1;

            internal bool ofc(Jx7X.axjS x)
            {
                return x.zB0y.RWMn(zone1.zB0y);
            }
        }

        /// <summary>
        /// Holds the state for choosing an exit direction: a direction to exclude (taboo), the
        /// node, and the previous decision with its orientation, which the predicates compare
        /// against.
        /// </summary>
        private sealed class bsu
        {
            public Quaratia.Platform.Drawing.ExitDirection taboo;
            public Jx7X node;
            public Quaratia.Platform.Drawing.ExitDirection lastDecision;
            public bool lastOrientation;

            /// <summary>
            /// Rejects the taboo direction, and also any direction whose HmzJ flag is already set
            /// on the node.
            /// </summary>
            internal bool ofd(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return x != taboo && !node.HmzJ[x];
            }

            internal bool ofe(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards;
            }

            /// <summary>
            /// Compares the two directions by their HmjF values, so x passes only when it falls on
            /// a different HmjF result from lastDecision.
            /// </summary>
            internal bool ofg(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return Jx7X.HmjF(x) != Jx7X.HmjF(lastDecision);
            }

            internal bool ofh(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return x != lastDecision;
            }

            /// <summary>
            /// Keeps a direction only when VmLc gives the same boolean for it as lastOrientation.
            /// </summary>
            internal bool ofi(Quaratia.Platform.Drawing.ExitDirection direction)
            {
                return Jx7X.VmLc(node, direction) == lastOrientation;
            }

            internal bool ofj(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
            }
        }

        /// <summary>
        /// Same structure as bsr, with bsw and bsx doing the zB0y comparisons for zone.
        /// </summary>
        private sealed class bsv
        {
            public List<Jx7X.axjS> decompose2Copy;
            public List<Jx7X.axjS> decompose1Copy;

            internal bool ofk(Jx7X.axjS zone)
            {
                Jx7X.bsw closure = new Jx7X.bsw();
                closure.zone = zone;
                return !Wgh.zgc.WTqi<Jx7X.axjS>(decompose2Copy, new YgM.igb<Jx7X.axjS, bool>(closure.ofm));
            }

            internal bool ofl(Jx7X.axjS zone)
            {
                Jx7X.bsx closure = new Jx7X.bsx();
                closure.zone = zone;
                return !Wgh.zgc.WTqi<Jx7X.axjS>(decompose1Copy, new YgM.igb<Jx7X.axjS, bool>(closure.ofn));
            }
        }

        private sealed class bsw
        {
            public Jx7X.axjS zone;

            internal bool ofm(Jx7X.axjS x)
            {
                return x.zB0y.RWMn(zone.zB0y);
            }
        }

        private sealed class bsx
        {
            public Jx7X.axjS zone;

            internal bool ofn(Jx7X.axjS x)
            {
                return x.zB0y.RWMn(zone.zB0y);
            }
        }

        private sealed class bsy
        {
            public List<List<LxAn.xxAf>> selected;

            internal bool ofo(ValueTypes.ValuePair<List<LxAn.xxAf>, gxqi.Qxqy> pair)
            {
                return selected.Contains(pair.First);
            }
        }

        /// <summary>
        /// Complement of bso for the curve-set tests: ofr and ofs keep only the paths that GmLh
        /// reports as ThisIsInside the other set.
        /// </summary>
        private sealed class bsz
        {
            public List<List<LxAn.xxAf>> thisIntersectingPaths;
            public List<List<LxAn.xxAf>> otherIntersectingPaths;
            public List<List<LxAn.xxAf>> curveSet2;
            public List<List<LxAn.xxAf>> curveSet1;

            internal bool ofp(List<LxAn.xxAf> path)
            {
                return !thisIntersectingPaths.Contains(path);
            }

            internal bool ofq(List<LxAn.xxAf> path)
            {
                return !otherIntersectingPaths.Contains(path);
            }

            internal bool ofr(List<LxAn.xxAf> path)
            {
                return Jx7X.GmLh<LxAn.xxAf>(path, curveSet2) == Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
            }

            internal bool ofs(List<LxAn.xxAf> path)
            {
                return Jx7X.GmLh<LxAn.xxAf>(path, curveSet1) == Quaratia.Platform.Drawing.VectorShapeRelation.ThisIsInside;
            }
        }

        private sealed class bta
        {
            public Jx7X node;

            /// <summary>
            /// default(RelativeOrientation) is the enum's zero value; this accepts it only when
            /// HmzJ is false for that direction.
            /// </summary>
            internal bool oft(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == default(Quaratia.Platform.Drawing.RelativeOrientation) && !node.HmzJ[x];
            }
        }

        private sealed class btb
        {
            public Jx7X node;

            /// <summary>
            /// As in bsq, but ofv pairs the enum's default value with a set flag, not Outwards.
            /// </summary>
            internal bool ofu(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Parallel && !node.HmzJ[x];
            }

            internal bool ofv(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return node.ymzu[x] == default(Quaratia.Platform.Drawing.RelativeOrientation) && node.HmzJ[x];
            }
        }

        private sealed class btc<T> where T : lxqe.mxqK
        {
            public List<Jx7X> loopList;
            public YgM.igb<Jx7X, bool> ofw;

            /// <summary>
            /// A node is rejected when Tmzm is false or when it already appears in loopList; a null
            /// loopList skips only the membership check.
            /// </summary>
            internal bool ofx(Jx7X node)
            {
                Jx7X.bte<T> closure = new Jx7X.bte<T>();
                closure.node = node;
                if (!closure.node.Tmzm)
                {
                    return false;
                }
                if (loopList != null && loopList.Contains(closure.node))
                {
                    return false;
                }
                // Returns the negation of WTqi applied to every direction in xmzE with bte.oga,
                // which is false only for a Parallel direction whose flag is unset.
                return !Wgh.zgc.WTqi<Quaratia.Platform.Drawing.ExitDirection>(Jx7X.xmzE, new YgM.igb<Quaratia.Platform.Drawing.ExitDirection, bool>(closure.oga));
            }
        }

        private sealed class btd<T> where T : lxqe.mxqK
        {
            public Jx7X firstNode;
            public Jx7X current;

            /// <summary>
            /// Reads firstNode rather than current, so it always tests the node captured as the
            /// start.
            /// </summary>
            internal bool ofy(Quaratia.Platform.Drawing.ExitDirection x)
            {
                return firstNode.ymzu[x] == Quaratia.Platform.Drawing.RelativeOrientation.Parallel;
            }

            /// <summary>
            /// Accepts the enum's default orientation or Outwards; any other value, such as
            /// Parallel, yields false.
            /// </summary>
            internal bool ofz(Quaratia.Platform.Drawing.ExitDirection dir)
            {
                if (current.ymzu[dir] == default(Quaratia.Platform.Drawing.RelativeOrientation))
                {
                    return true;
                }
                return current.ymzu[dir] == Quaratia.Platform.Drawing.RelativeOrientation.Outwards;
            }
        }

        private sealed class bte<T> where T : lxqe.mxqK
        {
            public Jx7X node;

            internal bool oga(Quaratia.Platform.Drawing.ExitDirection x)
            {
                // Any non-Parallel direction yields true right away; a Parallel one yields its
                // HmzJ flag, so only a Parallel, unflagged direction gives false.
                if (node.ymzu[x] != Quaratia.Platform.Drawing.RelativeOrientation.Parallel)
                {
                    return true;
                }
                return node.HmzJ[x];
            }
        }
    }
}
