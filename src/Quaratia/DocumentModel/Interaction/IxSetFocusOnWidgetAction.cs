/*
 * Defines an interaction action that moves focus to a widget chosen by a diagram object path, and
 * can also select that widget's text. The SelectTextOnFocus flag feeds both the editor text and
 * the display info. GetActionInfos yields one dummy info for the first base target, and
 * GetDisplayInfo maps a component id back to its path.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiagramObjectPath = global::CF6.oFZ;
namespace Quaratia.DocumentModel.Interaction
{
    public partial class IxSetFocusOnWidgetAction : IxDiagramObjectPathsAction
    {
        /// <summary>
        /// This array is returned unchanged as the Filter, so any edit to these names changes what
        /// that property exposes.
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

        public IxSetFocusOnWidgetAction(gzw.qzn dataCollection)
            : base(dataCollection)
        {
        }

        public IxSetFocusOnWidgetAction(gzw.qzn dataCollection, Guid id)
            : base(dataCollection, id)
        {
        }

        public override string DefaultDiagramObjectPathsText => Quaratia.Localization.Localizer.Translate("Cursor");

        /// <summary>
        /// The string[] binds to string.Format's params object[] through array covariance, so
        /// SetFocusOnWidgetText fills placeholder {0}.
        /// </summary>
        public override string EditorText => string.Format(Quaratia.Localization.Localizer.Translate("Set focus on "), new string[] { SetFocusOnWidgetText });

        public override string TypeName => "SetFocusOnWidget";

        /// <summary>
        /// When the flag is on, the translated suffix is appended directly, with no space added
        /// here.
        /// </summary>
        public string SetFocusOnWidgetText => DiagramObjectPathsText + (SelectTextOnFocus ? Quaratia.Localization.Localizer.Translate("[Select All Text]") : "");

        public bool SelectTextOnFocus
        {
            get
            {
                return selectTextOnFocus;
            }
            set
            {
                selectTextOnFocus = value;
                // OnActionChanged runs on every assignment, even when the value is unchanged.
                OnActionChanged();
            }
        }

        public override IEnumerable<ActionInfo> GetActionInfos()
        {
            Guid uniqueId = BaseTargetId(0);
            // This always yields exactly one info, tied to the target id at index 0.
            yield return new DummyActionInfo(Vmsi(), uniqueId);
        }

        public override (string, string, string) GetDisplayInfo(Guid componentId)
        {
            DiagramObjectPath path = GetPathFromInfoId(componentId);
            // An unresolved id, or a path with an empty name, falls back to DefaultDisplayInfo.
            // Example: a path named Button1 with SelectTextOnFocus true gives "Set focus on
            // Button1" plus the translated " [Select Text]", then an empty string and then
            // Description.
            if (path != null && !string.IsNullOrEmpty(path.C0Jv()))
            {
                string arg = (!SelectTextOnFocus) ? "" : Quaratia.Localization.Localizer.Translate(" [Select Text]");
                return ("Set focus on " + path.C0Jv() + arg, "", Description);
            }
            return DefaultDisplayInfo;
        }

        public override Quaratia.Platform.Containers SpecialSelectable => G2e.a2K.Ovi7(Quaratia.Platform.Containers.DynamicPanel, true);
    }
}
