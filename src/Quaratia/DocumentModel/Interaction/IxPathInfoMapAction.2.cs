using System;
using System.Collections.Generic;
using System.Linq;
using AxPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The half of the path/info map action that needs what the tree lacks: the path's display
    /// name (build C's oFZ.C0Jv, hidden text), the page-path and new-info tests of a path, the
    /// section text formatter, and the load context and document versions of the path/info
    /// elements.
    /// </summary>
    public abstract partial class IxPathInfoMapAction<T>
    {
        protected override void OnIxMapMappedObject()
        {
            // Only the first owner placeholder path is replaced with the owner's real path, and
            // this happens before the base class populates from pending data.
            var path = DiagramObjectPaths.FirstOrDefault(p => p.f0Jl());
            if (path != null)
                ReplacePath(path, GetActualPath(AxPath.e0Bz(Vmsi())));

            base.OnIxMapMappedObject();
        }

        protected virtual string GetInfoText(KeyValuePair<AxPath, T> pair)
        {
            return pair.Key.C0Jv();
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
                var validPairs = PathsInfoMap.Where(pair => pair.Key.Q0JD() || GetActualPath(pair.Key).j0JW(null) != null).ToList();

                foreach (var sectionName in SectionNames)
                {
                    // An entry can appear under several sections if IsValidToAdd accepts it for
                    // each of them.
                    var validSectionEntries = validPairs.Where(pair => IsValidToAdd(sectionName, pair.Value)).ToList();

                    //If there are info options for this section then add it to the edittext
                    if (validSectionEntries.Any())
                    {
                        infoString += string.IsNullOrEmpty(infoString) ? "" : StringTable.Get(267456);
                        infoString += string.Format(sectionName, new[] { JoinInfoTexts(validSectionEntries) });
                    }
                }

                // If no section has entries, the default text is shown instead of an empty string.
                return string.IsNullOrEmpty(infoString) ? DefaultInfoText : infoString;
            }
        }

        public override (string, string, string) GetDisplayInfo(Guid pathOrStateId)
        {
            var diagramObjectPath = GetPathFromInfoId(pathOrStateId);
            if (diagramObjectPath != null && PathsInfoMap.TryGetValue(diagramObjectPath, out T action) && !string.IsNullOrEmpty(diagramObjectPath.C0Jv()))
            {
                var header = action.GetInfoText($"{StringTable.Get(340028)}{diagramObjectPath.C0Jv()}{StringTable.Get(340038)}", GetActualPath(diagramObjectPath));
                return (header, action.Describe(), this.Description);
            }

            return DefaultDisplayInfo;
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
        /// Build C's UpdateDataSet (the readable UpdateFromData): the widget's UpdateDataSetActions
        /// hands every action its data set, and each info takes it together with its path's target
        /// data set through ActionInfo.RegisterRepeaterScope (the readable ActionInfo.UpdateFromData).
        /// </summary>
        public override void UpdateDataSet(UJo.BJY data)
        {
            foreach (var pair in PathsInfoMap)
            {
                ((ActionInfo)pair.Value).RegisterRepeaterScope(data, pair.Key.j0JW(null)?.Data);
            }
        }

        #region load/save
        string Paths
        {
            get
            {
                return GetPathsElementName(Lmsk().smwu());
            }
        }

        protected virtual string GetPathsElementName(fXY.SXF data)
        {
            return StringTable.Get(353194);
        }

        string Infos
        {
            get
            {
                return GetInfosElementName(Lmsk().smwu());
            }
        }

        protected virtual string GetInfosElementName(fXY.SXF data)
        {
            return StringTable.Get(353208);
        }

        bool VersionCheck
        {
            get
            {
                // A load is accepted only when the element holding the paths exists and the loaded
                // version lies between LoadVersion and the current version, inclusive.
                if (LmsG() >= LoadVersion &&
                    Lmsk().Vszu(Paths) != null)
                    return LmsG() <= iNq.lN7.TTb0();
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

        protected virtual fXY.SXF LoadVersion => DocumentVersions.PathInfoMap;

        protected virtual void OnVersionMismatch()
        {
        }
        #endregion
    }
}
