using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Wintellect.PowerCollections;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The members of IxFireEventsAction that wait on pieces the tree lacks: the shared filter
    /// list of the actions (u1xR) and the raising widget's path (IxDiagramObjectPath, the info's r11t).
    /// </summary>
    public partial class IxFireEventsAction
    {
        private static readonly string[] FilterNames = { "Active", "Case", "Target" };

        protected override IEnumerable<string> Filter => IxAction.u1xR.Concat(FilterNames);

        /// <summary>
        /// In raised mode the action is seeded with the single path built from the owning object;
        /// fire mode starts with no paths.
        /// </summary>
        public IxFireEventsAction(gzw.qzn o, bool yes) : base(o, null)
        {
            Raised = yes;
            if (!Raised) {
                return;
            }
            AddPath(DiagramObjectPath.Pygq(o));
        }

        public IxDiagramObjectPath GetRaisingWidgetPath(DiagramObjectPath path)
        {
            return PathsInfoMap[path].r11t(path);
        }

        /// <summary>
        /// After the base step, the cached object is dropped. A raised action whose owner is not an
        /// IxDiagramObjectPath is also taken out of IxMap's tree (its row found by H01Y, removed by a0Kw).
        /// </summary>
        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            _thisObject = null;
            if (!Raised || qCEh() is IxDiagramObjectPath) {
                return;
            }
            IxMap.a0Kw(IxMap.H01Y(this));
        }

        /// <summary>
        /// Splits one action into at most two: a raised-event action holding the page's raised
        /// events, then the original action switched to fire mode. If no path fires anything, the
        /// original is returned unchanged.
        /// </summary>
        public static IEnumerable<IxFireEventsAction> g119(object parent)
        {
            var action = (IxFireEventsAction) parent;
            bool firesEvents = false;
            bool raisesOnPage = false;
            var list = new List<Pair<DiagramObjectPath, FireEventsActionInfo>>();
            // Paths and infos are paired by index, so both sequences must list entries in the same
            // order and with the same count.
            var source = action.DiagramObjectPaths.ToList();
            var source2 = action.ActionInfos.ToList();
            for (int i = 0; i < source.Count; i++) {
                list.Add(new Pair<DiagramObjectPath, FireEventsActionInfo>(source[i], source2[i]));
            }
            foreach (var pair in list) {
                var path = pair.First;
                if (pair.Second.IsPage(path) && pair.Second.RaisedEvents.Any()) {
                    raisesOnPage = true;
                }
                // Any path that is not a page path counts as firing, even with no fired events
                // listed.
                if (!pair.Second.IsPage(path) || pair.Second.FiredEvents.Any()) {
                    firesEvents = true;
                }
            }
            if (!firesEvents) {
                yield return action;
                yield break;
            }
            if (raisesOnPage) {
                var actionInfo = list.First(p => p.Second.IsPage(p.First)).Second;
                var ixFireEventsAction = new IxFireEventsAction(action.Vmsi(), true);
                var raisedPath = ixFireEventsAction.DiagramObjectPaths.First();
                // Iterates a copy because each case id is removed from the source info while it is
                // moved to the new action.
                foreach (var caseId in actionInfo.RaisedEvents.ToList()) {
                    ixFireEventsAction.AddFiredEvent(raisedPath, caseId);
                    actionInfo.RemoveRaised(caseId);
                }
                yield return ixFireEventsAction;
            }
            // The original action and every info are cleared of raised mode so it remains only as
            // the fire-event part.
            action.Raised = false;
            foreach (var info in action.ActionInfos) {
                info.Raised = false;
            }
            yield return action;
        }
    }
}
