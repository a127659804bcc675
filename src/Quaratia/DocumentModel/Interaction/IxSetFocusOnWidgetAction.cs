using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Widgets.Controls;
using Quaratia.Platform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiagramObjectPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
    public class IxSetFocusOnWidgetAction : IxDiagramObjectPathsAction
    {
        /// <summary>
        /// The list holds duplicate names ("Disabled", "Selected", "Normal", "SelectedFocused"), so
        /// anything consuming Filter must tolerate repeats.
        /// </summary>
        private static readonly string[] StateSelectorNames = new string[17]
        {
            "Mouse",
            "MouseDown",
            "Disabled",
            "_mouseOver",
            "_mouseOverSelected",
            "Selected",
            "SelectedRollOver",
            "Normal",
            "Disabled",
            "SelectedDisabled",
            "Selected",
            "SelectedFocused",
            "SelectedMouseDownFocused",
            "Normal",
            "Disabled",
            "SelectedDisabledFocused",
            "SelectedFocused"
        };

        private bool selectTextOnFocus;

        protected override IEnumerable<string> Filter => StateSelectorNames;

        protected override void UpdateHighlights()
        {
            // Only the first widget path in the collection is highlighted; later widget paths are
            // ignored, and when none is a widget no highlight is set before the base update.
            DiagramObjectPath path = DiagramObjectPaths.FirstOrDefault(candidate => !candidate.y0Jf());
            if (path != null)
            {
                SetPathHighlight(path, DiagramObjectPath.ForComponent(ComponentId));
            }
            base.UpdateHighlights();
        }

        public IxSetFocusOnWidgetAction(gzw.qzn dataCollection)
            : base(dataCollection)
        {
        }

        public IxSetFocusOnWidgetAction(gzw.qzn dataCollection, Guid id)
            : base(dataCollection, id)
        {
        }

        public override string DefaultDiagramObjectPathsText => QuaratiaAppUtils.Current().GetLocalizedString("Cursor");

        public override string EditorText => string.Format(QuaratiaAppUtils.Current().GetLocalizedString("Set focus on "), new string[] { SetFocusOnWidgetText });

        public override string TypeName => "SetFocusOnWidget";

        public string SetFocusOnWidgetText => DiagramObjectPathsText + (SelectTextOnFocus ? QuaratiaAppUtils.Current().GetLocalizedString("[Select All Text]") : "");

        public bool SelectTextOnFocus
        {
            get
            {
                return selectTextOnFocus;
            }
            set
            {
                selectTextOnFocus = value;
                // OnChanged runs on every assignment, even when the value is unchanged.
                OnChanged();
            }
        }

        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            // Always yields exactly one info, built from unique component id index 0.
            Guid uniqueId = GetUniqueComponentId(0);
            yield return new DummyActionInfo(ComponentId, uniqueId);
        }

        public override (string, string, string) GetDisplayInfo(Guid componentId)
        {
            DiagramObjectPath path = PathForComponent(componentId);
            if (path != null && !string.IsNullOrEmpty(path.C0Jv()))
            {
                // Unlike SetFocusOnWidgetText, this suffix is " [Select Text]" with a leading
                // space, so the display line and the editor caption can differ.
                string arg = (!SelectTextOnFocus) ? "" : QuaratiaAppUtils.Current().GetLocalizedString(" [Select Text]");
                // The "Set focus on " prefix here is not localized, while EditorText localizes the
                // same words.
                return ("Set focus on " + path.C0Jv() + arg, "", Description);
            }
            return DefaultDisplayInfo;
        }

        /// <summary>
        /// The dynamic panel is combined into the set of containers this action can target.
        /// </summary>
        public override Quaratia.Platform.Containers SpecialSelectable => ContainersUtils.Combine(Quaratia.Platform.Containers.DynamicPanel, true);
    }
}
