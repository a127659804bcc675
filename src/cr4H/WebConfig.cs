/*
 * Holds the directory that static files are served from and the default page name, which starts as
 * "index.html".
 */
using System.IO;

namespace cr4H
{
    internal class WebConfig
    {
        /// <summary>
        /// This stays null until OIL9 assigns it, so CILx returns null before that call.
        /// </summary>
        private DirectoryInfo rootDirectory;

        private string startPage = "index.html";

        public DirectoryInfo CILx()
        {
            return rootDirectory;
        }

        public void OIL9(DirectoryInfo directory)
        {
            rootDirectory = directory;
        }

        public string StartPage
        {
            get
            {
                return startPage;
            }

            set
            {
                startPage = value;
            }
        }
    }
}
