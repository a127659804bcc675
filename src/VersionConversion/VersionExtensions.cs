/*
 * Casts the argument to System.Version and copies its four components into a VersionNumber; any
 * other type throws at the cast.
 */
using System;

namespace VersionConversion
{
    public static class VersionExtensions
    {
        public static Versioning.VersionNumber ToVersionNumber(this object version)
        {
            // An undefined Build or Revision reads as -1 and is copied as-is.
            return new Versioning.VersionNumber(
                ((System.Version)version).Major,
                ((System.Version)version).Minor,
                ((System.Version)version).Build,
                ((System.Version)version).Revision);
        }
    }
}
