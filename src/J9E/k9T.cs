/*
 * Identifies a target in a diagram by a target Guid plus a path of Guids, each naming a reference
 * object that leads from one diagram into the diagram it refers to. Eight static Guids mark
 * special targets, which the predicate methods test. Custom targets instead get a fresh Guid and a
 * flag. CgcX, Jgc0 and vgct walk the path from a start diagram to resolve a view, a display text
 * or an object. That start diagram is the static current diagram set through fgcN, or else the
 * active diagram. rgcb extends path and scope only until the returned object is disposed, and
 * equality compares the target and the path but not the scope.
 */
namespace J9E
{
    using Quaratia.DocumentModel.Objects;
    using dln;
    using FHt;
    using FRF;
    using gHU;
    using mRL;
    using MryA;
    using OUX;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SzW;

    public class k9T : pryg
    {
        public static readonly Guid egIo;
        public static readonly Guid sgIK;
        public static readonly Guid DgIf;
        public static readonly Guid CgIT;
        public static readonly Guid DgIZ;
        public static readonly Guid UgIP;
        public static readonly Guid dgIW;
        public static readonly Guid WgIw;
        public static readonly string WgIv;
        /// <summary>
        /// Set only through LgIr, which Hgcv calls with true.
        /// </summary>
        private bool isCustomTarget;
        private static readonly EqualityComparer<k9T> pathComparer = new PathComparer();
        private List<Guid> scopeIds;
        private List<Guid> pathIds;
        private Guid targetId;
        /// <summary>
        /// Static, so it is shared by every instance; fgcN swaps it and its disposable restores the
        /// earlier value.
        /// </summary>
        private static NRt currentDiagram;

        public bool jgcz()
        {
            return isCustomTarget;
        }

        public void LgIr(bool value)
        {
            isCustomTarget = value;
        }

        /// <summary>
        /// Each of these three factories starts with empty path and scope lists, because the
        /// constructor replaces nulls, and sets one marker Guid as the target.
        /// </summary>
        public static k9T sgcV(object owner)
        {
            return new k9T((rz2)owner, null, null, sgIK);
        }

        public static k9T ggcD(object owner)
        {
            return new k9T((rz2)owner, null, null, egIo);
        }

        public static k9T Ugcp(object owner)
        {
            return new k9T((rz2)owner, null, null, DgIZ);
        }

        public static k9T Hgcv(object owner)
        {
            // A fresh Guid matches none of the marker fields, so the flag is what tells this
            // target apart.
            k9T target = new k9T((rz2)owner, null, null, Guid.NewGuid());
            target.LgIr(true);
            return target;
        }

        public static EqualityComparer<k9T> DgI7()
        {
            return pathComparer;
        }

        public bool IgIu()
        {
            return NgIE() == egIo;
        }

        public bool VgIR()
        {
            return NgIE() == CgIT;
        }

        public bool fgI3()
        {
            return NgIE() == sgIK;
        }

        public bool HgIS()
        {
            return NgIE() == DgIf;
        }

        public bool PgIy()
        {
            return NgIE() == DgIZ;
        }

        public bool GgI4()
        {
            return NgIE() == UgIP;
        }

        public bool OgIk()
        {
            return NgIE() == dgIW;
        }

        public bool bgI6()
        {
            return NgIE() == WgIw;
        }

