/*
 * Models a popup-like element that tracks its visibility, position, size, owner and content, and
 * reports changes through handler lists that are created only when a first handler subscribes.
 * Show passes the instance to its owner's Register. Hide cancels any pending auto-hide timer and
 * clears Visible, whose setter records the show or hide time used by the recently-shown and
 * recently-hidden checks. Setting content subscribes to its resize, mouse-move and mouse-down
 * events and re-raises them as this object's own, while the owner and content setters keep the
 * content registered with the current owner through ksDI and csDE. A point test against the owner
 * host's editor rectangle decides whether a location permits closing.
 */
namespace nfA
{
    public class afH
    {
        private bool marked;
        private string text;
        private bool held;
        /// <summary>
        /// Stamped by the Visible setter on each true-to-false change; xsxs compares it with the
        /// current time using hiddenInterval.
        /// </summary>
        private System.DateTime lastHiddenTime;
        private System.DateTime lastShownTime;
        /// <summary>
        /// Both intervals are read once in the constructor and never change, so every instance
        /// keeps the values it was created with.
        /// </summary>
        private readonly double hiddenInterval;
        private readonly double shownInterval;
        /// <summary>
        /// Each handler list stays null until its add method runs; the remove and raise methods
        /// treat null as having no subscribers and return early.
        /// </summary>
        private rVz.qVm firstHandlers;
        private rVz.qVm secondHandlers;
        /// <summary>
        /// Unlike the other lists, this one is an Events.WeakEvent that carries tvx.evs arguments.
        /// </summary>
        private global::Events.WeakEvent<tvx.evs> argsHandlers;
        private rVz.qVm visibleChangedHandlers;
        private bool visible;
        private rVz.qVm trackingChangedHandlers;
        private bool tracking;
        private bool hostCheck;
        private bool option;
        private bool enabled;
        private global::Geometry.Vector2D location;
        private Quaratia.Platform.StartupLocationMode startupLocation;
        public global::Geometry.Vector2D isiv;
        /// <summary>
        /// When null, isxD falls back to the content's Size.
        /// </summary>
        private System.Nullable<global::Quaratia.SizeD> explicitSize;
        private bool allowed;
        private global::Quaratia.RectD factor;
        /// <summary>
        /// Changing the owner through qsxc moves the current content from the old owner to the new
        /// one.
        /// </summary>
        private GnV.JnP owner;
        /// <summary>
        /// Changing the content through fsxn rewires the three content event subscriptions and the
        /// owner registration.
        /// </summary>
        private GnV.JnP content;
        private rVz.qVm locationChangedHandlers;
        private rVz.qVm contentHandlers;
        private rVz.qVm contentNotifyHandlers;
        private rVz.qVm leftMouseDownHandlers;
        private bool extraFlag;
        private GnV.JnP relatedTarget;
        private bool initialFlag;
        private bool defaultFlag;
        private object tag;
        public bool zsiP;
        public double Hsik;
        public double Wsi3;
        /// <summary>
        /// Non-null only while an auto-hide timer started by Hsam is pending; StopHideTimer
        /// disposes it and resets the field to null.
        /// </summary>
        private LO1.jO5 hideTimer;
        public bool DsiK;
        public bool hsiQ;
        /// <summary>
        /// Only one of the two conditions VsaB checks; the application option is also required.
        /// </summary>
        private bool queryEnabled;
        public System.Nullable<double> SsiE;
        public bool BsiI;
        private System.Nullable<long> identifier;
        /// <summary>
        /// When false, QsRY returns false without testing the point.
        /// </summary>
        private bool closeAllowed;
        /// <summary>
        /// When true, ysR6 reports no point as inside the editor, so QsRY depends only on
        /// closeAllowed.
        /// </summary>
        private bool suppressed;
        /// <summary>
        /// The parameter only sets initialFlag through WsxL. allowed is first set to true and then
        /// set to false by esxF(false), so a new instance ends with allowed false. zsx4(true)
        /// raises a tracking change, but no handler list exists yet, so nothing is notified.
        /// </summary>
        public afH(bool a = true)
        {
            VxDz.txDm.oWct5B();
            enabled = true;
            isiv = global::Geometry.Vector2D.Zero;
            allowed = true;
            factor = new global::Quaratia.RectD(1d);
            closeAllowed = true;
            WsxL(a);
            Asat(true);
            zsx4(true);
            Wsxg(true);
            esxF(false);
            // DateTime.MinValue makes the first recently-hidden and recently-shown checks compare
            // against the earliest possible time rather than the creation time.
            lastHiddenTime = System.DateTime.MinValue;
            lastShownTime = System.DateTime.MinValue;
            hiddenInterval = norratra.HtN.svSb();
            shownInterval = norratra.HtN.FvS7();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool ysRr()
        {
            return marked;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void dsRp(bool a)
        {
            marked = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public string vsRA()
        {
            return text;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void ssRj(string a)
        {
            text = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool DsRz()
        {
            return held;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Csxw(bool a)
        {
            held = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public double jsxh()
        {
            return hiddenInterval;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public double bsxy()
        {
            return shownInterval;
        }
        /// <summary>
        /// Handlers are appended to the list and created on first use; the second argument passed
        /// to Add is the same for every list in this class.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void esak(System.EventHandler a)
        {
            if (firstHandlers == null)
            {
                firstHandlers = new rVz.qVm();
            }
            firstHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Msa3(System.EventHandler a)
        {
            // Reading the field into a local means the null check and the Remove call act on the
            // same list instance.
            rVz.qVm handlers = firstHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        /// <summary>
        /// Callers raise this event themselves; the sender is always this instance.
        /// </summary>
        public void YsRV(System.EventArgs a)
        {
            rVz.qVm handlers = firstHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void usaK(System.EventHandler a)
        {
            if (secondHandlers == null)
            {
                secondHandlers = new rVz.qVm();
            }
            secondHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void IsaQ(System.EventHandler a)
        {
            rVz.qVm handlers = secondHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        public void GsR2(System.EventArgs a)
        {
            rVz.qVm handlers = secondHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void OsaE(System.EventHandler<tvx.evs> a)
        {
            if (argsHandlers == null)
            {
                argsHandlers = new global::Events.WeakEvent<tvx.evs>();
            }
            argsHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void jsaI(System.EventHandler<tvx.evs> a)
        {
            global::Events.WeakEvent<tvx.evs> handlers = argsHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        /// <summary>
        /// Raises the weak tvx.evs list with this instance as sender; nothing happens if no handler
        /// has subscribed.
        /// </summary>
        public void bsRf(tvx.evs a)
        {
            global::Events.WeakEvent<tvx.evs> handlers = argsHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, a);
        }
        /// <summary>
        /// Showing leaves Visible unchanged here; the owner's Register is expected to handle
        /// display. Calling it while the owner is null throws NullReferenceException.
        /// </summary>
        public void Show()
        {
            gsxe().Register(this);
        }
        /// <summary>
        /// The timer is stopped first so that a pending auto-hide cannot call Hide again later.
        /// </summary>
        public void Hide()
        {
            StopHideTimer();
            Visible = false;
        }
        /// <summary>
        /// True only when the element was neither hidden within hiddenInterval nor shown within
        /// shownInterval. For example, right after Hide it returns false, and once both intervals
        /// have elapsed it returns true.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool Isx0()
        {
            if (xsxs())
            {
                return false;
            }
            return !OsxW();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool xsxs()
        {
            return global::Shared.Numerics.NumberExtensions.IsWithin(lastHiddenTime, System.DateTime.Now, jsxh());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool OsxW()
        {
            return global::Shared.Numerics.NumberExtensions.IsWithin(lastShownTime, System.DateTime.Now, bsxy());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void QsaZ(System.EventHandler a)
        {
            if (visibleChangedHandlers == null)
            {
                visibleChangedHandlers = new rVz.qVm();
            }
            visibleChangedHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SsaC(System.EventHandler a)
        {
            rVz.qVm handlers = visibleChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        public bool Visible
        {
            get
            {
                return visible;
            }
            set
            {
                // Setting the same value does nothing, so timestamps stay put and no change event
                // is raised.
                if (visible == value)
                {
                    return;
                }
                // Only the timestamp for the new state is updated; the other keeps its earlier
                // value for the Isx0 checks.
                if (value)
                {
                    lastShownTime = System.DateTime.Now;
                }
                else
                {
                    lastHiddenTime = System.DateTime.Now;
                }
                // The field is assigned before handlers run, so a handler that reads Visible sees
                // the new value.
                visible = value;
                rVz.qVm handlers = visibleChangedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Raise(this, System.EventArgs.Empty);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void QsaD(System.EventHandler a)
        {
            if (trackingChangedHandlers == null)
            {
                trackingChangedHandlers = new rVz.qVm();
            }
            trackingChangedHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void rsa7(System.EventHandler a)
        {
            rVz.qVm handlers = trackingChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        /// <summary>
        /// Protected so derived types can also raise the tracking change; zsx4 calls it only on an
        /// actual change.
        /// </summary>
        protected void qsR5(System.EventArgs a)
        {
            rVz.qVm handlers = trackingChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool lsxq()
        {
            return tracking;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void zsx4(bool a)
        {
            // The equality guard means repeated calls with the same value raise no event.
            if (tracking == a)
            {
                return;
            }
            tracking = a;
            qsR5(System.EventArgs.Empty);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool BrisanexR()
        {
            return hostCheck;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Msxx(bool a)
        {
            hostCheck = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool psxi()
        {
            return option;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Wsxg(bool a)
        {
            option = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool Asxk()
        {
            return enabled;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Lsx3(bool a)
        {
            enabled = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public global::Geometry.Vector2D ysxK()
        {
            return location;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void ssxQ(global::Geometry.Vector2D a)
        {
            // Equal locations are ignored, so the location-changed handlers see only real moves.
            if (location == a)
            {
                return;
            }
            location = a;
            rVz.qVm handlers = locationChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, System.EventArgs.Empty);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.StartupLocationMode FsxE()
        {
            return startupLocation;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void FsxI(Quaratia.Platform.StartupLocationMode a)
        {
            startupLocation = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Nullable<global::Quaratia.SizeD> ksxZ()
        {
            return explicitSize;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void KsxC(System.Nullable<global::Quaratia.SizeD> a)
        {
            explicitSize = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public global::Quaratia.SizeD isxD()
        {
            // An explicit size takes priority; when none is set, the content must be non-null or
            // the fallback throws.
            System.Nullable<global::Quaratia.SizeD> size = ksxZ();
            if (size.HasValue)
            {
                return size.GetValueOrDefault();
            }
            return gsxS().Size;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public global::Geometry.Vector2D Csxo()
        {
            // The screen position is computed by the application's services from this instance,
            // not from the location field.
            return AppRuntime.AppHost.Services.tCtn(this);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public gxqi.Qxqy Tsxd()
        {
            // Combines the position from Csxo with the size from isxD, so the rectangle follows
            // both the explicit size and the current content size.
            return new gxqi.Qxqy(Csxo(), isxD());
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool xsxH()
        {
            return allowed;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void esxF(bool a)
        {
            allowed = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public global::Quaratia.RectD brisanex2()
        {
            return factor;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Wsxf(global::Quaratia.RectD a)
        {
            factor = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public GnV.JnP gsxe()
        {
            return owner;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void qsxc(GnV.JnP a)
        {
            // The object casts force a reference comparison, so assigning the same owner again
            // skips the detach and attach steps.
            if ((object)gsxe() == (object)a)
            {
                return;
            }
            // The content is removed from the old owner before the field changes, and added to the
            // new one afterwards. With no content, only the field changes.
            if (owner != null && gsxS() != null)
            {
                owner.ksDI(gsxS());
            }
            owner = a;
            if (owner != null && gsxS() != null)
            {
                owner.csDE(gsxS());
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public GnV.JnP gsxS()
        {
            return content;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void fsxn(GnV.JnP a)
        {
            // Reassigning the current content is ignored, which keeps its event subscriptions from
            // being added twice.
            if ((object)gsxS() == (object)a)
            {
                return;
            }
            if (content != null)
            {
                // Each delegate is built again from the same method and target, so -= removes the
                // subscription that the += below added earlier.
                content.Resize -= new System.EventHandler<Uvp.DvW>(OnContentEvent);
                content.MouseMove -= new System.EventHandler<QvZ.Sv4>(OnContentNotified);
                content.MouseDown -= new System.EventHandler<QvZ.Sv4>(OnContentMouseDown);
                // The old content's PopupTypeSet is cleared and the new content's is set, so only
                // the current content carries the flag.
                content.PopupTypeSet = false;
                if (gsxe() != null)
                {
                    gsxe().ksDI(content);
                }
            }
            content = a;
            // Passing null detaches the old content and leaves the element with no content and no
            // subscriptions.
            if (content == null)
            {
                return;
            }
            content.Resize += new System.EventHandler<Uvp.DvW>(OnContentEvent);
            content.MouseMove += new System.EventHandler<QvZ.Sv4>(OnContentNotified);
            content.MouseDown += new System.EventHandler<QvZ.Sv4>(OnContentMouseDown);
            content.PopupTypeSet = true;
            if (gsxe() != null)
            {
                gsxe().csDE(content);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void usa8(System.EventHandler a)
        {
            if (locationChangedHandlers == null)
            {
                locationChangedHandlers = new rVz.qVm();
            }
            locationChangedHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Esad(System.EventHandler a)
        {
            rVz.qVm handlers = locationChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void zsaH(System.EventHandler a)
        {
            if (contentHandlers == null)
            {
                contentHandlers = new rVz.qVm();
            }
            contentHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void nsaF(System.EventHandler a)
        {
            rVz.qVm handlers = contentHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        /// <summary>
        /// Forwards the content's Resize event to this object's content handlers, with this
        /// instance as sender and the original arguments.
        /// </summary>
        private void OnContentEvent(object a, System.EventArgs b)
        {
            rVz.qVm handlers = contentHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, b);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Usa2(System.EventHandler<QvZ.Sv4> a)
        {
            if (contentNotifyHandlers == null)
            {
                contentNotifyHandlers = new rVz.qVm();
            }
            contentNotifyHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void xsaf(System.EventHandler<QvZ.Sv4> a)
        {
            rVz.qVm handlers = contentNotifyHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        /// <summary>
        /// Forwards the content's MouseMove event with its arguments; the sender becomes this
        /// instance.
        /// </summary>
        private void OnContentNotified(object a, QvZ.Sv4 b)
        {
            rVz.qVm handlers = contentNotifyHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, b);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Gsae(System.EventHandler<QvZ.Sv4> a)
        {
            if (leftMouseDownHandlers == null)
            {
                leftMouseDownHandlers = new rVz.qVm();
            }
            leftMouseDownHandlers.Add(a, true);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void ksac(System.EventHandler<QvZ.Sv4> a)
        {
            rVz.qVm handlers = leftMouseDownHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }
        private void OnContentMouseDown(object a, QvZ.Sv4 b)
        {
            // Only mouse-down events whose button value passes G2e.a2K.Left are forwarded; all
            // others are dropped before the handler list is read.
            if (!G2e.a2K.Left(b.HvP5()))
            {
                return;
            }
            rVz.qVm handlers = leftMouseDownHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, b);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool fsxY()
        {
            return extraFlag;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void osx6(bool a)
        {
            extraFlag = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public GnV.JnP msxp()
        {
            return relatedTarget;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void rsxX(GnV.JnP a)
        {
            relatedTarget = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool asxj()
        {
            return initialFlag;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void WsxL(bool a)
        {
            initialFlag = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool Asaw()
        {
            return defaultFlag;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Asat(bool a)
        {
            defaultFlag = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public object TsaM()
        {
            return tag;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void jsay(object a)
        {
            tag = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public LO1.jO5 lsa0()
        {
            return hideTimer;
        }
        [System.Runtime.CompilerServices.SpecialName]
        private void SetHideTimer(LO1.jO5 a)
        {
            hideTimer = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Hsam(int a)
        {
            StopHideTimer();
            if (a <= 0)
            {
                return;
            }
            // a is in seconds and becomes milliseconds, so Hsam(5) schedules Hide after 5000 ms.
            // The product is computed in int, so a must stay at or below 2,147,483 to keep the
            // millisecond count positive.
            SetHideTimer(AppRuntime.AppHost.TimeoutInvoke(a * 1000, false, new System.EventHandler(OnHideTimerElapsed), wxDc.FxDB.bJku(393648), false));
        }
        private void StopHideTimer()
        {
            if (lsa0() == null)
            {
                return;
            }
            // The handler is detached before Dispose, so a disposed timer cannot call Hide. The
            // timer is then cleared so that lsa0 reports none.
            lsa0().rCGX(new System.EventHandler(OnHideTimerElapsed));
            lsa0().Dispose();
            SetHideTimer(null);
        }
        private void OnHideTimerElapsed(object a, System.EventArgs b)
        {
            // Hide also stops and disposes the timer that triggered this call.
            Hide();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool VsaB()
        {
            // Returns true only when the local flag is set and the application option fCnd returns
            // true.
            if (!queryEnabled)
            {
                return false;
            }
            return AppRuntime.AppHost.Options.fCnd();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void rsaJ(bool a)
        {
            queryEnabled = a;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public System.Nullable<long> psaq()
        {
            return identifier;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void fsa4(System.Nullable<long> a)
        {
            identifier = a;
        }
        public bool msRU(global::Geometry.Vector2D a, bool b)
        {
            // Delegates the point test only when an owner exists and hostCheck is set; otherwise
            // it answers false without consulting fnN.xn3.
            if (gsxe() != null && BrisanexR())
            {
                return fnN.xn3.rsFD(Wgh.zgc.WTqS<GnV.JnP>(gsxe()), a, b);
            }
            return false;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool osaR()
        {
            return closeAllowed;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Psax(bool a)
        {
            closeAllowed = a;
        }
        public bool QsRY(global::Geometry.Vector2D a, bool b)
        {
            // Returns true only when closing is allowed and the point lies outside the editor
            // rectangle; for example, a point inside the editor yields false.
            if (!osaR())
            {
                return false;
            }
            return !ysR6(a, b);
        }
        [System.Runtime.CompilerServices.SpecialName]
        public bool Rsai()
        {
            return suppressed;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void Dsag(bool a)
        {
            suppressed = a;
        }
        public bool ysR6(global::Geometry.Vector2D a, bool b)
        {
            // Each missing link (suppressed, no owner, no host, no editor) makes the test answer
            // false, so QsRY then treats the point as outside the editor. The flag b is not used
            // in this test.
            if (Rsai())
            {
                return false;
            }
            if (gsxe() == null)
            {
                return false;
            }
            tn0.Vnt host = gsxe().Host;
            if (host == null)
            {
                return false;
            }
            FOr.eOI editor = host.FsVc();
            if (editor == null)
            {
                return false;
            }
            gxqi.Qxqy editorRect = editor.EditorRect;
            // The result depends only on whether the editor rectangle contains the point.
            return editorRect.Contains(a);
        }
    }
}
