/*
 * Builds and shows a popup listing the document's global variables, with a scrolling list above a
 * footer holding a separator and an edit link. Subclasses supply the list in MenusetViewInit,
 * which BuildContent calls before placing VariableList in the scroll host. ShowPopup sizes the
 * popup from the list's content height, and both the edit link and RefreshVariables reload the
 * list from the document's GlobalVariableSet.
 */
using System;
using Quaratia.Platform;
using Localizer = global::Quaratia.Localization.Localizer;
using ClickEventArgs = global::b14t.c14w;

namespace Quaratia.RP.UI.Properties.Pages
{
    public abstract class MenusetView : PopupController<VariableListView>
    {
        private readonly ClientContext client;

        public ClientContext Client
        {
            get { return client; }
        }

        protected MenusetView(DropDownButton anchor, ClientContext client) : base(anchor)
        {
            this.client = client;
        }

        protected void BuildContent()
        {
            GridPanel grid = new GridPanel();
            grid.SetColumns(new TrackSize[] { TrackSize.Fill });
            // The first row stretches to hold the scrolling list, and the second takes only the
            // footer's own height.
            grid.SetRows(new TrackSize[] { TrackSize.Fill, TrackSize.Auto });
            grid.SetSpacing(5d);
            GridPanel content = grid;

            TextButton editLink = new TextButton(Localizer.Translate(StringTable.Get(178440)), ControlSize.Small, false, true, ControlContext.Panel);
            editLink.Link = true;
            editLink.SetContext(ControlContext.PanelExt);
            editLink.SetMargin(new Thickness(0d, 0d, 0d, 6d));
            editLink.Click += OnEditVariablesClick;

            ScrollPanel listHost = new ScrollPanel();
            listHost.SetHorizontalScroll(false);
            listHost.SetBorderStyle(BorderStyle.None);

            StackPanel footer = new StackPanel(true, 0d, true, null);
            Element separator = new Element();
            separator.SetMinHeight(1d);
            separator.Height = 1d;
            separator.SetBackground(StringTable.Get(88106));
            AlignPanel linkPanel = new AlignPanel(LayoutAlignment.Left, LayoutAlignment.Top, default(Thickness));
            linkPanel.Content = editLink;
            footer.SetChildren(new Element[] { separator, linkPanel });

            content.SetChildren(new Element[] { listHost, footer });
            // VariableList is read on the next line, so the subclass must supply it here first.
            MenusetViewInit();
            listHost.Content = VariableList;
            PopupHost.Content = content;
        }

        private void OnEditVariablesClick(object sender, ClickEventArgs e)
        {
            // The popup is hidden before the modal dialog opens, and the list is reloaded only
            // when the dialog returns OK.
            Popup.Hide();
            if (new GlobalVariablesDialog(Client, Client.GetDocument().GlobalVariableSet).ShowDialog() == AxDialogResult.OK)
            {
                VariableList.SetVariables(Client.GetDocument().GlobalVariableSet.GetVariables());
            }
        }

        public override void ShowPopup()
        {
            if (!Popup.CanShow())
            {
                return;
            }
            // A provisional 300 by 400 size is applied before the list's content height is read.
            PopupHost.Content.Size = new LayoutSize(300d, 400d);
            // The height is the list's content height plus 110, capped at 400, so content of 200
            // gives 310 and content of 350 gives 400.
            int height = Math.Min(VariableList.GetContentHeight() + 110, 400);
            GridPanel content = PopupHost.Content;
            double? width = GetPopupWidth();
            // A width from GetPopupWidth is used when there is one; when it is null, the popup
            // matches its owner's width but is never narrower than 210.
            content.Size = new LayoutSize(width ?? Math.Max(Popup.GetOwnerBounds().Width, 210d), height);
            Popup.Show();
            VariableList.FocusFirstItem();
        }

        public void RefreshVariables()
        {
            VariableList.SetVariables(Client.GetDocument().GlobalVariableSet.GetVariables());
        }
    }
}
