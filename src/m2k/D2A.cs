namespace m2k
{
    /// <summary>
    /// Build B's browser control hosted in a windowless overlay (OO6.OOH.VF7O and lF7e; kWb.uWV
    /// shows one): the host it draws into, and the state kWb.uWV reads and sets through it.
    /// </summary>
    public interface D2A : R2e.t2r
    {
        iw7.tw5 WindowlessControlHost { get; }

        void TriggerPrimary();

        void TriggerSecondary();

        bool GetIsActive();

        void SetIsActive(bool value);

        irxv.srxh GetMode();

        void SetMode(irxv.srxh value);

        xrnm.wrnp GetSecondary();

        xrnm.wrnp GetCurrent();

        void SetCurrent(xrnm.wrnp value);

        bool GetFixedOption();

        void SetFixedOption(bool value);
    }
}
