using System.Collections.Generic;
using DrkD;

namespace Wrkl
{
    /// <summary>
    /// The editor modes, the widget arrange commands (layer, group, lock, align, distribute), the
    /// style and tools dialogs and the interaction commands.
    /// </summary>
    public partial class irkj
    {
        public irkI PointerIntersectMode { get; private set; }
        public irkI PointerContainsMode { get; private set; }
        public irkI ConnectorMode { get; private set; }
        public irkI RectangleMode { get; private set; }
        public irkI OvalMode { get; private set; }
        public irkI LineMode { get; private set; }
        public irkI VectorMode { get; private set; }
        public irkI VectorEditMode { get; private set; }
        public irkI InsertImage { get; private set; }
        public irkI TextFieldMode { get; private set; }
        public irkI TextAreaMode { get; private set; }
        public irkI DroplistMode { get; private set; }
        public irkI ListBoxMode { get; private set; }
        public irkI CheckboxMode { get; private set; }
        public irkI RadioButtonMode { get; private set; }
        public irkI RepeaterMode { get; private set; }
        public irkI DynamicPanelMode { get; private set; }
        public irkI InlineFrameMode { get; private set; }
        public irkI ImageMapMode { get; private set; }
        public irkI ScreenshotMode { get; private set; }

        private irkI paragraphMode;
        private irkI shapeMode;
        private irkI gcaPMode;
        private irkI icaMMode;
        private irkI editConnectorPointsMode;

        public irkI AcPl() => paragraphMode;
        public irkI XcP3() => shapeMode;
        public irkI GcaP() => gcaPMode;
        public irkI icaM() => icaMMode;
        public irkI Hcah() => editConnectorPointsMode;

        /// <summary>
        /// Builds a new list on every call: PointerIntersectMode then PointerContainsMode.
        /// </summary>
        public IEnumerable<irkI> UcPD()
        {
            List<irkI> modes = new List<irkI>();
            modes.Add(PointerIntersectMode);
            modes.Add(PointerContainsMode);
            return modes;
        }

        public irkI BringToFront { get; private set; }
        public irkI SendToBack { get; private set; }
        public irkI BringForward { get; private set; }
        public irkI SendBackward { get; private set; }
        public irkI Group { get; private set; }
        public irkI Ungroup { get; private set; }
        public irkI LockObjects { get; private set; }
        public irkI UnlockObjects { get; private set; }
        public irkI InsertLink { get; private set; }
        public irkI AlignWidgetsOption { get; private set; }
        public irkI AlignWidgetsVertMiddle { get; private set; }
        public irkI DistributeWidgetsOption { get; private set; }

        private irkI alignLeft;
        private irkI alignCenter;
        private irkI alignRight;
        private irkI alignTop;
        private irkI alignBottom;
        private irkI distributeHorizontally;
        private irkI distributeVertically;
        private irkI pasteInPlace;

        public irkI hcfB() => alignLeft;
        public irkI Hcf0() => alignCenter;
        public irkI Jcft() => alignRight;
        public irkI QcTj() => alignTop;
        public irkI KcTg() => alignBottom;
        public irkI IcTI() => distributeHorizontally;
        public irkI wcT1() => distributeVertically;
        public irkI acZ4() => pasteInPlace;

        public irkI WidgetStyleDialog { get; private set; }
        public irkI PageStyleDialog { get; private set; }
        public irkI CustomFieldsDialog { get; private set; }
        public irkI GlobalVariablesDialog { get; private set; }
        public irkI RaisedEventsDialog { get; private set; }

        private irkI jcWrDialog;

        public irkI jcWr() => jcWrDialog;

        public irkI TriggerMouseIxCommand { get; private set; }
        public irkI TriggerIxStyleEdit { get; private set; }
        public irkI ERROR { get; private set; }

        private irkI wcMjCommand;
        private irkI gcMOCommand;
        private irkI ucMtCommand;
        private irkI hcwaCommand;
        private irkI ccwXCommand;
        private irkI lcMnCommand;
        private irkI ocwCCommand;

        public irkI WcMj() => wcMjCommand;
        public irkI gcMO() => gcMOCommand;
        public irkI ucMt() => ucMtCommand;
        public irkI Hcwa() => hcwaCommand;
        public irkI CcwX() => ccwXCommand;
        public irkI lcMn() => lcMnCommand;
        public irkI ocwC() => ocwCCommand;
    }
}
