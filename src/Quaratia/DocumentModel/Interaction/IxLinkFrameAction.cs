using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interfaces;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Theme;
using Quaratia.UserDataStoraging;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxLinkFrameAction : IxLinkAction
    {
        private static LinkType selectedType;

        private readonly LinkType[] definedLinkTypes = new[] {LinkType.Frame, LinkType.ParentFrame};

        private readonly Dictionary<FrameScope, IxTarget> frameToTarget =
            new Dictionary<FrameScope, IxTarget>(FrameScope.FrameComparer);

        private LinkType linkType;

        public IxLinkFrameAction(gzw.qzn owner, Guid id, LinkType type) : base(owner, id)
        {
            linkType = type;
        }

        /// <summary>A new action: unlike the loading constructor above, the base gives it an empty target.</summary>
        public IxLinkFrameAction(gzw.qzn owner, LinkType type) : base(owner)
        {
            linkType = type;
        }

        protected override IEnumerable<string> Filter => new[] {"FrameScope"};

        public override bool CanHaveMultipleInfos => CurrentLinkType == LinkType.Frame;

        public IDictionary<FrameScope, IxTarget> FrameToTarget => frameToTarget;

        public string LinkTypeText
        {
            get
            {
                if (CurrentLinkType == LinkType.ParentFrame)
                    return string.Format(SR.IxLinkFrameAction_EditorText, TargetText);

                if (frameToTarget.Keys.Count <= 0) return SR.DefaultDisplayInfo;

                var text = "";
                // Scopes whose frame no longer resolves are skipped; entries are joined with "; ".
                // If every scope is skipped, the default text is shown.
                foreach (var scope in frameToTarget.Keys)
                {
                    if (scope.GetFrame(null) == null)
                        continue;

                    var widget = frameToTarget[scope];
                    if (text.Length > 0)
                        text += "; ";
                    text += FrameScopeDisplay(widget) + SR.IxLinkFrameAction_To + scope.TargetText;
                }

                if (text.Length > 0) return text;

                return SR.DefaultDisplayInfo;
            }
        }

        public override string EditorText
        {
            get
            {
                return SR.IxLinkFrameAction_VolumnVariable.Fill(LinkTypeText);
            }
        }

        public bool IsChildFrame => CurrentLinkType == LinkType.Frame;

        public sealed override LinkType CurrentLinkType
        {
            get => linkType;
            set
            {
                if (value == linkType) return;
                linkType = value;
                // Switching to Frame resets the single target, because child-frame mode keeps its
                // targets per scope in frameToTarget.
                if (CurrentLinkType == LinkType.Frame) ResetTarget();
                // The static field holds the last type chosen on any instance, not only this one.
                selectedType = CurrentLinkType;
                OnActionChanged();
            }
        }

        public override string TypeName => "Frame";

        public override SpecialWidgets SpecialWidgets
        {
            get
            {
                // Several child-frame targets cannot be shown as one special widget.
                if (IsChildFrame && InfoCounts > 1)
                    return SpecialWidgets.None;
                return SpecialWidgets.ParentFrame;
            }
        }

        public override void FinishFormat()
        {
            base.FinishFormat();
            if (CurrentLinkType == LinkType.ParentFrame) return;
            // Each pair is written as two consecutive entries, scope then target, which ReadTarget
            // relies on. In parent-frame mode nothing is registered under "FrameScope".
            var list = new ObjectPropertySetter();
            Store.Register("FrameScope", list);
            foreach (var pair in frameToTarget)
            {
                list.Add(pair.Key);
                list.Add(pair.Value);
            }
        }

        private void ReadScopes()
        {
            // Of the older layouts, a "FrameTargets" table keyed by frame id is used first; the
            // parallel lists below are read only when it is absent.
            var table = (PropertyTable)Store.Read("FrameTargets");
            if (table != null)
            {
                foreach (PropertyKey key in table.Keys)
                {
                    var frameId = (Guid)key;
                    var wid = (IxTarget)((PropertyValue)table.Get(key)).Value;
                    var frame = Owner.Diagram.DiagramObjects.GetDiagramObjectById(frameId, false, false, false) as InlineFrame;
                    if (frame == null) continue;
                    wid.TargetUpdated += OnTargetUpdated;
                    // Converted keys carry only the frame's ObjectId; the other scope parts stay
                    // null.
                    frameToTarget[new FrameScope(Owner, null, null, frame.ObjectId)] = wid;
                }

                return;
            }

            var frames = (ObjectPropertySetter)Store.Read("Frames");
            var frameIds = (ObjectPropertySetter)Store.Read("FrameIds");
            var targets = (ObjectPropertySetter)Store.Read("Targets");
            // Frames, FrameIds and Targets are parallel lists that share index i. A frame stored
            // by reference falls back to a lookup by its id, and entries whose frame no longer
            // exists are dropped.
            for (var i = 0; i < frames.Count; i++)
            {
                var frame = (InlineFrame)frames[i].Value;
                if (frame == null)
                    frame = Owner.Diagram.DiagramObjects.GetDiagramObjectById((Guid)frameIds[i], false, false, false) as InlineFrame;
                if (frame == null) continue;
                var target = (IxTarget)targets[i].Value;
                target.TargetUpdated += OnTargetUpdated;
                frameToTarget[new FrameScope(Owner, null, null, frame.ObjectId)] = target;
            }
        }

        protected override void ReadTarget()
        {
            base.ReadTarget();
            if (CurrentLinkType != LinkType.Frame)
                return;
            // Documents older than FrameScopeVersion keep frame targets in an earlier layout,
            // which ReadScopes converts to FrameScope keys.
            if (!(Store.Document.Version >= VersionChecker.FrameScopeVersion))
            {
                ReadScopes();
                return;
            }

            var wid = (ObjectPropertySetter)Store.Read("FrameScope");
            // The saved list alternates scope and target, as FinishFormat writes it; for example,
            // two frames give four entries, read at 0/1 and 2/3.
            for (var i = 0; i < wid.Count; i += 2)
            {
                var scope = (FrameScope)wid[i].Value;
                var target = (IxTarget)wid[i + 1].Value;
                target.TargetUpdated += OnTargetUpdated;
                frameToTarget[scope] = target;
            }
        }

        /// <summary>
        /// An empty hyperlink display shows the default text instead.
        /// </summary>
        private static string FrameScopeDisplay(object widget)
        {
            return ((IxTarget)widget).HyperlinkDisplay.Length > 0
                ? ((IxTarget)widget).HyperlinkDisplay
                : SR.DefaultDisplayInfo;
        }

        public void ClearTarget()
        {
            foreach (var pair in frameToTarget)
                DetachTarget(pair);
            frameToTarget.Clear();
        }

        public override void HandleInfoUpdate(FrameScope scope)
        {
            if (AddTarget(scope))
                OnActionChanged();
        }

        public void SwitchToParentFrame()
        {
            if (CurrentLinkType == LinkType.ParentFrame)
                return;

            // The copy is taken before ClearTarget runs and is then restored as the single
            // parent-frame target.
            var copy = Target?.Copy(Owner);
            CurrentLinkType = LinkType.ParentFrame;
            ClearTarget();
            if (copy != null)
                Target = copy;
        }

        /// <summary>
        /// Returns false and keeps the existing target when the scope is already present; in that
        /// case the passed target is not subscribed.
        /// </summary>
        public bool AddTarget(FrameScope scope, IxTarget dm = null)
        {
            if (frameToTarget.ContainsKey(scope))
                return false;
            if (dm == null)
                dm = new IxTarget(Owner);

            frameToTarget[scope] = dm;
            // Every stored target is subscribed so its edits raise OnActionChanged; DeleteTarget and
            // DetachTarget remove this handler.
            dm.TargetUpdated += OnTargetUpdated;
            return true;
        }

        private void OnTargetUpdated(object d, EventArgs e)
        {
            OnActionChanged();
        }

        public IxTarget DeleteTarget(FrameScope scope, bool delete = true)
        {
            IxTarget oldV = null;
            if (!HasInfo(scope))
                return null;
            if (frameToTarget[scope] != null)
            {
                oldV = frameToTarget[scope];
                oldV.TargetUpdated -= OnTargetUpdated;
            }

            frameToTarget.Remove(scope);
            if (delete) OnActionChanged();
            return oldV;
        }

        public bool HasTarget(FrameScope scope)
        {
            return frameToTarget.ContainsKey(scope);
        }

        public override IxTarget GetDefaultTarget()
        {
            // The default scope gets an empty target when none exists yet, so the lookup below
            // always finds one.
            var scope = FrameScope.DefaultScope(Owner);
            AddTarget(scope);
            return frameToTarget[scope];
        }

        public override IEnumerable<ActionInfo> EnumerateActionInfo()
        {
            if (IsChildFrame)
                foreach (var item in frameToTarget)
                    yield return new DummyActionInfo(Owner, item.Value.ObjectId);
            else
                yield return new DummyActionInfo(Owner, Target.ObjectId);
        }

        /// <summary>
        /// Returns the first scope whose target has this id, or null when none matches.
        /// </summary>
        public override FrameScope GetFrameScope(Guid g)
        {
            foreach (var item in this.frameToTarget)
            {
                if (g == item.Value.ObjectId) return item.Key;
            }
            return null;
        }

        public override Guid GetAdaptiveViewId(FrameScope scope)
        {
            foreach (var item in this.frameToTarget)
            {
                if (FrameScope.Comparer.Equals(item.Key, scope))
                {
                    return item.Value.ObjectId;
                }
            }
            return Guid.Empty;
        }

        public override (string linkText, string specialTarget, string description) GetDisplayInfo(Guid defaultViewId)
        {
            if (this.CurrentLinkType == LinkType.ParentFrame)
            {
                var containerName = string.IsNullOrEmpty(this.TargetText) ? SR.DefaultDisplayInfo : this.TargetText;
                return (SR.IxLinkFrameAction_EditorText.Fill($"[[{containerName}]]"), "", this.Description);
            }

            var scope = GetFrameScope(defaultViewId);
            // A scope without target text falls back to the default display info.
            if (!string.IsNullOrEmpty(scope?.TargetText) && this.frameToTarget.TryGetValue(scope, out var targetText))
            {
                var linkText = $"[[{FrameScopeDisplay(targetText)}]]- [[{SR.IxLinkFrameAction_To}]]: {scope.TargetText}";
                return (linkText, "", this.Description);
            }
            return this.DefaultDisplayInfo;
        }

        public void ReplaceTarget(FrameScope scope, IxTarget target)
        {
            // Neither step raises OnActionChanged; the new target is subscribed by AddTarget.
            DeleteTarget(scope, false);
            AddTarget(scope, target);
        }

        public override void HandleInfoChange(FrameScope oldScope, FrameScope newScope)
        {
            if (newScope == null)
            {
                if (HasInfo(oldScope))
                    DeleteTarget(oldScope, true);
                return;
            }

            // An unknown old scope is treated as adding the new one.
            if (!HasInfo(oldScope))
            {
                HandleInfoUpdate(newScope);
                return;
            }

            // The same target object moves to the new key, so its TargetUpdated subscription stays
            // in place.
            var target = frameToTarget[oldScope];
            frameToTarget.Remove(oldScope);
            frameToTarget[newScope] = target;
            OnActionChanged();
        }

        public override bool HasInfo(FrameScope scope)
        {
            if (scope == null)
                return false;
            // Outside child-frame mode only the default scope counts as holding info.
            if (!IsChildFrame)
                return scope.IsDefault();
            return frameToTarget.Keys.Contains(scope);
        }

        public override IEnumerable<FrameScope> GetInfos()
        {
            if (IsChildFrame)
                return frameToTarget.Keys;
            return base.GetInfos();
        }

        public override void HandleTargetDeleted(Guid id, bool permanent = false)
        {
            if (IsChildFrame)
            {
                // In child-frame mode, a deleted target only removes the scope pointing at it,
                // without raising a change notice here.
                DeleteTarget(GetFrameScope(id), false);
            }
            else if (Target.ObjectId == id)
            {
                ResetTarget();
                // The field is set directly, so the setter's ResetTarget and OnActionChanged do not
                // run a second time.
                linkType = LinkType.Frame;
            }

            base.HandleTargetDeleted(id, permanent);
        }

        private void DetachTarget(KeyValuePair<FrameScope, IxTarget> obj)
        {
            obj.Value.TargetUpdated -= OnTargetUpdated;
        }
    }
}
