using System;
using System.Collections.Generic;
using System.Linq;

namespace CF6
{
    /// <summary>
    /// Build C's widget path: the ids of the master references to walk from the current page,
    /// the scope ids, and the target object's id (or one of the fixed special ids). Build B holds
    /// the same class as J9E.k9T, build A as iygO.AygU.
    /// </summary>
    public class oFZ : pxsC.gxsT
    {
        // The fixed special target ids. Their stored values are not known here; these stand for
        // them, each distinct. The build B names are given for each.
        private static readonly Guid anyTarget = new Guid("2b6f0c51-7e3a-4d98-a1c4-5f8e2d9b3a01"); // egIo
        public static readonly Guid O0Jn = new Guid("7d1e4a92-3b5c-4f06-8e27-9a4c6b1d2e02"); // sgIK
        public static readonly Guid W0JU = new Guid("c4a83f16-9d2e-4b71-b5a0-3e7d1f6c8b03"); // DgIf
        public static readonly Guid O0JY = new Guid("e9f25b07-6a4d-4c3e-9b18-2d5a7c0e4f04"); // CgIT
        public static readonly Guid m0J6 = new Guid("1a7c9e34-5f8b-4d2a-8c61-7b3e9d0a5c05"); // DgIZ
        public static readonly Guid u0Jr = new Guid("5e3b8d20-1c9f-4a67-a4d3-6f2c8e1b7d06"); // UgIP
        public static readonly Guid V0Jp = new Guid("8f4d2c63-7a1e-4b95-9e07-4c6a2f8d1e07"); // dgIW
        public static readonly Guid O0JX = new Guid("3c9a6e18-4b2d-4f7c-b8e5-1d7f3a9c6b08"); // WgIw

        /// <summary>The label of the placeholder target u0Jr.</summary>
        public static readonly string R0uh = "";

        private static readonly EqualityComparer<oFZ> pathComparer = new PathComparer();
        private static pJE.tJh currentDiagram;
        private bool isCustomTarget;
        private List<Guid> scopeIds;
        private List<Guid> pathIds;
        private Guid targetId;

        /// <summary>
        /// Null path or scope becomes a new empty list; a default target of Guid.Empty is stored
        /// unchanged.
        /// </summary>
        public oFZ(gzw.qzn owner, List<Guid> path = null, List<Guid> scope = null, Guid target = default(Guid))
            : base(owner)
        {
            scopeIds = scope ?? new List<Guid>();
            pathIds = path ?? new List<Guid>();
            targetId = target;
        }

        public oFZ(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
        }

        /// <summary>A path to the focused-widget target (first-commit Wej.keC:589 names it focusedPlaceholder).</summary>
        public static oFZ e0Bz(object owner)
        {
            return new oFZ((gzw.qzn)owner, null, null, O0Jn);
        }

        /// <summary>A path to the page (or master) itself (build B's k9T.Ugcp).</summary>
        public static oFZ Pygq(object owner)
        {
            return new oFZ((gzw.qzn)owner, null, null, m0J6);
        }

        public static EqualityComparer<oFZ> s0Jq()
        {
            return pathComparer;
        }

        public bool l0JB()
        {
            return isCustomTarget;
        }

        /// <summary>Build B's name for l0JB (k9T.jgcz), used by B's callers of this class.</summary>
        public bool jgcz()
        {
            return l0JB();
        }

        public bool q0JQ()
        {
            return d0J3() == anyTarget;
        }

        public bool f0Jl()
        {
            return d0J3() == O0Jn;
        }

        public bool M0JE()
        {
            return d0J3() == O0JY;
        }

        public bool L0JC()
        {
            return d0J3() == W0JU;
        }

        /// <summary>Whether the target is the template (master) itself rather than a widget.</summary>
        public bool Q0JD()
        {
            return d0J3() == m0J6;
        }

        public bool R0Jd()
        {
            return d0J3() == V0Jp;
        }

        public bool d0JH()
        {
            return d0J3() == O0JX;
        }

        /// <summary>
        /// Whether an action's info made for this path cannot move to another path, so a
        /// replaced path gets a new info (IxPathInfoMapAction.ReplacePath): the targets of R0Jd
        /// and d0JH, as build B's k9T.wgIx groups them (a match by role, a guess).
        /// </summary>
        public bool RequiresNewInfo()
        {
            return d0JH() || R0Jd();
        }

        /// <summary>True for every fixed special id; such targets have no widget path to walk.</summary>
        public bool y0Jf()
        {
            Guid id = d0J3();
            return id == anyTarget || id == O0Jn || id == W0JU || id == O0JY || id == m0J6 || id == u0Jr || id == V0Jp || id == O0JX;
        }

        /// <summary>A widget path whose target no longer resolves; the fixed special targets never break.</summary>
        public bool IsBroken()
        {
            return !y0Jf() && j0JW(null) == null;
        }

        /// <summary>Created lazily because the id-only constructor leaves both lists unset.</summary>
        public List<Guid> F0Ja()
        {
            return pathIds ?? (pathIds = new List<Guid>());
        }

        public List<Guid> H0JO()
        {
            return scopeIds ?? (scopeIds = new List<Guid>());
        }

        public Guid d0J3()
        {
            return targetId;
        }

        public void SetWidgetId(Guid id)
        {
            targetId = id;
        }

