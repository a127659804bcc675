/*
 * Holds the settings of a dialog (title, size limits, button texts, bar visibility, placement and
 * modality) in plain fields behind properties, and applies the visibility flags to the attached
 * View when they change. The constructor sets the defaults through the setters. ShowDialog wraps
 * the base show with a button-bar check before it and an optional view reset after it. Location is
 * kept by the application host, not in a field. Title, TitleBarVisible, ButtonBarVisible and
 * CancelButtonVisible act only when the new value differs from the stored one.
 */
namespace TNOc
{
    using System;

    using Quaratia.Client.Dialogs;
    using Quaratia.Platform;

    public partial class DialogControl : KNMq.DialogBase
    {
        /// <summary>
        /// Key-value store behind GetValue, SetValue, HasValue and the string indexer; it is never
        /// replaced, so all of them read and write the same entries for the dialog's whole life.
        /// </summary>
        private readonly VVJB.cVJj<string, object> values = new VVJB.cVJj<string, object>();

        private string title;
        private global::Geometry.Size2D minimumSize;
        private global::Geometry.Size2D maximumSize;
        private global::Geometry.Size2D initialSize;
        private XOFN.YOFg defaultFocusControl;
        private DUR8.YUR4 sizeHost;
        private string acceptText;
        private string cancelText;
        private CNUY.lNUB view;
        private rVnT.aVnH client;
        private bool resetViewAfterShow;
        private bool isPersistent;
        /// <summary>
        /// Starts true here rather than in the constructor; ShowDialog resets the view only when
        /// this and ResetViewAfterShow are both true.
        /// </summary>
        private bool allowViewReset = true;
        private bool ensureButtonBar;
        private bool buttonBarVisible;
        private bool cancelButtonVisible;
        private DialogButton defaultButton;
        private bool isEmbedded;
        private bool modal;
        private readonly pIyO.SimpleWeakEvent cancelledHandlers = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent acceptedHandlers = new pIyO.SimpleWeakEvent();
        private readonly lIy9.WeakEvent<O155.J15P> activatedHandlers = new lIy9.WeakEvent<O155.J15P>();
        private readonly lIy9.WeakEvent<O155.J15P> closingHandlers = new lIy9.WeakEvent<O155.J15P>();
        private readonly pIyO.SimpleWeakEvent loadedHandlers = new pIyO.SimpleWeakEvent();
        private readonly pIyO.SimpleWeakEvent shownHandlers = new pIyO.SimpleWeakEvent();
        /// <summary>
        /// Left null until the first TitleChanged subscription, unlike the other handler lists,
        /// which are created with the object.
        /// </summary>
        private pIyO.SimpleWeakEvent titleChangedHandlers;
        private readonly pIyO.SimpleWeakEvent closedHandlers = new pIyO.SimpleWeakEvent();
        private bool titleBarVisible;
        private DialogMode showMode;
        private StartupLocationMode startupLocation;

