/*
 * Holds a dialog's settings in plain fields: title, sizes, focus target, button texts, modality,
 * start position and flags for the help button, title bar and closing. Of these, only the help
 * button and title bar flags are pushed to Window, and only when Window and its controls exist.
 * Location is not held here; every read and write goes through a service object fetched on each
 * access. Listeners are kept in WeakEvent lists that the owner raises through the On and Dispatch
 * methods, while Cancel and Ok record a result through T7Ca before raising their lists. Extra
 * values sit in a string-keyed bag, and size pushes are forwarded to ContentControl, which are
 * dropped while it is null.
 */
using System;
using Quaratia.Client;
using Quaratia.Client.Dialogs;
using Quaratia.Platform;
using AxControl = global::Qw3.kwG;
using AxPoint = global::irxv.srxh;
using AxSize = global::xrnm.wrnp;

namespace KEF
{
    /// <summary>
    /// Dialog model whose size, focus, title bar and help button settings are kept in fields and
    /// applied to Window when it exists. Location is stored by the dialog service (moU.joJ)
    /// instead. Window is the shown content (mEc.hEL): its TitleBar is the OK button (g7N1) and its
    /// HelpButton the cancel button (A7NR); ContentControl is the form (HrT4.frTE) that takes the
    /// dialog size pushes. Builds A and C hold the same class as TNOc.DialogControl and h49.O4E.
    /// </summary>
    public partial class BlazorUCDialog : lE2.fEC
    {
        /// <summary>
        /// Backs GetValue, SetValue, ContainsKey and the indexer alike; reads index it directly, so
        /// what a missing name does depends on hdO.ydF itself.
        /// </summary>
        private readonly hdO.ydF<string, object> dict_ = new hdO.ydF<string, object>();
        private string title_;
        private AxSize size_;
        private AxSize minimumSize_;
        private AxSize maximumSize_;
        private AxControl initialFocusControl_;
        private HrT4.frTE innerControl_;
        private string identifier_;
        private string description_;
        private mEc.hEL window_;
        private doC.coO client_;
        private bool fIsOwned_;
        private bool fForceOpen_;
        /// <summary>
        /// Starts true, unlike the other flags, so focus is restored on close unless a caller
        /// clears it.
        /// </summary>
        private bool restoreFocusOnClose_ = true;
        private bool fHasTitleBar_;
        private bool fTitleBarVisible_;
        private bool fAllowClose_;
        private DialogButton defaultButton_;
        private bool fKeepOnTop_;
        private bool fModal_;
        private readonly EventHelpers.WeakEvent OnCancelEvent = new EventHelpers.WeakEvent();
        private readonly EventHelpers.WeakEvent OnOkEvent = new EventHelpers.WeakEvent();
        private readonly WeakEvents.WeakEvent<f5i.F5X> activatedListeners_ = new WeakEvents.WeakEvent<f5i.F5X>();
        private readonly WeakEvents.WeakEvent<f5i.F5X> closingListeners_ = new WeakEvents.WeakEvent<f5i.F5X>();
        private readonly EventHelpers.WeakEvent loadedListeners_ = new EventHelpers.WeakEvent();
        private readonly EventHelpers.WeakEvent shownListeners_ = new EventHelpers.WeakEvent();
        /// <summary>
        /// Stays null until the first TitleChanged subscription creates it, so every use of it
        /// checks for null first.
        /// </summary>
        private EventHelpers.WeakEvent titleChangedListeners_;
        private readonly EventHelpers.WeakEvent closedListeners_ = new EventHelpers.WeakEvent();
        private readonly EventHelpers.WeakEvent windowActivatedListeners_ = new EventHelpers.WeakEvent();
        private bool fShowHelpButton_;
        private DialogMode fDialogMode_;
        private StartupLocationMode startupLocation_;

        /// <summary>
        /// The defaults of builds A and C. Identifier and Description are the OK and cancel texts
        /// (A's AcceptText/CancelText), with the ids this build's page setup APq gives its buttons.
        /// </summary>
        public BlazorUCDialog()
        {
            Lraj.eraw.uYtZJ6();
            // Changing Title from its null default to "" calls OnTitleChanged, but no listener
            // list exists yet, so nothing is raised.
            this.Title = "";
            this.IsOwned = true;
            this.DefaultButton = DialogButton.OK;
            this.Identifier = DfF.nf1.i2JE(fraD.xraI.qESJ(92580));
            this.Description = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            this.HasTitleBar = true;
            // Moving ShowHelpButton off its false default runs UpdateHelpButton, which returns at
            // once because Window is still null here.
            this.ShowHelpButton = true;
            // Both of these setters change their flag from false and call UpdateTitleBar, which
            // also does nothing while Window is null.
            this.TitleBarVisible = true;
            this.AllowClose = true;
            this.StartupLocation = StartupLocationMode.CenterOwner;
            this.KeepOnTop = false;
            // Sets the modal flag through I70d, so a new dialog is modal until I70d(false) is
            // called.
            this.I70d(true);
            // The bounds 10 by 10 and 20000 by 20000 differ, so FixedSize reads as the empty size
            // until a caller sets it.
            this.MinimumSize = new AxSize(10d, 10d);
            this.MaximumSize = new AxSize(20000d, 20000d);
        }

