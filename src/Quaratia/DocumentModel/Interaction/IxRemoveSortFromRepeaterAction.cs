/*
 * Keeps one RemoveSortFromRepeaterInfo per repeater path, so a single action can remove sorting
 * from several repeaters. Infos are created on demand for the diagram object's current path or for
 * a given path. They move to a new key when a repeater changes parent and are dropped when the
 * repeater is removed or copied. Methods that change an entry call MarkModified. The editor text
 * joins the texts of repeaters that still resolve with " and ", and FixLocalVarNames rewrites
 * labels only in projects older than ProjectVersions.LocalVarNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.References;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxRemoveSortFromRepeaterAction : IxRepeaterAction
    {
        /// <summary>
        /// Uses Path.EqualityComparer, so two Path instances that compare equal share one entry
        /// instead of adding a duplicate key.
        /// </summary>
        private readonly Dictionary<Path, RemoveSortFromRepeaterInfo> removeSortFromRepeaterInfos;

        /// <summary>
        /// Re-keys the entry whose path has IsThis to the diagram object's new path before the base
        /// class reacts to the move.
        /// </summary>
        protected override void AfterDiagramObjectChangingPath()
        {
            // FirstOrDefault means only the first IsThis key is moved; null means there is nothing
            // to move.
            var oldPath = RepeaterPathsToRemoveSortInfos.Keys.FirstOrDefault(path => path.IsThis);

            if (oldPath != null)
                AfterRepeaterChangesParent(oldPath, DiagramObject.Path);

            base.AfterDiagramObjectChangingPath();
        }

        public override bool CanHaveMultipleInfos { get => true; }

        public override bool CausesRepeaterRefresh { get => true; }

        /// <summary>
        /// ToList returns a snapshot, so later changes to the dictionary do not show up in a list
        /// already handed out.
        /// </summary>
        public override List<Path> RefreshedRepeaters => removeSortFromRepeaterInfos.Keys.ToList();

        public IxRemoveSortFromRepeaterAction(Project project) : base(project)
        {
            removeSortFromRepeaterInfos = new Dictionary<Path, RemoveSortFromRepeaterInfo>(Path.EqualityComparer);
        }
        public IxRemoveSortFromRepeaterAction(Project project, Guid id) : base(project, id)
        {
            removeSortFromRepeaterInfos = new Dictionary<Path, RemoveSortFromRepeaterInfo>(Path.EqualityComparer);
        }

        public override IEnumerable<Path> DiagramObjectPaths => RepeaterPathsToRemoveSortInfos.Keys;
        /// <summary>
        /// For two resolvable repeaters A and B the result is textA + " and " + textB, each text
        /// prefixed by that path's last segment. Paths that no longer resolve are skipped, so if
        /// none resolve the result is empty.
        /// </summary>
        public string RemoveSortText
        {
            get
            {
                var labelText = "";
                foreach (var path in RepeaterPathsToRemoveSortInfos.Keys)
                {
                    if (path.Resolve(null) == null)
                        continue;

                    if (labelText.Length > 0)
                        labelText += " and ";

                    labelText += RepeaterPathsToRemoveSortInfos[path].GetUIDisplayText(path.Last);
                }

                if (labelText.Length > 0)
                    return labelText;

                return "";
            }
        }
        public override string EditorText => S1(Strings.RemoveSortFromRepeaterInteraction, RemoveSortText);
        public override string TypeName => "RemoveSortFromRepeaterInfo";

        /// <summary>
        /// Returns an empty string for unknown paths; otherwise "Label: " plus the info text with
        /// no path prefix.
        /// </summary>
        public string GetCaseLabel(Path path)
        {
            if (!RepeaterPathsToRemoveSortInfos.ContainsKey(path))
                return "";

            return "Label: " + RepeaterPathsToRemoveSortInfos[path].GetUIDisplayText("");
        }

        public IDictionary<Path, RemoveSortFromRepeaterInfo> RepeaterPathsToRemoveSortInfos => removeSortFromRepeaterInfos;

        public override IEnumerable<ActionInfo> GetInteractionInfos()
        {
            return RepeaterPathsToRemoveSortInfos.Values;
        }

        public override ActionInfo GetOrMakeActionInfo()
        {
            // Keyed by the diagram object's current path, so repeated calls for the same object
            // return the same info instance.
            var path = DiagramObject.Path;
            if (!ContainsPath(path))
            {
                var result = new RemoveSortFromRepeaterInfo(Project);
                RepeaterPathsToRemoveSortInfos[path] = result;
                return result;
            }

            return RepeaterPathsToRemoveSortInfos[path];
        }

        /// <summary>
        /// Applies only when the id maps to a stored path whose last segment IsName. The source
        /// text is built from "$var_" + last segment + "_row_site.page/" and goes through
        /// GetUIDisplayText. The tag is always empty, and any other case returns
        /// DefaultDisplayInfo.
        /// </summary>
        public override (string sourcepath, string casePath, string label) AdaptActionInfoToSourceEvent(Guid actionid)
        {
            var source = GetRepeaterPathForId(actionid);
            if (source != null && RepeaterPathsToRemoveSortInfos.ContainsKey(source) && source.Last.IsName())
            {
                var info = RepeaterPathsToRemoveSortInfos[source];
                var casePath = GetInsideRepeaterPath(source);
                return (info.GetParameterizedInfo("$var_" + source.Last + "_row_site.page/", casePath), "", info.GetTagName(casePath));
            }

            return DefaultDisplayInfo;
        }

        /// <summary>
        /// An existing entry is left untouched, so adding a path twice keeps its settings and does
        /// not mark the action modified.
        /// </summary>
        public override void AddActionInfoForPath(Path path)
        {
            if (RepeaterPathsToRemoveSortInfos.ContainsKey(path))
                return;

            var result = new RemoveSortFromRepeaterInfo(Project);
            RepeaterPathsToRemoveSortInfos[path] = result;

            MarkModified();
        }

        /// <summary>
        /// Returns the removed info so the caller can reuse it. An absent path returns null and
        /// does not call MarkModified.
        /// </summary>
        public override ActionInfo RemoveActionInfoForPath(Path path)
        {
            if (!RepeaterPathsToRemoveSortInfos.TryGetValue(path, out var result))
            {
                return null;
            }

            RepeaterPathsToRemoveSortInfos.Remove(path);

            MarkModified();

            return result;
        }

        public override ActionInfo GetActionInfoForPath(Path path)
        {
            if (RepeaterPathsToRemoveSortInfos.TryGetValue(path, out var result))
                return result;

            return null;
        }

        /// <summary>
        /// Removes the info whose DiagramObjectId matches before the base copy runs. If no info has
        /// that id, the base call is skipped as well.
        /// </summary>
        public override void DeepCopyForCopyOrCut(Guid diagramObjectId, bool shouldSwitchLabelDots = false)
        {
            var path = GetRepeaterPathForId(diagramObjectId);
            if (path == null)
                return;

            RepeaterPathsToRemoveSortInfos.Remove(path);

            base.DeepCopyForCopyOrCut(diagramObjectId, shouldSwitchLabelDots);
        }

        /// <summary>
        /// Three cases: a null newPath deletes the old entry; an existing old entry moves to
        /// newPath; otherwise a fresh default info is created at newPath.
        /// </summary>
        public override void AfterRepeaterChangesParent(Path oldPath, Path newPath)
        {
            if (newPath == null)
            {
                if (ContainsPath(oldPath))
                    RemoveActionInfoForPath(oldPath);
                return;
            }

            if (ContainsPath(oldPath))
            {
                var info = RepeaterPathsToRemoveSortInfos[oldPath];
                RepeaterPathsToRemoveSortInfos.Remove(oldPath);
                // The same info instance moves over, so RemoveAll, Label and its id survive the
                // reparenting.
                RepeaterPathsToRemoveSortInfos[newPath] = info;
                MarkModified();
                return;
            }

            AddActionInfoForPath(newPath);
        }

        /// <summary>
        /// Linear scan comparing each info's DiagramObjectId; returns the first matching key or
        /// null.
        /// </summary>
        public override Path GetRepeaterPathForId(Guid actionId)
        {
            foreach (var kv in RepeaterPathsToRemoveSortInfos)
            {
                var info = kv.Value;
                if (info.DiagramObjectId == actionId)
                    return kv.Key;
            }

            return null;
        }

        /// <summary>
        /// Returns Guid.Empty when no key equals the path.
        /// </summary>
        public override Guid GetActionIdForRepeaterPath(Path path)
        {
            foreach (var kv in RepeaterPathsToRemoveSortInfos)
            {
                if (Path.EqualityComparer.Equals(kv.Key, path))
                    return kv.Value.DiagramObjectId;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException if the path has no entry, so callers
        /// must add it first. The same holds for SetLabel, GetRemoveAll and GetLabel.
        /// </summary>
        public void SetRemoveAll(Path path, bool val)
        {
            RepeaterPathsToRemoveSortInfos[path].RemoveAll = val;
            MarkModified();
        }

        public void SetLabel(Path path, string s)
        {
            RepeaterPathsToRemoveSortInfos[path].Label = s;
            MarkModified();
        }

        public bool GetRemoveAll(Path path) => RepeaterPathsToRemoveSortInfos[path].RemoveAll;
        public string GetLabel(Path path) => RepeaterPathsToRemoveSortInfos[path].Label;


        /// <summary>
        /// Projects at or above LocalVarNames already store fixed names and are skipped.
        /// </summary>
        public void FixLocalVarNames(LocalVarNameFixer<Guid, Guid, string> fixLocalVarName)
        {
            if (Version >= ProjectVersions.LocalVarNames)
                return;

            // Only labels in use are rewritten: RemoveAll must be false and the label non-empty.
            // The current label is passed as both inputs to Fix.
            foreach (var (path, info) in RepeaterPathsToRemoveSortInfos.Select(pair => (pair.Key, pair.Value)))
                if (!info.RemoveAll && !string.IsNullOrEmpty(info.Label))
                    info.Label = fixLocalVarName.Fix(GetInsideRepeaterPath(path).TargetId, AddSortToRepeaterInfo.LocalVarGuid, info.Label, info.Label);
        }

        /// <summary>
        /// RemoveAll takes precedence over Label when building display text.
        /// </summary>
        public class RemoveSortFromRepeaterInfo : ActionInfo
        {
            private bool removeAll;
            private string label;

            public RemoveSortFromRepeaterInfo(Project project) : base(project)
            {
                RemoveAll = false;
                Label = "";
            }

            /// <summary>
            /// This constructor leaves RemoveAll false and Label null until they are assigned.
            /// </summary>
            public RemoveSortFromRepeaterInfo(Project project, Guid id) : base(project, id)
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
            /// Example: with RemoveAll false and Label "x", path "" gives "x", and path "r" gives
            /// "rLabel: " + RepeaterRemoveLabel2 + "Label: x". An empty label falls back to
            /// RepeaterRemoveNoLabel.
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

            public override string GetParameterizedInfo(string path, Path casePath)
            {
                return GetUIDisplayText(path);
            }

            /// <summary>
            /// Always empty, so AdaptActionInfoToSourceEvent yields an empty tag for this action.
            /// </summary>
            public override string GetTagName(Path casePath = null)
            {
                return "";
            }
        }
    }
}
