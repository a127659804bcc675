namespace SzW
{
    /// <summary>
    /// The part of rz2 that reads the design document's package infos (mryS.bryn.UnOh), kept
    /// apart while that half of bryn is out of the build.
    /// </summary>
    public abstract partial class rz2
    {
        /// <summary>
        /// The document's info for this package (its name, type and links), or null when the
        /// document holds no info for it (build A: zOal).
        /// </summary>
        public MzC.xzO SnjB() => pFVH().UnOh(PFVq());
    }
}
