/*
 * A panel whose enabled state follows GridCheckBox and which passes preview, grid-change and
 * rebuild actions on to GridCheckBox. The page variable and page function grids are enabled only
 * when the panel is enabled and the selected item is editable.
 */
using Quaratia;
using System;

namespace EVLAREL.Main.XamlRP.Interface
{
    public class PageDataInterface : UserControl
    {
        readonly CheckBox GridCheckBox;
        readonly DataGrid PaletteData;
        readonly DataGrid GlobalFunctions;
        readonly DataGrid PageFunctions;
        readonly DataGrid PageVariables;

        void PageDataBoundsChanged(object sender, EventArgs e)
        {
            IsEnabled = GridCheckBox.IsEnabled;
        }

        void PageDataInfo(object sender, EventArgs e)
        {
            var info = GridCheckBox.GetSelectedItem();

            // Both grids share one flag, so a null selection or an uneditable item disables both.
            PageVariables.IsEnabled = PageFunctions.IsEnabled = (IsEnabled && info != null && info.IsEditable());
        }

        void OnChangeGrid(object sender, ActionEventArgs e)
        {
            GridCheckBox.ChangeGrid();
        }

        void OnPreviewKeyDown(object sender, ActionEventArgs e)
        {
            // Key down starts a preview, and the matching key-up handler ends it with the current
            // selection.
            GridCheckBox.BeginPreview();
        }

        void OnPreviewKeyUp(object sender, ActionEventArgs e)
        {
            var info = GridCheckBox.GetSelectedItem();

            // With nothing selected, EndPreview is not called.
            if (info != null)
                GridCheckBox.EndPreview(info);
        }

        void OnForceGridRebuild(object sender, ActionEventArgs e)
        {
            var info = GridCheckBox.GetSelectedItem();

            // A rebuild needs a selected item; with none, the action does nothing.
            if (info != null)
                GridCheckBox.RebuildGrid(info);
        }
    }
}
