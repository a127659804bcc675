using System.IO;

namespace aVu
{
    /// <summary>
    /// Build C's archive store (build A knows it as NVJl.EVJK, the readable files as
    /// LegacyStorage). Only the format test the library manager (g7n.P7f) and Dop.c086 use is
    /// written here; Load, prt, MTRL and the PVM.MVi reading that Hwj.EwC and AwX use are not yet.
    /// </summary>
    public class hVq
    {
        /// <summary>
        /// Whether the file is a paged store (GVD.dVe) of the current layout, and the product major
        /// and minor version it was written with. Such a store starts with page 0, whose 4-byte item
        /// id is followed by the 4-byte signature: 221, 169, major, minor (as the readable
        /// StructuredContainer writes it). A missing or shorter file, or one without the two marker
        /// bytes, gives false and 0.0; P7f then converts it rather than copying it.
        /// </summary>
        public static bool eTRp(object path, out int major, out int minor)
        {
            major = 0;
            minor = 0;
            if (!File.Exists((string)path))
            {
                return false;
            }

            byte[] buffer = new byte[8];
            int count;
            using (FileStream stream = new FileStream((string)path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                count = stream.Read(buffer, 0, buffer.Length);
            }

            if (count < buffer.Length || buffer[4] != 221 || buffer[5] != 169)
            {
                return false;
            }

            major = buffer[6];
            minor = buffer[7];
            return true;
        }
    }
}
