/*
 * Wraps one XUkp.FUk2 item in a control and connects it to the control's Host as a text input.
 * Setting the item, or attaching the control to a host, registers it with the host:
 * AttachTextInput, then RefocusInput. Setting another item, or detaching the control, unregisters
 * it. Focus events and the two J15P event lists go through CanForwardEvents, which can block them.
 * Changes of location, size or scroll make the host refresh its text-input state. Key input is
 * handed on to the host's key-processing methods.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using B12G;
using bVak;
using dLvA;
using f1JK;
using j1J6;
using lIy9;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using m12L;
using NA5v;
using xOim = Quaratia.UI.Controls.ControlHost;
using O155;
using o12O;
using S18i;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using YVS5;

namespace MU4H
{
    public sealed class IU49 : YOFg
    {
        /// <summary>
        /// Owned by this control: CU4Q detaches the previous item with rLz9(null) and disposes it
        /// when it is replaced.
        /// </summary>
        private XUkp.FUk2 item;

        /// <summary>
        /// True from a completed Register until the next Unregister, so the host is never attached
        /// twice.
        /// </summary>
        private bool isRegistered;

        /// <summary>
        /// Created on first subscription in TU4Z, so kU4b raises nothing until a handler is added.
        /// </summary>
        private WeakEvent<J15P> primaryHandlers;

        private WeakEvent<J15P> secondaryHandlers;

        /// <summary>
        /// Changed only through SetSuppressEvents; while it is true, CanForwardEvents returns false
        /// and all forwarded events are dropped.
        /// </summary>
        private bool suppressEvents;

        public override void Dispose()
        {
            base.Dispose();
            DebugTools.DebugSettings.Print(ELQe.ULf1(404562), new object[]
            {
                this,
                this.item
            });
            // Passing null runs the full teardown in CU4Q: unregister, detach and dispose the
            // item. Register then returns early because no item is left.
            this.CU4Q(null);
        }

        [SpecialName]
        public XUkp.FUk2 vU4o()
        {
            return this.item;
        }

        [SpecialName]
        public void CU4Q(XUkp.FUk2 a)
        {
            // Assigning the current reference again returns here, so the live item is not
            // disposed.
            if (this.item == a)
            {
                return;
            }
            // Must run before this.item changes, because Unregister does nothing once the item is
            // null.
            this.Unregister();
            if (this.item != null)
            {
                this.item.rLz9(null);
                this.item.Dispose();
            }
            this.item = a;
            if (this.item != null)
            {
                this.item.rLz9(this);
            }
            // Does nothing when Host or the new item is null. Registration then waits for NLXy.
            this.Register();
        }

        [SpecialName]
        private bool CanForwardEvents()
        {
            if (this.suppressEvents)
            {
                return false;
            }
            // With no item, nothing can veto the event, so it is forwarded.
            if (this.vU4o() == null)
            {
                return true;
            }
            if (!this.vU4o().CLz3())
            {
                return true;
            }
            // When the item's CLz3 reports true, the item gets QLzG(false) and only this one event
            // is dropped.
            this.vU4o().QLzG(false);
            return false;
        }

        public void OU4T(EventArgs a)
        {
            if (!this.CanForwardEvents())
            {
                return;
            }
            xOim host = this.Host;
            if (host != null)
            {
                // The host records this control as the focused input before OnGotFocus runs.
                host.SetFocusedInput(this);
            }
            this.OnGotFocus(a);
        }

        public void IU4j(EventArgs a)
        {
            if (!this.CanForwardEvents())
            {
                return;
            }
            xOim host = this.Host;
            if (host != null)
            {
                // Focus is cleared on the host before cLSa is raised.
                host.SetFocusedInput(null);
            }
            this.cLSa(a);
        }

        [SpecialName]
        public void TU4Z(EventHandler<J15P> a)
        {
            if (this.primaryHandlers == null)
            {
                this.primaryHandlers = new WeakEvent<J15P>();
            }
            this.primaryHandlers.Add(a, true);
        }

        [SpecialName]
        public void jU4S(EventHandler<J15P> a)
        {
            WeakEvent<J15P> handlers = this.primaryHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }

        public void kU4b(J15P a)
        {
            if (!this.CanForwardEvents())
            {
                return;
            }
            WeakEvent<J15P> handlers = this.primaryHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, a);
            }
        }

        [SpecialName]
        public void aU4K(EventHandler<J15P> a)
        {
            if (this.secondaryHandlers == null)
            {
                this.secondaryHandlers = new WeakEvent<J15P>();
            }
            // Same lazy creation as primaryHandlers, but for the list that IU4i raises.
            this.secondaryHandlers.Add(a, true);
        }

        [SpecialName]
        public void yU4l(EventHandler<J15P> a)
        {
            WeakEvent<J15P> handlers = this.secondaryHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Remove(a);
        }

        public void IU4i(J15P a)
        {
            if (!this.CanForwardEvents())
            {
                return;
            }
            WeakEvent<J15P> handlers = this.secondaryHandlers;
            if (handlers != null)
            {
                handlers.Raise(this, a);
            }
        }

        public void kU4B(p18b a)
        {
            // Unlike gU4E, this needs a Host and does not check for null.
            this.Host.ProcessKeyDown(a, this);
        }

        public void CU4Y()
        {
            // Builds a modifier mask from C123.O127().UL2D(). For example, when only HasShiftKey
            // is true, keys ends as AxKeys.Shift alone. The mask is sent as a preview key-down
            // with a '\0' character.
            AxKeys keys = AxKeys.None;
            keys = global::Quaratia.Constants.AxKeysExtensions.Set(keys, AxKeys.Control, global::Quaratia.Constants.AxKeysExtensions.HasControlKey(C123.O127().UL2D()));
            keys = global::Quaratia.Constants.AxKeysExtensions.Set(keys, AxKeys.Alt, global::Quaratia.Constants.AxKeysExtensions.HasAltKey(C123.O127().UL2D()));
            keys = global::Quaratia.Constants.AxKeysExtensions.Set(keys, AxKeys.Shift, global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(C123.O127().UL2D()));
            this.Host.ProcessPreviewKeyDown(new p18b(keys, new char?('\0')), this);
        }

        public void TU43(r1JR a)
        {
            this.GLaE(a);
        }

        public void yU4G(p18b a)
        {
            this.Host.ProcessKeyUp(a);
        }

        public void gU4E()
        {
            xOim host = this.Host;
            if (host != null)
            {
                host.UpdateTextInput(this);
            }
        }

        [SpecialName]
        public dAPE YU4e()
        {
            // Reads the value from the item without a null check, so an item must be set first.
            return this.vU4o().TLzb();
        }

        [SpecialName]
        public Size2D IU4W()
        {
            return this.vU4o().gLzB();
        }

        protected override void OnLocationChanged(EventArgs a)
        {
            // Each of these overrides refreshes the host's text-input state before the base
            // handler runs.
            this.gU4E();
            base.OnLocationChanged(a);
        }

        protected override void OnResize(X12q a)
        {
            this.gU4E();
            base.OnResize(a);
        }

        protected override void WLXH(EventArgs a)
        {
            this.gU4E();
            base.WLXH(a);
        }

        protected override void HLlh(EventArgs a)
        {
            this.gU4E();
            base.HLlh(a);
        }

        private void Unregister()
        {
            if (!this.isRegistered)
            {
                return;
            }
            // Register never sets isRegistered without an item, and CU4Q calls this method while
            // the old item is still set. So a true flag always comes with an item here.
            if (this.item == null)
            {
                return;
            }
            this.Host.DetachTextInput(this);
            this.isRegistered = false;
        }

        private void Register()
        {
            if (this.isRegistered)
            {
                return;
            }
            if (this.Host == null)
            {
                return;
            }
            if (this.item == null)
            {
                return;
            }
            this.Host.AttachTextInput(this);
            // RefocusInput runs inside a dVSP scope built from SetSuppressEvents and the current
            // suppressEvents value. isRegistered is set only after the scope has ended.
            using (dVSP scope = dVSP.QVS4(new tVal<bool>(this.SetSuppressEvents), this.suppressEvents))
            {
                this.Host.RefocusInput(this);
            }
            this.isRegistered = true;
        }

        public override void OnPaint(i1Ju a)
        {
            // Custom drawing on a1Jl() happens before base.OnPaint, so the base drawing goes on
            // top.
            a.a1Jl().aFg7(this.XOHA().AFNe((GA5f)this.wO9U(), false), this.wO9U());
            base.OnPaint(a);
        }

        protected override void KLXI(EventArgs a)
        {
            if (this.Host != null)
            {
                // Detaching reverses NLXy: stop following host scrolling, then unregister from the
                // host.
                this.Host.Scrolled -= new EventHandler<T12U>(this.OnHostScrolled);
                this.Unregister();
            }
            base.KLXI(a);
        }

        protected override void NLXy(EventArgs a)
        {
            if (this.Host != null)
            {
                // Register comes first so the host knows the input before UpdateTextInput
                // refreshes it. Subscribing to scrolling last keeps it up to date afterwards.
                this.Register();
                this.Host.UpdateTextInput(this);
                this.Host.Scrolled += new EventHandler<T12U>(this.OnHostScrolled);
            }
            base.NLXy(a);
        }

        private void OnHostScrolled(object a, EventArgs b)
        {
            xOim host = this.Host;
            if (host != null)
            {
                host.UpdateTextInput(this);
            }
        }

        public override string ToString()
        {
            string prefix = base.ToString();
            string separator = ELQe.ULf1(404644);
            object current = this.vU4o();
            // Uses the fallback string from ELQe when there is no item or its ToString returns
            // null.
            string text = current != null ? current.ToString() : null;
            if (text == null)
            {
                text = ELQe.ULf1(31276);
            }
            return prefix + separator + text;
        }

        public void UU4m(EventHandler a)
        {
            // Adds the handler to the list returned by eO9K, passing false where TU4Z passes true.
            this.eO9K().Add(a, false);
        }

        public IU49()
        {
            DLvO.MTTr();
        }

        private void SetSuppressEvents(bool a)
        {
            // Passed as a delegate into the dVSP scope in Register, so that scope can change
            // suppressEvents.
            this.suppressEvents = a;
        }
    }
}
