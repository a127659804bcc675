namespace m2k
{
    /// <summary>
    /// Build B's browser control hosted in a windowless overlay (OO6.OOH.VF7O and lF7e; kWb.uWV
    /// shows one): the host it draws into, and the state kWb.uWV reads and sets through it.
    /// </summary>
    public interface D2A : R2e.t2r
    {
        iw7.tw5 WindowlessControlHost { get; }

        void EFxJ();

        void vFxn();

        bool OFxP();

        void IFxT(bool value);

        irxv.srxh yFxh();

        void XFxe(irxv.srxh value);

        xrnm.wrnp RFxg();

        xrnm.wrnp BFxM();

        void XFxF(xrnm.wrnp value);

        bool TFxO();

        void oFx0(bool value);
    }
}
