using System;

namespace R2e
{
    /// <summary>
    /// A control hosted in a windowless overlay (k2w.T2W): the overlay links itself to the
    /// control through sFSv and owns it, disposing it when replaced. Hosting.App and VrEh.HrEk are
    /// ones.
    /// </summary>
    public interface t2r : IDisposable
    {
        /// <summary>The view or editor object the control wraps.</summary>
        object OFS3();

        /// <summary>The overlay hosting the control, null when it is not hosted.</summary>
        k2w.T2W WFSY();

        void sFSv(k2w.T2W value);

        void BFSd(XrKJ.WrKo value);

        irxv.srxh OFSN();

        xrnm.wrnp kFSw();

        /// <summary>When set, the overlay drops the next focus or input event and clears it.</summary>
        bool uFSj();

        void pFS8(bool value);
    }
}
