/*
 * Shows a prompt label and a text box in a grid, and copies the box's text into EnteredText on
 * each change. EnteredText keeps whatever it last held until the user edits the box.
 */
using Quaratia.Platform;
using System;

namespace Quaratia.UI.Dialogs
{
    /// <summary>
    /// 文本输入
    /// </summary>
    public class TextEntryDialog : H4h.k4c
    {
        private global::MelsaVan.Models.Grid.GridTrackSizeList layoutGrid;
        private V0H.TextLabel promptLabel;
        private W0C.d0T inputBox;
        private string enteredText;

        //初始化界面
        private void InitializeComponent()
        {
            VnM.jni labelPanel;
            global::MelsaVan.Models.Grid.GridTrackSizeList grid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            grid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            grid.Margin = new global::Quaratia.RectD(10d, 10d, 10d, 0d);
            grid.eshP(5d);
            layoutGrid = grid;
            labelPanel = new VnM.jni(true, 0d, true, null);
            labelPanel.zsCZ(5d);
            V0H.TextLabel label = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166420));
            label.Qs8T(true);
            promptLabel = label;
            inputBox = new W0C.d0T();
            inputBox.IvAl(new EventHandler(OnInputChanged));
            labelPanel.AddControl(promptLabel, true);
            layoutGrid.AddControls(new GnV.JnP[] { labelPanel, inputBox });
            Content = layoutGrid;
        }

        //输入内容变化
        private void OnInputChanged(object sender, EventArgs e)
        {
            // The copy happens on every change event, so EnteredText is current at any moment, not
            // only when the dialog closes.
            EnteredText = inputBox.Text;
        }

        public string EnteredText
        {
            get { return enteredText; }
            set { enteredText = value; }
        }
    }
}
