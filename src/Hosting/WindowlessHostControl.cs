/*
 * Wraps a KrEP control in a newly created YrT2 host and exposes the host's values, mode, activity
 * and triggers as get and set pairs. The constructor builds the host and control, links them, and
 * then sets the view from Host.FIRe(). Every later accessor reaches the host or control through
 * GetView(), so it acts on whatever that returns rather than on the objects the constructor made.
 */
#pragma warning disable 1591

namespace Hosting
{
    using System;
    using QrEs;
    using Math = System.Math;

    public class WindowlessHostControl : App, m2k.D2A, R2e.t2r, System.IDisposable
    {
        /// <summary>
        /// Both host accessors resolve through GetView(), so they follow whatever control that
        /// returns.
        /// </summary>
        iw7.tw5 m2k.D2A.WindowlessControlHost { get { return GetView().Host; } }
        [System.Runtime.CompilerServices.SpecialName]
        public arTW.YrT2 GetHost() { return GetView().Host; }
        [System.Runtime.CompilerServices.SpecialName]
        public xrnm.wrnp GetPrimary() { return GetHost().xFxC(); }
        [System.Runtime.CompilerServices.SpecialName]
        public xrnm.wrnp GetSecondary() { return GetHost().RFxg(); }
        [System.Runtime.CompilerServices.SpecialName]
        public xrnm.wrnp GetCurrent() { return GetHost().NYZZ(); }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetCurrent(xrnm.wrnp value) { GetHost().SYZP(value); }
        [System.Runtime.CompilerServices.SpecialName]
        public irxv.srxh GetMode() { return GetHost().yFxh(); }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetMode(irxv.srxh value) { GetHost().XFxe(value); }
        /// <summary>
        /// The fixed option is a constant: the getter always returns false and the setter discards
        /// its value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetFixedOption() { return false; }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetFixedOption(bool value) {}
        [System.Runtime.CompilerServices.SpecialName]
        public bool GetIsActive()
        {
            // When GetView() does not return a KrEP, the control is reported as inactive.
            QrEs.KrEP control = GetView() as QrEs.KrEP;
            if (control == null)
            {
                return false;
            }
            return control.qISo();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public void SetIsActive(bool value)
        {
            QrEs.KrEP control = GetView() as QrEs.KrEP;
            // Setting activity on a view that is not a KrEP is silently ignored, which matches the
            // getter reporting false.
            if (control != null)
            {
                control.SISK(value);
            }
        }

        public WindowlessHostControl(bool inactive = false)
        {
            Host = new arTW.YrT2();
            arTW.YrT2 host = Host;
            QrEs.KrEP control = new QrEs.KrEP();
            // The control gets its Host before it is handed to cIR1 on that same host.
            control.Host = Host;
            // SISK receives the negated flag, so the default inactive = false yields an active
            // control.
            control.SISK(!inactive);
            host.cIR1(control);
            // The view is set last, after the control has been attached to the host.
            SetView(Host.FIRe());
        }

        public void TriggerPrimary()
        {
            // Both triggers do nothing when GetView() does not return a KrEP.
            QrEs.KrEP control = GetView() as QrEs.KrEP;
            if (control == null)
            {
                return;
            }
            control.jISk();
        }
        /// <summary>
        /// Mirrors TriggerPrimary but fires the control's lISd action instead of jISk.
        /// </summary>
        public void TriggerSecondary()
        {
            QrEs.KrEP control = GetView() as QrEs.KrEP;
            if (control == null)
            {
                return;
            }
            control.lISd();
        }
    }
}
