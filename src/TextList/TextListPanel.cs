using System;
using System.Collections.Generic;
using System.Text;

using Quaratia.Platform;
using Gui;
using Quaratia.Localization;
using Utilities;
using GridLayout = global::Quaratia.Platform.GridPanel;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using PanelBase = global::Quaratia.Platform.UI.Controls.DialogContent;
using StackLayout = global::Quaratia.Platform.StackPanel;
using Control = global::Qw3.kwG;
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

        public override Control FocusTarget
        {
            get { return m_textBox.FocusTarget; }
        }

        private void InitializeComponent()
        {
            m_layout = new GridLayout();
            m_layout.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
            m_layout.SetColumns(new[] { GridSizing.GridSize.Star });
            m_layout.SetSpacing(5d);

            var labelStack = new StackLayout(true, 0d, true, null);
            labelStack.SetSpacing(5d);

            m_label = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            m_label.Text = Strings.Get(StringTable.Get(91378));
            m_label.SetFillWidth(true);

            m_textBox = new TextBox();
            m_textBox.SetWordWrap(false);
            m_textBox.SetBorderStyle(BorderStyle.FixedSingle);
            m_textBox.SetMultiline(true);

            labelStack.AddChild(m_label, true);
            m_layout.AddChildren(new Control[] { labelStack, m_textBox });
            Content = m_layout;
        }

        private void Panel_Load(object sender, EventArgs e)
        {
            var builder = new StringBuilder();
            // Every item, the last included, gets the separator after it, and a null item becomes
            // an empty line.
            foreach (object item in m_items)
                builder.Append(item?.ToString() + StringTable.Get(2700));

            m_textBox.Text = builder.ToString();
            m_textBox.Focus();
            // Places the caret after the last character with nothing selected.
            m_textBox.Select(m_textBox.Text.Length, 0);
        }

        private void Dialog_Closing(object sender, DialogClosingEventArgs e)
        {
            EditedText = m_textBox.Text;
        }
    }
}
