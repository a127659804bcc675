using System;

namespace h49
{
    public partial class O4E : Y4O.AxDialogBase {
        /// <summary>
        /// Backing store shared by GetProperty, GetProperty&lt;T&gt;, SetProperty, HasProperty and
        /// the indexer, so a value written through one is read through any other.
        /// </summary>
        private readonly sPO.LPv<string, object> _properties = new sPO.LPv<string, object>();
        private string _title;
        private global::Quaratia.SizeD _minSize;
        private global::Quaratia.SizeD _maxSize;
        private global::Quaratia.SizeD _dialogSize;
        private GnV.JnP _initialFocus;
        private FOr.eOI _host;
        private string _okText;
        private string _cancelText;
        private H4h.k4c _content;
        private Ppf.opO _client;
        private bool _releaseContentOnClose;
        private bool _allowResize;
        private bool _ownsContent = true;
        private bool _autoCreateButtons;
        private bool _showButtons;
        private bool _showCancelButton;
        private Quaratia.Client.Dialogs.DialogButton _defaultButton;
        private bool _showInTaskbar;
        private bool _modal;
        private readonly rVz.qVm _cancelled = new rVz.qVm();
        private readonly rVz.qVm _accepted = new rVz.qVm();
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> _opened = new global::Events.WeakEvent<h2J.VariableEventArgs>();
        private readonly rVz.qVm _dialogClosed = new rVz.qVm();
        private readonly global::Events.WeakEvent<h2J.VariableEventArgs> _closing = new global::Events.WeakEvent<h2J.VariableEventArgs>();
        private readonly rVz.qVm _shown = new rVz.qVm();
        /// <summary>
        /// Created only on the first TitleChanged subscription, so the remove accessor and
        /// OnTitleChanged must both allow it to be null.
        /// </summary>
        private rVz.qVm _titleChanged;
        private readonly rVz.qVm _dialogActivated = new rVz.qVm();
        private bool _showHeader;
        private Quaratia.Client.Dialogs.DialogMode _mode;
        private Quaratia.Platform.StartupLocationMode _startupLocation;

        public string Title {
            get { return _title; }
            // Raises TitleChanged only on a real change. The constructor's "" differs from the
            // initial null, so it reaches OnTitleChanged, which returns at once because no handler
            // list exists yet.
            set { if (_title != value) { _title = value; OnTitleChanged(EventArgs.Empty); } }
        }

        public global::Quaratia.SizeD MinSize { get { return _minSize; } set { _minSize = value; } }

        public global::Quaratia.SizeD MaxSize { get { return _maxSize; } set { _maxSize = value; } }

        public global::Quaratia.SizeD DialogSize { get { return _dialogSize; } set { _dialogSize = value; } }

        public global::Quaratia.SizeD FixedSize {
            // Reports a size only when MinSize equals MaxSize, otherwise Zero. With the
            // constructor's Ten and 20000x20000 limits this reads Zero until FixedSize is set.
            get { if (MinSize == MaxSize) return MinSize; return global::Quaratia.SizeD.Zero; }
            // Writes the same value to all three sizes, so reading FixedSize afterwards returns
            // it.
            set { MaxSize = value; MinSize = value; DialogSize = value; }
        }

        public GnV.JnP InitialFocus { get { return _initialFocus; } set { _initialFocus = value; } }

        public FOr.eOI Host { get { return _host; } set { _host = value; } }

        public string OkText { get { return _okText; } set { _okText = value; } }

        public string CancelText { get { return _cancelText; } set { _cancelText = value; } }

        public H4h.k4c Content { get { return _content; } set { _content = value; } }

        public Ppf.opO Client { get { return _client; } set { _client = value; } }

        public bool ReleaseContentOnClose { get { return _releaseContentOnClose; } set { _releaseContentOnClose = value; } }

        public bool AllowResize { get { return _allowResize; } set { _allowResize = value; } }

        /// <summary>
        /// Virtual, so a derived dialog can change it; ShowDialog releases the content only while
        /// this and ReleaseContentOnClose are both true, as they are after construction.
        /// </summary>
        public virtual bool OwnsContent { get { return _ownsContent; } set { _ownsContent = value; } }

        public bool AutoCreateButtons { get { return _autoCreateButtons; } set { _autoCreateButtons = value; } }

        public bool ShowHeader {
            get { return _showHeader; }
            // UpdateHeader runs only when the flag actually flips; setting the same value again
            // does not reapply it to new content.
            set { if (_showHeader != value) { _showHeader = value; UpdateHeader(); } }
        }

        public void UpdateHeader() {
            H4h.k4c content = Content;
            Eff.wfO header = content == null ? null : content.phpU();
            if (header == null) return;
            header.Visible = ShowHeader;
        }

