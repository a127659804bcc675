using System;
using System.Collections.Generic;
using System.IO;

namespace Ww8
{
    /// <summary>
    /// Package part helpers of build C (build A's twin is <c>Packaging.PackageUtilities</c>). The
    /// update info reader is build C's Hwj.EwC.Gseb.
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

        /// <summary>
        /// Leaves the package with one version marker part, the current version's (build A's
        /// StampVersion; the part name and text are those of the package branch of EwC's save).
        /// </summary>
        public static void Ls59(object package)
        {
            GVD.dVe store = (GVD.dVe)package;
            string partName = string.Format(wxDc.FxDB.bJku(364174), iNq.lN7.PTbY);
            List<string> parts = store.hTgE();
            if (parts != null)
            {
                // Every other marker is deleted; the list is read before the deletions, so an
                // existing marker for the current version is kept and not rewritten.
                foreach (string part in Wgh.zgc.bTuF<string>(parts, x => x != partName))
                    store.Delete(new string[] { part }, false);
                if (parts.Contains(partName))
                    return;
            }
            using (StreamWriter writer = new StreamWriter(KVB.pVo.pT3d(store.jTg1(partName, null))))
            {
                writer.Write(iNq.lN7.OTbX);
            }
        }
    }
}
