using System;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using KeyScopes;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Build A's engine chain (IxEvaluator.10/.11: SetItem, GetItem, Visit, ToRepeater,
    /// BringToFront, SetEnabled/SetDisabled) on build C's types: paths are CF6.oFZ (F0Ja the master
    /// ids, A's Lygm; H0JO every context id, A's Oygw), widgets YJv.oJ2, scopes KeyScopes.KeyScope
    /// (A's AVSI.pVSV).
    /// </summary>
    public partial class IxEvaluator
    {
        /// <summary>
        /// Enters the scope of the path's contexts (build A's V1cQ/SetItem). The first context that is
        /// not a master is written as an item marker, so ItemId applies to one repeater level only.
        /// </summary>
        private IDisposable EnterContext(CF6.oFZ path, bool guidOnly = false)
        {
            string opath = "";
            bool inItem = false;
            for (int i = 0; i < path.H0JO().Count; i++)
            {
                Guid g = path.H0JO()[i];
                string part = g.ToString();
                if (!inItem && (path.F0Ja().Count == i || path.F0Ja()[i] != path.H0JO()[i]))
                {
                    part = GetItemString(g, ItemId);
                    inItem = true;
                }
                // While the path is still empty, leading parts already in the current scope are
                // skipped so they are not repeated; guidOnly keeps every part.
                if (string.IsNullOrEmpty(opath) && KeyScope.CurrentKey.Contains(part) && !guidOnly)
                    continue;
                opath = string.Concat(opath, part);
            }

            // With guidOnly the built path is returned to as the whole scope.
            if (guidOnly)
                return KeyScope.ReturnTo(opath);
            if (string.IsNullOrEmpty(opath))
                return null;
            return KeyScope.Enter(opath);
        }

        /// <summary>
        /// Steps out of the current repeater item's scope (build A's K1co/GetItem): the new scope is
        /// everything before the item marker. Null outside a repeater or an item not in scope.
        /// </summary>
        private IDisposable K1co()
        {
            if (ItemId == -1)
                return null;
            string scope = KeyScope.CurrentKey;
            string item = GetItemString(i1V0.EmsJ(), ItemId);
            if (!scope.Contains(item))
                return null;
            return KeyScope.ReturnTo(scope.Substring(0, scope.IndexOf(item, StringComparison.Ordinal)));
        }

        /// <summary>
        /// Runs a once in the path's scope, or once per item of the innermost repeater on the path
        /// that is not yet expanded (build A's q1VU/Visit).
        /// </summary>
        private void Visit(Action a, CF6.oFZ path)
        {
            Guid outerRepeater = i1V0 == null ? Guid.Empty : i1V0.EmsJ();
            // A path with no contexts falls back to the evaluator's own path B1VC.
            Guid leastCommonAncestor = GetLeastCommonAncestor(path.H0JO().Count == 0 ? B1VC : path);
            bool noAncestor = leastCommonAncestor == Guid.Empty;
            bool flag = outerRepeater != Guid.Empty;
            Repeater outer = null;
            if (noAncestor || outerRepeater == leastCommonAncestor || (outer = ToRepeater(path)) == null)
            {
                // K1co wraps a single run only when an outer repeater is active and the path has
                // none of its own.
                using ((flag && noAncestor) ? K1co() : null)
                using (EnterContext(path, false))
                    a();
                return;
            }
            using (flag ? K1co() : null)
            {
                foreach (int item in n1VH(outer))
                {
                    i1V0 = outer;
                    O1VW = item;
                    using (PushPath(path, null))
                    using (EnterContext(path, false))
                        a();
                }
            }
        }

        /// <summary>
        /// The first context past the prefix shared with the master ids: the innermost repeater not
        /// yet expanded. Equal list lengths mean nothing is left to expand.
        /// </summary>
        private static Guid GetLeastCommonAncestor(CF6.oFZ path)
        {
            if (path.F0Ja().Count == path.H0JO().Count)
                return Guid.Empty;
            for (int i = 0; i < path.H0JO().Count; i++)
            {
                if (path.F0Ja().Count == i || path.F0Ja()[i] != path.H0JO()[i])
                    return path.H0JO()[i];
            }
            return Guid.Empty;
        }

        /// <summary>The repeater GetLeastCommonAncestor names, found from the top diagram.</summary>
        private Repeater ToRepeater(CF6.oFZ path)
        {
            CF6.oFZ path2 = new CF6.oFZ(path.Vmsi(), null, null, default(Guid));
            for (int i = 0; i < path.H0JO().Count; i++)
            {
                Guid guid = path.H0JO()[i];
                if (i == path.F0Ja().Count || path.F0Ja()[i] != guid)
                {
                    path2.SetWidgetId(guid);
                    break;
                }
                path2.F0Ja().Add(guid);
                path2.H0JO().Add(guid);
            }
            // The cast throws if the resolved object is neither null nor a Repeater.
            return (Repeater)path2.j0JW(TopDiagram);
        }

        private void SetPanelOrder(CF6.oFZ path, YJv.oJ2 obj, bool front)
        {
            Visit(() => MoveToFront(obj, front), path);
        }

        /// <summary>Moves the object to the last index of its diagram's list for front, to 0 for back.</summary>
        private static void MoveToFront(YJv.oJ2 obj, bool toFront)
        {
            nF8.qFa objs = obj.M0TD().DiagramObjects;
            objs.v0Wu(objs.M0WB(obj), toFront ? objs.Count - 1 : 0);
        }

        /// <summary>Sets the repeater's start page inside the path's context (build A's SetStartPage).</summary>
        private void SetStartPage(CF6.oFZ path, Repeater rp, int page)
        {
            using (EnterContext(path, false))
                rp.RepeaterChain.StartPage = page;
        }

        private void SetWidgetEnabled(CF6.oFZ path, YJv.oJ2 obj, bool enabled)
        {
            Visit(() => SetDisabled(path, obj, !enabled), path);
        }

        private void SetDisabled(CF6.oFZ path, YJv.oJ2 obj, bool disabled)
        {
            obj.Disabled = disabled;
            if (obj is ReferenceDiagramObject rdiagram)
            {
                // innerPath is copied before path is extended, so children of the referenced
                // diagram are addressed from the original path while the caller's path also gains
                // the reference guid.
                CF6.oFZ innerPath = (CF6.oFZ)path.Copy();
                path.F0Ja().Add(rdiagram.EmsJ());
                path.H0JO().Add(rdiagram.EmsJ());
                foreach (YJv.oJ2 o in rdiagram.DiagramObjects)
                {
                    innerPath.SetWidgetId(o.EmsJ());
                    // Each child is disabled inside the referenced diagram's scope so that
                    // per-instance state goes to this reference.
                    using (PushItem(rdiagram.EmsJ()))
                        SetDisabled(innerPath, o, disabled);
                }
            }
            else if (obj is Layer layer)
            {
                foreach (YJv.oJ2 o in layer.DiagramObjects)
                    SetDisabled(path, o, disabled);
            }
            else if (obj is DynamicPanel panel)
            {
                // Every item of every panel state is changed, not only the current state, so
                // switching states later keeps the same enabled state.
                foreach (YJv.oJ2 o in panel.PanelDiagrams.SelectMany(d => d.DiagramObjects))
                    SetDisabled(path, o, disabled);
            }
        }
    }
}
