/*
 * An undoable edit that swaps a diagram's whole JJp heap, read through FCcI and replaced through
 * rCc9, between a before state and an after state. Static factories build the two states for page
 * events, inner and outer links, and before and after a paste. Commit installs the after heap and
 * RollBack the before heap. When no after heap was given, the first Commit instead stores the
 * diagram's current heap as the after state, without installing it or calling the base Commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using global::MelsaVanLib.Edits;
using pJE;
using VJX;

#nullable enable

namespace lcK
{
    public class ScS : CommandEditBase
    {
        private readonly tJh m_diagram;
        private JJp? m_heapAfter;
        private readonly JJp m_heapBefore;

        private ScS(tJh diagram, JJp? heapAfter, JJp heapBefore) : base(true)
        {
            m_diagram = diagram;
            m_heapAfter = heapAfter;
            m_heapBefore = heapBefore;
        }

        public static ScS? ForPageEvent(Object diagram, IEnumerable<YJv.oJ2> path)
        {
            // The change is made on a copy, so the live heap stays as the before state; if OTXY
            // returns 0 for the page list, no edit is made and null is returned.
            VJX.JJp diagram1 = (VJX.JJp)((pJE.tJh)diagram).FCcI().Copy();
            return (diagram1.OTXY(path.Select(obj => obj.EmsJ()).ToList()) == 0) ? (ScS)null : new ScS((pJE.tJh)diagram, diagram1, ((pJE.tJh)diagram).FCcI());
        }

        public static IEnumerable<ScS> ForOuterLinks(Object diagram, IEnumerable<NJe.DJK> frags)
        {
            var heap = ((tJh)diagram).FCcI();
            // This runs lazily: the heap is read when enumeration begins, and every fragment's
            // edit is built against that same heap, because the callee never reassigns it.
            foreach (var frag in frags)
            {
                yield return ForInnerLink(diagram, ref heap, frag);
            }
        }

        public static ScS? ForInnerLink(object diagram, object frag, IEnumerable<YJv.oJ2>? path = null)
        {
            var heap = ((tJh)diagram).FCcI();
            return ForInnerLink(diagram, ref heap, frag, path);
        }

        private static ScS ForInnerLink(object diagram, ref JJp heap, object frag, IEnumerable<YJv.oJ2>? path = null)
        {
            // Copy also returns a map from old to new Guids; if the fragment's Root was remapped,
            // it is pointed at the copy's Guid before NTXr is called.
            var heap1 = (JJp)heap.Copy(heap.Vmsi(), out var guidReplacement);
            if (guidReplacement.ContainsKey(((NJe.DJK)frag).Root))
                ((NJe.DJK)frag).Root = guidReplacement[((NJe.DJK)frag).Root];

            // With a path, NTXr runs once per page, so an empty path adds nothing; a null path
            // calls NTXr once with null.
            if (path is not null)
                foreach (var page in path)
                    heap1.NTXr((NJe.DJK)frag, page.EmsJ());
            else
                heap1.NTXr((NJe.DJK)frag, null);

            return new ScS((tJh)diagram, heap1, heap);
        }

        public static ScS? ForPasteBeforeEvent(object diagram)
        {
            var heap = ((tJh)diagram).FCcI();
            var heap1 = (JJp)heap.Copy(heap.Vmsi(), out _);
            // Only a copy of the before state is taken here; the after state is filled in by the
            // first Commit.
            return new ScS((tJh)diagram, null, heap1);
        }

        public static ScS? ForPasteAfterEvent(object diagram)
        {
            var heap1 = ((tJh)diagram).F0w9(out var create);
            // No edit is made when F0w9 reports that there is nothing to create.
            if (!create)
                return null;

            return new ScS((tJh)diagram, heap1, ((tJh)diagram).FCcI());
        }

        public override void Commit()
        {
            if (m_heapAfter is null)
                m_heapAfter = m_diagram.FCcI();
            else
            {
                m_diagram.rCc9(m_heapAfter);
                base.Commit();
            }
        }

        public override void RollBack()
        {
            m_diagram.rCc9(m_heapBefore);
            base.RollBack();
        }

        public override IEnumerable<gzw.qzn> EditedOuterObjects
        {
            get
            {
                var command = this;
                {
                    // The single object reported as changed is the one qCEh returns for the
                    // diagram.
                    yield return command.m_diagram.qCEh();
                }
            }
        }

    }
}
