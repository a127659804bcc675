/*
 * Holds web preview settings: the output folder, the server endpoint and the sandbox flag. It
 * counts as valid once OutputPath is set.
 */
using System.IO;
using System.Net;

namespace ADLSharpUI.Core.Tools
{
    internal class WebPreview
    {
        public DirectoryInfo OutputPath { get; set; }
        public IPEndPoint WebServerEndpoint { get; set; }
        public bool NoSandboxMode { get; set; }
        public bool IsValid => OutputPath != null;

        public WebPreview()
        {
        }
    }
}
