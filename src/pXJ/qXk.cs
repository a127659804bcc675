using System;

namespace pXJ
{
    /// <summary>Conversions to build C's version type fXY.SXF.</summary>
    public static class qXk
    {
        /// <summary>
        /// The same four parts; a part the Version leaves undefined (-1) becomes 0.
        /// </summary>
        public static fXY.SXF vTvo(Version version)
        {
            return new fXY.SXF(version.Major, Math.Max(version.Minor, 0), Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }
    }
}
