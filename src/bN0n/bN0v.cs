/*
 * Collects a folder path and a three-letter file extension. The browse button opens a picker, and
 * its choice fills the path box; nothing is stored while the user edits. When the dialog closes
 * with OK, OnClosing checks the extension first and then the path. Only when both are non-empty
 * does it copy them into the selectedPath and extension fields, which jN0Z and Extension then
 * return to callers.
 */
namespace bN0n
{
    using Quaratia.Platform;

    using AIVB;

    public class bN0v : CNUY.lNUB
    {
        // backing field
        private string selectedPath;
        // backing field
        private string extension;

        private WUWq.GridDefinition layout;
        private KUQl.PUQK pathBox;
        private Quaratia.Components.ComboBox extensionBox;

        /// <summary>
        /// Builds the main grid and fills four cells in order: path label, a nested row holding the
        /// path box and browse button, extension label, and the extension panel.
        /// </summary>
        private void InitializeControls()
        {
            layout = new WUWq.GridDefinition();
            layout.bUWD(new[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
            layout.iUWR(new[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            layout.pUWp(5d);
            var pathLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true){
                Text = sIVi.UIVh(lLQ0.ELQe.ULf1(175072)),
                VerticalAlignment = AxStringAlignment.Center
            };
            var pathRow = new WUWq.GridDefinition();
            pathRow.bUWD(new[] { iU02.GridSize.VUWy });
            pathRow.PUWJ(10d);
            pathRow.iUWR(new[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            var pathPanel = new vUEa.oUEl(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(BAW8.BoundingBox)){
                VerticalAlignment = LayoutAlignment.Center
            };
            pathBox = new KUQl.PUQK{Width=30d};
            var browseButton = new VOVB.LOVi();
            // Routes the browse button's event to KN0X, which writes the picked path into pathBox.
            browseButton.GOLJ(new System.EventHandler<b14t.c14w>(KN0X));
            var extensionLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true){
                Text = sIVi.UIVh(lLQ0.ELQe.ULf1(175102)),
                VerticalAlignment = AxStringAlignment.Center
            };
            var extensionPanel = new vUEa.oUEl(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(BAW8.BoundingBox)){
                HorizontalAlignment = LayoutAlignment.Near,
                VerticalAlignment = LayoutAlignment.Fit
            };
            extensionBox = new Quaratia.Components.ComboBox{Width=130d};
            extensionBox.AutoSizeDropDownWidth = true;
            // The combo box is not editable, so its text is always one of the four fixed entries
            // added below unless it is empty.
            extensionBox.IsEditable = false;
            extensionBox.PONF(new string[] { sIVi.UIVh(lLQ0.ELQe.ULf1(175130)), sIVi.UIVh(lLQ0.ELQe.ULf1(175156)), sIVi.UIVh(lLQ0.ELQe.ULf1(175182)), sIVi.UIVh(lLQ0.ELQe.ULf1(175208)) });
            extensionBox.MOrh(0);
            extensionBox.OpenOnClick = true;
            extensionPanel.vOFS(extensionBox, true);
            pathPanel.vOFS(pathBox, true);
            pathRow.WOFX(new XOFN.YOFg[] { pathPanel, browseButton });
            layout.WOFX(new XOFN.YOFg[] { pathLabel, pathRow, extensionLabel, extensionPanel });
            Content = layout;
        }

        public string jN0Z() => selectedPath;

        public void iN0S(string value) { selectedPath = value; }

        public string Extension { get => extension; set => extension = value; }

        /// <summary>
        /// Validation runs only for an OK result; any other result leaves selectedPath and
        /// extension as they were. The path text is read before that check.
        /// </summary>
        private void OnClosing(object sender, O155.J15P e)
        {
            var path = pathBox.Text;
            if(TNUd().GetDialogResult()!=AxDialogResult.OK)return;
            // The extension is checked before the path, so when both are missing only the
            // extension message appears. Each failure calls e.d158(true) and returns before
            // anything is stored.
            if(GetExtension().Length == 0){B12G.C123.u12S(sIVi.UIVh(lLQ0.ELQe.ULf1(175298)));e.d158(true);return;}
            if(path.Length==0){B12G.C123.u12S(sIVi.UIVh(lLQ0.ELQe.ULf1(175398)));e.d158(true);return;}
            Extension=GetExtension();
            iN0S(path);
        }

        /// <summary>
        /// Returns the three characters after the last dot of the combo text, for example "Data
        /// (*.csv)" gives "csv". With no dot, LastIndexOf returns -1, so the first three characters
        /// are taken. Empty text gives an empty string, which OnClosing treats as missing.
        /// </summary>
        private string GetExtension()
        {
            var text = extensionBox.Text;
            if(text.Length <= 0)return "";
            return text.Substring(text.LastIndexOf('.') + 1, 3);
        }

        /// <summary>
        /// Sets pathBox only when the picker returns OK, so cancelling keeps whatever path was
        /// already typed.
        /// </summary>
        public void KN0X(object sender, b14t.c14w e)
        {
            var dialog = new fM5D.MM57();
            dialog.Description = sIVi.UIVh(lLQ0.ELQe.ULf1(175498));
            if(dialog.rM5N()==AxDialogResult.OK)pathBox.Text = dialog.EM54();
        }
    }
}
