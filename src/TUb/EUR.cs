using System;

namespace TUb
{
    /// <summary>
    /// Build C's package load error (build A's PackageErrors.PackageException): the package's id and
    /// name are attached by the loader that catches it.
    /// </summary>
    public class EUR : Exception
    {
        private string packageName;

        public Guid PackageId { get; set; }

        public string jTsQ()
        {
            return packageName;
        }

        public void ITsG(string a)
        {
            packageName = a;
        }

        public EUR(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