        public string Title
        {
            get
            {
                return this.title_;
            }
            set
            {
                // The comparison is by string content, so assigning an equal title raises no
                // TitleChanged.
                if (this.title_ == value)
                {
                    return;
                }
                this.title_ = value;
                this.OnTitleChanged(EventArgs.Empty);
            }
        }

        public AxSize Size
        {
            get
            {
                return this.size_;
            }
            set
            {
                // Size is only stored; nothing in this class pushes it to Window or to the content
                // control.
                this.size_ = value;
            }
        }

        public AxSize MinimumSize
        {
            get
            {
                return this.minimumSize_;
            }
            set
            {
                this.minimumSize_ = value;
            }
        }

        public AxSize MaximumSize
        {
            get
            {
                return this.maximumSize_;
            }
            set
            {
                this.maximumSize_ = value;
            }
        }

        public AxControl InitialFocusControl
        {
            get
            {
                return this.initialFocusControl_;
            }
            set
            {
                this.initialFocusControl_ = value;
            }
        }

        public HrT4.frTE ContentControl
        {
            get
            {
                return this.innerControl_;
            }
            set
            {
                this.innerControl_ = value;
            }
        }

        public AxSize FixedSize
        {
            get
            {
                // Only equal minimum and maximum count as fixed, as in builds A and C; any
                // difference yields the empty size.
                if (this.MinimumSize == this.MaximumSize)
                {
                    return this.MinimumSize;
                }
                return AxSize.ncIT;
            }
            // Writes all three sizes, so the getter then sees minimum equal to maximum: setting
            // 300 by 200 makes FixedSize read 300 by 200, until MinimumSize or MaximumSize is
            // changed alone.
            set
            {
                // No check ties minimum, size and maximum together, so the order of these three
                // writes has no effect on the result.
                this.MinimumSize = value;
                this.Size = value;
                this.MaximumSize = value;
            }
        }

        public string Identifier
        {
            get
            {
                return this.identifier_;
            }
            set
            {
                this.identifier_ = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description_;
            }
            set
            {
                this.description_ = value;
            }
        }

        public mEc.hEL Window
        {
            get
            {
                return this.window_;
            }
            set
            {
                // A plain store that calls neither UpdateHelpButton nor UpdateTitleBar, so flags
                // set before the window existed reach it only when those methods are called
                // afterwards.
                this.window_ = value;
            }
        }

        public doC.coO Client
        {
            get
            {
                return this.client_;
            }
            set
            {
                this.client_ = value;
            }
        }

        public bool IsOwned
        {
            get
            {
                return this.fIsOwned_;
            }
            set
            {
                this.fIsOwned_ = value;
            }
        }