        public override Quaratia.Platform.AxDialogResult ShowDialog() {
            // Buttons are created only when auto-creation is on, content exists and xhpN still
            // returns null. Showing the dialog again therefore does not create a second set.
            if (AutoCreateButtons && Content != null && Content.xhpN() == null) {
                Content.HhpV();
            }
            Quaratia.Platform.AxDialogResult result = base.ShowDialog();
            // Runs after base.ShowDialog returns. With the constructor defaults this releases the
            // content after every show, so a second show reuses released content unless a flag is
            // changed first.
            if (OwnsContent && ReleaseContentOnClose) {
                Content.Whpf();
            }
            return result;
        }

        public global::Geometry.Vector2D Location {
            // Location has no field of its own; reading and writing both go through the engine
            // service object returned by esm.
            get { return TdI.AppEngine.esm().hCsU(this); }
            set { TdI.AppEngine.esm().GCss(this, value); }
        }

        public bool ShowButtons {
            get { return _showButtons; }
            set { if (_showButtons != value) { _showButtons = value; UpdateButtons(); } }
        }

        public bool ShowCancelButton {
            get { return _showCancelButton; }
            set { if (_showCancelButton != value) { _showCancelButton = value; UpdateButtons(); } }
        }

        public void UpdateButtons() {
            H4h.k4c content = Content;
            Gfl.ffr buttons = content == null ? null : content.xhpN();
            if (buttons == null) return;
            // Both flags land on the one object returned by xhpN. ShowCancelButton goes through
            // SetActive and ShowButtons through Visible. ghAO also calls SetActive on this object,
            // so whichever call runs last decides its state.
            buttons.SetActive(ShowCancelButton);
            buttons.Visible = ShowButtons;
        }

        /// <summary>
        /// Enables or disables the OK button (build B's twin A70P); does nothing while the content
        /// has no OK button yet.
        /// </summary>
        public void ghAO(bool enabled) {
            Gfl.ffr ok = Content == null ? null : Content.xhpN();
            if (ok == null) return;
            ok.SetActive(enabled);
        }

        /// <summary>Whether the OK button is enabled; false while the content has none.</summary>
        public bool EhA4() {
            Gfl.ffr ok = Content == null ? null : Content.xhpN();
            // Needs both an existing button object and IsEffectivelyActive; a button that was
            // never created reads as false, not as an error.
            return ok != null && ok.IsEffectivelyActive();
        }

        public Quaratia.Client.Dialogs.DialogButton DefaultButton { get { return _defaultButton; } set { _defaultButton = value; } }

        public bool ShowInTaskbar { get { return _showInTaskbar; } set { _showInTaskbar = value; } }

        /// <summary>
        /// Whether the dialog's window blocks the rest of the program while open; dialogs are modal
        /// unless this is cleared, as find and replace does.
        /// </summary>
        public bool Modal { get { return _modal; } set { _modal = value; } }

        /// <summary>
        /// Setting ShowHeader, ShowButtons and ShowCancelButton here calls the update methods,
        /// which return early because Content is still null; a content assigned later is not
        /// updated until the flags change or the update methods are called.
        /// </summary>
        /// <summary>
        /// Opens the dialog over the frame that hosts the given control (the dialog centres on its
        /// owner); a control not shown anywhere leaves the host as it is.
        /// </summary>
        public void ShXH(GnV.JnP owner) {
            // The host changes only when the owner's host yields a frame through FsVc; otherwise
            // the current Host stays.
            if (owner.Host != null && owner.Host.FsVc() != null) {
                Host = owner.Host.FsVc();
            }
        }

        /// <summary>
        /// Setters run in order and fire their change logic. The OK and Cancel texts come from
        /// lookups by the numeric keys shown.
        /// </summary>
        public O4E() {
            Title = "";
            ReleaseContentOnClose = true;
            DefaultButton = Quaratia.Client.Dialogs.DialogButton.OK;
            OkText = hVv.VV2.DT1g(wxDc.FxDB.bJku(92930));
            CancelText = hVv.VV2.DT1g(wxDc.FxDB.bJku(68986));
            AutoCreateButtons = true;
            ShowHeader = true;
            ShowButtons = true;
            ShowCancelButton = true;
            StartupLocation = Quaratia.Platform.StartupLocationMode.CenterOwner;
            ShowInTaskbar = false;
            Modal = true;
            MinSize = global::Quaratia.SizeD.Ten;
            MaxSize = new global::Quaratia.SizeD(20000d, 20000d);
        }

        public event EventHandler Cancelled {
            add { _cancelled.Add(value, true); }
            remove { _cancelled.Remove(value); }
        }

        public void Cancel() {
            // DialogResult is set before handlers run, so Cancelled handlers already see Cancel.
            DialogResult = Quaratia.Platform.AxDialogResult.Cancel;
            _cancelled.Raise(this, EventArgs.Empty);
        }

