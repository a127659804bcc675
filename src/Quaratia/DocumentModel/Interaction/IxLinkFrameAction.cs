/*
 * Implements a frame link action with two modes, chosen by CurrentLinkType. In Frame mode it keeps
 * one IxTarget per scope in frameToTarget, and reports each as a separate action info identified
 * by that target's EmsJ() id. GetPathFromInfoId and GetInfoIdFromPath map between those ids and
 * scopes. In ParentFrame mode it uses the single base Target instead, and ContainsPath defers to
 * the scope itself. Stored targets are subscribed to TargetUpdated when added and unsubscribed
 * when removed, so edits to any of them raise OnActionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;

namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxLinkFrameAction : IxLinkAction
    {
        private static LinkType selectedType;

        private readonly LinkType[] definedLinkTypes = new[] {LinkType.Frame, LinkType.ParentFrame};

        /// <summary>
        /// The map uses the comparer from CF6.oFZ.s0Jq(), the same one GetInfoIdFromPath uses, so
        /// key lookups and that scan agree on which scopes are equal.
        /// </summary>
        private readonly Dictionary<CF6.oFZ, IxTarget> frameToTarget =
            new Dictionary<CF6.oFZ, IxTarget>(CF6.oFZ.s0Jq());

        private LinkType linkType;

        public IxLinkFrameAction(gzw.qzn owner, Guid id, LinkType type) : base(owner, id)
        {
            linkType = type;
        }

        public IxLinkFrameAction(gzw.qzn owner, Guid id) : base(owner, id)
        {
        }

        /// <summary>A new action: unlike the loading constructor above, the base gives it an empty target.</summary>
        public IxLinkFrameAction(gzw.qzn owner, LinkType type) : base(owner)
        {
            linkType = type;
        }

        protected override IEnumerable<string> Filter => new[] {"FrameScope"};

        public override bool CanHaveMultipleInfos => CurrentLinkType == LinkType.Frame;

        public IDictionary<CF6.oFZ, IxTarget> FrameToTarget => frameToTarget;

        public bool IsChildFrame => CurrentLinkType == LinkType.Frame;

        public sealed override LinkType CurrentLinkType
        {
            get => linkType;
            set
            {
                // Assigning the current value returns early, so no target refresh or change
                // notification runs.
                if (value == linkType) return;
                linkType = value;
                // Only a switch into Frame refreshes the target. Switching to ParentFrame leaves
                // the map and Target as they are, so SwitchToParentFrame clears the map itself.
                if (CurrentLinkType == LinkType.Frame) UpdateTargetFromInternal();
                selectedType = CurrentLinkType;
                OnActionChanged();
            }
        }

        public override string TypeName => "Frame";

        public override SpecialWidgets SpecialWidgets
        {
            get
            {
                // Example: in Frame mode, InfoCounts 2 gives None and InfoCounts 1 gives
                // ParentFrame; ParentFrame mode always gives ParentFrame.
                if (IsChildFrame && InfoCounts > 1)
                    return SpecialWidgets.None;
                return SpecialWidgets.ParentFrame;
            }
        }

        public void ClearTarget()
        {
            // Handlers are detached while enumerating, and the map is cleared only afterwards,
            // because removing entries inside the foreach would invalidate the enumerator.
            foreach (var pair in frameToTarget)
                DetachTarget(pair);
            frameToTarget.Clear();
        }

        public void HandleInfoUpdate(CF6.oFZ scope)
        {
            // A scope already in the map adds nothing and raises no change.
            if (AddTarget(scope))
                OnActionChanged();
        }

        public void SwitchToParentFrame()
        {
            if (CurrentLinkType == LinkType.ParentFrame)
                return;

            // The copy is taken while still in Frame mode. If Target is null, nothing is copied
            // and Target is left as it was.
            var copy = (IxTarget)Target?.Copy(Vmsi());
            CurrentLinkType = LinkType.ParentFrame;
            ClearTarget();
            if (copy != null)
                Target = copy;
        }

        public bool AddTarget(CF6.oFZ scope, IxTarget dm = null)
        {
            // On a duplicate scope, the passed target is neither stored nor subscribed, and the
            // existing entry stays.
            if (frameToTarget.ContainsKey(scope))
                return false;
            if (dm == null)
                dm = new IxTarget(Vmsi());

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

        public IxTarget DeleteTarget(CF6.oFZ scope, bool delete = true)
        {
            IxTarget oldV = null;
            // A null scope, or one that ContainsPath rejects, returns null without touching the
            // map.
            if (!ContainsPath(scope))
                return null;
            if (frameToTarget[scope] != null)
            {
                oldV = frameToTarget[scope];
                oldV.TargetUpdated -= OnTargetUpdated;
            }

            frameToTarget.Remove(scope);
            // Passing false lets ReplaceTarget and DeleteActionInfo remove entries without raising
            // a change.
            if (delete) OnActionChanged();
            return oldV;
        }

        public bool HasTarget(CF6.oFZ scope)
        {
            return frameToTarget.ContainsKey(scope);
        }

        public IxTarget GetDefaultTarget()
        {
            var scope = CF6.oFZ.e0Bz(Vmsi());
            // AddTarget does nothing when the scope already exists, so repeated calls return the
            // same target.
            AddTarget(scope);
            return frameToTarget[scope];
        }

        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            // Because this is an iterator, the mode is read when the caller enumerates the result,
            // not when the method is called.
            if (IsChildFrame)
                foreach (var item in frameToTarget)
                    yield return new DummyActionInfo(Vmsi(), item.Value.EmsJ());
            else
                yield return new DummyActionInfo(Vmsi(), Target.EmsJ());
        }

        public override CF6.oFZ GetPathFromInfoId(Guid g)
        {
            // A linear scan that returns the first scope whose target id matches, or null if none
            // does.
            foreach (var item in this.frameToTarget)
            {
                if (g == item.Value.EmsJ()) return item.Key;
            }
            return null;
        }

        public override Guid GetInfoIdFromPath(CF6.oFZ scope)
        {
            foreach (var item in this.frameToTarget)
            {
                if (CF6.oFZ.s0Jq().Equals(item.Key, scope))
                {
                    return item.Value.EmsJ();
                }
            }
            return Guid.Empty;
        }

        public void ReplaceTarget(CF6.oFZ scope, IxTarget target)
        {
            // Neither step raises OnActionChanged; the new target is subscribed by AddTarget.
            DeleteTarget(scope, false);
            AddTarget(scope, target);
        }

        public override void ReplacePath(CF6.oFZ oldScope, CF6.oFZ newScope)
        {
            if (newScope == null)
            {
                if (ContainsPath(oldScope))
                    DeleteTarget(oldScope, true);
                return;
            }

            // An unknown old scope is treated as adding the new one, which raises a change only if
            // that scope was absent.
            if (!ContainsPath(oldScope))
            {
                HandleInfoUpdate(newScope);
                return;
            }

            // The same target object moves to the new key, so its TargetUpdated subscription
            // carries over.
            var target = frameToTarget[oldScope];
            frameToTarget.Remove(oldScope);
            frameToTarget[newScope] = target;
            OnActionChanged();
        }

        public override bool ContainsPath(CF6.oFZ scope)
        {
            if (scope == null)
                return false;
            // In ParentFrame mode, membership is decided by the scope's own f0Jl(), not by the
            // map.
            if (!IsChildFrame)
                return scope.f0Jl();
            // Keys is the dictionary's key collection, so Contains uses the s0Jq() comparer.
            return frameToTarget.Keys.Contains(scope);
        }

        public override IEnumerable<CF6.oFZ> GetDiagramObjectPaths()
        {
            // This returns the live key view, so later changes to the map show through to callers.
            if (IsChildFrame)
                return frameToTarget.Keys;
            return base.GetDiagramObjectPaths();
        }

        public override void DeleteActionInfo(Guid id, bool permanent = false)
        {
            if (IsChildFrame)
            {
                // An unknown id gives a null path, which DeleteTarget ignores.
                DeleteTarget(GetPathFromInfoId(id), false);
            }
            else if (Target.EmsJ() == id)
            {
                // Deleting the single parent-frame info switches the action back to Frame mode.
                UpdateTargetFromInternal();
                // The field is set directly, so the setter's target reset and OnActionChanged do not
                // run a second time.
                linkType = LinkType.Frame;
            }

            // The base removal runs in both modes, after the local bookkeeping.
            base.DeleteActionInfo(id, permanent);
        }

        private void DetachTarget(KeyValuePair<CF6.oFZ, IxTarget> obj)
        {
            obj.Value.TargetUpdated -= OnTargetUpdated;
        }
    }
}
