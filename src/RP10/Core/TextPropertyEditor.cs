/*
 * Edits a TextProperty's Text in one labelled text box and writes every change straight back to
 * the property. The box gets the focus when the property raises Shown.
 */
using System;
using Quaratia.Platform;
using EditorPanel = H4h.k4c;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using LabelControl = V0H.TextLabel;
using LayoutChild = GnV.JnP;
using PanelSize = global::Quaratia.SizeD;
using TextField = P0y.H0b;
using UnitSize = global::MelsaVan.Models.Grid.GridTrackSize;

namespace RP10.Core
{
    public class TextPropertyEditor : EditorPanel
    {
        private TextField valueTextBox;
        private readonly TextProperty property;

        private void BuildLayout()
        {
            GridLayout grid = new GridLayout();
            grid.Oshq(new UnitSize[] { UnitSize.Fit, UnitSize.OneProportion });
            grid.nshJ(new UnitSize[] { UnitSize.Fit });
            grid.eshP(5d);

            LabelControl label = new LabelControl("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.Text = property.Label;

            valueTextBox = new TextField();
            valueTextBox.Width = 160d;
            valueTextBox.Text = property.Text;
            valueTextBox.qvzJ(new EventHandler(OnValueChanged));

            grid.AddControls(new LayoutChild[] { label, valueTextBox });
            Content = grid;
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            // There is no separate commit step: property.Text follows the box as it changes.
            property.Text = valueTextBox.Text;
        }

        public TextPropertyEditor(TextProperty a) : base(a)
        {
            VxDz.txDm.oWct5B();
            // The property comes from qhp5() through a cast, which throws if the object is not a
            // TextProperty. It must be assigned before BuildLayout, which reads its Label and
            // Text.
            property = (TextProperty)qhp5();
            qhp5().AutoCreateButtons = false;
            Fhpj(true);
            BuildLayout();
            property.FixedSize = new PanelSize(270d, 52d);
            // The handler stays subscribed, so the box is focused each time the property raises
            // Shown.
            property.Shown += new EventHandler(OnActivated);
        }

        private void OnActivated(object sender, EventArgs e)
        {
            valueTextBox.Focus();
        }
    }
}