        public event EventHandler Accepted {
            add { _accepted.Add(value, true); }
            remove { _accepted.Remove(value); }
        }

        public void Accept() {
            // As with Cancel, Accepted handlers observe DialogResult already set to OK.
            DialogResult = Quaratia.Platform.AxDialogResult.OK;
            _accepted.Raise(this, EventArgs.Empty);
        }

        public event EventHandler<h2J.VariableEventArgs> Opened {
            add { _opened.Add(value, true); }
            remove { _opened.Remove(value); }
        }

        public virtual void OnOpened(h2J.VariableEventArgs args) {
            // Handlers run first; one that sets args.Value to true stops the initial focus from
            // being applied. A null InitialFocus leaves focus where it was.
            _opened.Raise(this, args);
            if (args.Value) return;
            GnV.JnP focus = InitialFocus;
            if (focus == null) return;
            focus.Focus();
        }

        /// <summary>
        /// Adds a handler of the dialog's closing: the dialog service raises it (nCsg) when the
        /// dialog's form is about to close, and a handler that sets the args' Value vetoes the
        /// close.
        /// </summary>
        public void VhA8(EventHandler<h2J.VariableEventArgs> handler) { _closing.Add(handler, true); }

        public void vhAd(EventHandler<h2J.VariableEventArgs> handler) { _closing.Remove(handler); }

        /// <summary>
        /// Virtual, so a derived dialog can add to or replace the raise; the caller inspects the
        /// same args after this returns.
        /// </summary>
        public virtual void nCsg(h2J.VariableEventArgs args) { _closing.Raise(this, args); }

        public event EventHandler DialogClosed {
            add { _dialogClosed.Add(value, true); }
            remove { _dialogClosed.Remove(value); }
        }

        /// <summary>
        /// Only raises DialogClosed; the dialog's own state is not touched here.
        /// </summary>
        public void OnDialogClosed(EventArgs args) { _dialogClosed.Raise(this, args); }

        public event EventHandler Shown {
            add { _shown.Add(value, true); }
            remove { _shown.Remove(value); }
        }

        public void OnShown(EventArgs args) { _shown.Raise(this, args); }

        public event EventHandler TitleChanged {
            // Lazily creates the handler list, so dialogs nobody watches for title changes never
            // allocate it.
            add { if (_titleChanged == null) { _titleChanged = new rVz.qVm(); } _titleChanged.Add(value, true); }
            remove { var handlers = _titleChanged; if (handlers != null) handlers.Remove(value); }
        }

        /// <summary>
        /// Reads the field into a local once, then tests and raises through that same reference.
        /// </summary>
        private void OnTitleChanged(EventArgs args) { var handlers = _titleChanged; if (handlers == null) return; handlers.Raise(this, args); }

        public event EventHandler DialogActivated {
            add { _dialogActivated.Add(value, true); }
            remove { _dialogActivated.Remove(value); }
        }

        public void OnDialogActivated(EventArgs args) { _dialogActivated.Raise(this, args); }

        public Quaratia.Client.Dialogs.DialogMode Mode { get { return _mode; } set { _mode = value; } }

        public Quaratia.Platform.StartupLocationMode StartupLocation { get { return _startupLocation; } set { _startupLocation = value; } }

        public object GetProperty(string name) { return _properties[name]; }

        /// <summary>
        /// Casts the stored object directly. A value of another type throws InvalidCastException,
        /// and a stored null with a value-type T throws NullReferenceException.
        /// </summary>
        public T GetProperty<T>(string name) { return (T)_properties[name]; }

        public void SetProperty(string name, object value) { _properties[name] = value; }

        public bool HasProperty(string name) { return _properties.ContainsKey(name); }

        /// <summary>
        /// Placement is keyed by Content.TypeName, so dialogs showing the same content type share
        /// one saved placement; Content must be set before this is called.
        /// </summary>
        public override gxqi.Qxqy GetPlacement() { return pdN.Yd3.tsK(Content.TypeName); }

        public override void SetPlacement(gxqi.Qxqy state) { pdN.Yd3.nsQ(Content.TypeName, state); }

        /// <summary>
        /// Same bag as GetProperty and SetProperty, offered as an indexer for convenience.
        /// </summary>
        public object this[string name] { get { return _properties[name]; } set { _properties[name] = value; } }

        /// <summary>
        /// Forwarded to the current Host; with no host the size is dropped silently. dontAdjust
        /// defaults to true.
        /// </summary>
        public void PushDialogSize(global::Quaratia.SizeD size, bool dontAdjust = true) { var host = Host; if (host == null) return; host.PushDialogSize(size, dontAdjust); }

        /// <summary>
        /// Pops from whatever Host is current now. If Host changed since the matching push, the pop
        /// goes to a different host.
        /// </summary>
        public void PopDialogSize() { var host = Host; if (host == null) return; host.PopDialogSize(); }
    }
}
