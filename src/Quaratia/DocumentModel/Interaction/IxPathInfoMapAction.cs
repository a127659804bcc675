/*
 * Keeps a map from diagram object paths to per-path action infos of type T and serves the base
 * action's path members from it. Paths enter through AddPath or AddActionInfoWithDummyPath, which
 * both go through ApplyToPath. ApplyToPath builds the info with CreateInfoForPath, subscribes to
 * its InfoChanged event and stores it. RemovePath and DeleteActionInfo take entries out again.
 * While the pending lists are set, they replace the map's keys and values in DiagramObjectPaths
 * and ActionInfos. An optional durations dictionary, supplied only by the first constructor, backs
 * GetDuration and SetDuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Core;
using ModelObject = global::pxsC.gxsT;
using AxPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public abstract partial class IxPathInfoMapAction<T> : IxDiagramObjectPathsAction, IPathInfoMapAction where T : ActionInfo
    {
        protected abstract IEnumerable<string> SectionNames { get; }

        public readonly Dictionary<AxPath, T> PathsInfoMap;

        /// <summary>
        /// Both pending lists are null unless a load is pending; non-null values override the map
        /// in DiagramObjectPaths and ActionInfos.
        /// </summary>
        protected List<AxPath> pendingPathOrStateIds = null;
        protected List<T> pendingActionInfos = null;

        protected abstract T CreateInfoForPath(AxPath pathGuid);

        protected IxPathInfoMapAction(gzw.qzn page, Dictionary<string, double> durations = null) : base(page)
        {
            // Keys are compared with the comparer returned by AxPath.s0Jq() rather than default
            // equality, and GetInfoIdFromPath uses the same comparer.
            PathsInfoMap = new Dictionary<AxPath, T>(AxPath.s0Jq());
            Durations = durations;
        }

        /// <summary>
        /// This constructor leaves Durations unset, so GetDuration returns defaults and SetDuration
        /// does nothing.
        /// </summary>
        protected IxPathInfoMapAction(gzw.qzn page, System.Guid guid) : base(page, guid)
        {
            PathsInfoMap = new Dictionary<AxPath, T>(AxPath.s0Jq());
        }

        /// <summary>
        /// Returns null, not an empty list, when CausesRepeaterRefresh is false.
        /// </summary>
        public override List<AxPath> RefreshedRepeaters => CausesRepeaterRefresh ? PathsInfoMap.Keys.ToList() : null;

        /// <summary>
        /// Each key is passed through GetActualPath lazily on enumeration; the values are the same
        /// info objects as in the map.
        /// </summary>
        public IEnumerable<KeyValuePair<AxPath, T>> ActualPathInfoMap => PathsInfoMap.Select(pair => new KeyValuePair<AxPath, T>(GetActualPath(pair.Key), pair.Value));

        /// <summary>
        /// While a load is pending, the pending path list takes precedence over the map, so callers
        /// see the loaded paths before OnLoadComplete moves them into the map.
        /// </summary>
        public override IEnumerable<AxPath> DiagramObjectPaths => pendingPathOrStateIds ?? (IEnumerable<AxPath>)PathsInfoMap.Keys;

        protected IEnumerable<T> ActionInfos => pendingActionInfos ?? (IEnumerable<T>)PathsInfoMap.Values;

        public override IEnumerable<ActionInfo> GetActionInfos() => ActionInfos;

        public override bool CanHaveMultipleInfos => true;

        #region IPathInfomapAciton
        public virtual string DefaultInfoText => DisplayName;

        // Indicates whether this section can be added for the selected path.
        protected virtual bool IsValidToAdd(string sectionName, T action)
        {
            return true;
        }

        public virtual string ModifyDisplayText(AxPath pathGuid, string path)
        {
            // Appends the table string to the incoming path text without inspecting pathGuid.
            return path + StringTable.Get(3272);
        }

        public string GetInfoText(AxPath diagramObjectPathGuid)
        {
            if (!ContainsPath(diagramObjectPathGuid))
                return null;

            // The lookup uses the key as given, while the text is built from its resolved actual
            // path.
            return PathsInfoMap[diagramObjectPathGuid].GetText(GetActualPath(diagramObjectPathGuid));
        }

        public override void DeleteActionInfo(Guid pathOrStateId, bool removeEmptyParents = false)
        {
            var path = GetPathFromInfoId(pathOrStateId);
            PathsInfoMap.Remove(path);

            base.DeleteActionInfo(pathOrStateId, removeEmptyParents);
        }

        protected double GetDuration(string name, double defaultValue)
        {
            if (Durations != null && Durations.ContainsKey(name))
                return Durations[name];
            return defaultValue;
        }

        public void SetDuration(string name, double value)
        {
            if (Durations != null)
                Durations[name] = value;
        }

        public UJo.BJY GetTargetDataSet(AxPath pathGuid)
        {
            if (!ContainsPath(pathGuid))
                return null;

            // Membership is checked on the given path before it is resolved, so only mapped paths
            // reach j0JW.
            pathGuid = GetActualPath(pathGuid);
            var diagramObject = pathGuid.j0JW(null);
            if (diagramObject != null)
                return diagramObject.Data;

            return null;
        }

        public override void AddPath(AxPath diagramObjectPath)
        {
            // A duplicate path is ignored and raises no change notification.
            if (ContainsPath(diagramObjectPath))
                return;

            ApplyToPath(diagramObjectPath);
            OnActionChanged();
        }

        public override ModelObject AddActionInfoWithDummyPath()
        {
            // An existing entry for the resolved dummy path is returned as is; a new one is
            // created without calling OnActionChanged, unlike AddPath.
            var path = GetActualPath(AxPath.e0Bz(Vmsi()));
            if (ContainsPath(path))
                return PathsInfoMap[path];

            return ApplyToPath(path);
        }

        protected T ApplyToPath(AxPath path)
        {
            var actionInfo = CreateInfoForPath(path);
            // The subscription makes edits inside an info raise OnActionChanged for the whole
            // action.
            actionInfo.InfoChanged += OnActionInfoChanged;
            // Indexer assignment replaces any entry already stored under an equal key.
            PathsInfoMap[path] = actionInfo;

            return actionInfo;
        }

        private void OnActionInfoChanged(object sender, EventArgs e)
        {
            OnActionChanged();
        }

        public override ActionInfo RemovePath(AxPath pathOrStateId)
        {
            T actionInfo;
            if (!PathsInfoMap.TryGetValue(pathOrStateId, out actionInfo))
                return null;

            // A removal that reports failure returns null and raises no change notification.
            if (!PathsInfoMap.Remove(pathOrStateId)) return null;
            OnActionChanged();

            return actionInfo;
        }

        public override ActionInfo SelectPath(AxPath pathOrStateId)
        {
            T actionInfo;
            // A missing path leaves actionInfo at its default, so null is returned.
            PathsInfoMap.TryGetValue(pathOrStateId, out actionInfo);

            return actionInfo;
        }

        public override AxPath GetPathFromInfoId(Guid pathOrStateId)
        {
            // The scan is linear and returns the first key whose info id matches, or null when
            // none does.
            foreach (var pair in PathsInfoMap)
                if (pair.Value.EmsJ() == pathOrStateId)
                    return pair.Key;
            return null;
        }

        public override Guid GetInfoIdFromPath(AxPath pathOrStateId)
        {
            foreach (var pair in PathsInfoMap)
                if (AxPath.s0Jq().Equals(pair.Key, pathOrStateId))
                    return pair.Value.EmsJ();
            // Guid.Empty signals that no entry matched.
            return Guid.Empty;
        }

        #endregion
    }
}
