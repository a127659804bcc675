/*
 * Holds the state of an object that is attached to an owner view and wraps a content view:
 * visibility with the time of each change, an active flag, an area, an optional preferred size,
 * several option flags and a user data object. Each event list is a WeakEvent created on the first
 * subscription, so unsubscribing or raising before then does nothing. Setting the content view
 * moves its mouse subscriptions and its registration with the owner view from the old view to the
 * new one, and setting the owner view moves the current content view's registration the same way.
 * Show hands the object to the owner view, while Hide or the optional timer started by sYRX make
 * it invisible. The hit tests combine the intersection flag, the bounds reached from the owner
 * view and the editor rectangle of the owner view's host.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using l50;
using Quaratia.Platform;  
using Quaratia.BL.Shapes;
using Quaratia.Platform.Controls;
using SG6;
using sga;
using rs5;
using UUa;
using e7a;
using irxv;
using B7o;
using B5z;
using eNg;
using Qw3;
using HSN;
using tXX;
using AgV;
using NqC;
using n9z;
using Aco;
using T1B;
using tmX;
using NrVy;
using Lve;
using FHt;
using dhU;
using I2H;
using fxj;
using WAM;
using DrxM;
using MathUtilities;
using vmI;
using hba;
using WeakEvents;
using Qvf;
using ST1;
using De2;
using efm;
using jIU;
using fwa;
using hOX;
using nKk;
using eCj;
using nvS;
using ReS;
using K7T;
using CNj;
using n5B;
using Minoso;
using l6W;
using nrG;
using Rbt;
using kOG;
using bde;
using DhJ;
using Tmp;
using dpC;
using Lzq;
using o15;
using kYO;
using Fvq;
using wXv;
using UBj;
using g2h;
using jkW;
using iw7;
using X9y;
using Kbf;
using jsu;
using Yrf;
using yKm;
using HIC;
using qhY;
using K7Z;
using j17;
using aA3;
using ZYo;
using Igb;
using Ios;
using oAC;
using QZV;
using C9r;
using DWC;
using nWe;
using orl;
using j0x;
using Zbr;
using Geop;
using EventHelpers;
  
namespace nWe
{
    public  class TWr
    {
        private bool isMarked;

        private string identifier;

        private bool isTransient;

        /// <summary>
        /// Set by the Visible setter each time Visible changes to false, and read by tYlv together
        /// with hiddenGracePeriod.
        /// </summary>
        private DateTime lastHiddenTime;

        /// <summary>
        /// Set by the Visible setter each time Visible changes to true, and read by zYlB together
        /// with shownGracePeriod.
        /// </summary>
        private DateTime lastShownTime;

        /// <summary>
        /// Read once in the constructor and never changed afterwards, so a later change at the
        /// source does not reach an object that already exists.
        /// </summary>
        private readonly double hiddenGracePeriod;

        private readonly double shownGracePeriod;

        private WeakEvent primaryHandlers;

        private WeakEvent secondaryHandlers;

        private WeakEvent<B5z.g5l> shapeHandlers;

        private WeakEvent visibleChangedHandlers;

        private bool visible;

        private WeakEvent activeChangedHandlers;

        private bool isActive;

        private bool intersectionEnabled;

        private bool secondaryOption;

        private bool primaryOption;

        private irxv.srxh area;

        private Quaratia.Platform.StartupLocationMode startupLocation;

        public irxv.srxh eYip;

        /// <summary>
        /// When null, nYRR falls back to the content view's Size.
        /// </summary>
        private xrnm.wrnp? preferredSize;

        private bool sizeOption;

        private prKz scale;

        /// <summary>
        /// Holds the content view's registration: cYRs and LYRm keep it registered with whichever
        /// owner view is current.
        /// </summary>
        private kwG ownerView;

        /// <summary>
        /// While set, this view carries the three mouse subscriptions and has its marked state set
        /// to true, and LYRm undoes both when the view is replaced.
        /// </summary>
        private kwG contentView;

        private WeakEvent areaChangedHandlers;

        private WeakEvent mouseLeaveHandlers;

        private WeakEvent mouseEnterHandlers;

        private WeakEvent mouseDownHandlers;

        private bool extraFlag;

        private kwG anchorView;

        private bool addToSelection;

        private bool selectionOption;

        private object userData;

        public  bool OY3O;

        public  double YY32;

        public  double eY3g;

        /// <summary>
        /// Null whenever no timer is pending, because StopHideTimer clears it after disposing it.
        /// </summary>
        private M2U hideTimer;

        public  bool SY3Y;

        public  bool EY3n;

        private bool requiresInformation;

        public  double? YY3I;

        public  bool MY3E;

        private long? sequenceNumber;

        private bool hitTestEnabled;

        private bool skipEditorCheck;


        /// <summary>
        /// Fills in the defaults through the same setters that callers use, and add2Selection goes
        /// straight to the addToSelection flag.
        /// </summary>
        public TWr(bool add2Selection = true): base()
        {
            primaryOption = true;
            eYip = irxv.srxh.BcjK;
            sizeOption = true;
            scale = new prKz(scale: 1);
            hitTestEnabled = true;
            WYRZ(add2Selection);
            jYRw(true);
            // isActive starts false, so this call changes it and raises the active-changed event,
            // but no handler can be subscribed yet, so nobody is notified.
            uYl8(true);
            wYRG(true);
            eYRJ(false);
            // Both timestamps start at the earliest DateTime, which stands for no Visible change
            // yet, and remain so until the first change of Visible.
            lastHiddenTime = DateTime.MinValue;
            lastShownTime = DateTime.MinValue;
            hiddenGracePeriod = hOX.TOf.xqVl();
            shownGracePeriod = hOX.TOf.xqVi();
        }

        public bool zYlh()
        {
            return isMarked;
        }

        public void MYlo(bool value)
        {
            isMarked = value;
        }

        public string RYlf()
        {
            return identifier;
        }

        public void GYlT(string value)
        {
            identifier = value;
        }

        public bool jYlP()
        {
            return isTransient;
        }

        public void kYlW(bool value)
        {
            isTransient = value;
        }

        public double VYlM()
        {
            return hiddenGracePeriod;
        }

        public double jYlH()
        {
            return shownGracePeriod;
        }

        public void OYi2(EventHandler handler)
        {
            if(primaryHandlers == null)
            {
                primaryHandlers = new WeakEvent();
            }
            primaryHandlers.Add(handler, b: true);
        }

        public void oYig(EventHandler handler)
        {
            if( null != primaryHandlers)
            {
                primaryHandlers.Remove(handler);
            }
        }

        public void rYl4(EventArgs args)
        {
            if( null != primaryHandlers)
            {
                primaryHandlers.Raise(this, args);
            }
        }

        public void LYiY(EventHandler handler)
        {
            if(secondaryHandlers == null)
            {
                secondaryHandlers = new WeakEvent();
            }
            secondaryHandlers.Add(handler, b: true);
        }

        public void xYin(EventHandler handler)
        {
            if( null != secondaryHandlers)
            {
                secondaryHandlers.Remove(handler);
            }
        }

        public void dYld(EventArgs args)
        {
            if( null != secondaryHandlers)
            {
                secondaryHandlers.Raise(this, args);
            }
        }

        public void tYiI(EventHandler<g5l> handler)
        {
            if(shapeHandlers == null)
            {
                shapeHandlers = new WeakEvent<g5l>();
            }
            shapeHandlers.Add(handler, b: true);
        }

        public void TYiE(EventHandler<g5l> handler)
        {
            if(shapeHandlers != null)
            {
                shapeHandlers.Remove(handler);
            }
        }

        public void cYlk(g5l args)
        {
            if( null != shapeHandlers)
            {
                shapeHandlers.Raise(this, args);
            }
        }

        /// <summary>
        /// Does not set Visible itself and leaves showing to the owner view's eYUW; with no owner
        /// view the call throws a NullReferenceException.
        /// </summary>
        public void Show()
        {
            zYR6().eYUW(this);
        }

        /// <summary>
        /// The timer is stopped first so that a pending timer cannot call Hide again later, and
        /// setting Visible to false records the time and raises the event only if the object was
        /// visible.
        /// </summary>
        public void Hide()
        {
            StopHideTimer();
            Visible = false;
        }

        /// <summary>
        /// True only when neither the period since the last hide nor the period since the last show
        /// is still running, each judged by IsWithin on the stored time, the current time and the
        /// matching grace period.
        /// </summary>
        public bool jYlD()
        {
            return !tYlv() && !zYlB();
        }

        public bool tYlv()
        {
            // Compares the last hide time with the current time over hiddenGracePeriod.
            return global::MathUtilities.MathExtensions.IsWithin(lastHiddenTime, DateTime.Now, VYlM());
        }

        public bool zYlB()
        {
            // Same check as tYlv, but on the last show time and shownGracePeriod.
            return global::MathUtilities.MathExtensions.IsWithin(lastShownTime, DateTime.Now, jYlH());
        }

        public void bYi1(EventHandler handler)
        {
            if(visibleChangedHandlers == null)
            {
                visibleChangedHandlers = new WeakEvent();
            }
            visibleChangedHandlers.Add(handler, b: true);
        }

        public void XYiu(EventHandler handler)
        {
            if(visibleChangedHandlers != null)
            {
                visibleChangedHandlers.Remove(handler);
            }
        }

        public bool Visible
        {
            get            {
                return visible;
            }
            set            {
                // Assigning the current value does nothing: no timestamp is taken and no event is
                // raised.
                if(visible != value)
                {
                    // The timestamp is stored before the flag changes and the event is raised, so
                    // handlers already see the new time through tYlv and zYlB.
                    if(value)
                    {
                        lastShownTime = DateTime.Now;
                    }
                    else
                    {
                        lastHiddenTime = DateTime.Now;
                    }
                    visible = value;
                    // The event list is read into a local once, so the null check and the Raise
                    // call act on the same object.
                    WeakEvent h = visibleChangedHandlers;
                    if(h != null)
                    {
                        h.Raise(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        public void RYiR(EventHandler handler)
        {
            if(activeChangedHandlers == null)
            {
                activeChangedHandlers = new WeakEvent();
            }
            activeChangedHandlers.Add(handler, b: true);
        }

        public void GYii(EventHandler handler)
        {
            if( null != activeChangedHandlers)
            {
                activeChangedHandlers.Remove(handler);
            }
        }

        protected void JYlA(EventArgs args)
        {
            if( null != activeChangedHandlers)
            {
                activeChangedHandlers.Raise(this, args);
            }
        }

        public bool wYlC()
        {
            return isActive;
        }

        /// <summary>
        /// Raises the active-changed event only when the value really changes, so setting the same
        /// value twice notifies once.
        /// </summary>
        public void uYl8(bool value)
        {
            if(isActive != value)
            {
                isActive = value;
                JYlA(EventArgs.Empty);
            }
        }

        public bool iYlz()
        {
            return intersectionEnabled;
        }

        public void IYRr(bool value)
        {
            intersectionEnabled = value;
        }

        public bool uYR7()
        {
            return secondaryOption;
        }

        public void wYRG(bool value)
        {
            secondaryOption = value;
        }

        public bool oYR2()
        {
            return primaryOption;
        }

        public void fYRg(bool value)
        {
            primaryOption = value;
        }

        public irxv.srxh oYRY()
        {
            return area;
        }

        /// <summary>
        /// Changes are detected with the inequality of srxh, and only a real change raises the
        /// area-changed event, the only place where that event is raised.
        /// </summary>
        public void RYRn(irxv.srxh value)
        {
            if(area != value)
            {
                area = value;
                WeakEvent r = areaChangedHandlers;
                if(r != null)
                {
                    r.Raise(this, System.EventArgs.Empty);
                }
            }
        }

        public Quaratia.Platform.StartupLocationMode vYRI()
        {
            return startupLocation;
        }

        public void nYRE(Quaratia.Platform.StartupLocationMode value)
        {
            startupLocation = value;
        }

        public xrnm.wrnp? rYR1()
        {
            return preferredSize;
        }

        public void sYRu(xrnm.wrnp? value)
        {
            preferredSize = value;
        }

        /// <summary>
        /// The preferred size wins when set; otherwise the content view's Size is used, which
        /// throws if no content view is set either.
        /// </summary>
        public xrnm.wrnp nYRR()
        {
            xrnm.wrnp? size = rYR1();
            if(size.HasValue)
            {
                return size.GetValueOrDefault();
            }
            return cYR9().Size;
        }

        /// <summary>
        /// The location is not stored here but taken each time from B7o.O78.jq5V().vFRX, which is
        /// given this object.
        /// </summary>
        public irxv.srxh sYR3()
        {
            return B7o.O78.jq5V().vFRX(this);
        }

        /// <summary>
        /// Combines the location from sYR3 with the size from nYRR, so it inherits both their
        /// dependencies.
        /// </summary>
        public prxs zYRS()
        {
            return new prxs(this.sYR3(), this.nYRR());
        }

        public bool DYRy()
        {
            return sizeOption;
        }

        public void eYRJ(bool value)
        {
            sizeOption = value;
        }

        public prKz DYRd()
        {
            return scale;
        }

        public void QYRk(prKz value)
        {
            scale = value;
        }

        public kwG zYR6()
        {
            return ownerView;
        }

        /// <summary>
        /// The content view is taken off the old owner with rYmN before the field changes and added
        /// to the new owner with oYmb afterwards; with no content view neither call is made.
        /// </summary>
        public void cYRs(kwG value)
        {
            if(ownerView != value)
            {
                if(ownerView != null)
                {
                    if(cYR9() != null)
                    {
                        ownerView.rYmN(cYR9());
                    }
                }
                ownerView = value;
                if(ownerView != null)
                {
                    if(cYR9() != null)
                    {
                        ownerView.oYmb(cYR9());
                    }
                }
            }
        }

        public kwG cYR9()
        {
            return contentView;
        }

        /// <summary>
        /// Old view first: the three mouse handlers are removed, its marked state is cleared and it
        /// is taken off the owner view, then the same steps are reversed for the new view.
        /// </summary>
        public void LYRm(kwG value)
        {
            if(contentView != value)
            {
                if(contentView != null)
                {
                    // The handlers are removed through new delegate instances, which works because
                    // delegates over the same target and method compare equal.
                    contentView.GYhS(new System.EventHandler<e7a.X7Z>(OnContentMouseLeave));
                    contentView.EYhD(new System.EventHandler<K7T.C7v>(OnContentMouseEnter));
                    contentView.MouseDown -= new System.EventHandler<K7T.C7v>(OnContentMouseDown);
                    contentView.SetMarkedState(false);
                    // Together with cYRs, this keeps the content view registered with the current
                    // owner whichever of the two is set first.
                    if(zYR6() != null)
                    {
                        zYR6().rYmN(contentView);
                    }
                }
                contentView = value;
                if(contentView != null)
                {
                    contentView.iYhF(new System.EventHandler<e7a.X7Z>(OnContentMouseLeave));
                    contentView.HYhV(new System.EventHandler<K7T.C7v>(OnContentMouseEnter));
                    contentView.MouseDown += new System.EventHandler<K7T.C7v>(OnContentMouseDown);
                    contentView.SetMarkedState(true);
                    if(zYR6() != null)
                    {
                        zYR6().oYmb(contentView);
                    }
                }
            }
        }

        public void bYiF(EventHandler handler)
        {
            if(areaChangedHandlers == null)
            {
                areaChangedHandlers = new WeakEvent();
            }
            areaChangedHandlers.Add(handler, b: true);
        }

        public void iYiS(EventHandler handler)
        {
            if(areaChangedHandlers != null)
            {
                areaChangedHandlers.Remove(handler);
            }
        }

        public void UYiy(EventHandler handler)
        {
            if(mouseLeaveHandlers == null)
            {
                mouseLeaveHandlers = new WeakEvent();
            }
            mouseLeaveHandlers.Add(handler, b: true);
        }

        public void AYiJ(EventHandler handler)
        {
            if(mouseLeaveHandlers != null)
            {
                mouseLeaveHandlers.Remove(handler);
            }
        }

        /// <summary>
        /// Forwards the content view's event with this object as sender, so subscribers never see
        /// the content view itself.
        /// </summary>
        private void OnContentMouseLeave(object sender, EventArgs args)
        {
            if( null != mouseLeaveHandlers)
            {
                mouseLeaveHandlers.Raise(this, args);
            }
        }

        public void eYid(EventHandler<C7v> handler)
        {
            if(mouseEnterHandlers == null)
            {
                mouseEnterHandlers = new WeakEvent();
            }
            mouseEnterHandlers.Add(handler, b: true);
        }

        public void nYik(EventHandler<C7v> handler)
        {
            if(mouseEnterHandlers != null)
            {
                mouseEnterHandlers.Remove(handler);
            }
        }

        private void OnContentMouseEnter(object sender, C7v args)
        {
            if( null != mouseEnterHandlers)
            {
                mouseEnterHandlers.Raise(this, args);
            }
        }

        public void tYi6(EventHandler<C7v> handler)
        {
            if(mouseDownHandlers == null)
            {
                mouseDownHandlers = new WeakEvent();
            }
            mouseDownHandlers.Add(handler, b: true);
        }

        public void lYis(EventHandler<C7v> handler)
        {
            if(mouseDownHandlers != null)
            {
                mouseDownHandlers.Remove(handler);
            }
        }

        /// <summary>
        /// The event is passed on only when l50.i5Q.Left returns true for args.CqSd(); any other
        /// press is ignored here.
        /// </summary>
        private void OnContentMouseDown(object sender, C7v args)
        {
            if(l50.i5Q.Left(args.CqSd()))
            {
                if( null != mouseDownHandlers)
                {
                    mouseDownHandlers.Raise(this, args);
                }
            }
        }

        public bool OYRQ()
        {
            return extraFlag;
        }

        public void PYRL(bool value)
        {
            extraFlag = value;
        }

        public kwG gYRo()
        {
            return anchorView;
        }

        public void DYRK(kwG value)
        {
            anchorView = value;
        }

        public bool CYRT()
        {
            return addToSelection;
        }

        public void WYRZ(bool value)
        {
            addToSelection = value;
        }

        public bool WYRW()
        {
            return selectionOption;
        }

        public void jYRw(bool value)
        {
            selectionOption = value;
        }

        public object CYRa()
        {
            return userData;
        }

        public void nYRH(object value)
        {
            userData = value;
        }

        public M2U qYRD()
        {
            return hideTimer;
        }

        private void SetHideTimer(M2U value)
        {
            hideTimer = value;
        }

        /// <summary>
        /// Any running timer is stopped first, so a call with zero or a negative number only
        /// cancels it; a positive count is turned into milliseconds, for example 5 into 5000.
        /// </summary>
        public void sYRX(int seconds)
        {
            StopHideTimer();
            if(seconds > 0)
            {
                // When the timer elapses, OnHideTimerElapsed calls Hide, which in turn stops and
                // disposes this timer.
                SetHideTimer(B7o.O78.pq5x(seconds * 1000, false, new EventHandler(OnHideTimerElapsed), "ExportDummy", false));
            }
        }

        /// <summary>
        /// Unsubscribes the elapsed handler before disposing the timer and then clears the field,
        /// so a second call finds nothing and returns at once.
        /// </summary>
        private void StopHideTimer()
        {
            if(qYRD() != null)
            {
                qYRD().bFxY(new System.EventHandler(OnHideTimerElapsed));
                qYRD().Dispose();
                SetHideTimer(null);
            }
        }

        private void OnHideTimerElapsed(object sender, EventArgs args)
        {
            Hide();
        }

        public bool mYRb()
        {
            // Because of short-circuiting, B7o.O78.Information.jFAz is called only when
            // requiresInformation is true.
            return requiresInformation && B7o.O78.Information.jFAz();
        }

        public void UYRN(bool value)
        {
            requiresInformation = value;
        }

        public long? oYRC()
        {
            return sequenceNumber;
        }

        public void pYR8(long? value)
        {
            sequenceNumber = value;
        }

        /// <summary>
        /// False at once when there is no owner view or the intersection flag is off; otherwise the
        /// owner view, converted by FHt.jHD.B2eT&lt;kwG&gt;, is passed with the rectangle to
        /// AnyBoundsContain.
        /// </summary>
        public bool eYlU(irxv.srxh rect, bool considerSplit)
        {
            bool intersects = zYR6() != null && iYlz() && Quaratia.Platform.Controls.ControlExtensions.AnyBoundsContain(FHt.jHD.B2eT<kwG>(zYR6()), rect, considerSplit);
            return intersects;
        }

        public bool YYRz()
        {
            return hitTestEnabled;
        }

        public void LYir(bool value)
        {
            hitTestEnabled = value;
        }

        /// <summary>
        /// Hit testing is allowed only when it is enabled and rYlL does not find the rectangle
        /// inside the editor rectangle.
        /// </summary>
        public bool BYlQ(irxv.srxh rect, bool considerSplit)
        {
            return YYRz() && !rYlL(rect, considerSplit);
        }

        public bool GYi7()
        {
            return skipEditorCheck;
        }

        public void aYiG(bool value)
        {
            skipEditorCheck = value;
        }

        /// <summary>
        /// Each missing link, from the skip flag through the owner view, its host and the host's
        /// editor, makes the result false, so only a present editor whose EditorRect contains the
        /// rectangle gives true.
        /// </summary>
        public bool rYlL(irxv.srxh rect, bool considerSplit)
        {
            if(GYi7())
            {
                return false;
            }
            if(zYR6() == null)
            {
                return false;
            }
            iw7.tw5 host = zYR6().Host;
            if(host == null)
            {
                return false;
            }
            n2u.w26 editor = host.PYZE();
            if(editor == null)
            {
                return false;
            }
            prxs editorRect = editor.EditorRect;
            return editorRect.Contains(rect);
        }

    }

}
