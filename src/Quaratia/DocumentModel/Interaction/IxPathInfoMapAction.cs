using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Core;
using ModelObject = global::pxsC.gxsT;
using AxPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public abstract class IxPathInfoMapAction<T> : IxDiagramObjectPathsAction, IPathInfoMapAction where T : ActionInfo
    {
        protected abstract IEnumerable<string> SectionNames { get; }

        public readonly Dictionary<AxPath, T> PathsInfoMap;

        protected List<AxPath> pendingPathOrStateIds = null;
        protected List<T> pendingActionInfos = null;

        protected abstract T CreateInfoForPath(AxPath pathGuid);

        protected IxPathInfoMapAction(gzw.qzn page, Dictionary<string, double> durations = null) : base(page)
        {
            // The map uses the path comparer, so lookups by different AxPath instances of the same
            // path hit the same entry.
            PathsInfoMap = new Dictionary<AxPath, T>(AxPath.s0Jq());
            Durations = durations;
        }

        protected IxPathInfoMapAction(gzw.qzn page, System.Guid guid) : base(page, guid)
        {
            PathsInfoMap = new Dictionary<AxPath, T>(AxPath.s0Jq());
        }

        /// <summary>
        /// Every mapped path is reported for refresh only when this action causes repeater
        /// refreshes. Otherwise the result is null.
        /// </summary>
        public override List<AxPath> RefreshedRepeaters => CausesRepeaterRefresh ? PathsInfoMap.Keys.ToList() : null;

        public IEnumerable<KeyValuePair<AxPath, T>> ActualPathInfoMap => PathsInfoMap.Select(pair => new KeyValuePair<AxPath, T>(GetActualPath(pair.Key), pair.Value));

        /// <summary>
        /// While a load is pending, the pending path list takes precedence over the map, so callers
        /// see the loaded paths before OnLoadComplete moves them into the map.
        /// </summary>
        public override IEnumerable<AxPath> DiagramObjectPaths => pendingPathOrStateIds ?? (IEnumerable<AxPath>)PathsInfoMap.Keys;

        protected IEnumerable<T> ActionInfos => pendingActionInfos ?? (IEnumerable<T>)PathsInfoMap.Values;

        public override IEnumerable<ActionInfo> GetActionInfos() => ActionInfos;

        public override bool CanHaveMultipleInfos => true;

        protected override void OnIxMapMappedObject()
        {
            // Only the first owner placeholder path is replaced with the owner's real path, and
            // this happens before the base class populates from pending data.
            var path = DiagramObjectPaths.FirstOrDefault(p => p.f0Jl());
            if (path != null)
                ReplacePath(path, GetActualPath(AxPath.e0Bz(Vmsi())));

            base.OnIxMapMappedObject();
        }

        #region IPathInfomapAciton
        public virtual string DefaultInfoText => DisplayName;

        // Indicates whether this section can be added for the selected path.
        protected virtual bool IsValidToAdd(string sectionName, T action)
        {
            return true;
        }

        protected virtual string GetInfoText(KeyValuePair<AxPath, T> pair)
        {
            return pair.Key.ToDisplayString();
        }

        string JoinInfoTexts(IEnumerable<KeyValuePair<AxPath, T>> data)
        {
            // The separator goes only between texts, never before the first one.
            return data.Aggregate("", (current, datum) => (!string.IsNullOrEmpty(current) ? current + StringTable.Get(267456) : "") + GetInfoText(datum));
        }

        public override string EditorText
        {
            get
            {
                string infoString = "";

                // Page paths are always kept. Other entries are kept only while their resolved
                // path still finds a diagram object, so stale targets are left out of the editor
                // text.
                var validPairs = PathsInfoMap.Where(pair => pair.Key.IsPagePath() || GetActualPath(pair.Key).j0JW(null) != null).ToList();

                foreach (var sectionName in SectionNames)
                {
                    // An entry can appear under several sections if IsValidToAdd accepts it for
                    // each of them.
                    var validSectionEntries = validPairs.Where(pair => IsValidToAdd(sectionName, pair.Value)).ToList();

                    //If there are info options for this section then add it to the edittext
                    if (validSectionEntries.Any())
                    {
                        infoString += string.IsNullOrEmpty(infoString) ? "" : StringTable.Get(267456);
                        infoString += TextFormatter.Format(sectionName, new[] { JoinInfoTexts(validSectionEntries) });
                    }
                }

                // If no section has entries, the default text is shown instead of an empty string.
                return string.IsNullOrEmpty(infoString) ? DefaultInfoText : infoString;
            }
        }

        public virtual string ModifyDisplayText(AxPath pathGuid, string path)
        {
            return path + StringTable.Get(3272);
        }

        public string GetInfoText(AxPath diagramObjectPathGuid)
        {
            if (!ContainsPath(diagramObjectPathGuid))
                return null;

            return PathsInfoMap[diagramObjectPathGuid].GetText(GetActualPath(diagramObjectPathGuid));
        }

        public override (string, string, string) GetDisplayInfo(Guid pathOrStateId)
        {
            var diagramObjectPath = GetPathFromInfoId(pathOrStateId);
            if (diagramObjectPath != null && PathsInfoMap.TryGetValue(diagramObjectPath, out T action) && !string.IsNullOrEmpty(diagramObjectPath.ToDisplayString()))
            {
                var header = action.GetInfoText($"{StringTable.Get(340028)}{diagramObjectPath.ToDisplayString()}{StringTable.Get(340038)}", GetActualPath(diagramObjectPath));
                return (header, action.Describe(), this.Description);
            }

            return DefaultDisplayInfo;
        }

        public override void DeleteActionInfo(Guid pathOrStateId, bool removeEmptyParents = false)
        {
            var path = GetPathFromInfoId(pathOrStateId);
            // If no info has this id, the path is null.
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
            // With no durations dictionary, setting a duration does nothing, and reads return the
            // default.
            if (Durations != null)
                Durations[name] = value;
        }

        public UJo.BJY GetTargetDataSet(AxPath pathGuid)
        {
            if (!ContainsPath(pathGuid))
                return null;

            pathGuid = GetActualPath(pathGuid);
            var diagramObject = pathGuid.j0JW(null);
            if (diagramObject != null)
                return diagramObject.Data;

            return null;
        }

        /// <summary>
        /// Adding a path that is already held leaves its info and the dirty state untouched.
        /// </summary>
        public override void AddPath(AxPath diagramObjectPath)
        {
            if (ContainsPath(diagramObjectPath))
                return;

            ApplyToPath(diagramObjectPath);
            OnActionChanged();
        }

        /// <summary>
        /// The owner's info is created on first request and returned on later requests.
        /// </summary>
        public override ModelObject AddActionInfoWithDummyPath()
        {
            var path = GetActualPath(AxPath.e0Bz(Vmsi()));
            if (ContainsPath(path))
                return PathsInfoMap[path];

            return ApplyToPath(path);
        }

        protected T ApplyToPath(AxPath path)
        {
            var actionInfo = CreateInfoForPath(path);
            actionInfo.InfoChanged += OnActionInfoChanged;
            // The indexer overwrites any existing entry for the same path, and the old info keeps
            // its change subscription.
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

            // Removal goes through after the lookup, and only a successful removal marks the
            // action dirty.
            if (!PathsInfoMap.Remove(pathOrStateId)) return null;
            OnActionChanged();

            return actionInfo;
        }

        public override ActionInfo SelectPath(AxPath pathOrStateId)
        {
            T actionInfo;
            PathsInfoMap.TryGetValue(pathOrStateId, out actionInfo);

            return actionInfo;
        }

        public override void ReplacePath(AxPath oldPath, AxPath newPath)
        {
            // A null new path means removal: the old entry is dropped if present and nothing is
            // added.
            if (newPath == null)
            {
                if (ContainsPath(oldPath))
                    RemovePath(oldPath);
                return;
            }

            // If the old path is not held, the new path is added as a new entry instead.
            if (!ContainsPath(oldPath))
            {
                AddPath(newPath);
                return;
            }

            // When the old path requires a new info, a fresh info is built for the new path and
            // the old info is dropped. Otherwise the existing info moves to the new key unchanged.
            if (oldPath.RequiresNewInfo())
            {
                PathsInfoMap.Remove(oldPath);
                ApplyToPath(newPath);
            }
            else
            {
                var actionInfo = PathsInfoMap[oldPath];
                PathsInfoMap.Remove(oldPath);
                PathsInfoMap[newPath] = actionInfo;
            }

            OnActionChanged();
        }

        /// <summary>
        /// This is a linear search by info id. The first match wins, and null is returned when
        /// nothing matches.
        /// </summary>
        public override AxPath GetPathFromInfoId(Guid pathOrStateId)
        {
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
            // Guid.Empty signals that no entry matches the path.
            return Guid.Empty;
        }

        public override void UpdateFromData(PathInfoStorage data)
        {
            foreach (var pair in PathsInfoMap)
            {
                ((ActionInfo)pair.Value).UpdateFromData(data, pair.Key.j0JW(null)?.Data);
            }
        }

        #endregion

        #region load/save
        string Paths
        {
            get
            {
                return GetPathsElementName(GetLoadContext().GetVersion());
            }
        }

        protected virtual string GetPathsElementName(DocumentVersion data)
        {
            return StringTable.Get(353194);
        }

        string Infos
        {
            get
            {
                return GetInfosElementName(GetLoadContext().GetVersion());
            }
        }

        protected virtual string GetInfosElementName(DocumentVersion data)
        {
            return StringTable.Get(353208);
        }

        bool VersionCheck
        {
            get
            {
                // A load is accepted only when the element holding the paths exists and the loaded
                // version lies between LoadVersion and the current version, inclusive.
                if (GetLoadedVersion() >= LoadVersion &&
                    GetLoadContext().HasElement(Paths))
                    return GetLoadedVersion() <= DocumentVersions.Current;
                return false;
            }
        }

        protected override void OnLoadComplete()
        {
            if (VersionCheck)
            {
                // Pending paths and infos are parallel lists: the info at each index belongs to
                // the path at the same index, so the info list must hold at least as many entries
                // as the path list.
                for (var index = 0; index < pendingPathOrStateIds.Count; ++index)
                {
                    var actionInfo = pendingActionInfos[index];
                    // Loaded infos get the same change subscription as infos made by ApplyToPath,
                    // so later edits to them also mark the action dirty.
                    actionInfo.InfoChanged += OnActionInfoChanged;
                    PathsInfoMap[pendingPathOrStateIds[index]] = actionInfo;
                }
            }
            else
            {
                OnVersionMismatch();
            }

            // Both pending lists are cleared on either branch, so after OnLoadComplete the properties
            // that read them fall back to the map even when the version check failed.
            pendingPathOrStateIds = null;
            pendingActionInfos = null;

            base.OnLoadComplete();
        }

        protected virtual DocumentVersion LoadVersion => DocumentVersions.PathInfoMap;

        protected virtual void OnVersionMismatch()
        {
        }
        #endregion
    }
}
