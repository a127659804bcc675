/*
 * Shows a table of rows that the user marks as included or excluded, one at a time or all at once.
 * Each row's first cell is a label that shows its state. m_rowIds maps rows to Guids, and
 * m_includedIds gathers the included Guids, which Dialog_Closing publishes as IncludedIds.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Gui;
using Quaratia.Localization;
using Utilities;
using ClickEventArgs = global::P57.H55;
using AlignmentPanel = global::sO9.UIBase;
using GridLayout = global::Quaratia.Platform.GridPanel;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using PanelBase = global::Quaratia.Platform.UI.Controls.DialogContent;
using StackLayout = global::Quaratia.Platform.StackPanel;
using Control = global::Qw3.kwG;
using TableRow = global::cwp.AwM;
using Thickness = global::NrVy.prKz;
using DialogClosingEventArgs = global::f5i.F5X;

namespace Inclusion
{
    public class InclusionPanel : PanelBase
    {
        /// <summary>
        /// These status texts use the same string keys as the includeButton and excludeButton
        /// captions.
        /// </summary>
        private static readonly string IncludedText = Strings.Get(StringTable.Get(181146));
        private static readonly string ExcludedText = Strings.Get(StringTable.Get(181180));

        private GridLayout m_contentGrid;
        private TableList m_table;
        private readonly BiMap<Control, Guid> m_rowIds;
        private List<Guid> m_includedIds;

        public List<Guid> IncludedIds { get; private set; }

        /// <summary>
        /// The button column is a fixed 180 wide, and the table takes the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            var layout = new GridLayout();
            layout.SetColumns(new[] { GridSizing.GridSize.Star });
            layout.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Star });
            layout.SetSpacing(5d);

            var descriptionLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            descriptionLabel.SetFillWidth(true);
            descriptionLabel.Text = Strings.Get(StringTable.Get(180428));

            m_contentGrid = new GridLayout();
            m_contentGrid.SetColumns(new[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fixed(180d, double.MinValue) });
            m_contentGrid.SetRows(new[] { GridSizing.GridSize.Star });
            m_contentGrid.SetSpacing(5d);

            m_table = new TableList();
            m_table.Header = new[]
            {
                Strings.Get(StringTable.Get(91836)),
                Strings.Get(StringTable.Get(165546)),
                Strings.Get(StringTable.Get(179262))
            };

            var buttonArea = new AlignmentPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            buttonArea.VerticalAlignment = LayoutAlignment.Near;

            var buttonStack = new StackLayout(true, 0d, true, null);
            buttonStack.SetSpacing(5d);

            var includeButton = new Button();
            includeButton.SetFillWidth(true);
            includeButton.Text = Strings.Get(StringTable.Get(181146));
            includeButton.AddClick(IncludeButton_Click);

            var excludeButton = new Button();
            excludeButton.SetFillWidth(true);
            excludeButton.Text = Strings.Get(StringTable.Get(181180));
            excludeButton.AddClick(ExcludeButton_Click);

            var includeAllButton = new Button();
            includeAllButton.SetFillWidth(true);
            includeAllButton.Text = Strings.Get(StringTable.Get(181214));
            includeAllButton.AddClick(IncludeAllButton_Click);

            var excludeAllButton = new Button();
            excludeAllButton.SetFillWidth(true);
            excludeAllButton.Text = Strings.Get(StringTable.Get(181258));
            excludeAllButton.AddClick(ExcludeAllButton_Click);

            buttonStack.AddChildren(new Control[] { includeButton, excludeButton, includeAllButton, excludeAllButton });
            buttonArea.AddChild(buttonStack, true);
            m_contentGrid.AddChildren(new Control[] { m_table, buttonArea });
            layout.AddChildren(new Control[] { descriptionLabel, m_contentGrid });
            Content = layout;
        }

        /// <summary>
        /// An empty list is not published, so IncludedIds then keeps its previous value.
        /// </summary>
        private void Dialog_Closing(object sender, DialogClosingEventArgs e)
        {
            if (m_includedIds.Count != 0)
                IncludedIds = m_includedIds;
        }

        private void IncludeButton_Click(object sender, ClickEventArgs e)
        {
            TableRow row = m_table.GetSelectedRow();
            if (row == null)
                return;

            ((Label)row.GetChild(0)).Text = IncludedText;
            // The Contains check keeps each Guid at most once when the same row is included more
            // than once.
            if (!m_includedIds.Contains(m_rowIds[row]))
                m_includedIds.Add(m_rowIds[row]);
        }

        private void ExcludeButton_Click(object sender, ClickEventArgs e)
        {
            TableRow row = m_table.GetSelectedRow();
            if (row == null)
                return;

            ((Label)row.GetChild(0)).Text = ExcludedText;
            // Remove leaves the list unchanged if the row's Guid was never included.
            m_includedIds.Remove(m_rowIds[row]);
        }

        private void IncludeAllButton_Click(object sender, ClickEventArgs e)
        {
            foreach (TableRow row in m_table.Items)
                ((Label)row.GetChild(0)).Text = IncludedText;

            // Replaces the list rather than extending it, so earlier picks cannot be duplicated.
            m_includedIds = new List<Guid>(m_rowIds.Values);
        }

        private void ExcludeAllButton_Click(object sender, ClickEventArgs e)
        {
            m_includedIds = new List<Guid>();

            foreach (TableRow row in m_table.Items)
                ((Label)row.GetChild(0)).Text = ExcludedText;
        }
    }
}
