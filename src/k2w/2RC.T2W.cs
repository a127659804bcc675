/*
 * Hosts a single target object and keeps it registered with the control's Host while both exist,
 * forwarding focus changes, key input and layout changes to that Host. UYuR is the only place the
 * target changes: it unregisters, detaches and disposes the old target, attaches the new one, then
 * registers again. Registration also follows the control's lifecycle, happening in MFdD and being
 * undone in OFd9. All input paths pass through ShouldHandleInput, which the target can use to make
 * the control skip one input call.
 */
using System;

namespace k2w
{
    public sealed class T2W : Qw3.kwG
    {
        /// <summary>
        /// Owned target: when it is replaced or the control is disposed, UYuR detaches it with
        /// sFSv(null) and disposes it.
        /// </summary>
        private R2e.t2r target;
        /// <summary>
        /// True only between a completed Register and the next Unregister, so neither Host call is
        /// made twice.
        /// </summary>
        private bool isRegistered;
        private WeakEvents.WeakEvent<f5i.F5X> firstInputEvent;
        private WeakEvents.WeakEvent<f5i.F5X> secondInputEvent;
        /// <summary>
        /// Changed only through SetSuppressInput, which Register hands to DisposableAction.Set
        /// around Host.XYTB; while true, every input path returns early.
        /// </summary>
        private bool suppressInput;

        /// <summary>
        /// Base disposal runs first, then the debug print. UYuR(null) then unregisters from the
        /// Host and disposes the owned target.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            OXk.DebugSettings.Print(fraD.xraI.qESJ(393462), new object[] { this, target });
            UYuR(null);
        }

        public R2e.t2r qYul()
        {
            return target;
        }

        /// <summary>
        /// Setting the same reference again does nothing, so the current target is not disposed.
        /// Unregister must run while the old target is still stored, because it returns early when
        /// the target is null.
        /// </summary>
        public void UYuR(R2e.t2r value)
        {
            if ((object)target == (object)value)
            {
                return;
            }
            Unregister();
            if (target != null)
            {
                target.sFSv(null);
                target.Dispose();
            }
            target = value;
            if (target != null)
            {
                target.sFSv(this);
            }
            Register();
        }

        /// <summary>
        /// Without a target, input is always handled. When the target's uFSj() is true, that input
        /// is dropped and the flag is cleared with pFS8(false). Only one call is skipped: two
        /// inputs in a row give false, then true.
        /// </summary>
        private bool ShouldHandleInput()
        {
            if (suppressInput)
            {
                return false;
            }
            if (qYul() == null)
            {
                return true;
            }
            if (!qYul().uFSj())
            {
                return true;
            }
            qYul().pFS8(false);
            return false;
        }

        /// <summary>
        /// The Host is told this control holds focus before the local OnGotFocus runs.
        /// </summary>
        public void VYu7(EventArgs e)
        {
            if (!ShouldHandleInput())
            {
                return;
            }
            iw7.tw5 host = Host;
            if (host != null)
            {
                host.pYTX(this);
            }
            OnGotFocus(e);
        }

        /// <summary>
        /// Mirrors VYu7: the Host's focus record is cleared with null before cFNk runs.
        /// </summary>
        public void eYuG(EventArgs e)
        {
            if (!ShouldHandleInput())
            {
                return;
            }
            iw7.tw5 host = Host;
            if (host != null)
            {
                host.pYTX(null);
            }
            cFNk(e);
        }

        /// <summary>
        /// The weak event is created on first subscription, so raising or removing before any Add
        /// is a no-op.
        /// </summary>
        public void XYu4(EventHandler<f5i.F5X> handler)
        {
            if (firstInputEvent == null)
            {
                firstInputEvent = new WeakEvents.WeakEvent<f5i.F5X>();
            }
            firstInputEvent.Add(handler, true);
        }

