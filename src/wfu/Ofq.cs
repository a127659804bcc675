using System;
using System.Collections.Generic;
using FxDB = wxDc.FxDB;
using JnP = GnV.JnP;
using SxQx = global::Quaratia.RectD;
using DvW = Uvp.DvW;
using Qxqy = gxqi.Qxqy;
using UxuM = global::Quaratia.SizeD;
using vxqL = global::Geometry.Vector2D;
using Sv4 = QvZ.Sv4;
using gv7 = Cvq.gv7;
using qVm = rVz.qVm;
using kOV = EO3.kOV;
using nOj;

namespace wfu
{
    /// <summary>
    /// Hosts a component in form of fusion component.
    /// </summary>
    public class Ofq : Gnl.Unr
    {
        #region Component
        /// <summary>
        /// The fusion control represents current fusion component.
        /// </summary>
        protected IWindowlessControlHost CsgF;
        /// <summary>
        /// The panel for the fusion component.
        /// </summary>
        protected GOm.vOw wsgV;
        /// <summary>
        /// The value of Content property.
        /// </summary>
        JnP content;
        #endregion

        #region Scroll
        /// <summary>
        /// Whether this panel hosts the content as a container.
        /// </summary>
        bool isContainer;

        /// <summary>
        /// The bottom gap below the fusion component.
        /// </summary>
        SxQx bottom;

        /// <summary>
        /// Handlers of the expanded notification.
        /// </summary>
        qVm expandedHandlers;

        /// <summary>
        /// Whether this panel will be auto resized when the size of child component is changed.
        /// </summary>
        bool autoSize;
        /// <summary>
        /// Whether the content width follows the width of this panel.
        /// </summary>
        bool expandWhenDisplay;

        /// <summary>
        /// Handlers of the <see cref="Scrolled"/> event.
        /// </summary>
        qVm scrolledHandlers;
        #endregion

        /// <summary>
        /// Gets the bottom gap below the fusion component.
        /// </summary>
        public SxQx Lsg0()
        {
            return bottom;
        }
        /// <summary>
        /// Sets the bottom gap below the fusion component.
        /// </summary>
        public void hsgv(SxQx value)
        {
            bottom = value;
        }

        #region Construction
        /// <summary>
        /// Creates a fusion host for toolbox.
        /// </summary>
        public static Ofq nsin(object options, string name = "toolbox")
        {
            // Toolbox hosts have no fixed bottom and are not containers.
            var result = new Ofq(name, false, false, null);
            result.Content = (JnP)options;
            return result;
        }
        /// <summary>
        /// Creates a fusion host for a container.
        /// </summary>
        public static Ofq rsiU(object options, object owner)
        {
            var result = new Ofq(null, false, true, (kOV)owner);
            result.Content = (JnP)options;
            // Container hosts turn auto-size off after the constructor turned it on.
            result.psgq(false);
            return result;
        }
        public override IEnumerable<JnP> nC4T()
        {
            return new JnP[] { Content };
        }
        /// <summary>
        /// A host under the default name with a fixed bottom; subclasses set their own border and
        /// bottom gap afterwards.
        /// </summary>
        public Ofq() : this(null)
        {
        }
        public Ofq(string name, bool fixedBottom = true, bool container = false, kOV owner = null)
        {
            VxDz.txDm.oWct5B();
            wsgV = new GOm.vOw();

            #region content
            isContainer = container;
            // A container host is built around the given owner and takes no name; otherwise the
            // control is created by name, with a fixed default when name is null.
            CsgF = isContainer ? AppRuntime.AppHost.Services.aClL(owner) : AppRuntime.AppHost.Services.tClf<IWindowlessControlHost>(false, name ?? FxDB.bJku(393706), false);
            #endregion

            #region layout
            wsgV.fsOD(CsgF);
            if (fixedBottom)
            {
                hsgv(new SxQx(1d));
                // A fixed bottom reserves a gap of 1 below the fusion panel and draws a single
                // border.
                wsgV.Bounds = ClientRectangle - Lsg0();
                hs7F(Quaratia.Platform.BorderStyle.FixedSingle);
            }
            else
            {
                wsgV.Bounds = ClientRectangle;
            }
            #endregion

            psgq(true);
            AddControl(wsgV, true);
            AttachHostEvents(wsgm());
        }
        #endregion

        #region Host
        /// <summary>
        /// The fusion host control corresponding to it fusion component.
        /// </summary>
        protected tn0.Vnt wsgm()
        {
            return CsgF?.WindowlessControlHost;
        }
        public void TsgB(bool x)
        {
            wsgm().CCEc(x);
        }
        #endregion

