using System;

namespace tUrH
{
    /// <summary>
    /// An address parsed from text, giving its scheme, host and local path. Text that is not an
    /// absolute address throws, as System.Uri does.
    /// </summary>
    public class yUr9
    {
        private readonly Uri uri;

        public yUr9(string address)
        {
            uri = new Uri(address);
        }

        public string Host => uri.Host;

        /// <summary>The scheme, e.g. "https".</summary>
        public string NUrd()
        {
            return uri.Scheme;
        }

        /// <summary>The local file path, with "." and ".." segments resolved.</summary>
        public string RUrY()
        {
            return uri.LocalPath;
        }
    }
}
