/*
 * Holds the content root directory and the start page path, which defaults to /pages/start.html.
 */
using System.IO;

namespace QuaratiaResourcePackServer
{
    class AppConfig
    {
        public DirectoryInfo RootDirectory { get; set; }
        public string StartPage { get; set; }

        public AppConfig()
        {
            StartPage = "/pages/start.html";
        }
    }
}