        #region Scrolled/Pixel offset
        void AttachHostEvents(tn0.Vnt host)
        {
            if (host == null)
            {
                return;
            }
            host.Scrolled += OnHostScrolled;
            host.Vs2F(OnHostExpanded);
            host.MouseDown += OnHostMouseDown;
        }
        private void OnHostMouseDown(object _, Sv4 e)
        {
            if (e.Mvkh())
            {
                return;
            }
            // The location is translated through PointToHost before the event is offered to Host; the
            // original event is marked handled only if Host handled the copy.
            var event2 = new Sv4(e, PointToHost(e.Location, true));
            Host.lsVy(event2);
            // isVM is only reached when lsVy left the copy unhandled.
            if (!event2.Mvkh())
            {
                Host.isVM(event2);
            }
            e.evkM(event2.Mvkh());
        }
        void DetachHostEvents(tn0.Vnt host)
        {
            if (host == null)
            {
                return;
            }
            host.Gs2V(OnHostExpanded);
            host.Scrolled -= OnHostScrolled;
            host.MouseDown -= OnHostMouseDown;
        }

        /// <summary>
        /// Gets the inner component at the location, falling back to the base lookup.
        /// </summary>
        public override JnP OCGe(ref vxqL location)
        {
            var original = location;
            // The point is moved into the fusion control's coordinates: the panel's location is
            // subtracted and the pixel offset added.
            location = location - wsgV.Location + Isg3();
            JnP component = fnN.xn3.hsFK(wsgm().Hs2M(), location);
            if (component != null)
            {
                return component;
            }
            // On a miss the caller's location is restored, so the base lookup sees the
            // untranslated point.
            location = original;
            return base.OCGe(ref location);
        }
        public override void Dispose()
        {
            // Host events are detached through wsgm() while CsgF is still set, because wsgm()
            // returns null once CsgF is cleared.
            base.Dispose();
            DetachHostEvents(wsgm());

            // Clearing Content goes through the setter, so the old content is unhooked and
            // unregistered from the host.
            Content = null;
            CsgF = null;
            wsgV = null;
            UVw.iVn.lTKe(this);
        }
        #endregion


        #region AutoSize
        /// <summary>
        /// Adds a handler raised when this component is expanded for some changes in child.
        /// </summary>
        public void osgo(EventHandler handler)
        {
            if (expandedHandlers == null)
            {
                expandedHandlers = new qVm();
            }
            // Handlers are kept in a qVm rather than a plain delegate field; the list is created
            // lazily on the first add.
            expandedHandlers.Add(handler, true);
        }
        /// <summary>
        /// Removes a handler of the expanded notification.
        /// </summary>
        public void Fsg8(EventHandler handler)
        {
            expandedHandlers?.Remove(handler);
        }
        void OnExpanded(EventArgs e)
        {
            expandedHandlers?.Raise(this, e);
        }
        void OnHostExpanded(object sender, EventArgs e)
        {
            OnExpanded(EventArgs.Empty);
        }
        protected override void OnResize(DvW e)
        {
            // The fusion panel is resized to the client size minus the bottom gap on every resize.
            wsgV.Bounds = ClientRectangle - Lsg0();
            if (zsgO())
            {
                LayoutContent();
            }
            base.OnResize(e);
        }
        protected override void UCGn(EventArgs e)
        {
            if (zsgO())
            {
                LayoutContent();
            }
            base.UCGn(e);
        }

        /// <summary>
        /// Whether this panel will be auto resized when the size of child component is changed.
        /// </summary>
        public bool Xsgu()
        {
            return autoSize;
        }
        public void psgq(bool value)
        {
            autoSize = value;
        }
        /// <summary>
        /// Whether the content width follows the width of this panel.
        /// </summary>
        public bool zsgO()
        {
            return expandWhenDisplay;
        }
        public void MsgR(bool value)
        {
            expandWhenDisplay = value;
        }
        #endregion



        #region hosted content
        public JnP Content
        {
            get
            {
                return content;
            }
            set
            {
                if (value == this)
                {
                    throw new ArgumentException(FxDB.bJku(393732));
                }
                // Assigning the same content again is a no-op, so handlers are never attached
                // twice to one component.
                if (Content == value) return;

                // The old content is fully unhooked (resize, change, host registration, parent
                // link) before the field is replaced, so it raises nothing into this panel
                // afterwards.
                if (this.Content != null)
                {
                    Content.Resize -= OnContentResized;
                    Content.KeyStroke -= OnContentChanged;
                    var host = wsgm();
                    if (host != null)
                    {
                        host.hsFU(Content, true);
                    }
                    this.Content.Owner = null;
                }

                content = value;
                if (Content != null)
                {
                    wsgm().ksFn(content);
                    jsgZ(Content.Size);
                    Content.Resize += OnContentResized;
                    // Content changes are only forwarded for non-container hosts; a container
                    // never subscribes to OnContentChanged.
                    if (!isContainer)
                    {
                        Content.KeyStroke += OnContentChanged;
                    }
                    Content.SetActive(IsEffectivelyActive());
                    Content.Owner = this;
                }
            }
        }

        /// <summary>
        /// The actual component hosted.
        /// </summary>
        public override JnP FindFocused()
        {
            return Host.Js2G() == this ? this : Content?.FindFocused();
        }

        /// <summary>
        /// Handle the content change normal.
        /// </summary>
        void OnContentChanged(object sender, gv7 e)
        {
            wsgm()?.CsV9(e, this);
            // The change reaches this panel's Host only if the inner host's handling left it
            // unhandled.
            if (!e.rvPx())
            {
                Host?.CsV9(e, this);
            }
        }

