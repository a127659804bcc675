using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interfaces;
using Quaratia.DocumentModel.Objects;
using Quaratia.Theme;
using Quaratia.UserDataStoraging;

namespace Quaratia.DocumentModel.Interaction
{
    // The members of IxLinkFrameAction that wait on lost pieces: the SR display texts, and the
    // Store / ObjectPropertySetter / PropertyTable persistence with its FrameScope version check
    // (build C saves and loads FrameToTarget in its own writer instead).
    public partial class IxLinkFrameAction
    {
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
                    if (scope.j0JW(null) == null)
                        continue;

                    var widget = frameToTarget[scope];
                    if (text.Length > 0)
                        text += "; ";
                    text += FrameScopeDisplay(widget) + SR.IxLinkFrameAction_To + scope.C0Jv();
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
                    frameToTarget[new CF6.oFZ(Vmsi(), null, null, frame.EmsJ())] = wid;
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
                frameToTarget[new CF6.oFZ(Vmsi(), null, null, frame.EmsJ())] = target;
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
                var scope = (CF6.oFZ)wid[i].Value;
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

        public override (string, string, string) GetDisplayInfo(Guid defaultViewId)
        {
            if (this.CurrentLinkType == LinkType.ParentFrame)
            {
                var containerName = string.IsNullOrEmpty(this.TargetText) ? SR.DefaultDisplayInfo : this.TargetText;
                return (SR.IxLinkFrameAction_EditorText.Fill($"[[{containerName}]]"), "", this.Description);
            }

            var scope = GetPathFromInfoId(defaultViewId);
            // A scope without target text falls back to the default display info.
            if (!string.IsNullOrEmpty(scope?.C0Jv()) && this.frameToTarget.TryGetValue(scope, out var targetText))
            {
                var linkText = $"[[{FrameScopeDisplay(targetText)}]]- [[{SR.IxLinkFrameAction_To}]]: {scope.C0Jv()}";
                return (linkText, "", this.Description);
            }
            return this.DefaultDisplayInfo;
        }

    }
}