        /// <summary>The path followed by the target id: the full address compared in v0Js.</summary>
        public IEnumerable<Guid> c0JP()
        {
            return F0Ja().Concat(new Guid[] { d0J3() });
        }

        /// <summary>Build B's name for c0JP (k9T.sgIc: the path followed by the target id).</summary>
        public IEnumerable<Guid> sgIc()
        {
            return c0JP();
        }

        public bool v0Js(IEnumerable<Guid> ids)
        {
            return c0JP().SequenceEqual(ids);
        }

        /// <summary>Whether the override path matches the object, by the object's id alone.</summary>
        public static bool AZkJ(oFZ subPath, YJv.oJ2 obj)
        {
            return subPath.v0Js(new Guid[] { obj.EmsJ() });
        }

        /// <summary>
        /// The text shown for the path (build B's k9T.Jgc0). Special targets give their fixed label
        /// (the labels of Wej.keC's placeholders). A widget target is shown as the names of the
        /// master references on the path, each followed by the separator, then the widget's name.
        /// An empty string is returned when any path step or the widget cannot be found.
        /// </summary>
        public string C0Jv()
        {
            if (d0J3() == u0Jr)
            {
                return R0uh;
            }
            if (q0JQ())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(80800));
            }
            if (f0Jl())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202500));
            }
            if (L0JC())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202532));
            }
            if (Q0JD())
            {
                return Vmsi() is xFg.gFU ? Vmsi().Name : hVv.VV2.DT1g(wxDc.FxDB.bJku(36712));
            }
            if (R0Jd())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202554));
            }
            if (d0JH())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202602));
            }
            string text = "";
            pJE.tJh diagram = currentDiagram ?? (Vmsi()?.qCEh() as yFn.SFf)?.Diagram;
            if (diagram == null)
            {
                return "";
            }
            foreach (Guid id in F0Ja())
            {
                var reference = diagram.DiagramObjects.B0WC(id) as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
                if (reference == null)
                {
                    return "";
                }
                text += reference.DisplayName + wxDc.FxDB.bJku(29808);
                diagram = reference.ReferredPage.Diagram;
            }
            YJv.oJ2 found = diagram.DiagramObjects.B0WC(d0J3(), true);
            YJv.oJ2 widget = found != null ? rJw.PJn.Q0sL(found, false) : null;
            return widget == null ? "" : text + widget.DisplayName;
        }

        public override bool Equals(object obj)
        {
            return q0Jy(obj as oFZ);
        }

        /// <summary>
        /// Two paths are equal when they have the same target id and the same path ids in the same
        /// order; the scope list is not compared.
        /// </summary>
        public bool q0Jy(oFZ other)
        {
            if ((object)other == null || d0J3() != other.d0J3())
            {
                return false;
            }
            return F0Ja().SequenceEqual(other.F0Ja());
        }

        /// <summary>
        /// This hash does not follow the path-based Equals; hashed collections keyed by paths use
        /// the comparer from s0Jq.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>The diagram made current by f0J0, or null.</summary>
        public static pJE.tJh CurrentDiagram()
        {
            return currentDiagram;
        }

        /// <summary>
        /// Temporarily makes the given diagram the static current diagram. Returns null when it is
        /// already current; disposing a real token restores the previous diagram.
        /// </summary>
        public static IDisposable f0J0(object diagram)
        {
            if (currentDiagram == diagram)
            {
                return null;
            }
            pJE.tJh old = currentDiagram;
            currentDiagram = (pJE.tJh)diagram;
            return new Scope(() => currentDiagram = old);
        }

        /// <summary>
        /// The object with the target id, on the given (or current, or the owner's) diagram. The
        /// master references on the path are followed as C0Jv does (build B's k9T.vgct); null when
        /// a path id is not a reference.
        /// </summary>
        public YJv.oJ2 j0JW(pJE.tJh diagram)
        {
            diagram = diagram ?? currentDiagram ?? (Vmsi()?.qCEh() as yFn.SFf)?.Diagram;
            if (diagram == null)
            {
                return null;
            }
            foreach (Guid id in F0Ja())
            {
                var reference = diagram.DiagramObjects.B0WC(id) as Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
                if (reference == null)
                {
                    return null;
                }
                diagram = reference.ReferredPage.Diagram;
            }
            return diagram.DiagramObjects.B0WC(d0J3(), true);
        }

        /// <summary>
        /// Build B's name for j0JW (k9T.vgct: the target object looked up through the path on the
        /// given, or else the current, diagram).
        /// </summary>
        public YJv.oJ2 vgct(pJE.tJh diagram = null)
        {
            return j0JW(diagram);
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

        private class PathComparer : EqualityComparer<oFZ>
        {
            public override bool Equals(oFZ x, oFZ y)
            {
                return (object)x == null ? (object)y == null : x.q0Jy(y);
            }

            /// <summary>
            /// XOR ignores order, so paths that differ only in order hash alike; equal paths still
            /// get equal hashes.
            /// </summary>
            public override int GetHashCode(oFZ target)
            {
                int hash = target.d0J3().GetHashCode();
                foreach (Guid id in target.F0Ja())
                {
                    hash ^= id.GetHashCode();
                }
                return hash;
            }
        }

        // The stored type name is a hidden string whose build C id is not known;
        // the class name stands in until it is found.
        public override string TypeName => nameof(oFZ);
    }
}
