/*
 * Converts a boxed System.Version into a VersionNumber by copying its four parts unchanged; any
 * other argument type fails the cast.
 */
using System;
using Platform.Versioning;

namespace Platform.Extensions
{
    public static class VersionExtensions
    {
        public static VersionNumber ToVersionNumber(this object version)
        {
            return new VersionNumber(((System.Version)version).Major, ((System.Version)version).Minor, ((System.Version)version).Build, ((System.Version)version).Revision);
        }
    }
}
