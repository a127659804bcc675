using System;

namespace Qoi
{
    /// <summary>
    /// The arguments of a project file about to be opened (build C; the readable twin's
    /// ProgressHandler): the document raises them to its open listeners before it loads the
    /// file, and a listener that sets Cancel stops the load, with the message l08d gives.
    /// </summary>
    public class coy : EventArgs
    {
        private readonly string fileName;
        private string message;

        public coy(string fileName)
        {
            VxDz.txDm.oWct5B();
            this.fileName = fileName;
            this.message = "";
        }

        /// <summary>Set by a listener to stop the load.</summary>
        public bool Cancel { get; set; }

        /// <summary>Why the load was stopped; empty while no listener gave a reason.</summary>
        public string l08d()
        {
            return message;
        }
    }
}