        /// <summary>
        /// Update the size when the content is resized.
        /// </summary>
        void OnContentResized(object sender, EventArgs e)
        {
            // When the content follows the panel width, relayout takes precedence and auto-size is
            // not applied.
            if (zsgO())
            {
                LayoutContent();
                return;
            }
            if (Xsgu())
            {
                // The old size is captured before resizing so the resize notification carries both
                // the old and new sizes.
                var size = Size;
                jsgZ(Content.Size);
                OnResize(new DvW(size, Size));
            }
        }

        /// <summary>
        /// used to re-layout the size of the content to the width of this panel.
        /// </summary>
        void LayoutContent()
        {
            var chrome = content as VnM.jni;
            if (chrome != null)
            {
                chrome.BsCV(true);
            }
            double width = Width - (Lsg0().Width);
            // The content is never narrower than the value from isoX() minus the gap. For example,
            // a panel 200 wide with a gap 1 wide and an isoX() of 300 gives a content width of
            // 299, not 199.
            content.Width = System.Math.Max(width, MinimumWidth - (Lsg0().Width));
            if (chrome != null)
            {
                chrome.BsCV(false);
            }
            double height = (content.MinimumHeight);
            // A non-positive measured height leaves the current content height as is.
            if (height > 0)
            {
                content.Height = height;
            }
            // The control is resized to the content after layout, so the panel follows the
            // content's new size.
            jsgZ(Content.Size);
        }
        #endregion

        #region Host
        protected override void BC23(EventArgs e)
        {
            if (Host != null)
            {
                // The host frame is taken from Host when this panel is attached, and reset to null
                // (the desktop frame) by XC2O.
                Csiz(Host.FsVc());
            }
            CsgF.WindowlessControlHost.esVU(this);
            base.BC23(e);
        }
        protected override void XC2O(EventArgs e)
        {
            Csiz(null);
            base.XC2O(e);
        }
        #endregion

        #region frame of host
        /// <summary>
        /// Sets the frame of the host. (null means the desktop frame)
        /// </summary>
        public void Csiz(FOr.eOI host)
        {
            wsgm()?.qsVN(host);
        }
        #endregion

        public override void OnMouseEnter(Sv4 e)
        {
            CsgF.qCGC();
            base.OnMouseEnter(e);
        }
        public override void jCMY(EventArgs e)
        {
            CsgF?.JCGp();
            base.jCMY(e);
        }

        /// <summary>
        /// Gets whether the component is cached for better display performance.
        /// </summary>
        public bool Ksgg()
        {
            return CsgF.DCGo();
        }
        /// <summary>
        /// Sets whether the component is cached for better display performance.
        /// </summary>
        public void BsgP(bool value)
        {
            CsgF.iCGj(value);
        }
        #region Scroll
        /// <summary>
        /// The component is scrolled.
        /// </summary>
        public event EventHandler Scrolled
        {
            add
            {
                if (scrolledHandlers == null)
                {
                    scrolledHandlers = new qVm();
                }
                scrolledHandlers.Add(value, true);
            }
            remove
            {
                scrolledHandlers?.Remove(value);
            }
        }
        void OnScrolled(EventArgs e)
        {
            scrolledHandlers?.Raise(this, e);
        }
        void OnHostScrolled(object sender, EventArgs e)
        {
            OnScrolled(e);
            // Scroll handlers are notified before Invalidate is called.
            Invalidate(false, false);
        }

        protected override void LCRI(EventArgs e)
        {
            if (Content != null)
            {
                // The content is given the current value of os8R() again when LCRI is raised, as
                // the setter does when content is attached.
                Content.SetActive(IsEffectivelyActive());
            }
            base.LCRI(e);
        }

        #region  work with CursorArr
        /// <summary>
        /// Gets the pixel offset of the component. Used for the co-working with CursorArr.
        /// </summary>
        public vxqL Isg3()
        {
            return CsgF.GCG9();
        }
        /// <summary>
        /// Sets the pixel offset of the component. Used for the co-working with CursorArr.
        /// </summary>
        public void fsg1(vxqL offset)
        {
            CsgF.NCGf(offset);
        }
        #endregion

        #endregion
        public void Msgh(Qxqy e)
        {
            wsgm().hsFj(e, false);
        }
        public void XsgM(JnP child)
        {
            wsgm().LsFL(child);
        }

        public UxuM psgQ()
        {
            return CsgF.SCGZ();
        }

        public Qxqy YsgE()
        {
            return wsgm().ss2q();
        }
        public UxuM Tsgl()
        {
            return CsgF.VCGu();
        }
        public void jsgZ(UxuM size)
        {
            CsgF.fCGI(size);
        }
        public bool esgb()
        {
            return CsgF.fCGL();
        }
        public void nsgD(bool x)
        {
            CsgF.BCGK(x);
        }
        public void qsgy()
        {
            CsgF?.qCGC();
        }
        public void xsgT()
        {
            CsgF?.JCGp();
        }
    }
}
