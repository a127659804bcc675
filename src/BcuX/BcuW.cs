using System.Collections.Generic;
using eI6b;
using Lc1K;
using Quaratia.DocumentModel.Objects;
using dAPE = global::Quaratia.Geometry.Vector2D;

namespace BcuX
{
    /// <summary>
    /// Base for canvas tools: holds the editor it works on and the tool to fall back to, and
    /// answers every input hook with false or nothing until a subclass overrides it. Build B's
    /// twin is P09.T0R.
    /// </summary>
    public abstract class BcuW
    {
        private Mc1u editor;

        private BcuW previousTool;

        private readonly global::Caching.LruCache<dAPE, FI6j> hitCache = new global::Caching.LruCache<dAPE, FI6j>(1000, null, false);

        protected BcuW(Mc1u editor)
        {
            dLvA.DLvO.MTTr();
            this.editor = editor;
        }

        internal SIDp.xID2 Diagram => editor.Diagram;

        internal IEnumerable<FI6j> DiagramObjects => editor.DiagramObjects;

        internal HIz6.TopLevelObjectList Selection => editor.Selection;

        /// <summary>
        /// The selection with the objects nested in it.
        /// </summary>
        internal IEnumerable<FI6j> ucuZ() => editor.rcAT(true);

        internal Layer Ucu4() => editor.Jcj6();

        /// <summary>
        /// The editor's tool set.
        /// </summary>
        internal WcKk.RcKa Dcuz() => editor.vcTF();

        public virtual bool xLau() => false;

        public virtual bool QLaK() => false;

        public virtual bool XLal() => false;

        public virtual bool bLaa() => false;

        public virtual bool LLkY() => false;

        public virtual BMwZ.mMwX kLky() => BMwZ.mMwX.cMwu();

        /// <summary>
        /// The tool to go back to; the selection tool when none was recorded.
        /// </summary>
        public BcuW ScKT() => previousTool ?? editor.vcTF().tcK7;

        /// <summary>
        /// Records the tool that was active before this one. Pan, point-editing, pen, drawing and
        /// gradient tools are never recorded, so going back never returns to one of them.
        /// </summary>
        public virtual void WLkH(BcuW tool)
        {
            if (Bcum.mcud.Xcuf(tool) || Bcum.mcud.ecue(tool) || Bcum.mcud.mcuo(tool) || Bcum.mcud.Shape(tool) || Bcum.mcud.Wcun(tool))
            {
                return;
            }
            previousTool = tool;
        }

        public void TcuS()
        {
            editor.CcA7(ScKT(), false, false);
        }

        public virtual bool WLkB(Quaratia.Platform.AxMouseButtons button, bool released = false, bool dragging = false, bool handled = false)
        {
            // A release aborts before anything changes.
            if (released)
            {
                return false;
            }
            if (!editor.McjN())
            {
                return false;
            }
            Layer layer;
            // When the selection is a single layer, hits are searched only among the layer's
            // objects at any depth. A hit selects the object and ends the press.
            if (eVaz.mVap.EV7h<Layer>(Selection, out layer))
            {
                FI6j hit = HitAt(eIpl.DiagramObjectExtensions.FlattenContainers(eVaz.mVap.qVk1<FI6j>(layer.DiagramObjects)), editor.ScjF());
                if (hit != null)
                {
                    editor.HcM2(hit, false, false);
                    return true;
                }
            }
            // Otherwise the press only continues when exactly one selected object lies under the
            // pointer.
            if (Selection.Count != 1)
            {
                return false;
            }
            if (!Selection[0].cLRQ(editor.ScjF(), false))
            {
                return false;
            }
            return editor.Tcqp(false, false);
        }

        /// <summary>
        /// The object under the point among the editor's hit-test objects, descending into
        /// containers. Results are cached per point, a miss included, until TcuK clears the cache.
        /// </summary>
        internal FI6j Kcuu(dAPE point)
        {
            if (hitCache.ContainsKey(point))
            {
                return hitCache[point];
            }
            FI6j hit = HitAt(editor.acsz(), point);
            hitCache[point] = hit;
            return hit;
        }

        internal void TcuK()
        {
            hitCache.Clear();
        }

        private FI6j HitAt(IEnumerable<FI6j> objects, dAPE point)
        {
            FI6j hit = eIpl.DiagramObjectExtensions.GetAtIncludingHidden(objects, point, Ucu4());
            return ResolveNested(point, hit, hit);
        }

        /// <summary>
        /// The next object under the point after current, in hit-test order.
        /// </summary>
        internal FI6j Gcuk(dAPE point, FI6j current)
        {
            FI6j hit = eIpl.DiagramObjectExtensions.OutsideMouseDownWithSameParent(editor.acsz(), point, current);
            return ResolveNested(point, hit, hit);
        }

        private static FI6j ResolveNested(dAPE point, FI6j candidate, FI6j fallback)
        {
            IDiagramObjectContainer container = candidate as IDiagramObjectContainer;
            if (container == null)
            {
                return fallback;
            }
            FI6j inner = eIpl.DiagramObjectExtensions.GetAt(container.DiagramObjects, point, null);
            if (inner == null)
            {
                return fallback;
            }
            return ResolveNested(point, inner, inner.CanBeSelected ? inner : fallback);
        }

        public virtual void cLk3(xAkU.PAk1 graphics)
        {
        }

        public virtual bool OLam(Mc1u editor, q1JU.P1J1 input, xAkU.PAk1 context) => false;

        public virtual bool DLkE(Mc1u editor, q1JU.P1J1 input, xAkU.PAk1 context) => false;

        public virtual bool eLao(Mc1u editor, q1JU.P1J1 input, xAkU.PAk1 context) => false;

        public virtual bool DLah(Mc1u editor, q1JU.P1J1 input, xAkU.PAk1 context) => false;

        public virtual bool eLki(Mc1u editor) => false;

        public virtual bool NLkG(Mc1u editor) => false;

        public virtual void NLkb(Mc1u editor, xAkU.PAk1 graphics)
        {
        }

        public virtual void mLa7(Mc1u editor, BcuW nextTool)
        {
        }

        public virtual void FL0X(Mc1u editor)
        {
            this.editor = editor;
        }

        public virtual bool nLak(Mc1u editor, Quaratia.Constants.AxKeys key) => false;
    }
}
