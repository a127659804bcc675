/*
 * Edits a list of items as multiline text. Panel_Load writes each item's string followed by a
 * separator into the text box. Dialog_Closing copies the box's text, possibly changed by the user,
 * into EditedText.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Quaratia.Platform;
using Gui;
using Quaratia.Localization;
using Utilities;
using GridLayout = global::MelsaVan.Models.Grid.GridTrackSizeList;
using Label = global::V0H.TextLabel;
using PanelBase = global::H4h.k4c;
using StackLayout = global::Jne.WnS<global::GnV.JnP>;
using Control = global::GnV.JnP;
using DialogClosingEventArgs = global::f5i.F5X;

namespace TextList
{
    public class TextListPanel : PanelBase
    {
        private GridLayout m_layout;
        private Label m_label;
        private TextBox m_textBox;
        private readonly List<object> m_items;

        public string EditedText { get; private set; }

        public override Control FocusTarget()
        {
            return m_textBox.FocusTarget();
        }

        private void InitializeComponent()
        {
            m_layout = new GridLayout();
            m_layout.nshJ(new[] { MelsaVan.Models.Grid.GridTrackSize.Fit, MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            m_layout.Oshq(new[] { MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            m_layout.eshP(5d);

            var labelStack = new StackLayout(true, 0d, true, null);
            labelStack.zsCZ(5d);

            m_label = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            m_label.Text = Strings.Get(StringTable.Get(91378));
            m_label.Qs8T(true);

            m_textBox = new TextBox();
            m_textBox.SetWordWrap(false);
            m_textBox.SetBorderStyle(BorderStyle.FixedSingle);
            m_textBox.SetMultiline(true);

            labelStack.AddControl(m_label, true);
            m_layout.AddControls(new Control[] { labelStack, m_textBox });
            Content = m_layout;
        }

        private void Panel_Load(object sender, EventArgs e)
        {
            var builder = new StringBuilder();
            // A null item adds only the separator, because the null-conditional gives null and
            // string concatenation treats it as empty.
            foreach (object item in m_items)
                builder.Append(item?.ToString() + StringTable.Get(2700));

            m_textBox.Text = builder.ToString();
            m_textBox.Focus();
            // Placing the caret at the end with no selection lets typing continue after the last
            // entry.
            m_textBox.Select(m_textBox.Text.Length, 0);
        }

        private void Dialog_Closing(object sender, DialogClosingEventArgs e)
        {
            EditedText = m_textBox.Text;
        }
    }
}
