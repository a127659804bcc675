using System;
using System.Collections.Generic;
using System.Linq;
using cOam;
using eI6b;
using Quaratia.DocumentModel.Objects;

namespace iygO
{
    /// <summary>
    /// Build A's widget path: the ids of the master references to walk from the current page,
    /// the scope ids, and the target object's id (or one of the fixed special ids). Ported from
    /// the build B twin J9E.k9T.
    /// </summary>
    public class AygU : wORE.RORG
    {
        // The fixed special ids' values are not known (build B's k9T declares them without); these stand for them, each distinct.
        public static readonly Guid fyNr = new Guid("6c3f0b7e-2d41-4a8e-9d53-1f0a7c4e2b11");
        public static readonly Guid UyNg = new Guid("0d9a4e62-7b1c-4f35-8a26-5e3b9c1d7f22");
        public static readonly Guid gyNI = new Guid("a41e7c93-5f2d-4b68-b1e4-3c8d2f6a9e33");
        public static readonly Guid ryNy = new Guid("e27b5d14-8a3f-4c91-9e62-7d4b1a3c5f44");
        public static readonly Guid VyNc = new Guid("5b8c2f47-1e9d-4a63-8f15-2a6e4d7b9c55");
        public static readonly Guid uyNV = new Guid("9f4d1a68-3c7e-4b2a-a5d9-6e1c8b2f4d66");
        // The build B twin's "target widget" id (J9E.k9T.CgIT); no build A file names it, so the name
        // is ours. Jc8D.kc87 builds the paths of its Target rows with it.
        public static readonly Guid TargetWidgetId = new Guid("b7d3e149-6f2a-4c85-9a1e-2f6c4d8b7e88");
        public static readonly string eyNL;
        // The build B twin's "this widget" id; build A callers reach it only through dygL and Uyg0.
        private static readonly Guid thisWidgetId = new Guid("3e6a9c25-4d8b-4f17-b3a2-8c5f1e7d0a77");
        private bool isCustomTarget;
        private static readonly EqualityComparer<AygU> pathComparer = new PathComparer();
        private static SIDp.xID2 currentDiagram;
        private List<Guid> scopeIds;
        private List<Guid> pathIds;
        private Guid targetId;

        public override string TypeName
        {
            get { return lLQ0.ELQe.ULf1(303046); }
        }

        /// <summary>
        /// Null path or scope becomes a new empty list; a default target of Guid.Empty is stored
        /// unchanged.
        /// </summary>
        public AygU(GOad owner, List<Guid> path = null, List<Guid> scope = null, Guid target = default(Guid))
            : base(owner, Guid.NewGuid())
        {
            scopeIds = scope ?? new List<Guid>();
            pathIds = path ?? new List<Guid>();
            targetId = target;
        }

        public AygU(GOad owner, Guid id)
            : base(owner, id)
        {
        }

        // Like the build B twin, the path keeps no data of its own in the stored record.
        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        public static AygU dygL(object owner)
        {
            return new AygU((GOad)owner, null, null, thisWidgetId);
        }

        public bool vygB()
        {
            return isCustomTarget;
        }

        public bool Uyg0()
        {
            return lygv() == thisWidgetId;
        }

        public bool QygS()
        {
            return lygv() == fyNr;
        }

        public bool QygK()
        {
            return lygv() == UyNg;
        }

        public bool SygC()
        {
            return lygv() == gyNI;
        }

        public bool ayg6()
        {
            return lygv() == ryNy;
        }

        public bool Wyg7()
        {
            return lygv() == uyNV;
        }

        /// <summary>
        /// True for every fixed special id; such targets have no widget path to walk.
        /// </summary>
        public bool Hyg8()
        {
            Guid id = lygv();
            return id == thisWidgetId || id == fyNr || id == UyNg || id == TargetWidgetId || id == VyNc || id == uyNV || id == gyNI || id == ryNy;
        }

        public static EqualityComparer<AygU> xygG()
        {
            return pathComparer;
        }

        /// <summary>
        /// Created lazily because the id-only constructor leaves both lists unset.
        /// </summary>
        public List<Guid> Lygm()
        {
            return pathIds ?? (pathIds = new List<Guid>());
        }

        public List<Guid> Oygw()
        {
            return scopeIds ?? (scopeIds = new List<Guid>());
        }

        public Guid lygv()
        {
            return targetId;
        }

        public void Wygn(Guid id)
        {
            targetId = id;
        }

