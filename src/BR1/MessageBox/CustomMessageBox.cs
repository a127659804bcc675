/*
 * Shows a modal message dialog built on Dialog and its Host. With no detail text it lays out only
 * the message label and leaves the host's standard buttons to close it. With detail text it hides
 * those buttons and builds its own row: a detail button on the left, Cancel and OK on the right.
 * OK, Enter and Cancel route to Host.Accept or Host.Cancel, while the detail button only raises
 * DetailButtonClick and leaves the dialog open. The OK button is kept in a field so it can be
 * focused once the host is shown.
 */
using System;
using Quaratia.Components.UI;
using Quaratia.Constants;
using Quaratia.Interactions;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using BR1.WindowlessControls;
using BR1.WindowlessControls.Events;
using BR1.WindowlessControls.Input;
using Quaratia.Platform.Layout;
using Quaratia.Platform.WindowlessControls;
using ClickEventArgs = global::C20.a2t;
using StringHelper = global::MelsaVan.StringExtensions;
using Label = global::Quaratia.Platform.UI.Controls.Label;
using Grid = global::Quaratia.Platform.GridPanel;
using StackLayout = global::Quaratia.Platform.StackPanel;

namespace BR1.MessageBox
{
    public partial class CustomMessageBox : Dialog
    {
        private readonly string _message;
        private readonly string _detailText;
        private Button _okButton;
        /// <summary>
        /// Backs the DetailButtonClick event and is raised only from the detail button's click
        /// handler.
        /// </summary>
        private readonly global::pIyO.SimpleWeakEvent _detailButtonClick;

        /// <summary>
        /// Each argument is cast to string, so a non-null argument of another type throws
        /// InvalidCastException. The call blocks until the modal dialog closes and then returns its
        /// result.
        /// </summary>
        public static AxDialogResult ShowMessage(object title, object message, object okButton, object cancelButton,
            DoubleVector size = default)
        {
            CustomMessageBox customMessageBox = new CustomMessageBox((string)title, (string)message, (string)okButton,
                (string)cancelButton, "", size);
            return customMessageBox.ShowModal();
        }

        private string Message => _message;

        private string DetailText => _detailText;

        private Button OkButton
        {
            get { return _okButton; }
            set { _okButton = value; }
        }

        private void InitializeUI()
        {
            // Short path: a one-cell grid holding only the message, with the host's standard
            // buttons left visible to close the dialog.
            if (StringHelper.IsNullOrEmpty(DetailText))
            {
                Grid messageLayout = new Grid();
                messageLayout.SetRows(new GridSizing[] {GridSizing.Star});
                messageLayout.SetColumns(new GridSizing[] {GridSizing.Star});
                messageLayout.Spacing = 10;
                messageLayout.AddChild(new Label(Message, null, AxStringAlignment.Near, AxStringAlignment.Center,
                    ControlSize.Regular, true), true);
                AddChild(messageLayout, true);
                return;
            }

            // From here the dialog draws its own Cancel and OK buttons, so the host's standard
            // ones are hidden and only one set is shown.
            Host.ShowStandardButtons = false;

            Grid stackLayout = new Grid();
            // Row 0 (Star) takes the message and grows with the dialog, and row 1 (Auto) takes the
            // button row at its natural height.
            stackLayout.SetRows(new GridSizing[] {GridSizing.Star, GridSizing.Auto});
            stackLayout.SetColumns(new GridSizing[] {GridSizing.Star});
            stackLayout.Spacing = 10;

            Grid buttonRow = new Grid();
            // The Auto column keeps the detail button at its own width on the left. The Star
            // column takes the rest, and the Far-aligned panel in it pushes Cancel and OK to the
            // right edge.
            buttonRow.SetColumns(new GridSizing[] {GridSizing.Auto, GridSizing.Star});
            buttonRow.SetRows(new GridSizing[] {GridSizing.Auto});
            buttonRow.Padding = new Thickness(0, 5, 0, 0);

            Button detailButton = new Button();
            detailButton.AutoSize = true;
            detailButton.Text = DetailText;
            detailButton.Click += OnDetailButtonClick;

            StackPanel stackPanel = new StackPanel(LayoutAlignment.Far, LayoutAlignment.Far, default(Thickness))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                VerticalAlignment = LayoutAlignment.Fit,
                Padding = new Thickness(0, 0, 0, 1)
            };

            StackLayout buttons = new StackLayout(true, 0, true, null);
            buttons.Vertical = false;
            buttons.Padding = new Thickness(0, 0, 0, 0);

            // Cancel is added before OK in the horizontal stack, so it sits to OK's left.
            Button button2 = new Button();
            button2.AutoSize = true;
            button2.Padding = new Thickness(0, 0, 5, 0);
            button2.Text = Host.CancelButtonText;
            button2.Click += OnCancelButtonClick;

            Button button = new Button();
            button.AutoSize = true;
            button.Text = Host.OkButtonText;
            // The OK button is stored in the field before its Click is wired, so OnHostShown can
            // find and focus it later.
            OkButton = button;
            OkButton.Click += OnOkButtonClick;

            buttons.AddChildren(new Qw3.kwG[] {button2, OkButton});
            stackPanel.AddChild(buttons, true);
            buttonRow.AddChildren(new Qw3.kwG[] {detailButton, stackPanel});
            stackLayout.AddChildren(new Qw3.kwG[]
            {
                new Label(Message, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
                buttonRow
            });
            AddChild(stackLayout, true);
            // Subscribed only on this path, so OkButton is always set when OnHostShown runs.
            Host.Shown += OnHostShown;
        }

        private void OnHostShown(object sender, EventArgs e)
        {
            OkButton.Focus();
        }

        /// <summary>
        /// Enter accepts the dialog and marks the key handled, but base.OnKeyPress still runs
        /// afterwards.
        /// </summary>
        protected internal override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.Key == AxKeys.Enter)
            {
                Host.Accept();
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }

        private void OnOkButtonClick(object sender, ClickEventArgs e)
        {
            Host.Accept();
        }

        private void OnCancelButtonClick(object sender, ClickEventArgs e)
        {
            Host.Cancel();
        }

        public event EventHandler DetailButtonClick
        {
            add { _detailButtonClick.Add(value, true); }
            remove { _detailButtonClick.Remove(value); }
        }

        private void OnDetailButtonClick(object sender, ClickEventArgs e)
        {
            // Does not close the dialog. Subscribers receive this box as sender and
            // EventArgs.Empty.
            _detailButtonClick.Raise(this, EventArgs.Empty);
        }
    }
}