        /// <summary>
        /// Sets each default through its property setter. View is still null here, so the three
        /// visibility setters change their fields but their Update calls reach nothing; the flags
        /// reach a view only through a later change or an explicit UpdateTitleBar or
        /// UpdateButtonBar call.
        /// </summary>
        public DialogControl()
        {
            // The title field starts null, so this counts as a change, but no TitleChanged list
            // exists yet and nothing is raised.
            Title = "";
            ResetViewAfterShow = true;
            DefaultButton = DialogButton.OK;
            // Both button texts are looked up by number and passed through UIVh once, at
            // construction; later lookups are not repeated.
            AcceptText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(92014));
            CancelText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902));
            EnsureButtonBar = true;
            TitleBarVisible = true;
            ButtonBarVisible = true;
            CancelButtonVisible = true;
            StartupLocation = StartupLocationMode.CenterOwner;
            IsEmbedded = false;
            Modal = true;
            // InitialSize is not set and keeps the default Size2D value.
            MinimumSize = global::Geometry.Size2D.Ten;
            MaximumSize = new global::Geometry.Size2D(20000d, 20000d);
        }

        public string Title
        {
            get => title;
            set
            {
                // A repeated assignment of an equal string raises nothing.
                if (title != value)
                {
                    title = value;
                    OnTitleChanged(EventArgs.Empty);
                }
            }
        }

        public global::Geometry.Size2D MinimumSize
        {
            get => minimumSize;
            set => minimumSize = value;
        }

        public global::Geometry.Size2D MaximumSize
        {
            get => maximumSize;
            set => maximumSize = value;
        }

        public global::Geometry.Size2D InitialSize
        {
            get => initialSize;
            set => initialSize = value;
        }

        /// <summary>
        /// The size the dialog is fixed to, or an empty size when the minimum and maximum differ.
        /// </summary>
        public global::Geometry.Size2D FixedSize
        {
            get => MinimumSize == MaximumSize ? MinimumSize : global::Geometry.Size2D.Zero;
            set
            {
                // All three get the same value, so after FixedSize = (400, 300) the getter returns
                // (400, 300); setting MinimumSize alone to (200, 100) afterwards makes it return
                // Zero again.
                MaximumSize = value;
                MinimumSize = value;
                InitialSize = value;
            }
        }

        public XOFN.YOFg DefaultFocusControl
        {
            get => defaultFocusControl;
            set => defaultFocusControl = value;
        }

        public DUR8.YUR4 SizeHost
        {
            get => sizeHost;
            set => sizeHost = value;
        }

        public string AcceptText
        {
            get => acceptText;
            set => acceptText = value;
        }

        public string CancelText
        {
            get => cancelText;
            set => cancelText = value;
        }

        public CNUY.lNUB View
        {
            get => view;
            set => view = value;
        }

        public rVnT.aVnH Client
        {
            get => client;
            set => client = value;
        }

        public bool ResetViewAfterShow
        {
            get => resetViewAfterShow;
            set => resetViewAfterShow = value;
        }

        public bool IsPersistent
        {
            get => isPersistent;
            set => isPersistent = value;
        }

        /// <summary>
        /// Virtual, so a subclass can turn off the post-show reset whatever ResetViewAfterShow
        /// says.
        /// </summary>
        public virtual bool AllowViewReset
        {
            get => allowViewReset;
            set => allowViewReset = value;
        }

        public bool EnsureButtonBar
        {
            get => ensureButtonBar;
            set => ensureButtonBar = value;
        }

        public bool TitleBarVisible
        {
            get => titleBarVisible;
            set
            {
                if (titleBarVisible != value)
                {
                    titleBarVisible = value;
                    UpdateTitleBar();
                }
            }
        }

        /// <summary>
        /// Does nothing while View is null or QNUv returns null; otherwise copies TitleBarVisible
        /// onto the object returned.
        /// </summary>
        public void UpdateTitleBar()
        {
            var titleBar = View?.QNUv();
            if (titleBar != null)
            {
                titleBar.Visible = TitleBarVisible;
            }
        }

        /// <summary>
        /// Before showing, calls UNUE on the view only when EnsureButtonBar is set, a View exists
        /// and cNUo returns null, so an existing bar is left as it is. The base result is returned
        /// unchanged after the optional pNUt call.
        /// </summary>
        public override AxDialogResult ShowDialog()
        {
            if (EnsureButtonBar && View != null && View.cNUo() == null)
            {
                View.UNUE();
            }

            AxDialogResult result = base.ShowDialog();
            if (AllowViewReset && ResetViewAfterShow)
            {
                View.pNUt();
            }
            return result;
        }

        public global::Quaratia.Geometry.Vector2D Location
        {
            // Not stored on the dialog: each get and set goes through the host's connections with
            // this dialog as the key.
            get => ClientApp.AppHost.GetConnections().nLlC(this);
            set => ClientApp.AppHost.GetConnections().ELlD(this, value);
        }

        public bool ButtonBarVisible
        {
            get => buttonBarVisible;
            set
            {
                if (buttonBarVisible != value)
                {
                    buttonBarVisible = value;
                    UpdateButtonBar();
                }
            }
        }

        public bool CancelButtonVisible
        {
            get => cancelButtonVisible;
            set
            {
                if (cancelButtonVisible != value)
                {
                    cancelButtonVisible = value;
                    UpdateButtonBar();
                }
            }
        }

        /// <summary>
        /// Does nothing while View is null or cNUo returns null; otherwise passes
        /// CancelButtonVisible to nO94 before setting Visible from ButtonBarVisible.
        /// </summary>
        public void UpdateButtonBar()
        {
            var buttonBar = View?.cNUo();
            if (buttonBar != null)
            {
                buttonBar.nO94(CancelButtonVisible);
                buttonBar.Visible = ButtonBarVisible;
            }
        }

        /// <summary>
        /// Enables or disables the OK button; does nothing while the view has no button row yet.
        /// </summary>
        public void mNAy(bool enabled)
        {
            // Calls nO94 on the object cNUo returns, the same call UpdateButtonBar makes with
            // CancelButtonVisible, so whichever of the two runs last sets it.
            var okButton = View?.cNUo();
            if (okButton != null)
            {
                okButton.nO94(enabled);
            }
        }

        public DialogButton DefaultButton
        {
            get => defaultButton;
            set => defaultButton = value;
        }

        public bool IsEmbedded
        {
            get => isEmbedded;
            set => isEmbedded = value;
        }

        /// <summary>
        /// Whether the dialog's window blocks the rest of the program while open; dialogs are modal
        /// unless this is cleared, as find and replace does.
        /// </summary>
        public bool Modal
        {
            get => modal;
            set => modal = value;
        }
    }
}
