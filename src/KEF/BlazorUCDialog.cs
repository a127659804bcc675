using System;
using Quaratia.Client;
using Quaratia.Client.Dialogs;
using Quaratia.Client.UIElements;
using Quaratia.Platform;
using AxControl = global::Qw3.kwG;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;

namespace KEF
{
    /// <summary>
    /// Dialog model whose size, focus, title bar and help button settings are kept in fields and
    /// applied to Window when it exists. Location is stored by DialogManager instead.
    /// </summary>
    public class BlazorUCDialog : AxDialogBase
    {
        private readonly AxDictionary<string, object> dict_;
        private string title_;
        private AxSize size_;
        private AxSize minimumSize_;
        private AxSize maximumSize_;
        private AxControl initialFocusControl_;
        private DialogContentControl innerControl_;
        private string identifier_;
        private string description_;
        private DialogWindow window_;
        private AxClient client_;
        private bool fIsOwned_;
        private bool fForceOpen_;
        private bool restoreFocusOnClose_;
        private bool fHasTitleBar_;
        private bool fTitleBarVisible_;
        private bool fAllowClose_;
        private DialogButton defaultButton_;
        private bool fKeepOnTop_;
        private readonly WeakEventSource OnCancelEvent;
        private readonly WeakEventSource OnOkEvent;
        private readonly WeakEventSource<DialogActivatedEventArgs> activatedListeners_;
        private readonly WeakEventSource loadedListeners_;
        private readonly WeakEventSource shownListeners_;
        private WeakEventSource titleChangedListeners_;
        private readonly WeakEventSource closedListeners_;
        private bool fShowHelpButton_;
        private DialogMode fDialogMode_;
        private StartupLocationMode startupLocation_;

        public string Title
        {
            get
            {
                return this.title_;
            }
            set
            {
                // Assigning the same string again (ordinal ==) raises no TitleChanged.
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

        public DialogContentControl ContentControl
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
                // Only Size and MinimumSize are compared. After FixedSize = 400x300 the getter
                // returns 400x300 even if MaximumSize is later changed. Once Size differs from
                // MinimumSize it returns AxSize.Empty.
                if (this.Size == this.MinimumSize)
                {
                    return this.Size;
                }
                return AxSize.Empty;
            }
            set
            {
                // Assigning all three makes the dialog non-resizable at that size.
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

        public DialogWindow Window
        {
            get
            {
                return this.window_;
            }
            set
            {
                this.window_ = value;
            }
        }

        public AxClient Client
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
                if (this.fShowHelpButton_ == value)
                {
                    return;
                }
                this.fShowHelpButton_ = value;
                // Only a real change updates the button.
                this.UpdateHelpButton();
            }
        }

        public void UpdateHelpButton()
        {
            // This does nothing while there is no window or help button. The flag is kept, so call
            // this again once the window exists.
            AxButton helpButton = this.Window == null ? null : this.Window.HelpButton;
            if (helpButton == null)
            {
                return;
            }
            helpButton.Visible = this.ShowHelpButton;
        }

        public override AxDialogResult ShowDialog()
        {
            // The title bar is created before the modal loop starts, so that UpdateTitleBar has a
            // control to apply AllowClose and TitleBarVisible to.
            if (this.HasTitleBar && this.Window != null && this.Window.TitleBar == null)
            {
                this.Window.CreateTitleBar();
            }
            AxDialogResult axDialogResult = base.ShowDialog();
            // This runs after base.ShowDialog returns, once the dialog is closed. Focus goes back
            // to the owner only for owned dialogs that ask for it.
            if (this.RestoreFocusOnClose && this.IsOwned)
            {
                this.Window.FocusOwner();
            }
            return axDialogResult;
        }

