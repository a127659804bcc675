using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaratia.DocumentModel.Objects;
using Umy;
using Quaratia.Localization;
using Quaratia.Resources;
using Quaratia.Utilities;
using StringUtil = global::MelsaVan.StringExtensions;
using ModelObject = global::pxsC.gxsT;
using ObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Represents an action for removing the filter from repeater.
    /// </summary>
    public class IxRemoveFilterFromRepeaterAction : IxRepeaterAction
    {
        private readonly Dictionary<ObjectPath, RemoveFilterFromRepeaterInfo> repeaterPathsToRemoveInfos;

        /// <summary>
        /// Gets ids to remove filter info.
        /// </summary>
        public class RemoveFilterFromRepeaterInfo : ActionInfo
        {
            private bool removeAll;
            private string filterToRemove;

            public RemoveFilterFromRepeaterInfo(gzw.qzn a) : base(a)
            {
                // New infos default to removing the current filter: not all filters, and no name.
                RemoveAll = false;
                FilterToRemove = "";
            }

            public RemoveFilterFromRepeaterInfo(gzw.qzn a, Guid b) : base(a, b)
            {
            }

            /// <summary>
            /// Gets or sets whether to remove all filters.
            /// </summary>
            public bool RemoveAll
            {
                get { return removeAll; }
                set { removeAll = value; }
            }

            /// <summary>
            /// Gets or sets filter to remove.
            /// </summary>
            public string FilterToRemove
            {
                get { return filterToRemove; }
                set { filterToRemove = value; }
            }
            /// <summary>
            /// Gets the name of the action type.
            /// </summary>
            public override string TypeName => "RemoveFilterFromRepeaterInfo";

            /// <summary>
            /// Returns the description string for the RemoveFilterFromRepeaterInfo.
            /// </summary>
            /// <param name="repeaterName">The name of the repeater to perform this action on.</param>
            public string GetDescription(string repeaterName)
            {
                string result = "";
                // RemoveAll takes precedence over a filter name. An empty name falls back to the
                // localized text for the current filter.
                if (RemoveAll)
                    result += Localizer.GetString(StringTable.Get(31266));
                else if (FilterToRemove.Length > 0)
                    result += FilterToRemove;
                else
                    result += Localizer.GetString(StringTable.Get(31276));
                // With an empty repeater name only the filter part is returned.
                // GetDescriptionForRemoveFilter relies on this and adds its own separator. For
                // example, "List1" with RemoveAll gives "List1", a separator, a localized joiner,
                // a separator, and then the localized all-filters text.
                if (repeaterName.Length <= 0)
                    return result;
                return repeaterName + StringTable.Get(3272) + Localizer.GetString(StringTable.Get(373594)) + StringTable.Get(3272) + result;
            }

            /// <summary>
            /// Returns the description with the given repeater name.
            /// </summary>
            public override string GetInfoText(string a, ObjectPath b) => GetDescription(a);

            /// <summary>
            /// Returns the description for this action if a repeater name is not needed.
            /// </summary>
            public override string GetText(ObjectPath a = null) => "";
        }
        
        public IxRemoveFilterFromRepeaterAction(gzw.qzn a) : base(a)
        {
            // Keys are matched with the ObjectPath comparer, so two distinct path instances that
            // compare equal share one entry.
            repeaterPathsToRemoveInfos = new Dictionary<ObjectPath, RemoveFilterFromRepeaterInfo>(ObjectPath.s0Jq());
        }
        public IxRemoveFilterFromRepeaterAction(gzw.qzn a, Guid b) : base(a, b)
        {
            repeaterPathsToRemoveInfos = new Dictionary<ObjectPath, RemoveFilterFromRepeaterInfo>(ObjectPath.s0Jq());
        }

        /// <summary>
        /// Gets all diagram objects for this action.
        /// </summary>
        public override IEnumerable<ObjectPath> DiagramObjectPaths => RepeaterPathsToRemoveFilterInfos.Keys;
        /// <summary>
        /// Gets whether this action can contain multiple infos.
        /// </summary>
        public override bool CanHaveMultipleInfos => true;
        /// <summary>
        /// Gets whether this action causes repeaters to refresh.
        /// </summary>
        public override bool CausesRepeaterRefresh => true;
        /// <summary>
        /// Gets a list of repeaters refreshed by this action.
        /// </summary>
        public override List<ObjectPath> RefreshedRepeaters
        {
            // Returns a new list each call, so callers can modify it without affecting the stored
            // keys.
            get { return repeaterPathsToRemoveInfos.Keys.ToList(); }
        }
        /// <summary>
        /// Gets the description of the filter to remove.
        /// </summary>
        public string RemoveFilterText
        {
            get
            {
                string result = "";
                foreach (ObjectPath path in RepeaterPathsToRemoveFilterInfos.Keys)
                {
                    // Repeaters that can no longer be found are left out, so the text lists only
                    // live widgets. If none remain, the result is empty.
                    if (GetActualPath(path).j0JW(null) is null)
                        continue;
                    if (result.Length > 0)
                        result += StringTable.Get(267456);
                    result += RepeaterPathsToRemoveFilterInfos[path].GetDescription(path.C0Jv());
                }

                if (result.Length <= 0)
                    return "";
                else
                    return result;
            }
        }
        /// <summary>
        /// Gets the text shown for this action in the action viewer.
        /// </summary>
        public override string EditorText => string.Format(Localizer.GetString("LW"), new string[] { RemoveFilterText });
        /// <summary>
        /// Gets the name of the type to be displayed in the viewer.
        /// </summary>
        public override string TypeName => "RemoveFilterFromRepeater";

        /// <summary>
        /// Gets the description for the specified path.
        /// </summary>
        public string GetDescriptionForRemoveFilter(ObjectPath a)
        {
            if (!RepeaterPathsToRemoveFilterInfos.ContainsKey(a))
                return "";
            else
                return StringTable.Get(3272) + RepeaterPathsToRemoveFilterInfos[a].GetDescription("");
        }

        /// <summary>
        /// Gets the description for the specified path without a leading separator: the editor
        /// models that show it add their own.
        /// </summary>
        public string GetInfoText(ObjectPath a)
        {
            if (!RepeaterPathsToRemoveFilterInfos.ContainsKey(a))
                return "";
            return RepeaterPathsToRemoveFilterInfos[a].GetDescription("");
        }
        
        public IDictionary<ObjectPath, RemoveFilterFromRepeaterInfo> RepeaterPathsToRemoveFilterInfos => repeaterPathsToRemoveInfos;
        
        /// <summary>
        /// Gets the associated infos for this action.
        /// </summary>
        public override IEnumerable<ActionInfo> GetActionInfos() => repeaterPathsToRemoveInfos.Values;

        /// <summary>
        /// Gets the info for the path of the owning object, creating it when it is missing.
        /// </summary>
        public override ModelObject AddActionInfoWithDummyPath()
        {
            // The owner's path is looked up first, so repeated calls return the same info instead
            // of replacing it.
            ObjectPath path = GetActualPath(ObjectPath.e0Bz(Vmsi()));
            if (ContainsPath(path))
                return repeaterPathsToRemoveInfos[path];
            var info = new RemoveFilterFromRepeaterInfo(Vmsi());
            repeaterPathsToRemoveInfos[path] = info;
            return info;
        }

        /// <summary>
        /// Gets the display texts for the instance with the given guid.
        /// </summary>
        public override (string, string, string) GetDisplayInfo(Guid a)
        {
            ObjectPath path = GetPathFromInfoId(a);
            // A description is built only when the instance maps to a stored path that has display
            // text; otherwise the default display info is returned.
            if (path != null && repeaterPathsToRemoveInfos.ContainsKey(path) && StringUtil.HasText(path.C0Jv()))
                return (repeaterPathsToRemoveInfos[path].GetInfoText(StringTable.Get(340028) + path.C0Jv() + StringTable.Get(340038), GetActualPath(path)), "", Description);
            return DefaultDisplayInfo;
        }

        /// <summary>
        /// Moves the info of the "this widget" path to the path of the owning object.
        /// </summary>
        protected override void OnIxMapMappedObject()
        {
            // Only the first "this widget" key is moved to the owning object's path. This runs
            // before the base so the base sees the rewritten key.
            ObjectPath path = RepeaterPathsToRemoveFilterInfos.Keys.FirstOrDefault(p => p.f0Jl());
            if (path != null)
                ReplacePath(path, GetActualPath(ObjectPath.e0Bz(Vmsi())));
            base.OnIxMapMappedObject();
        }

        /// <summary>
        /// Adds a remove filter from repeater info for the specified path.
        /// </summary>
        public override void AddPath(ObjectPath a)
        {
            // Adding a path that already exists is a no-op and raises no change notification, so
            // existing settings are kept.
            if (RepeaterPathsToRemoveFilterInfos.ContainsKey(a))
                return;
            var info = new RemoveFilterFromRepeaterInfo(Vmsi());
            RepeaterPathsToRemoveFilterInfos[a] = info;
            OnActionChanged();
        }
        /// <summary>
        /// Removes an action info corresponding to the given path from this data model.
        /// </summary>
        public override ActionInfo RemovePath(ObjectPath a)
        {
            // A missing path returns null and leaves the document unchanged.
            if (!RepeaterPathsToRemoveFilterInfos.TryGetValue(a, out RemoveFilterFromRepeaterInfo result))
                return null;
            RepeaterPathsToRemoveFilterInfos.Remove(a);
            OnActionChanged();
            return result;
        }
        /// <summary>
        /// Gets the action info for the given path.
        /// </summary>
        public override ActionInfo SelectPath(ObjectPath a)
        {
            RepeaterPathsToRemoveFilterInfos.TryGetValue(a, out RemoveFilterFromRepeaterInfo result);
            return result;
        }
        /// <summary>
        /// Removes the info of the instance with the given guid.
        /// </summary>
        public override void DeleteActionInfo(Guid a, bool b = false)
        {
            ObjectPath path = GetPathFromInfoId(a);
            // A guid that no info carries is ignored, and the base removal is not called for it.
            if (path == null)
                return;
            RepeaterPathsToRemoveFilterInfos.Remove(path);
            base.DeleteActionInfo(a, b);
        }

        /// <summary>
        /// Handles a move in the document model pages by removing the given path from this action and adding it at the move destination.
        /// </summary>
        public override void ReplacePath(ObjectPath a, ObjectPath b)
        {
            RemoveFilterFromRepeaterInfo info;
            // A null destination means the repeater was removed, so its info is dropped. A path
            // that is not present needs no change.
            if (b == null)
            {
                if (ContainsPath(a))
                    RemovePath(a);
                return;
            }
            else if (!ContainsPath(a))
            {
                // When the source path is unknown, the destination still gets a fresh info with
                // default settings rather than being ignored.
                AddPath(b);
                return;
            }
            else
            {
                info = RepeaterPathsToRemoveFilterInfos[a];
            }
            // Removal comes before insertion, so when source and destination compare equal the
            // entry still ends up under the destination with the same info.
            RepeaterPathsToRemoveFilterInfos.Remove(a);
            RepeaterPathsToRemoveFilterInfos[b] = info;
            OnActionChanged();
        }

        /// <summary>
        /// Gets the current repeater path associated with the given instance guid.
        /// </summary>
        public override ObjectPath GetPathFromInfoId(Guid a)
        {
            // The first entry whose info has the given instance id wins; null means no entry
            // carries it.
            foreach (var (path, info) in RepeaterPathsToRemoveFilterInfos.Select(pair => (pair.Key, pair.Value)))
                if (info.EmsJ() == a)
                    return path;
            return null;
        }
        /// <summary>
        /// Gets the instance guid associated with the given repeater path.
        /// </summary>
        public override Guid GetInfoIdFromPath(ObjectPath a)
        {
            foreach (var (key, val) in RepeaterPathsToRemoveFilterInfos.Select(pair => (pair.Key, pair.Value)))
                if (ObjectPath.s0Jq().Equals(key, a))
                    return val.EmsJ();
            // Guid.Empty signals that no stored path matches under the path comparer.
            return Guid.Empty;
        }

        /// <summary>
        /// Sets remove all for this action.
        /// </summary>
        public void SetRemoveAll(ObjectPath a, bool b)
        {
            // The dictionary indexer throws KeyNotFoundException for a path that was never added
            // through AddPath or ReplacePath.
            RepeaterPathsToRemoveFilterInfos[a].RemoveAll = b;
            OnActionChanged();
        }
        /// <summary>
        /// Sets filter to remove for this action.
        /// </summary>
        public void SetFilterToRemove(ObjectPath a, string b)
        {
            // Same precondition as SetRemoveAll: the path must already have an info.
            RepeaterPathsToRemoveFilterInfos[a].FilterToRemove = b;
            OnActionChanged();
        }
        /// <summary>
        /// Returns true to remove all filters.
        /// </summary>
        public bool GetRemoveAll(ObjectPath a)
        {
            // Throws KeyNotFoundException when the path has no info.
            return RepeaterPathsToRemoveFilterInfos[a].RemoveAll;
        }
        /// <summary>
        /// Gets filter to remove.
        /// </summary>
        public string GetFilterToRemove(ObjectPath a)
        {
            // Throws KeyNotFoundException when the path has no info.
            return RepeaterPathsToRemoveFilterInfos[a].FilterToRemove;
        }

        /// <summary>
        /// Handles variable name changes by inspecting this action model class and updating the names where they occur.
        /// </summary>
        public void HandleVariableNameChange(ValueRemapRegistry<Guid, Guid, string> a)
        {
            // Documents at or above the VariableRepeaterExpression version skip this pass
            // entirely, so stored filter names are left untouched for them.
            if (LmsG() >= DocumentVersions.VariableRepeaterExpression)
                return;
            foreach (var (path, removeInfo) in RepeaterPathsToRemoveFilterInfos.Select(pair => (pair.Key, pair.Value)))
            {
                if (removeInfo.RemoveAll)
                    continue;
                if (string.IsNullOrEmpty(removeInfo.FilterToRemove))
                    continue;
                // Only named filters are renamed. Entries that remove all filters, or that have an
                // empty name (the current filter), hold no variable reference. The current name is
                // passed as both the old and the fallback value, so the renamer decides the
                // result, keyed by the resolved repeater's object id and the filter type id.
                removeInfo.FilterToRemove = a.Resolve(GetActualPath(path).d0J3(), AddFilterToRepeaterInfo.AddedFilterId, removeInfo.FilterToRemove, removeInfo.FilterToRemove);
            }
        }
    }
}
