using Quaratia.Win32Wrapper;
using dLvA;
using pLcp;

namespace rLVM
{
    /// <summary>
    /// A concrete message loop object
    /// </summary>
    /// <seealso cref="pLcp.mLc2" />
    public sealed class XLVA : mLc2
    {
        /// <summary>
        /// This adds no behaviour. It gives the abstract base a concrete type that can be created
        /// directly.
        /// </summary>
        public XLVA()
        {
            DLvO.MTTr();
        }
    }
}