        public bool wgIx()
        {
            if (bgI6() || OgIk())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the target equals any one of the eight static marker Guids.
        /// </summary>
        public bool AgIm()
        {
            if (IgIu() || VgIR() || fgI3() || HgIS() || PgIy() || GgI4() || OgIk() || bgI6())
            {
                return true;
            }
            return false;
        }

        public override string TypeName
        {
            get
            {
                return fraD.xraI.qESJ(294964);
            }
        }

        /// <summary>
        /// Null path or scope arguments become new empty lists, and an omitted target stays
        /// Guid.Empty.
        /// </summary>
        public k9T(rz2 owner, List<Guid> path = null, List<Guid> scope = null, Guid target = default(Guid))
            : base(owner)
        {
            List<Guid> scopeList = scope;
            if (scope == null)
            {
                scopeList = new List<Guid>();
            }
            SetScopeIds(scopeList);
            List<Guid> pathList = path;
            if (path == null)
            {
                pathList = new List<Guid>();
            }
            SetPathIds(pathList);
            PgIe(target);
        }

        /// <summary>
        /// This overload leaves both lists null; cgIO and BgIq create them on first access.
        /// </summary>
        public k9T(rz2 owner, Guid id)
            : base(owner, id)
        {
        }

        public List<Guid> cgIO()
        {
            return scopeIds ?? (scopeIds = new List<Guid>());
        }

        private void SetScopeIds(List<Guid> ids)
        {
            scopeIds = ids;
        }

        public List<Guid> BgIq()
        {
            return pathIds ?? (pathIds = new List<Guid>());
        }

        private void SetPathIds(List<Guid> ids)
        {
            pathIds = ids;
        }

        /// <summary>
        /// Passes the path and a one-element array holding the target to h2eS.
        /// </summary>
        public IEnumerable<Guid> sgIc()
        {
            return BgIq().h2eS(new Guid[] { NgIE() });
        }

        /// <summary>
        /// Starts from the view that N9O.N97.hgRl gives for the start diagram. Each path step maps
        /// that view through the reference's master view and then moves to the referred page's
        /// diagram. For a path [A, B], the view passes through A and then B, and the lookup for B
        /// happens in A's referred diagram. A missing step returns the view reached so far.
        /// </summary>
        public ulx CgcX()
        {
            NRt diagram = RgIQ() ?? GetActiveDiagram();
            ulx view = N9O.N97.hgRl(diagram).CurrentAdaptiveView;
            foreach (Guid id in BgIq())
            {
                // Unlike vgct, this is a direct cast, so a non-null object that is not a
                // ReferenceDiagramObject throws InvalidCastException.
                ReferenceDiagramObject reference = (ReferenceDiagramObject)diagram.DiagramObjects.Rgns(id, false);
                if (reference == null)
                {
                    return view;
                }
                view = reference.GetMasterViewForParentView(view);
                diagram = reference.ReferredPage.Diagram;
            }
            return view;
        }

        private NRt GetActiveDiagram()
        {
            return ((E92.f9C)TngZ().FFVG()).Diagram;
        }

        public Guid NgIE()
        {
            return targetId;
        }

        public void PgIe(Guid id)
        {
            targetId = id;
        }

        /// <summary>
        /// Marker targets return fixed text, and GgI4 is checked first so UgIP yields WgIv. For
        /// other targets, the display names of the references along the path are joined with a
        /// separator, then the separator and the final shape's name are added. Path names "P" and
        /// "Q" with shape "S" give P, separator, Q, separator, S. Any missing step or shape yields
        /// an empty string.
        /// </summary>
        public string Jgc0()
        {
            string text = "";
            bool first = true;
            if (GgI4())
            {
                return WgIv;
            }
            if (IgIu())
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(80412));
            }
            if (fgI3())
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(202150));
            }
            if (HgIS())
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(202182));
            }
            if (PgIy())
            {
                // For DgIZ, text from the panel returned by TngZ().SnjB() is preferred when it is
                // a uze.pzr.
                uze.pzr panel = TngZ().SnjB() as uze.pzr;
                if (panel != null)
                {
                    return panel.jnjj();
                }
                return DfF.nf1.i2JE(fraD.xraI.qESJ(36348));
            }
            if (OgIk())
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(202204));
            }
            if (bgI6())
            {
                return DfF.nf1.i2JE(fraD.xraI.qESJ(202252));
            }
            NRt diagram = RgIQ() ?? GetActiveDiagram();
            foreach (Guid id in BgIq())
            {
                ReferenceDiagramObject reference = (ReferenceDiagramObject)diagram.DiagramObjects.Rgns(id, false);
                if (reference == null)
                {
                    return "";
                }
                if (first)
                {
                    text = reference.DisplayName;
                }
                else
                {
                    text = text + fraD.xraI.qESJ(29808) + reference.DisplayName;
                }
                first = false;
                diagram = reference.ReferredPage.Diagram;
            }
            if (text.Length > 0)
            {
                text += fraD.xraI.qESJ(29808);
            }
            // The final lookup passes true where path steps pass false, and its result goes
            // through dRW.BR2.cgqH before the name is read.
            sR1 found = diagram.DiagramObjects.Rgns(NgIE(), true);
            sR1 shape = found != null ? dRW.BR2.cgqH(found, false) : null;
            if (shape == null)
            {
                return "";
            }
            return text + shape.DisplayName;
        }

        public override bool Equals(object obj)
        {
            return PgcB(obj as k9T);
        }

        /// <summary>
        /// The scope list does not take part; only the target Guid, the path length and the y2e4
        /// comparison of the paths count.
        /// </summary>
        public bool PgcB(k9T other)
        {
            if (other == null || NgIE() != other.NgIE())
            {
                return false;
            }
            if (BgIq().Count != other.BgIq().Count)
            {
                return false;
            }
            return BgIq().y2e4(other.BgIq(), true);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            List<Guid> ids = BgIq();
            string seed = "";
            // Each path Guid is followed by a separator, and the target Guid comes last.
            return ids.Q2et(seed, (string tot, Guid id) => tot + id + fraD.xraI.qESJ(3172)) + NgIE().ToString();
        }

        /// <summary>
        /// The same Guid goes into both path and scope. Disposing removes its first occurrence from
        /// each list, so nested calls should be disposed in reverse order.
        /// </summary>
        public IDisposable rgcb(Guid uniqueId)
        {
            BgIq().Add(uniqueId);
            cgIO().Add(uniqueId);
            return new Disposal.DisposableAction(new FHJ(() =>
            {
                BgIq().Remove(uniqueId);
                cgIO().Remove(uniqueId);
            }), null);
        }

        public static NRt RgIQ()
        {
            return currentDiagram;
        }

        private static void SetCurrentDiagram(object diagram)
        {
            currentDiagram = (NRt)diagram;
        }

        /// <summary>
        /// Returns null when the diagram is already current, and a using block accepts that.
        /// Otherwise disposal restores the previous diagram, so nested calls unwind correctly only
        /// if disposed in reverse order.
        /// </summary>
        public static IDisposable fgcN(object diagram)
        {
            if (k9T.RgIQ() == diagram)
            {
                return null;
            }
            NRt oldDiagram = k9T.RgIQ();
            SetCurrentDiagram(diagram);
            return new Disposal.DisposableAction(new FHJ(() => SetCurrentDiagram(oldDiagram)), null);
        }

        /// <summary>
        /// Compares path-plus-target with ids through a2eJ. The ids are copied into a list only
        /// when they are not already a List&lt;Guid&gt;.
        /// </summary>
        public bool mgcC(IEnumerable<Guid> ids)
        {
            List<Guid> own = this.sgIc().c2ed<Guid>();
            List<Guid> other = (ids as List<Guid>) ?? ids.c2ed<Guid>();
            return own.a2eJ(other);
        }

        /// <summary>
        /// Walks the path like CgcX but with a soft cast. Returns null as soon as a step is missing
        /// or is not a reference; otherwise the target is looked up in the last diagram reached.
        /// </summary>
        public sR1 vgct(NRt diagram = null)
        {
            if (diagram == null)
            {
                diagram = RgIQ() ?? GetActiveDiagram();
            }
            foreach (Guid id in BgIq())
            {
                ReferenceDiagramObject reference = diagram.DiagramObjects.Rgns(id, false) as ReferenceDiagramObject;
                if (reference == null)
                {
                    return null;
                }
                diagram = reference.ReferredPage.Diagram;
            }
            return diagram.DiagramObjects.Rgns(NgIE(), true);
        }

        private class PathComparer : EqualityComparer<k9T>
        {
            public override bool Equals(k9T x, k9T y)
            {
                return l9v.B9h.PgcH(x, y);
            }

            /// <summary>
            /// XOR ignores order, so paths holding the same Guids in another order hash alike. A
            /// Guid that appears twice cancels itself out.
            /// </summary>
            public override int GetHashCode(k9T target)
            {
                int hash = target.NgIE().GetHashCode();
                foreach (Guid id in target.BgIq())
                {
                    hash ^= id.GetHashCode();
                }
                return hash;
            }
        }
    }
}
