/*
 * fqWO holds a directory, an endpoint and an enabled flag, each read and written through a getter
 * and setter pair.
 */
using System.IO;
using System.Net;
using dLvA;

#pragma warning disable 1591

namespace GqWA
{
    internal class fqWO
    {
        private DirectoryInfo directory;
        private IPEndPoint endPoint;
        private bool enabled;

        #region Properties

        public DirectoryInfo QqWM()
        {
            return directory;
        }

        public void LqWq(DirectoryInfo a)
        {
            directory = a;
        }

        public IPEndPoint fqWF()
        {
            return endPoint;
        }

        public void BqWs(IPEndPoint a)
        {
            endPoint = a;
        }

        public bool RqWH()
        {
            return enabled;
        }

        public void PqWT(bool a)
        {
            enabled = a;
        }

        /// <summary>
        /// True only when a directory has been set; the endpoint and the enabled flag do not affect
        /// it.
        /// </summary>
        public bool eqWb()
        {
            return QqWM() != null;
        }

        #endregion

        public fqWO()
        {
            DLvO.MTTr();
        }
    }
}
