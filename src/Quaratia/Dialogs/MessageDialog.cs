/*
 * Builds a message dialog from a title, message text, OK and cancel texts, an optional
 * extra-button text and a size. ShowMessage is the static entry point: it builds an instance and
 * returns the result of Khp2. The constructor copies the texts onto the object returned by qhp5(),
 * then BuildContent picks one of two layouts. With no extra text, only the message is added and
 * the ShowButtons setting is left unchanged. Otherwise that setting is turned off and the dialog
 * builds its own row: the extra button on the left, cancel then OK on the right, with OK focused
 * once the dialog is shown. Enter accepts the dialog in either layout.
 */
using System;
using System.Collections.Generic;

namespace Quaratia.Dialogs {

    public partial class MessageDialog : H4h.k4c {

        #region Fields

        /// <summary>
        /// Read-only after construction; BuildContent reads it through the Message property for the
        /// label.
        /// </summary>
        readonly string message;
        readonly string extraButtonText;
        /// <summary>
        /// Set only in the extra-button layout so that OnDialogLoaded can focus it; it stays null
        /// in the message-only layout.
        /// </summary>
        Eff.wfO okButton;
        /// <summary>
        /// Holds the handlers for the ExtraButtonClick event, which OnExtraButtonClick raises.
        /// </summary>
        readonly rVz.qVm extraButtonClickHandlers;
        static MessageDialog instance;

        #endregion

        #region Methods

        /// <summary>
        /// Shows a message dialog.
        /// </summary>
        /// <param name="title">Title of dialog</param>
        /// <param name="message">Message (content) of dialog</param>
        /// <param name="okButton">Text for OK button</param>
        /// <param name="cancelButton">Text for cancel button</param>
        public static Quaratia.Platform.AxDialogResult ShowMessage(object title, object message, object okButton, object cancelButton, global::Quaratia.SizeD size = default) {
            // Each argument is cast to string, so null passes through but any other non-string
            // value throws InvalidCastException; the extra text is always empty here.
            MessageDialog messageBox = new MessageDialog((string)title, (string)message, (string)okButton, (string)cancelButton, "", size);
            return messageBox.Khp2();
        }

        public MessageDialog(string title, string message, string okButton, string cancelButton, string extraButtonText, global::Quaratia.SizeD size) {
            // Runs before any field is set or any content is built.
            VxDz.txDm.oWct5B();
            this.message = message;
            this.extraButtonText = extraButtonText;
            extraButtonClickHandlers = new rVz.qVm();
            // The texts must be stored before BuildContent, because the custom buttons read
            // CancelText and OkText back from this object.
            qhp5().Title = title;
            qhp5().OkText = okButton;
            qhp5().CancelText = cancelButton;
            qhp5().DialogSize = size;
            BuildContent();
        }

        string Message {
            get { return message; }
        }

        string ExtraButtonText {
            get { return extraButtonText; }
        }

        Eff.wfO OkButton {
            get { return okButton; }
            set { okButton = value; }
        }

        void BuildContent() {
            // Message-only layout: one proportional track each way holding just the label, and the
            // method returns before any buttons or focus handling are set up.
            if (global::MelsaVan.StringExtensions.IsEmpty(ExtraButtonText)) {
                global::MelsaVan.Models.Grid.GridTrackSizeList messagePanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
                messagePanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                messagePanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
                messagePanel.eshP(10);
                messagePanel.AddControl(new V0H.TextLabel(Message, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), true);
                AddControl(messagePanel, true);
                return;
            }

            // From here on the dialog draws its own buttons, so the ShowButtons setting is turned
            // off.
            qhp5().ShowButtons = false;

            global::MelsaVan.Models.Grid.GridTrackSizeList mainPanel = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // Two tracks, proportional then fit, one for each of the two controls added below: the
            // message label and the button row.
            mainPanel.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            mainPanel.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            mainPanel.eshP(10);

            global::MelsaVan.Models.Grid.GridTrackSizeList buttonRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // A fit track for the extra button and a proportional track that takes the remaining
            // space for the right-aligned cancel and OK buttons.
            buttonRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            buttonRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            buttonRow.Margin = new global::Quaratia.RectD(0, 5, 0, 0);

            Eff.wfO extraButton = new Eff.wfO();
            extraButton.Qs8T(true);
            extraButton.Text = ExtraButtonText;
            extraButton.osDP(new EventHandler<C20.a2t>(OnExtraButtonClick));

            Tto.JnPProvider buttonHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Far, default(global::Quaratia.RectD));
            buttonHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            buttonHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            buttonHost.Padding = new global::Quaratia.RectD(0, 0, 0, 1);

            VnM.jni buttonStack = new VnM.jni(true, 0, true, (IEnumerable<GnV.JnP>)null);
            buttonStack.Vertical = false;
            buttonStack.Margin = new global::Quaratia.RectD(0, 0, 0, 0);

            Eff.wfO cancelButton = new Eff.wfO();
            cancelButton.Qs8T(true);
            cancelButton.Margin = new global::Quaratia.RectD(0, 0, 5, 0);
            cancelButton.Text = qhp5().CancelText;
            cancelButton.osDP(new EventHandler<C20.a2t>(OnCancelButtonClick));

            Eff.wfO okButtonControl = new Eff.wfO();
            okButtonControl.Qs8T(true);
            okButtonControl.Text = qhp5().OkText;
            // The OK button is kept in a field so the Shown handler can focus it later.
            OkButton = okButtonControl;
            OkButton.osDP(new EventHandler<C20.a2t>(OnOkButtonClick));

            // Order sets the on-screen order: cancel first, then OK.
            buttonStack.AddControls(new GnV.JnP[] { cancelButton, OkButton });
            buttonHost.AddControl(buttonStack, true);
            buttonRow.AddControls(new GnV.JnP[] { extraButton, buttonHost });
            mainPanel.AddControls(new GnV.JnP[] { new V0H.TextLabel(Message, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), buttonRow });
            AddControl(mainPanel, true);

            // Registered only in this layout, so the focus call in OnDialogLoaded never runs with
            // a null OkButton.
            qhp5().Shown += new EventHandler(OnDialogLoaded);
        }

        private void OnDialogLoaded(object sender, EventArgs e) {
            OkButton.Focus();
        }

        /// <summary>
        /// Enter accepts the dialog in both layouts; the base handler still runs for every key,
        /// Enter included.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 args) {
            if (args.evPk() == Quaratia.Constants.AxKeys.Enter) {
                qhp5().Accept();
                args.RvPa(true);
            }
            base.OnKeyStroke(args);
        }

        private void OnOkButtonClick(object sender, C20.a2t e) {
            qhp5().Accept();
        }

        private void OnCancelButtonClick(object sender, C20.a2t e) {
            qhp5().Cancel();
        }

        #region Event Aggregation

        /// <summary>
        /// Event is raised when the extra button is clicked
        /// </summary>
        public event EventHandler ExtraButtonClick
        {
            // Handlers are kept in extraButtonClickHandlers instead of a plain delegate field.
            add { extraButtonClickHandlers.Add(value, true); }
            remove { extraButtonClickHandlers.Remove(value); }
        }

        private void OnExtraButtonClick(object sender, C20.a2t e)
        {
            // Subscribers get the dialog as sender and EventArgs.Empty, not the button's click
            // arguments.
            extraButtonClickHandlers.Raise(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>
        /// True while the static instance field is null.
        /// </summary>
        internal static bool IsInstanceMissing() {
            return instance == null;
        }

        internal static MessageDialog GetInstance() {
            return instance;
        }

        #endregion
    }
}
