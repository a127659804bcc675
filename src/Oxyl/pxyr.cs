using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Oxyl
{
    /// <summary>
    /// Finds out which processes hold the file an I/O error names, through the Windows Restart
    /// Manager (build A: OLgl.gLgK, build B: xrpq.Lrpu).
    /// </summary>
    public static class pxyr
    {
        private const int CchRmMaxAppName = 255;

        private const int CchRmMaxSvcName = 63;

        private const int ErrorMoreData = 234;

        [StructLayout(LayoutKind.Sequential)]
        private struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CchRmMaxAppName + 1)]
            public string strAppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CchRmMaxSvcName + 1)]
            public string strServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmEndSession(uint pSessionHandle);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        private static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);

        [DllImport("rstrtmgr.dll")]
        private static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);

        /// <summary>
        /// Returns the names of the processes that hold the file named in the error's message, with
        /// the file's path, the first holder's process id and the Windows error code of the error
        /// (32 for a sharing violation). The path is empty when the message names no existing file;
        /// the list is empty when no holder can be found.
        /// </summary>
        public static List<string> VBjT(IOException exception, out string path, out int processId, out int errorCode)
        {
            List<string> processes = new List<string>();
            path = FindPath(exception.Message);
            processId = 0;
            errorCode = exception.HResult & 0xFFFF;
            if (string.IsNullOrEmpty(path))
            {
                return processes;
            }
            try
            {
                foreach (RM_PROCESS_INFO info in GetHolders(path))
                {
                    if (processes.Count == 0)
                    {
                        processId = info.Process.dwProcessId;
                    }
                    processes.Add(info.strAppName);
                }
            }
            catch (DllNotFoundException)
            {
                // Without the Restart Manager (before Windows Vista, or off Windows) the holders
                // stay unknown.
            }
            catch (EntryPointNotFoundException)
            {
            }
            return processes;
        }

        /// <summary>
        /// The first quoted text of the message that names an existing file.
        /// </summary>
        private static string FindPath(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return string.Empty;
            }
            foreach (Match match in Regex.Matches(message, "[\"'](?<path>[^\"']+)[\"']"))
            {
                string candidate = match.Groups["path"].Value;
                if (File.Exists(candidate))
                {
                    return candidate;
                }
            }
            return string.Empty;
        }

        private static RM_PROCESS_INFO[] GetHolders(string path)
        {
            uint handle;
            if (RmStartSession(out handle, 0, Guid.NewGuid().ToString()) != 0)
            {
                return new RM_PROCESS_INFO[0];
            }
            try
            {
                if (RmRegisterResources(handle, 1, new string[] { path }, 0, null, 0, null) != 0)
                {
                    return new RM_PROCESS_INFO[0];
                }
                uint needed;
                uint count = 0;
                uint reasons = 0;
                int result = RmGetList(handle, out needed, ref count, null, ref reasons);
                if (result != ErrorMoreData || needed == 0)
                {
                    return new RM_PROCESS_INFO[0];
                }
                RM_PROCESS_INFO[] holders = new RM_PROCESS_INFO[needed];
                count = needed;
                if (RmGetList(handle, out needed, ref count, holders, ref reasons) != 0)
                {
                    return new RM_PROCESS_INFO[0];
                }
                Array.Resize(ref holders, (int)count);
                return holders;
            }
            finally
            {
                RmEndSession(handle);
            }
        }
    }
}
