/*
 * Manages the single hover tooltip shared by all elements, and keeps per-element handler lists
 * behind their input, focus, layout and value notifications. One static timer drives the tooltip
 * in two phases. While no tooltip is shown, it waits out the hovered element's delay and then
 * shows the tooltip. While a tooltip is shown, it counts down the display duration and then hides
 * it. Static fields hold the hovered element, whether its tooltip is visible, and when the last
 * visible tooltip was hidden, so that moving quickly between elements can skip the delay. Each
 * event is backed by an observer list that is created on the first subscription; removing or
 * raising before then does nothing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Runtime;
using System.Xml.Linq;
using System.Drawing;
using MServ;
using System.Security.Permissions;
using ICSharpCode.SharpZipLib.Zip;
using Wintellect.PowerCollections;
using System;
using Newtonsoft.Json.Converters;
using System.IO.Pipes;
using System.Configuration.Assemblies;
using System.Drawing.Design;

namespace QuaratiaRP
{
    public partial class Element : IDisposable
    {
        #region static mouse hover
        /// <summary>
        /// Timer tick handler; what a tick means depends on aOjP. If a tooltip is visible, its
        /// display duration has run out, so clearing the hovered element hides it. That clear
        /// stamps bOj6 with the current time, so bOj6 is then reset to MinValue; without the reset,
        /// the next hover within 500 ms would skip its delay. Otherwise the hover delay has run out
        /// and the tooltip is shown.
        /// </summary>
        static void OnTooltipTimer(object sender, EventArgs e)
        {
            if (aOjP)
            {
                MouseHoveringElement = null;
                bOj6 = DateTime.MinValue;
            }
            else
            {
                ShowElementMouseHover();
            }
        }

        /// <summary>
        /// Walks from the given element up through GetParentElement until it finds one with a
        /// non-empty ToolTip, so hovering a child with no text of its own shows its ancestor's
        /// tooltip. If no element in the chain has one, a ends as null and the hover is cleared.
        /// </summary>
        public static void OnMouseHover(object a)
        {
            while (a != null)
            {
                if (!string.IsNullOrEmpty((a as Element).ToolTip))
                    break;
                a = (a as Element).GetParentElement();
            }
            MouseHoveringElement = (Element)a;
        }

        /// <summary>
        /// Hides the tooltip if it is visible, then shows it again for the same element. This picks
        /// up the element's current ToolTip text and location and restarts the duration countdown,
        /// with no hover delay.
        /// </summary>
        public static void RefreshMouseHover()
        {
            StopMouseHover();
            ShowElementMouseHover();
        }

        /// <summary>
        /// The setter is the one place that decides when a tooltip appears. Assigning the same
        /// element again is ignored, so repeated hover notifications for one element don't restart
        /// the timer.
        /// </summary>
        private static Element MouseHoveringElement
        {
            get
            {
                return yOjR;
            }
            set
            {
                if (yOjR == value)
                    return;

                // The old tooltip must be hidden before yOjR changes, because StopMouseHover hides
                // it through the current element's Host.
                StopMouseHover();
                yOjR = value;
                // Cancels any pending delay or duration countdown that belonged to the previous
                // element.
                yOja.Stop();

                // Within 500 ms of a visible tooltip being hidden, the new one is shown at once.
                // For example, leaving a tooltipped element at time T and entering a neighbour at
                // T+200 ms shows the neighbour's tooltip immediately. When the new element is
                // null, ShowElementMouseHover just returns. A bOj6 of MinValue makes the
                // difference huge, so this branch is skipped.
                if ((DateTime.Now - bOj6).TotalMilliseconds < 500)
                {
                    ShowElementMouseHover();
                    return;
                }

                if (yOjR == null)
                    return;

                // A delay of 0 shows the tooltip immediately. A negative delay sets the interval
                // to int.MaxValue ms, about 24.8 days, so in practice the tooltip never appears. A
                // positive delay is truncated to whole milliseconds, e.g. 750.9 becomes 750.
                double delay = yOjR.GetMouseHoverDelay();
                if (delay == 0)
                {
                    ShowElementMouseHover();
                    return;
                }
                yOja.Interval = delay < 0 ? int.MaxValue : (int)delay;
                yOja.Start();
            }
        }

        /// <summary>
        /// Acts only while a tooltip is actually visible. The time stamped into bOj6 here is what
        /// the setter's 500 ms quick-switch check compares against.
        /// </summary>
        static void StopMouseHover()
        {
            if (yOjR == null || !aOjP)
                return;

            yOjR.Host.StopHover();
            aOjP = false;
            bOj6 = DateTime.Now;
        }

        static void ShowElementMouseHover()
        {
            if (yOjR == null)
                return;

            // The position comes from the element's own GetLocationForMouseHover, given WOjC,
            // shifted by the shared ElementSelectionPanel tooltip offset.
            var location = yOjR.GetLocationForMouseHover(WOjC);
            yOjR.Host.ShowHover(
                yOjR, location + ElementSelectionPanel.ToolTipOffset,
                yOjR.ToolTip);
            // aOjP must be set here so that the next timer tick is read as the end of the display
            // duration, not as the end of a hover delay.
            aOjP = true;
            yOja.Stop();

            // A positive duration arms the timer to hide the tooltip later. Zero or a negative
            // value leaves the tooltip up until the hovered element changes or is cleared.
            double duration = yOjR.GetMouseHoverDuration();
            if (duration > 0)
            {
                yOja.Interval = (int)duration;
                yOja.Start();
            }
        }
        #endregion

        /// <summary>
        /// Observer lists are created lazily on the first subscription, so an element with no
        /// listeners allocates nothing for that event. Every Add method below repeats this pattern
        /// with its own field.
        /// </summary>
        public void AddMouseLeave(EventHandler a)
        {
            if (BOj5 == null)
                BOj5 = new ObserverList();
            BOj5.Add(a, true);
        }
        /// <summary>
        /// Removing a handler before any Add is a no-op rather than an error, because the list
        /// field is still null. Every Remove method below behaves the same way.
        /// </summary>
        public void RemoveMouseLeave(EventHandler a)
        {
            var observerList = this.BOj5;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddLocationChanged(EventHandler a)
        {
            if (this.uOj4 == null)
            {
                this.uOj4 = new ObserverList();
            }
            this.uOj4.Add(a, true);
        }
        public void RemoveLocationChanged(EventHandler a)
        {
            var observerList = this.uOj4;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        /// <summary>
        /// Size and position subscriptions use EventObserverList with a typed payload, so handlers
        /// receive the new value as the argument. Argument-less notifications use the plain
        /// ObserverList instead.
        /// </summary>
        public void AddSize(EventHandler<Size> a)
        {
            if (this.TOj8 == null)
            {
                this.TOj8 = new EventObserverList<Size>();
            }
            this.TOj8.Add(a, true);
        }
        public void RemoveSize(EventHandler<Size> a)
        {
            var observerList = this.TOj8;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddGotFocus(EventHandler a)
        {
            if (this.LOjJ == null)
            {
                this.LOjJ = new ObserverList();
            }
            this.LOjJ.Add(a, true);
        }
        public void RemoveGotFocus(EventHandler a)
        {
            var observerList = this.LOjJ;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddLostFocus(EventHandler a)
        {
            if (this.tOj2 == null)
            {
                this.tOj2 = new ObserverList();
            }
            this.tOj2.Add(a, true);
        }
        public void RemoveLostFocus(EventHandler a)
        {
            var observerList = this.tOj2;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddClose(EventHandler a)
        {
            if (this.lOjp == null)
            {
                this.lOjp = new ObserverList();
            }
            this.lOjp.Add(a, true);
        }
        public void RemoveClose(EventHandler a)
        {
            var observerList = this.lOjp;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddValueChanged(EventHandler a)
        {
            if (this.lOjz == null)
            {
                this.lOjz = new ObserverList();
            }
            this.lOjz.Add(a, true);
        }
        public void RemoveValueChanged(EventHandler a)
        {
            var observerList = this.lOjz;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddPositionChanged(EventHandler<System.Drawing.Point> a)
        {
            if (this.wObx == null)
            {
                this.wObx = new EventObserverList<System.Drawing.Point>();
            }
            this.wObx.Add(a, true);
        }
        public void RemovePositionChanged(EventHandler<System.Drawing.Point> a)
        {
            var observerList = this.wObx;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddPositionChanging(EventHandler<System.Drawing.Point> a)
        {
            if (this.KObr == null)
            {
                this.KObr = new EventObserverList<System.Drawing.Point>();
            }
            this.KObr.Add(a, true);
        }
        public void RemovePositionChanging(EventHandler<System.Drawing.Point> a)
        {
            var observerList = this.KObr;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddYMLChanged(EventHandler<YMLData> a)
        {
            if (this.hObg == null)
            {
                this.hObg = new EventObserverList<YMLData>();
            }
            this.hObg.Add(a, true);
        }
        public void RemoveYMLChanged(EventHandler<YMLData> a)
        {
            var observerList = this.hObg;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }

        /// <summary>
        /// MouseDown is a real event whose custom accessors sit over the same lazily created list,
        /// so += and -= follow the same rules as the Add and Remove methods.
        /// </summary>
        public event EventHandler<MouseEventArgs> MouseDown
        {
            add
            {
                if (this.RObN == null)
                {
                    this.RObN = new EventObserverList<MouseEventArgs>();
                }
                this.RObN.Add(value, true);
            }
            remove
            {
                var observerList = this.RObN;
                if (observerList == null)
                {
                    return;
                }
                observerList.Remove(value);
            }
        }
        public void AddMouseMove(EventHandler<MouseEventArgs> a)
        {
            if (this.mObc == null)
            {
                this.mObc = new EventObserverList<MouseEventArgs>();
            }
            this.mObc.Add(a, true);
        }
        public void RemoveMouseMove(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.mObc;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddMouseUp(EventHandler<MouseEventArgs> a)
        {
            if (this.gObV == null)
            {
                this.gObV = new EventObserverList<MouseEventArgs>();
            }
            this.gObV.Add(a, true);
        }
        public void RemoveMouseUp(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.gObV;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddKeyDown(EventHandler<MouseEventArgs> a)
        {
            if (this.HObI == null)
            {
                this.HObI = new EventObserverList<MouseEventArgs>();
            }
            this.HObI.Add(a, true);
        }
        public void RemoveKeyDown(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.HObI;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddPreviewKeyDown(EventHandler<MouseEventArgs> a)
        {
            if (this.oOby == null)
            {
                this.oOby = new EventObserverList<MouseEventArgs>();
            }
            this.oOby.Add(a, true);
        }
        public void RemovePreviewKeyDown(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.oOby;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddKeyUp(EventHandler<MouseEventArgs> a)
        {
            if (this.SOb1 == null)
            {
                this.SOb1 = new EventObserverList<MouseEventArgs>();
            }
            this.SOb1.Add(a, true);
        }
        public void RemoveKeyUp(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.SOb1;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddKeyPress(EventHandler<MouseEventArgs> a)
        {
            if (this.rObU == null)
            {
                this.rObU = new EventObserverList<MouseEventArgs>();
            }
            this.rObU.Add(a, true);
        }
        public void RemoveKeyPress(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.rObU;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddMouseEnter(EventHandler a)
        {
            if (this.tObO == null)
            {
                this.tObO = new ObserverList();
            }
            this.tObO.Add(a, true);
        }
        public void RemoveMouseEnter(EventHandler a)
        {
            var observerList = this.tObO;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddMouseDoubleClick(EventHandler<MouseEventArgs> a)
        {
            if (this.xObA == null)
            {
                this.xObA = new EventObserverList<MouseEventArgs>();
            }
            this.xObA.Add(a, true);
        }
        public void RemoveMouseDoubleClick(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.xObA;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddDragDropping(EventHandler<MouseEventArgs> a)
        {
            if (this.UObM == null)
            {
                this.UObM = new EventObserverList<MouseEventArgs>();
            }
            this.UObM.Add(a, true);
        }
        public void RemoveDragDropping(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.UObM;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddDragOvering(EventHandler<MouseEventArgs> a)
        {
            if (this.WObq == null)
            {
                this.WObq = new EventObserverList<MouseEventArgs>();
            }
            this.WObq.Add(a, true);
        }
        public void RemoveDragOvering(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.WObq;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddDragEntering(EventHandler<MouseEventArgs> a)
        {
            if (this.tObL == null)
            {
                this.tObL = new EventObserverList<MouseEventArgs>();
            }
            this.tObL.Add(a, true);
        }
        public void RemoveDragEntering(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.tObL;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddDragLeaving(EventHandler<MouseEventArgs> a)
        {
            if (this.BObF == null)
            {
                this.BObF = new EventObserverList<MouseEventArgs>();
            }
            this.BObF.Add(a, true);
        }
        public void RemoveDragLeaving(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.BObF;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }
        public void AddDragDrop(EventHandler<MouseEventArgs> a)
        {
            if (this.iObs == null)
            {
                this.iObs = new EventObserverList<MouseEventArgs>();
            }
            this.iObs.Add(a, true);
        }
        public void RemoveDragDrop(EventHandler<MouseEventArgs> a)
        {
            var observerList = this.iObs;
            if (observerList == null)
            {
                return;
            }
            observerList.Remove(a);
        }

        /// <summary>
        /// Each raise method returns quietly when nobody has subscribed. Otherwise it notifies its
        /// list with this element as the sender. Overrides that skip the base call also skip
        /// notifying subscribers.
        /// </summary>
        protected internal virtual void OnMouseLeave(EventArgs a)
        {
            if (this.BOj5 == null)
            {
                return;
            }
            this.BOj5.Notify(this, a);
        }
        protected virtual void OnLocationChanged(EventArgs a)
        {
            if (this.uOj4 == null)
            {
                return;
            }
            this.uOj4.Notify(this, a);
        }
        /// <summary>
        /// Passes the new Size straight to the handlers added through AddSize.
        /// </summary>
        protected virtual void OnResize(Size a)
        {
            if (this.TOj8 == null)
            {
                return;
            }
            this.TOj8.Notify(this, a);
        }
        protected virtual void OnGotFocus(EventArgs a)
        {
            if (this.LOjJ != null)
            {
                this.LOjJ.Notify(this, a);
            }
        }
        protected virtual void OnClose(EventArgs a)
        {
            if (this.lOjz == null)
            {
                return;
            }
            this.lOjz.Notify(this, a);
        }
        /// <summary>
        /// Copies the field into a local before the null check, then notifies through that local.
        /// </summary>
        protected virtual void OnPositionChanged(Point a)
        {
            var observerList = this.wObx;
            if (observerList == null)
            {
                return;
            }
            observerList.Notify(this, a);
        }
        protected virtual void OnPositionChanging(Point a)
        {
            if (this.KObr == null)
            {
                return;
            }
            this.KObr.Notify(this, a);
        }
        /// <summary>
        /// This raise method is public, unlike the others here, so code outside the element's class
        /// hierarchy can push a mouse-down to the handlers subscribed to MouseDown.
        /// </summary>
        public virtual void OnMouseDown(MouseEventArgs a)
        {
            if (this.RObN == null)
            {
                return;
            }
            this.RObN.Notify(this, a);
        }
    }
}
