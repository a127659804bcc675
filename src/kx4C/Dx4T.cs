namespace kx4C
{
    /// <summary>
    /// The text box that the platform services create for tOu.ICachedVectorSource, HO8.xOa and,
    /// with its characters masked, Ufs.MOz (build C): the editor wrapper of hx4L.Dx4j with the
    /// box's two options and the mask switch.
    /// </summary>
    public class Dx4T : hx4L.Dx4j, HO8.xOa, Ufs.MOz
    {
        private bool firstOption;

        private bool secondOption;

        public Dx4T(Bx4l.ex4r e) : base(e)
        {
        }

        public void UC1P(bool value)
        {
            firstOption = value;
        }

        /// <summary>
        /// On for the multi-line box (HO8.xOa).
        /// </summary>
        public void qC16(bool value)
        {
            secondOption = value;
        }

        /// <summary>
        /// Masks the characters, for password entry.
        /// </summary>
        public void bBga(bool value)
        {
            Editor.SetMasked(value);
        }
    }
}
