/*
 * Shared base for drop-downs that list the document's global variables. BuildContent places the
 * list in a scroll viewer above a footer with an edit link, and calls CreateList so the subclass
 * sets Model before it is placed. ShowPopover sizes the content from the list and opens the
 * popover. The edit link opens the global variables dialog and reloads the list when the dialog is
 * confirmed.
 */
using System;
using System.Collections.Generic;
using Quaratia.Localization;
using ClickEventArgs = global::C20.a2t;
using Size = global::Geometry.Size2D;

namespace Quaratia.Platform.UI.Variables
{
    /// <summary>
    ///     Drop-down that lists the global variables of the current document.
    /// </summary>
    public abstract class VariableDropDownBase : PopoverDropDown<VariableListBox>
    {
        protected VariableDropDownBase(MsTextControl button, MsbApplicationClient client)
            : base(button)
        {
            Client = client;
        }

        public MsbApplicationClient Client { get; }

        protected void BuildContent()
        {
            var grid = new MsGrid();
            grid.SetColumns(new[] { GridSizing.GridSize.Fill });
            // The first row takes the remaining height for the scrolling list; the second row
            // sizes itself to the footer.
            grid.SetRows(new[] { GridSizing.GridSize.Fill, GridSizing.GridSize.Auto });
            grid.Spacing = 5d;

            var editLink = new MsLabel(Localizer.Translate(StringTable.Get(182898)), ControlSize.Small, false, true, ControlContext.Panel);
            editLink.Link = true;
            editLink.HoverContext = ControlContext.PanelExt;
            editLink.Margin = new MsThickness(0d, 0d, 0d, 6d);
            editLink.Click += OnEditVariablesClick;

            var scrollViewer = new MsScrollViewer();
            scrollViewer.HorizontalScrollEnabled = false;
            scrollViewer.BorderStyle = BorderStyle.None;

            var footer = new MsStackPanel(true, 0d, true, (IEnumerable<MsControl>)null);

            var separator = new MsControl();
            separator.MinWidth = 1d;
            separator.Height = 1d;
            separator.BackgroundColorKey = StringTable.Get(87578);

            footer.AddChildren(new MsControl[]
            {
                separator,
                new AlignmentContainer(LayoutAlignment.Start, LayoutAlignment.Center, default(MsThickness)) { Content = editLink }
            });

            grid.AddChildren(new MsControl[] { scrollViewer, footer });

            CreateList();
            scrollViewer.Content = Model;
            ContentWrapper.Content = grid;
        }

        private void OnEditVariablesClick(object sender, ClickEventArgs e)
        {
            // The popover is hidden before the modal dialog opens, and the list is reloaded only
            // when the dialog returns OK.
            Popover.Hide();

            if (new GlobalVariablesDialog(Client, Client.Document.GlobalVariableSet).ShowModal() == AxDialogResult.OK)
            {
                Model.SetVariables(Client.Document.GlobalVariableSet.GetVariables());
            }
        }

        public override void ShowPopover()
        {
            // Does nothing while the popover is open.
            if (!Popover.IsClosed)
                return;

            ContentWrapper.Content.Size = new Size(300d, 400d);

            // Height is the list's desired height plus 110, capped at 400: a list wanting 150
            // gives 260, and one wanting 500 gives 400. Width is PopoverWidth when set, otherwise
            // the popover's default content width, but at least 210.
            var desiredHeight = Math.Min(Model.GetDesiredHeight() + 110, 400);
            var width = PopoverWidth ?? Math.Max(Popover.GetDefaultContentSize().Width, 210d);
            ContentWrapper.Content.Size = new Size(width, desiredHeight);

            Popover.Show();
            Model.ScrollToSelectedItem();
        }

        public void RefreshVariables()
        {
            Model.SetVariables(Client.Document.GlobalVariableSet.GetVariables());
        }
    }
}