        public void VYud(EventHandler<f5i.F5X> handler)
        {
            WeakEvents.WeakEvent<f5i.F5X> handlers = firstInputEvent;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        /// <summary>
        /// Raised only when ShouldHandleInput allows it, so a drop requested by the target silences
        /// these handlers for that call.
        /// </summary>
        public void wYuO(f5i.F5X args)
        {
            if (!ShouldHandleInput())
            {
                return;
            }
            WeakEvents.WeakEvent<f5i.F5X> handlers = firstInputEvent;
            if (handlers != null)
            {
                handlers.Raise(this, args);
            }
        }

        public void CYuA(EventHandler<f5i.F5X> handler)
        {
            if (secondInputEvent == null)
            {
                secondInputEvent = new WeakEvents.WeakEvent<f5i.F5X>();
            }
            secondInputEvent.Add(handler, true);
        }

        public void VYu6(EventHandler<f5i.F5X> handler)
        {
            WeakEvents.WeakEvent<f5i.F5X> handlers = secondInputEvent;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(handler);
        }

        public void FYu2(f5i.F5X args)
        {
            if (!ShouldHandleInput())
            {
                return;
            }
            WeakEvents.WeakEvent<f5i.F5X> handlers = secondInputEvent;
            if (handlers != null)
            {
                handlers.Raise(this, args);
            }
        }

        /// <summary>
        /// Requires a Host; there is no null check here.
        /// </summary>
        public void hYug(P7V.y7K keyInfo)
        {
            Host.eYZO(keyInfo, this);
        }

        /// <summary>
        /// Sends the Host a key carrying only the Control, Alt and Shift modifiers currently held
        /// and a '\0' character, so the Host sees a modifier-only key change.
        /// </summary>
        public void aYuq()
        {
            Quaratia.Constants.AxKeys keys = Quaratia.Constants.AxKeys.None;
            keys = Dix.KeyExtensions.SetModifiers(keys, Quaratia.Constants.AxKeys.Control, Dix.KeyExtensions.HasControl(B7o.O78.jq5V().TFR2()));
            keys = Dix.KeyExtensions.SetModifiers(keys, Quaratia.Constants.AxKeys.Alt, Dix.KeyExtensions.HasAlt(B7o.O78.jq5V().TFR2()));
            keys = Dix.KeyExtensions.SetModifiers(keys, Quaratia.Constants.AxKeys.Shift, Dix.KeyExtensions.HasShift(B7o.O78.jq5V().TFR2()));
            Host.zYZG(new P7V.y7K(keys, new char?('\0')), this);
        }

        public void bYuY(c7p.z7M args)
        {
            lFje(args);
        }

        public void oYun(P7V.y7K keyInfo)
        {
            Host.UYZj(keyInfo);
        }

        /// <summary>
        /// Shared layout notification, called from the location, resize, FFdF and visibility
        /// overrides and on Host scrolling.
        /// </summary>
        public void GYuc()
        {
            iw7.tw5 host = Host;
            if (host != null)
            {
                host.aFVj(this);
            }
        }

        /// <summary>
        /// Requires a target; with none set this throws NullReferenceException.
        /// </summary>
        public irxv.srxh MYuS()
        {
            return qYul().OFSN();
        }

        public xrnm.wrnp AYuy()
        {
            return qYul().kFSw();
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            GYuc();
            base.OnLocationChanged(e);
        }

        protected override void OnResize(e7a.X7Z e)
        {
            GYuc();
            base.OnResize(e);
        }

        protected override void FFdF(EventArgs e)
        {
            GYuc();
            base.FFdF(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            GYuc();
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Skipped unless registered and a target exists. The flag resets only after the Host has
        /// been told.
        /// </summary>
        private void Unregister()
        {
            if (!isRegistered)
            {
                return;
            }
            if (target == null)
            {
                return;
            }
            Host.mFV8(this);
            isRegistered = false;
        }

        /// <summary>
        /// Needs both a Host and a target, so it is safe to call again from UYuR and MFdD. GFVE
        /// runs first, then XYTB inside the scope given by DisposableAction.Set.
        /// </summary>
        private void Register()
        {
            if (isRegistered)
            {
                return;
            }
            if (Host == null)
            {
                return;
            }
            if (target == null)
            {
                return;
            }
            Host.GFVE(this);
            using (Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetSuppressInput), suppressInput))
            {
                Host.XYTB(this);
            }
            isRegistered = true;
        }

        public override void OnPaint(N7s.v7P e)
        {
            e.OqSN().FFQD(GetBackgroundFill().CFQa((zrxP.Erx4)CYQ8(), false), CYQ8());
            base.OnPaint(e);
        }

        /// <summary>
        /// Unsubscribing before unregistering keeps a late scroll event from reaching a detached
        /// control.
        /// </summary>
        protected override void OFd9(EventArgs e)
        {
            if (Host != null)
            {
                Host.Scrolled -= new EventHandler<X7B.M70>(OnHostScrolled);
                Unregister();
            }
            base.OFd9(e);
        }

        /// <summary>
        /// Registers, updates the Host's layout for this control, then follows Host scrolling; OFd9
        /// undoes the subscription.
        /// </summary>
        protected override void MFdD(EventArgs e)
        {
            if (Host != null)
            {
                Register();
                Host.aFVj(this);
                Host.Scrolled += new EventHandler<X7B.M70>(OnHostScrolled);
            }
            base.MFdD(e);
        }

        private void OnHostScrolled(object sender, EventArgs e)
        {
            iw7.tw5 host = Host;
            if (host != null)
            {
                host.aFVj(this);
            }
        }

        public override string ToString()
        {
            // A missing target is shown with a fallback string instead of throwing.
            return base.ToString() + fraD.xraI.qESJ(393544) + (qYul()?.ToString() ?? fraD.xraI.qESJ(32156));
        }

        public void PYu1(EventHandler handler)
        {
            mYLm().Add(handler, false);
        }

        public T2W()
        {
            Lraj.eraw.uYtZJ6();
        }

        private void SetSuppressInput(bool value)
        {
            suppressInput = value;
        }
    }
}
