using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Wintellect.PowerCollections;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// More members of IxFireEventsAction: the filter (the actions' shared list IxAction.ActionTypes
    /// and its own names), the raised-mode constructor, the raising widget's path, the load step and
    /// the split of old combined actions.
    /// </summary>
    public partial class IxFireEventsAction
    {
        private static readonly string[] FilterNames = { "Active", "Case", "Target" };

        protected override IEnumerable<string> Filter => IxAction.ActionTypes.Concat(FilterNames);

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

        /// <summary>
        /// The path of the widget whose events the path names: the "this widget" target stands
        /// for the action's own object (GetActualPath); any other path is itself.
        /// </summary>
        public DiagramObjectPath GetRaisingWidgetPath(DiagramObjectPath path)
        {
            return GetActualPath(path);
        }

        /// <summary>
        /// After the base step, the cached object is dropped. A raised action whose package is not a
        /// master (only masters raise events) is also taken out of IxMap's tree (its row found by
        /// H01Y, removed by a0Kw).
        /// </summary>
        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            _thisObject = null;
            if (!Raised || qCEh() is xFg.gFU) {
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
