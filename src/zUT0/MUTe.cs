namespace zUT0
{
    /// <summary>
    /// The clipboard that the services hand out (B12G.C123.O127().uL2e()): data is put on it as a
    /// G1Ch.m1Cm and read back the same way.
    /// </summary>
    public interface MUTe
    {
        /// <summary>Puts the data on the clipboard.</summary>
        void OLJ5(G1Ch.m1Cm data);

        /// <summary>The data now on the clipboard.</summary>
        G1Ch.m1Cm wLKc();
    }
}