        /// <summary>
        /// The path followed by the target id: the full address compared in Yygj.
        /// </summary>
        public IEnumerable<Guid> jygQ()
        {
            return Lygm().Concat(new Guid[] { lygv() });
        }

        public bool Yygj(IEnumerable<Guid> ids)
        {
            return jygQ().SequenceEqual(ids);
        }

        /// <summary>
        /// Special targets return fixed text before any path walk. A widget target is shown as the
        /// reference names joined by the separator, then the separator and the widget name. An
        /// empty string is returned when any path step or the widget itself cannot be found.
        /// </summary>
        public string pygT()
        {
            if (Wyg7())
            {
                return eyNL;
            }
            if (Uyg0())
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79884));
            }
            if (QygS())
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207346));
            }
            if (QygK())
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207378));
            }
            if (lygv() == VyNc)
            {
                return string.IsNullOrEmpty(FORD().Name) ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566)) : FORD().Name;
            }
            if (SygC())
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207400));
            }
            if (ayg6())
            {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207448));
            }
            string text = "";
            SIDp.xID2 diagram = myg2() ?? GetActiveDiagram();
            foreach (Guid id in Lygm())
            {
                ReferenceDiagramObject reference = diagram.DiagramObjects.eyxn(id) as ReferenceDiagramObject;
                if (reference == null)
                {
                    return "";
                }
                text = text.Length == 0 ? reference.Name : text + lLQ0.ELQe.ULf1(28644) + reference.Name;
                diagram = reference.ReferredPage.Diagram;
            }
            // The separator is added only when a reference name was written.
            if (text.Length > 0)
            {
                text += lLQ0.ELQe.ULf1(28644);
            }
            FI6j found = diagram.DiagramObjects.eyxn(lygv(), true);
            FI6j shape = found != null ? qIpQ.WidgetTreeExtensions.GetSelectableWidget(found, false) : null;
            return shape == null ? "" : text + shape.Name;
        }

        public override bool Equals(object obj)
        {
            return wygs(obj as AygU);
        }

        /// <summary>
        /// Two paths are equal when they have the same target id and the same path ids in the same
        /// order; the scope list is not compared.
        /// </summary>
        public bool wygs(AygU other)
        {
            if ((object)other == null || lygv() != other.lygv())
            {
                return false;
            }
            return Lygm().SequenceEqual(other.Lygm());
        }

        /// <summary>
        /// This hash does not follow the path-based Equals; hashed collections keyed by paths use
        /// the comparer from xygG.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Temporarily makes the given diagram the static current diagram. Returns null when it is
        /// already current; disposing a real token restores the previous diagram.
        /// </summary>
        public static IDisposable LygH(object diagram)
        {
            if (currentDiagram == diagram)
            {
                return null;
            }
            SIDp.xID2 old = currentDiagram;
            currentDiagram = (SIDp.xID2)diagram;
            return new Scope(() => currentDiagram = old);
        }

        public static SIDp.xID2 myg2()
        {
            return currentDiagram;
        }

        private SIDp.xID2 GetActiveDiagram()
        {
            return ((oyUQ.gyUo)FORD().PFrl()).Diagram;
        }

        /// <summary>
        /// Follows the master references on the path from the given (or current) diagram. Returns
        /// null when a path id does not resolve to a reference, otherwise the object with the
        /// target id on the innermost diagram.
        /// </summary>
        public FI6j fygi(SIDp.xID2 diagram)
        {
            diagram = diagram ?? myg2() ?? GetActiveDiagram();
            foreach (Guid id in Lygm())
            {
                ReferenceDiagramObject reference = diagram.DiagramObjects.eyxn(id) as ReferenceDiagramObject;
                if (reference == null)
                {
                    return null;
                }
                diagram = reference.ReferredPage.Diagram;
            }
            return diagram.DiagramObjects.eyxn(lygv(), true);
        }

        private sealed class Scope : IDisposable
        {
            private readonly Action action;

            public Scope(Action action)
            {
                this.action = action;
            }

            public void Dispose()
            {
                action();
            }
        }

        private class PathComparer : EqualityComparer<AygU>
        {
            public override bool Equals(AygU x, AygU y)
            {
                return (object)x == null ? (object)y == null : x.wygs(y);
            }

            /// <summary>
            /// XOR ignores order, so paths that differ only in order hash alike; equal paths still
            /// get equal hashes.
            /// </summary>
            public override int GetHashCode(AygU target)
            {
                int hash = target.lygv().GetHashCode();
                foreach (Guid id in target.Lygm())
                {
                    hash ^= id.GetHashCode();
                }
                return hash;
            }
        }
    }
}
