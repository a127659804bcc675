namespace DxT6
{
    // The part of rxTZ that takes the style back from the controller (kxTi.KxTy); out of the
    // build until build C's style HxxX.lxxp compiles.
    public partial interface rxTZ
    {
        /// <summary>
        /// Applies the style to the selection (build A's jMdb.mLea; iHx.QHs and hx4L.Dx4j have it).
        /// </summary>
        void uCQU(HxxX.lxxp style);
    }
}
