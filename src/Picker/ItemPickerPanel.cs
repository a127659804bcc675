/*
 * Lists items in a ListView and returns the Guid of the item the user activates, then closes the
 * dialog with Ok. Source and ItemIds are dialog inputs and SelectedId is the output. m_idsByName
 * maps each displayed name back to its Guid.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Data;
using Gui;
using Quaratia.Localization;
using Utilities;
using GridLayout = global::Quaratia.Platform.GridPanel;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using PanelBase = global::Quaratia.Platform.UI.Controls.DialogContent;
using Control = global::Qw3.kwG;

namespace Picker
{
    public class ItemPickerPanel : PanelBase
    {
        private Label m_hintLabel;
        private ListView m_list;
        private readonly Dictionary<string, Guid> m_idsByName;
        private readonly IDataSource m_source;
        private readonly List<Guid> m_itemIds;

        [DialogInput]
        public IDataSource Source
        {
            get { return m_source; }
        }

        [DialogInput]
        public List<Guid> ItemIds
        {
            get { return m_itemIds; }
        }

        [DialogOutput]
        public Guid SelectedId { get; private set; }

        private void InitializeComponent()
        {
            var layout = new GridLayout();
            layout.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
            layout.SetColumns(new[] { GridSizing.GridSize.Star });
            layout.SetSpacing(5d);

            m_hintLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            m_hintLabel.Text = Strings.Get(StringTable.Get(181336));
            m_hintLabel.Visible = false;

            m_list = new ListView();
            m_list.AddItemActivated(List_ItemActivated);

            layout.AddChildren(new Control[] { m_hintLabel, m_list });
            Content = layout;
        }

        private void Panel_Shown(object sender, EventArgs e)
        {
            m_list.Focus();
        }

        private void List_ItemActivated(object sender, ItemEventArgs<Control> e)
        {
            e.SetHandled(true);
            // The label text is trimmed, and if it ends with the marker string its last character
            // is removed, so it matches the plain name.
            string name = ((Label)e.GetItem()).Text.Trim();
            if (name.EndsWith(StringTable.Get(162)))
                name = name.Substring(0, name.Length - 1);

            // The cleaned name must be a key in m_idsByName. SelectedId is set before Ok so it is
            // ready when the dialog returns.
            SelectedId = m_idsByName[name];
            GetDialog().Ok();
        }
    }
}