        public AxPoint Location
        {
            get
            {
                // The position is not held here. Each get and set goes to DialogManager for this
                // dialog.
                return DialogManager.Instance.GetLocation(this);
            }
            set
            {
                DialogManager.Instance.SetLocation(this, value);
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
                // Only a real change reaches the title bar.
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

        public void UpdateTitleBar()
        {
            // This does nothing until the window has a title bar, and it always applies both
            // AllowClose and TitleBarVisible together. That is why either setter can call it.
            DialogTitleBar titleBar = this.Window == null ? null : this.Window.TitleBar;
            if (titleBar == null)
            {
                return;
            }
            titleBar.SetCloseButtonVisible(this.AllowClose);
            titleBar.Visible = this.TitleBarVisible;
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

        public void Cancel()
        {
            // Close runs before Canceled listeners, so handlers see the dialog already closed with
            // result Cancel.
            this.Close(AxDialogResult.Cancel);
            this.OnCancelEvent.Invoke(this, EventArgs.Empty);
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
            // The dialog is closed before Accepted listeners run, so handlers see it already
            // closed with result OK and cannot keep it open.
            this.Close(AxDialogResult.OK);
            this.OnOkEvent.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<DialogActivatedEventArgs> Activated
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

        public virtual void OnActivated(DialogActivatedEventArgs e)
        {
            // Activated listeners run first. Any listener that sets Handled stops the initial
            // focus below, so it can place focus itself.
            this.activatedListeners_.Invoke(this, e);
            if (e.Handled)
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
        /// Only raises Loaded for listeners. The dialog's own state is not changed here.
        /// </summary>
        public void OnLoaded(EventArgs e)
        {
            this.loadedListeners_.Invoke(this, e);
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

        /// <summary>
        /// Only raises Shown for listeners. The dialog's own state is not changed here.
        /// </summary>
        public void DispatchShown(EventArgs e)
        {
            this.shownListeners_.Invoke(this, e);
        }

        public event EventHandler TitleChanged
        {
            add
            {
                // The title listener source is created on the first subscription only. Until then,
                // removing a handler or changing the title does nothing.
                if (this.titleChangedListeners_ == null)
                {
                    this.titleChangedListeners_ = new WeakEventSource();
                }
                this.titleChangedListeners_.Add(value, true);
            }
            remove
            {
                WeakEventSource listeners = this.titleChangedListeners_;
                if (listeners == null)
                {
                    return;
                }
                listeners.Remove(value);
            }
        }

        private void OnTitleChanged(EventArgs e)
        {
            WeakEventSource listeners = this.titleChangedListeners_;
            if (listeners == null)
            {
                return;
            }
            listeners.Invoke(this, e);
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

        /// <summary>
        /// Only notifies listeners. Closing itself happens through Close, which Ok and Cancel call.
        /// </summary>
        public void OnClosed(EventArgs e)
        {
            this.closedListeners_.Invoke(this, e);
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
            return this.dict_[name];
        }

        public T GetValue<T>(string name)
        {
            // This is a direct cast. A stored value of another type throws InvalidCastException. A
            // null value read as a non-nullable value type throws NullReferenceException.
            return (T)this.dict_[name];
        }

        /// <summary>
        /// This replaces any value already stored under the same name.
        /// </summary>
        public void SetValue(string name, object obj)
        {
            this.dict_[name] = obj;
        }

        public bool ContainsKey(string name)
        {
            return this.dict_.ContainsKey(name);
        }

        public override DialogState LoadState()
        {
            // State is keyed by the window's type name, so every dialog using the same window type
            // shares one remembered state. SaveState uses the same key.
            return DialogStateStore.Load(this.Window.TypeName);
        }

        public override void SaveState(DialogState state)
        {
            DialogStateStore.Save(this.Window.TypeName, state);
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
        /// This is ignored when there is no content control. Each push should be matched by a
        /// PopDialogSize so the content control's size stack stays balanced.
        /// </summary>
        public void PushDialogSize(AxSize size, bool asChanged = true)
        {
            DialogContentControl contentControl = this.ContentControl;
            if (contentControl == null)
            {
                return;
            }
            contentControl.PushDialogSize(size, asChanged);
        }

        /// <summary>
        /// This is a no-op without a content control, so a push that was skipped and the pop for it
        /// stay paired.
        /// </summary>
        public void PopDialogSize()
        {
            DialogContentControl contentControl = this.ContentControl;
            if (contentControl == null)
            {
                return;
            }
            contentControl.PopDialogSize();
        }
    }
}
