/*
 * Manages a fire-events interaction action that maps each diagram object path to a
 * FireEventsActionInfo, in one of two modes chosen by Raised. Reference diagram objects keep
 * raised events as Guids, and other objects keep fired events as IxEventType values. The paired
 * query, add and remove overloads choose the list by argument type and forward to the path's info.
 * In raised mode only one info is allowed and the dummy-path add is refused. Setting ThisObject
 * reruns UpdateFlags, which asks each path's info for its selected master.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Wintellect.PowerCollections;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxFireEventsAction : IxPathInfoMapAction<FireEventsActionInfo>
    {
        /// <summary>
        /// Selects raised mode; it drives the display texts, the Supports checks and the flag
        /// passed to each new info in CreateInfoForPath.
        /// </summary>
        private bool _raised;

        public bool Raised
        {
            get { return _raised; }
            set { _raised = value; }
        }

        /// <summary>
        /// Raised mode allows a single info; fire mode allows several.
        /// </summary>
        public override bool CanHaveMultipleInfos => !Raised;

        public override string DefaultInfoText => DisplayName;

        public override string DisplayName {
            get { return IxConstants.Localize(!Raised ? "Fire Event" : "Raised Event"); }
        }

        public IxFireEventsAction(gzw.qzn parent, Guid caseId) : 
            base(parent, caseId)
        {
        }

        public override pxsC.gxsT AddActionInfoWithDummyPath()
        {
            // In raised mode no dummy info is added and callers get null.
            if (Raised) {
                return null;
            }
            return base.AddActionInfoWithDummyPath();
        }

        protected override IEnumerable<string> SectionNames
        {
            get
            {
                // Yields "Raised Events" when Raised, else "Fired Events"; unlike DisplayName,
                // this text is not localized.
                yield return string.Format("{0} Events", Raised ? "Raised" : "Fired");
            }
        }

        protected override string GetInfoText(KeyValuePair<DiagramObjectPath, FireEventsActionInfo> p)
        {
            // Wraps the base path text with the event names the info reports for that same path.
            return string.Format("Events for {0}: {1}", base.GetInfoText(p), p.Value.GetEventNames(p.Key));
        }

        public override string TypeName => "Fire Event";

        protected override FireEventsActionInfo CreateInfoForPath(DiagramObjectPath path)
        {
            return new FireEventsActionInfo(Vmsi(), path, Raised);
        }

        public bool SupportsFired(DiagramObjectPath path)
        {
            // In raised mode no path supports fired events; in fire mode the path must not be a
            // reference diagram object.
            if (Raised) {
                return false;
            }
            return PathsInfoMap[path].IsNotReferenceDiagramObject(path);
        }

        public bool SupportsRaised(DiagramObjectPath path)
        {
            // In fire mode only reference diagram objects support raised events; in raised mode
            // every path does.
            if (!Raised) {
                return PathsInfoMap[path].IsReferenceDiagramObject(path);
            }
            return true;
        }

        public IEnumerable<Guid> GetObjectsInFiredEvents(DiagramObjectPath path)
        {
            // Returns the Guid list of raised events, but only for reference diagram objects;
            // other paths get an empty array.
            if (!PathsInfoMap[path].IsReferenceDiagramObject(path)) {
                return new Guid[0];
            }
            return PathsInfoMap[path].RaisedEvents;
        }

        public IEnumerable<IxEventType> GetEventTypesInFiredEvents(DiagramObjectPath path)
        {
            // Mirror of the Guid query: non-reference objects get their IxEventType list, and
            // reference objects get an empty array.
            if (!PathsInfoMap[path].IsNotReferenceDiagramObject(path)) {
                return new IxEventType[0];
            }
            return PathsInfoMap[path].FiredEvents;
        }

        /// <summary>The master whose raised events the path's info lists, or null.</summary>
        public xFg.gFU MyMaster(DiagramObjectPath path)
        {
            return PathsInfoMap[path].GetMasterByPath(path);
        }

        public bool ContainsFiredEvent(DiagramObjectPath path, Guid caseId)
        {
            // Guid overloads work on the raised list, and IxEventType overloads work on the fired
            // list.
            return PathsInfoMap[path].RaisedEvents.Contains(caseId);
        }

        public bool ContainsFiredEvent(DiagramObjectPath path, IxEventType eventType)
        {
            return PathsInfoMap[path].FiredEvents.Contains(eventType);
        }

        public void AddFiredEvent(DiagramObjectPath path, Guid caseId)
        {
            PathsInfoMap[path].AddRaised(caseId);
        }

        public void AddFiredEvent(DiagramObjectPath path, IxEventType eventType)
        {
            PathsInfoMap[path].AddFired(eventType);
        }

        public void RemoveFiredEvent(DiagramObjectPath path, Guid caseId)
        {
            PathsInfoMap[path].RemoveRaised(caseId);
        }

        public void RemoveFiredEvent(DiagramObjectPath path, IxEventType eventType)
        {
            PathsInfoMap[path].RemoveFired(eventType);
        }

        /// <summary>
        /// Applies the change to every path's info; each info drops the event only when its path
        /// resolves to this master.
        /// </summary>
        public void RemoveFiredEvent(xFg.gFU master, Guid caseId)
        {
            foreach (var diagramObjectPath in DiagramObjectPaths) {
                PathsInfoMap[diagramObjectPath].UpdatePathAndMaster(diagramObjectPath, master, caseId);
            }
        }

        private YJv.oJ2 _thisObject;

        /// <summary>
        /// Reads fall back to the base object when no local copy is cached. The setter caches only
        /// while the declarations are not yet collected, and always refreshes the infos.
        /// </summary>
        public override YJv.oJ2 ThisObject
        {
            get { return _thisObject ?? base.ThisObject; }
            protected set
            {
                // The base is set first so the getter's fallback sees the new value when no copy
                // is cached.
                base.ThisObject = value;
                if (!declarationsCollected) {
                    _thisObject = value;
                }
                // UpdateFlags reads ThisObject through the getter, so it must run after both
                // assignments.
                UpdateFlags();
            }
        }

        public void UpdateFlags()
        {
            // Nothing to update without an object or with an empty map.
            if (ThisObject == null || !PathsInfoMap.Any()) {
                return;
            }
            var screenshot = ThisObject as Screenshot;
            // A diagram scope is opened only for a Screenshot in package mode; otherwise using
            // receives null, which C# accepts and does not dispose.
            var diagram = screenshot != null && IxMap.PackageMode ? screenshot.Diagram : null;
            using (diagram != null ? DiagramObjectPath.f0J0(diagram) : null) {
                foreach (var diagramObjectPath in DiagramObjectPaths) {
                    // Called on each path's info for its effect; the returned master is not used
                    // here.
                    PathsInfoMap[diagramObjectPath].GetSelectedMaster(diagramObjectPath);
                }
            }
        }

        /// <summary>
        /// Reports the Page widget kind, and all containers as selectable.
        /// </summary>
        public override SpecialWidgets SpecialWidgets => SpecialWidgets.Page;

        public override Quaratia.Platform.Containers SpecialSelectable => Quaratia.Platform.Containers.All;
    }
}
