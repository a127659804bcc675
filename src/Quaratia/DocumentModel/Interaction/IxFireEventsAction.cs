using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.CoreDocumentModel.Interaction;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Properties;
using Quaratia.Platform;
using Wintellect.PowerCollections;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxFireEventsAction : IxPathInfoMapAction<FireEventsActionInfo>
    {
        private static readonly string[] FilterNames = { "Active", "Case", "Target" };

        private bool _raised;

        protected override IEnumerable<string> Filter => IxAction.u1xR.Concat(FilterNames);

        public bool Raised
        {
            get { return _raised; }
            set { _raised = value; }
        }

        public override bool CanHaveMultipleInfos => !Raised;

        public override string DefaultInfoText => DisplayName;

        public override string DisplayName {
            get { return IxConstants.Localize(!Raised ? "Fire Event" : "Raised Event"); }
        }

        /// <summary>
        /// In raised mode the action is seeded with the single path built from the owning object;
        /// fire mode starts with no paths.
        /// </summary>
        public IxFireEventsAction(IxObject o, bool yes) : base(o, null)
        {
            Raised = yes;
            if (!Raised) {
                return;
            }
            VLPk(DiagramObjectPath.Pygq(o));
        }

        public IxFireEventsAction(IxObject parent, Guid caseId) : 
            base(parent, caseId)
        {
        }

        /// <summary>
        /// Raised actions return null here and do not use the base result.
        /// </summary>
        public override RORG LLPS()
        {
            if (Raised) {
                return null;
            }
            return base.LLPS();
        }

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                yield return string.Format("{0} Events", Raised ? "Raised" : "Fired");
            }
        }

        protected override string ULPJ(KeyValuePair<DiagramObjectPath, FireEventsActionInfo> p)
        {
            return string.Format("Events for {0}: {1}", p.Key.pygT(), p.Value.c11b(p.Key));
        }

        public override string TypeName => "Fire Event";

        protected override FireEventsActionInfo YLPp(DiagramObjectPath path)
        {
            return new FireEventsActionInfo(Vmsi(), path, Raised);
        }

        /// <summary>
        /// A raised action never fires events, so this is false whatever the path.
        /// </summary>
        public bool E11c(DiagramObjectPath path)
        {
            if (Raised) {
                return false;
            }
            return PathsInfoMap[path].E11Y(path);
        }

        /// <summary>
        /// A raised action always reports true; in fire mode the path's info decides.
        /// </summary>
        public bool o11V(DiagramObjectPath path)
        {
            if (!Raised) {
                return PathsInfoMap[path].u11B(path);
            }
            return true;
        }

        /// <summary>
        /// Yields an empty array rather than the stored list when the info's check for this path
        /// fails.
        /// </summary>
        public IEnumerable<Guid> d11I(DiagramObjectPath path)
        {
            if (!PathsInfoMap[path].u11B(path)) {
                return new Guid[0];
            }
            return PathsInfoMap[path].RaisedEvents;
        }

        public IEnumerable<IxEventType> m11y(DiagramObjectPath path)
        {
            if (!PathsInfoMap[path].E11Y(path)) {
                return new IxEventType[0];
            }
            return PathsInfoMap[path].FiredEvents;
        }

        public IxDiagramObjectPath k111(DiagramObjectPath path)
        {
            return PathsInfoMap[path].r11t(path);
        }

        public bool g11U(DiagramObjectPath path, Guid caseId)
        {
            return PathsInfoMap[path].RaisedEvents.Contains(caseId);
        }

        public bool S11O(DiagramObjectPath path, IxEventType eventType)
        {
            return PathsInfoMap[path].FiredEvents.Contains(eventType);
        }

        public void M11A(DiagramObjectPath path, Guid caseId)
        {
            PathsInfoMap[path].X113(caseId);
        }

        public void m11M(DiagramObjectPath path, IxEventType eventType)
        {
            PathsInfoMap[path].z11G(eventType);
        }

        public void m11q(DiagramObjectPath path, Guid caseId)
        {
            PathsInfoMap[path].A11E(caseId);
        }

        public void O11L(DiagramObjectPath path, IxEventType eventType)
        {
            PathsInfoMap[path].u11w(eventType);
        }

        /// <summary>
        /// Applies the change to every path's info, not just paths that match dop.
        /// </summary>
        public void G11F(IxDiagramObjectPath dop, Guid caseId)
        {
            foreach (var diagramObjectPath in DiagramObjectPaths) {
                PathsInfoMap[diagramObjectPath].K11m(diagramObjectPath, dop, caseId);
            }
        }

        /// <summary>
        /// After the base step, the cached object is dropped. A raised action whose path is not an
        /// IxDiagramObjectPath is also handed to IxMap.
        /// </summary>
        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            _thisObject = null;
            if (!Raised || qCEh() is IxDiagramObjectPath) {
                return;
            }
            IxMap.dy90(IxMap.qy9d(this));
        }

        private IxObject _thisObject;

        /// <summary>
        /// Reads fall back to the base object when no local copy is cached. The setter caches only
        /// while o1xJ is false, and always refreshes the infos.
        /// </summary>
        public override IxObject ThisObject
        {
            get { return _thisObject ?? base.ThisObject; }
            protected set
            {
                base.ThisObject = value;
                if (!o1xJ) {
                    _thisObject = value;
                }
                y11s();
            }
        }

        /// <summary>
        /// Does nothing without an object or infos. In package mode a screenshot's diagram is put
        /// in scope while each path's info is updated; otherwise the using block holds null, which
        /// is allowed and disposes nothing.
        /// </summary>
        public void y11s()
        {
            if (ThisObject == null || !PathsInfoMap.Any()) {
                return;
            }
            var screenshot = ThisObject as Screenshot;
            var diagram = screenshot != null && IxMap.PackageMode ? screenshot.Diagram : null;
            using (diagram != null ? DiagramObjectPath.f0J0(diagram) : null) {
                foreach (var diagramObjectPath in DiagramObjectPaths) {
                    PathsInfoMap[diagramObjectPath].e11d(diagramObjectPath);
                }
            }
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
                if (path.Pyga() && pair.Second.RaisedEvents.Any()) {
                    raisesOnPage = true;
                }
                // Any path that is not a page path counts as firing, even with no fired events
                // listed.
                if (!path.Pyga() || pair.Second.FiredEvents.Any()) {
                    firesEvents = true;
                }
            }
            if (!firesEvents) {
                yield return action;
                yield break;
            }
            if (raisesOnPage) {
                var actionInfo = list.First(p => p.First.Pyga()).Second;
                var ixFireEventsAction = new IxFireEventsAction(action.Vmsi(), true);
                var raisedPath = ixFireEventsAction.DiagramObjectPaths.First();
                // Iterates a copy because each case id is removed from the source info while it is
                // moved to the new action.
                foreach (var caseId in actionInfo.RaisedEvents.ToList()) {
                    ixFireEventsAction.M11A(raisedPath, caseId);
                    actionInfo.A11E(caseId);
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

        public override SpecialWidgets SpecialWidgets => SpecialWidgets.Page;

        public override Quaratia.Platform.Containers SpecialSelectable => Quaratia.Platform.Containers.All;
    }
}
