using System;
using jO6I;
namespace xODM
{
    /// <summary>
    /// Event arguments carrying package info.
    /// </summary>
    public class hODA : EventArgs
    {
        private readonly uOlo.mOlh info;

        /// <summary>
        /// Gets the package info.
        /// </summary>
        public uOlo.mOlh Info => info;

        /// <summary>
        /// Creates the event arguments for the given info.
        /// </summary>
        /// <param name="info">The package info.</param>
        public hODA(uOlo.mOlh info)
        {
            dLvA.DLvO.MTTr();
            // The info is stored as given, with no null check.
            this.info = info;
        }

    }
}
