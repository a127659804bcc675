using System;
using System.Collections.Generic;
using System.IO;

namespace DUT
{
    /// <summary>
    /// An I/O error on a file that other processes hold (build A: MVW8.tVW4, build B: pUg.aUS): it
    /// keeps the original error as its inner exception and names the holders.
    /// </summary>
    public class sUG : IOException
    {
        /// <summary>
        /// The message is the original one followed by the holders' names; the path and process id
        /// are those the lookup found (Oxyl.pxyr.VBjT).
        /// </summary>
        public sUG(IOException exception, List<string> processes, string path, int processId, int errorCode)
            : base(exception.Message + Environment.NewLine + string.Join(", ", processes), exception)
        {
            HResult = exception.HResult;
        }
    }
}
