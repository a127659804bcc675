namespace itG
{
    /// <summary>
    /// The clipboard that the platform services hand out (PtI.Ft1.qCt5()): data is put on it as
    /// an I2Z.b24 and read back the same way. cxLQ.jxLA is the Windows version (build A's twin is
    /// zUT0.MUTe).
    /// </summary>
    public interface bt8
    {
        /// <summary>Puts the data on the clipboard.</summary>
        void mCnH(I2Z.b24 data);

        /// <summary>The data now on the clipboard.</summary>
        I2Z.b24 fC6y();
    }
}
