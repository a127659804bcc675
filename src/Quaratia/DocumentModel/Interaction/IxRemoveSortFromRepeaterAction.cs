/*
 * Keeps, for one interaction action, a set of repeater paths that have a remove-sort step, each
 * with its own settings. The settings live in a dictionary keyed by path. Each value is a
 * RemoveSortFromRepeaterInfo holding a remove-all flag and a label. AddPath, RemovePath,
 * ReplacePath and the two setters edit that dictionary and call OnActionChanged after a change.
 * The text properties only read it to build editor and display strings. Info ids and paths are
 * matched by scanning the entries, and FixLocalVarNames rewrites labels only for projects below
 * the LocalVarNames version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Umy;
using Path = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxRemoveSortFromRepeaterAction : IxRepeaterAction
    {
        /// <summary>
        /// Built with the path comparer (s0Jq) in both constructors, so lookups match paths by that
        /// comparer rather than by reference.
        /// </summary>
        private readonly Dictionary<Path, RemoveSortFromRepeaterInfo> removeSortFromRepeaterInfos;

        protected override void OnIxMapMappedObject()
        {
            // Only the entry whose key is the "this widget" path (f0Jl) is carried over when this object's path
            // changes; if none does, nothing is re-keyed.
            var oldPath = RepeaterPathsToRemoveSortInfos.Keys.FirstOrDefault(path => path.f0Jl());

            // If GetActualPath yields null, ReplacePath drops the old entry instead of moving it
            // to a new key.
            if (oldPath != null)
                ReplacePath(oldPath, GetActualPath(Path.e0Bz(Vmsi())));

            base.OnIxMapMappedObject();
        }

        public override bool CanHaveMultipleInfos { get => true; }

        public override bool CausesRepeaterRefresh { get => true; }

        /// <summary>
        /// ToList returns a new list, so later edits to the dictionary do not change a list already
        /// handed out.
        /// </summary>
        public override List<Path> RefreshedRepeaters => removeSortFromRepeaterInfos.Keys.ToList();

        public IxRemoveSortFromRepeaterAction(gzw.qzn project) : base(project)
        {
            removeSortFromRepeaterInfos = new Dictionary<Path, RemoveSortFromRepeaterInfo>(Path.s0Jq());
        }
        public IxRemoveSortFromRepeaterAction(gzw.qzn project, Guid id) : base(project, id)
        {
            removeSortFromRepeaterInfos = new Dictionary<Path, RemoveSortFromRepeaterInfo>(Path.s0Jq());
        }

        public override IEnumerable<Path> DiagramObjectPaths => RepeaterPathsToRemoveSortInfos.Keys;
        /// <summary>
        /// Entries whose resolved path gives null from j0JW are skipped. The rest are joined in
        /// dictionary order with " and ", so two surviving entries with display texts X and Y give
        /// "X and Y". Both return paths give the empty string when no entry survives.
        /// </summary>
        public string RemoveSortText
        {
            get
            {
                var labelText = "";
                foreach (var path in RepeaterPathsToRemoveSortInfos.Keys)
                {
                    if (GetActualPath(path).j0JW(null) == null)
                        continue;

                    if (labelText.Length > 0)
                        labelText += " and ";

                    labelText += RepeaterPathsToRemoveSortInfos[path].GetUIDisplayText(path.C0Jv());
                }

                if (labelText.Length > 0)
                    return labelText;

                return "";
            }
        }
        /// <summary>
        /// RemoveSortText is placed into the format string, so with no resolvable entries the
        /// placeholder is filled with an empty string.
        /// </summary>
        public override string EditorText => string.Format(Strings.RemoveSortFromRepeaterInteraction, RemoveSortText);
        public override string TypeName => "RemoveSortFromRepeaterInfo";

        /// <summary>
        /// Unknown paths give an empty string. Passing an empty path to GetUIDisplayText makes it
        /// return only the label part, so a label "price" yields "Label: price".
        /// </summary>
        public string GetCaseLabel(Path path)
        {
            if (!RepeaterPathsToRemoveSortInfos.ContainsKey(path))
                return "";

            return "Label: " + RepeaterPathsToRemoveSortInfos[path].GetUIDisplayText("");
        }

        public IDictionary<Path, RemoveSortFromRepeaterInfo> RepeaterPathsToRemoveSortInfos => removeSortFromRepeaterInfos;

        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            return RepeaterPathsToRemoveSortInfos.Values;
        }

        /// <summary>
        /// Unlike AddPath, this does not call OnActionChanged. Repeated calls for the same resolved
        /// path return the same info object instead of creating another.
        /// </summary>
        public override pxsC.gxsT AddActionInfoWithDummyPath()
        {
            var path = GetActualPath(Path.e0Bz(Vmsi()));
            if (!ContainsPath(path))
            {
                var result = new RemoveSortFromRepeaterInfo(Vmsi());
                RepeaterPathsToRemoveSortInfos[path] = result;
                return result;
            }

            return RepeaterPathsToRemoveSortInfos[path];
        }

        /// <summary>
        /// Falls back to DefaultDisplayInfo when the id matches no entry, the path is not a key, or
        /// C0Jv gives null or empty. Otherwise the tuple is the info text built with the
        /// "$var_"…"_row_site.page/" prefix, an empty middle value, and GetText, which this info
        /// type returns as an empty string.
        /// </summary>
        public override (string, string, string) GetDisplayInfo(Guid actionid)
        {
            var source = GetPathFromInfoId(actionid);
            if (source != null && RepeaterPathsToRemoveSortInfos.ContainsKey(source) && !string.IsNullOrEmpty(source.C0Jv()))
            {
                var info = RepeaterPathsToRemoveSortInfos[source];
                var casePath = GetActualPath(source);
                return (info.GetInfoText("$var_" + source.C0Jv() + "_row_site.page/", casePath), "", info.GetText(casePath));
            }

            return DefaultDisplayInfo;
        }

        /// <summary>
        /// A path already present, as judged by the dictionary's comparer, is ignored and no change
        /// is raised.
        /// </summary>
        public override void AddPath(Path path)
        {
            if (RepeaterPathsToRemoveSortInfos.ContainsKey(path))
                return;

            var result = new RemoveSortFromRepeaterInfo(Vmsi());
            RepeaterPathsToRemoveSortInfos[path] = result;

            OnActionChanged();
        }

        /// <summary>
        /// Returns the removed info, or null when the path is absent; the change is raised only
        /// when something was removed.
        /// </summary>
        public override ActionInfo RemovePath(Path path)
        {
            if (!RepeaterPathsToRemoveSortInfos.TryGetValue(path, out var result))
            {
                return null;
            }

            RepeaterPathsToRemoveSortInfos.Remove(path);

            OnActionChanged();

            return result;
        }

        public override ActionInfo SelectPath(Path path)
        {
            if (RepeaterPathsToRemoveSortInfos.TryGetValue(path, out var result))
                return result;

            return null;
        }

        /// <summary>
        /// An id that matches no entry returns without calling the base method.
        /// </summary>
        public override void DeleteActionInfo(Guid diagramObjectId, bool shouldSwitchLabelDots = false)
        {
            var path = GetPathFromInfoId(diagramObjectId);
            if (path == null)
                return;

            RepeaterPathsToRemoveSortInfos.Remove(path);

            base.DeleteActionInfo(diagramObjectId, shouldSwitchLabelDots);
        }

        /// <summary>
        /// Three cases. A null new path removes the old entry. A present old path moves its
        /// existing info object, id included, to the new key, overwriting any entry already there.
        /// Otherwise a fresh info is added for the new path, which does nothing if that path is
        /// already present.
        /// </summary>
        public override void ReplacePath(Path oldPath, Path newPath)
        {
            if (newPath == null)
            {
                if (ContainsPath(oldPath))
                    RemovePath(oldPath);
                return;
            }

            if (ContainsPath(oldPath))
            {
                var info = RepeaterPathsToRemoveSortInfos[oldPath];
                RepeaterPathsToRemoveSortInfos.Remove(oldPath);
                RepeaterPathsToRemoveSortInfos[newPath] = info;
                OnActionChanged();
                return;
            }

            AddPath(newPath);
        }

        /// <summary>
        /// Linear scan that returns the key of the first entry whose EmsJ equals the id, or null if
        /// none does.
        /// </summary>
        public override Path GetPathFromInfoId(Guid actionId)
        {
            foreach (var kv in RepeaterPathsToRemoveSortInfos)
            {
                var info = kv.Value;
                if (info.EmsJ() == actionId)
                    return kv.Key;
            }

            return null;
        }

        /// <summary>
        /// Uses the same s0Jq comparer as the dictionary, and returns Guid.Empty when no key
        /// matches.
        /// </summary>
        public override Guid GetInfoIdFromPath(Path path)
        {
            foreach (var kv in RepeaterPathsToRemoveSortInfos)
            {
                if (Path.s0Jq().Equals(kv.Key, path))
                    return kv.Value.EmsJ();
            }

            return Guid.Empty;
        }

        /// <summary>
        /// The path must already be a key; the indexer throws KeyNotFoundException otherwise. The
        /// same holds for SetLabel, GetRemoveAll and GetLabel.
        /// </summary>
        public void SetRemoveAll(Path path, bool val)
        {
            RepeaterPathsToRemoveSortInfos[path].RemoveAll = val;
            OnActionChanged();
        }

        public void SetLabel(Path path, string s)
        {
            RepeaterPathsToRemoveSortInfos[path].Label = s;
            OnActionChanged();
        }

        public bool GetRemoveAll(Path path) => RepeaterPathsToRemoveSortInfos[path].RemoveAll;
        public string GetLabel(Path path) => RepeaterPathsToRemoveSortInfos[path].Label;


        /// <summary>
        /// Runs only for projects whose LmsG is below LocalVarNames. Entries with RemoveAll set or
        /// an empty label are left as they are. The rest pass their current label to Resolve twice,
        /// under AddSortToRepeaterInfo.TypeGuid.
        /// </summary>
        public void FixLocalVarNames(ValueRemapRegistry<Guid, Guid, string> fixLocalVarName)
        {
            if (LmsG() >= ProjectVersions.LocalVarNames)
                return;

            foreach (var (path, info) in RepeaterPathsToRemoveSortInfos.Select(pair => (pair.Key, pair.Value)))
                if (!info.RemoveAll && !string.IsNullOrEmpty(info.Label))
                    info.Label = fixLocalVarName.Resolve(GetActualPath(path).d0J3(), AddSortToRepeaterInfo.TypeGuid, info.Label, info.Label);
        }

        public class RemoveSortFromRepeaterInfo : ActionInfo
        {
            private bool removeAll;
            private string label;

            public RemoveSortFromRepeaterInfo(gzw.qzn project) : base(project)
            {
                RemoveAll = false;
                Label = "";
            }

            /// <summary>
            /// Sets neither field, so RemoveAll stays false and Label stays null until assigned.
            /// </summary>
            public RemoveSortFromRepeaterInfo(gzw.qzn project, Guid id) : base(project, id)
            {
            }

            public bool RemoveAll
            {
                get => removeAll;
                set
                {
                    removeAll = value;
                }
            }
            public string Label
            {
                get => label;
                set
                {
                    label = value;
                }
            }

            public override string TypeName => "RemoveSortFromRepeaterInfo";
            /// <summary>
            /// RemoveAll takes precedence over any label, and an empty label falls back to
            /// RepeaterRemoveNoLabel. An empty path returns that string alone; a non-empty path is
            /// put in front of the extra label text.
            /// </summary>
            public string GetUIDisplayText(string path)
            {
                string labelString = "";

                if (RemoveAll)
                    labelString += Strings.RepeaterRemoveAllFilters;
                else if (Label.Length > 0)
                    labelString += Label;
                else
                    labelString += Strings.RepeaterRemoveNoLabel;

                if (path.Length <= 0)
                    return labelString;

                return path + "Label: " + Strings.RepeaterRemoveLabel2 + "Label: " + labelString;
            }

            /// <summary>
            /// casePath is ignored; the result depends only on the path string and this info's
            /// settings.
            /// </summary>
            public override string GetInfoText(string path, Path casePath)
            {
                return GetUIDisplayText(path);
            }

            public override string GetText(Path casePath = null)
            {
                return "";
            }
        }
    }
}