        public bool ForceOpen
        {
            get
            {
                return this.fForceOpen_;
            }
            set
            {
                this.fForceOpen_ = value;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can compute the value instead of using the stored field.
        /// </summary>
        public virtual bool RestoreFocusOnClose
        {
            get
            {
                return this.restoreFocusOnClose_;
            }
            set
            {
                this.restoreFocusOnClose_ = value;
            }
        }

        public bool HasTitleBar
        {
            get
            {
                return this.fHasTitleBar_;
            }
            set
            {
                this.fHasTitleBar_ = value;
            }
        }

        public bool ShowHelpButton
        {
            get
            {
                return this.fShowHelpButton_;
            }
            set
            {
                // An unchanged value returns before touching the window, so repeated sets cost
                // nothing.
                if (this.fShowHelpButton_ == value)
                {
                    return;
                }
                this.fShowHelpButton_ = value;
                this.UpdateHelpButton();
            }
        }

        /// <summary>
        /// Copies ShowHelpButton onto the control that Window.A7NR returns, and returns quietly
        /// when Window or that control is null, so it can be called at any time and again once the
        /// window is built.
        /// </summary>
        public void UpdateHelpButton()
        {
            sWC.MWO helpButton = this.Window == null ? null : this.Window.A7NR();
            if (helpButton == null)
            {
                return;
            }
            helpButton.Visible = this.ShowHelpButton;
        }

        public AxPoint Location
        {
            // The service is fetched anew on each access, and this dialog is passed as the key of
            // its stored position.
            get
            {
                // The position is not held here. Each get and set goes to the dialog service for
                // this dialog.
                return xeq.peu.gYn().LFER(this);
            }
            set
            {
                xeq.peu.gYn().jFEA(this, value);
            }
        }

        public bool TitleBarVisible
        {
            get
            {
                return this.fTitleBarVisible_;
            }
            set
            {
                if (this.fTitleBarVisible_ == value)
                {
                    return;
                }
                this.fTitleBarVisible_ = value;
                this.UpdateTitleBar();
            }
        }

        public bool AllowClose
        {
            get
            {
                return this.fAllowClose_;
            }
            set
            {
                if (this.fAllowClose_ == value)
                {
                    return;
                }
                this.fAllowClose_ = value;
                this.UpdateTitleBar();
            }
        }

        /// <summary>
        /// Applies two flags to the one control Window.g7N1 returns: AllowClose sets whether it is
        /// enabled and TitleBarVisible whether it is shown.
        /// </summary>
        public void UpdateTitleBar()
        {
            sWC.MWO titleBar = this.Window == null ? null : this.Window.g7N1();
            if (titleBar == null)
            {
                return;
            }
            titleBar.SetEnabled(this.AllowClose);
            titleBar.Visible = this.TitleBarVisible;
        }

        /// <summary>
        /// Enables or disables the OK button; does nothing while the window has no button row yet.
        /// </summary>
        public void A70P(bool enabled)
        {
            sWC.MWO okButton = this.Window == null ? null : this.Window.g7N1();
            if (okButton == null)
            {
                return;
            }
            // This is the same control UpdateTitleBar enables, so a later AllowClose or
            // TitleBarVisible change resets its enabled state to AllowClose and undoes this call.
            okButton.SetEnabled(enabled);
        }

        public DialogButton DefaultButton
        {
            get
            {
                return this.defaultButton_;
            }
            set
            {
                this.defaultButton_ = value;
            }
        }

        public bool KeepOnTop
        {
            get
            {
                return this.fKeepOnTop_;
            }
            set
            {
                this.fKeepOnTop_ = value;
            }
        }

        /// <summary>
        /// Whether the dialog's window blocks the rest of the program while open; dialogs are modal
        /// unless this is cleared, as find and replace does.
        /// </summary>
        public bool q704()
        {
            // Reads the flag that only I70d writes; the constructor sets it to true.
            return this.fModal_;
        }

        public void I70d(bool value)
        {
            this.fModal_ = value;
        }

        public event EventHandler Canceled
        {
            add
            {
                this.OnCancelEvent.Add(value, true);
            }
            remove
            {
                this.OnCancelEvent.Remove(value);
            }
        }

        /// <summary>
        /// Raises only the Canceled listeners; nothing here closes the window, so closing is left
        /// to T7Ca or to the listeners.
        /// </summary>
        public void Cancel()
        {
            // The result is set before Canceled listeners run, so handlers see result Cancel.
            this.T7Ca(AxDialogResult.Cancel);
            this.OnCancelEvent.Raise(this, EventArgs.Empty);
        }

        public event EventHandler Accepted
        {
            add
            {
                this.OnOkEvent.Add(value, true);
            }
            remove
            {
                this.OnOkEvent.Remove(value);
            }
        }

        public void Ok()
        {
            // The result is set before Accepted listeners run, so handlers see result OK.
            this.T7Ca(AxDialogResult.OK);
            this.OnOkEvent.Raise(this, EventArgs.Empty);
        }

        public event EventHandler<f5i.F5X> Activated
        {
            add
            {
                this.activatedListeners_.Add(value, true);
            }
            remove
            {
                this.activatedListeners_.Remove(value);
            }
        }

        /// <summary>
        /// The listeners run before focus is moved. If e.Xq3W() is true once they return, the
        /// initial focus is skipped; otherwise InitialFocusControl gets focus when one is set.
        /// </summary>
        public virtual void OnActivated(f5i.F5X e)
        {
            this.activatedListeners_.Raise(this, e);
            if (e.Xq3W())
            {
                return;
            }
            AxControl focusControl = this.InitialFocusControl;
            if (focusControl == null)
            {
                return;
            }
            focusControl.Focus();
        }

        /// <summary>
        /// Adds a handler of the dialog's closing: the dialog service raises it through vFEI when
        /// the window is about to close, and a handler that sets the args' flag keeps it open.
        /// </summary>
        public void N7CG(EventHandler<f5i.F5X> handler)
        {
            this.closingListeners_.Add(handler, true);
        }

        public void s7CO(EventHandler<f5i.F5X> handler)
        {
            this.closingListeners_.Remove(handler);
        }

        /// <summary>
        /// Only raises the closing list with the caller's args, so whatever the listeners record on
        /// e is left for the caller to read after this returns.
        /// </summary>
        public virtual void vFEI(f5i.F5X e)
        {
            this.closingListeners_.Raise(this, e);
        }

        /// <summary>
        /// Removes a handler of the window's activation, which the dialog service passes on
        /// through G7Na.
        /// </summary>
        public void j7Cu(EventHandler handler)
        {
            this.windowActivatedListeners_.Remove(handler);
        }

        /// <summary>
        /// Raises the window activation list, which is separate from Activated and does not move
        /// focus.
        /// </summary>
        public void G7Na(EventArgs e)
        {
            this.windowActivatedListeners_.Raise(this, e);
        }

        public event EventHandler Loaded
        {
            add
            {
                this.loadedListeners_.Add(value, true);
            }
            remove
            {
                this.loadedListeners_.Remove(value);
            }
        }

        /// <summary>
        /// Loaded, Shown and Closed are each raised only through their own methods, so their timing
        /// is set entirely by the caller.
        /// </summary>
        public void OnLoaded(EventArgs e)
        {
            this.loadedListeners_.Raise(this, e);
        }

        public event EventHandler Shown
        {
            add
            {
                this.shownListeners_.Add(value, true);
            }
            remove
            {
                this.shownListeners_.Remove(value);
            }
        }

        public void DispatchShown(EventArgs e)
        {
            this.shownListeners_.Raise(this, e);
        }

        public event EventHandler TitleChanged
        {
            add
            {
                // Created on first subscription, which keeps an unused dialog from holding a list
                // it never needs.
                if (this.titleChangedListeners_ == null)
                {
                    this.titleChangedListeners_ = new EventHelpers.WeakEvent();
                }
                this.titleChangedListeners_.Add(value, true);
            }
            remove
            {
                // Removing before any subscription finds no list and returns, so an unmatched
                // remove is harmless.
                EventHelpers.WeakEvent listeners = this.titleChangedListeners_;
                if (listeners == null)
                {
                    return;
                }
                listeners.Remove(value);
            }
        }

        private void OnTitleChanged(EventArgs e)
        {
            // Read into a local once, so the null check and the Raise use the same list.
            EventHelpers.WeakEvent listeners = this.titleChangedListeners_;
            if (listeners == null)
            {
                return;
            }
            listeners.Raise(this, e);
        }

        public event EventHandler Closed
        {
            add
            {
                this.closedListeners_.Add(value, true);
            }
            remove
            {
                this.closedListeners_.Remove(value);
            }
        }

        public void OnClosed(EventArgs e)
        {
            this.closedListeners_.Raise(this, e);
        }

        public DialogMode DialogMode
        {
            get
            {
                return this.fDialogMode_;
            }
            set
            {
                this.fDialogMode_ = value;
            }
        }

        public StartupLocationMode StartupLocation
        {
            get
            {
                return this.startupLocation_;
            }
            set
            {
                this.startupLocation_ = value;
            }
        }

        public object GetValue(string name)
        {
            // Same lookup as the indexer's getter, so both behave alike for a missing name.
            return this.dict_[name];
        }

        public T GetValue<T>(string name)
        {
            // The cast unboxes or converts the stored object, so a stored value of another type
            // throws InvalidCastException, and a stored null throws when T is a value type.
            return (T)this.dict_[name];
        }

        public void SetValue(string name, object obj)
        {
            // Assigning through the indexer replaces any value already under the name rather than
            // adding a second one.
            this.dict_[name] = obj;
        }

        public bool ContainsKey(string name)
        {
            return this.dict_.ContainsKey(name);
        }

        public object this[string name]
        {
            get
            {
                return this.dict_[name];
            }
            set
            {
                this.dict_[name] = value;
            }
        }

        /// <summary>
        /// Forwards to the content control with asChanged passed through unchanged; while
        /// ContentControl is null the push is dropped, and no record of it is kept for later.
        /// </summary>
        public void PushDialogSize(AxSize size, bool asChanged = true)
        {
            HrT4.frTE contentControl = this.ContentControl;
            if (contentControl == null)
            {
                return;
            }
            contentControl.PushDialogSize(size, asChanged);
        }

        /// <summary>
        /// Has the same null guard as PushDialogSize, so each pop reaches the content control only
        /// when its push did too, as long as ContentControl is not swapped in between.
        /// </summary>
        public void PopDialogSize()
        {
            HrT4.frTE contentControl = this.ContentControl;
            if (contentControl == null)
            {
                return;
            }
            contentControl.PopDialogSize();
        }
    }
}
