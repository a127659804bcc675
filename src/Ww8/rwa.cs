using System;
using System.IO;

namespace Ww8
{
    /// <summary>
    /// Package part helpers of build C (build A's twin is <c>Packaging.PackageUtilities</c>). The
    /// update info reader (Ks5d) and the version stamp (Ls59) read and write names the code hides,
    /// so they are not written here yet.
    /// </summary>
    public static class rwa
    {
        /// <summary>
        /// Opens the package part named by the ids and name, read from the file's store.
        /// </summary>
        public static Stream Rs58(object a, Guid packageId, Guid subPackageId = default(Guid), string name = null)
        {
            return ((Hwj.EwC)a).Dset(ewT.ItemReference.Create(packageId, subPackageId, name));
        }
    }
}
