using System.IO;
using System.Net;

namespace PreviewSites
{
    /// <summary>
    /// One folder of the preview server and the loopback end point it is served on
    /// (PreviewHosting.PreviewServerHost gives each folder its own port). The default binding has
    /// an end point and no folder.
    /// </summary>
    public class SiteBinding
    {
        private DirectoryInfo directory;

        private IPEndPoint endPoint;

        public void SetDirectory(DirectoryInfo directory)
        {
            this.directory = directory;
        }

        public IPEndPoint GetEndPoint()
        {
            return endPoint;
        }

        public void SetEndPoint(IPEndPoint endPoint)
        {
            this.endPoint = endPoint;
        }
    }
}
