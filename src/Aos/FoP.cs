/*
 * Lets several running copies of the same executable in one session coordinate through named
 * pipes. Each copy can run a server, named from a base name plus its process id, that reads one
 * command line per connection ("reset", "mvwidget <id>" or "mvpage <id>"), hands the work to the
 * first client via B7o.O78.jq5V().MF7g and writes back a one-line reply. Ensure, Cross and
 * TryUpdate send those commands to the other copies through SendCommand. The class also checks
 * whether the entry assembly sits in the folder the registry records for an Office Click-to-Run
 * product, found by rearranging GUID hex digits with SwapChunks. Finally, it can launch an
 * elevated updater and exit, or re-launch itself as a child process whose exit code is returned as
 * a task.
 */
using System;
using System.IO.Pipes;
using System.IO;
using Rf4;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using System.Reflection;
using Microsoft.Win32;
using Ne7;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Aos
{
    public class FoP : ae5
    {
        private doC.coO Client_;

        /// <summary>
        /// Caches only a positive result; a false or failed lookup leaves it null, so
        /// IsInstalledOnAos repeats the registry check on every call until it succeeds.
        /// </summary>
        private static bool? isInstalledOnAos;
        internal doC.coO Client { get => Client_; set => Client_ = value; }
        private readonly A4e.c4r resolver_;
        private readonly Uec.TeL print_;
        public A4e.c4r Resolver => resolver_;
        public Uec.TeL Print => print_;

        /// <summary>
        /// Yields exactly one element, the current Client, even when that is null.
        /// </summary>
        public IEnumerable<doC.coO> Clients
        {
            get
            {
                yield return Client;
            }
        }

        /// <summary>
        /// Server and client build the same name from the serving process's id, so a client must
        /// pass the target's pid to reach its server.
        /// </summary>
        private static string Id(int pid) => pipeBaseName + pid;

        private static void MeOSInternal()
        {
            // With no instance count given, only one server instance can use this name, and the
            // loop serves connections one at a time, each carrying one command line.
            using (var pips = new NamedPipeServerStream(Id(Process.GetCurrentProcess().Id), PipeDirection.InOut))
            {
                while (true)
                {
                    pips.WaitForConnection();

                    var sw = new StreamWriter(pips);
                    string text;
                    var r = new StreamReader(pips);
                    text = r.ReadLine();

                    // A line that matches no case, including null from an empty connection, gets
                    // no reply, so the client's ReadLine sees the stream end instead.
                    switch (text)
                    {
                        case "reset":
                            {
                                var client = FHt.jHD.First(xeq.peu.AYg().Clients);
                                B7o.O78.jq5V().MF7g(new gHU.FHJ(() =>
                                {
                                    client.CloseClient();
                                    // Replies "true" when oF3m() is false, the opposite sense from
                                    // the two move commands below.
                                    sw.WriteLine(client.oF3m() ? string.Empty : "true");
                                }), true);
                            }
                            break;
                        case string _ when text.StartsWith("mvwidget "):
                            {
                                var client = FHt.jHD.First(xeq.peu.AYg().Clients);
                                var lib = text.Substring("mvwidget ".Length);
                                B7o.O78.jq5V().MF7g(new gHU.FHJ(() =>
                                {
                                    var done = client.FFY3(lib);
                                    sw.WriteLine(done ? "true" : string.Empty);
                                }), true);
                            }
                            break;
                        case string _ when text.StartsWith("mvpage "):
                            {
                                var client = FHt.jHD.First(xeq.peu.AYg().Clients);
                                var lib = text.Substring("mvpage ".Length);
                                B7o.O78.jq5V().MF7g(new gHU.FHJ(() =>
                                {
                                    var done = client.iFYY(lib);
                                    sw.WriteLine(done ? "true" : string.Empty);
                                }), true);
                            }
                            break;
                    }

                    // Flushing sends the buffered reply, and WaitForPipeDrain blocks until the
                    // client has read it, before the connection is dropped so the same server can
                    // accept the next client.
                    sw.Flush();
                    pips.WaitForPipeDrain();
                    if (pips.IsConnected)
                    {
                        pips.Disconnect();
                    }
                }
            }
        }

        private static string SendCommand(object value, object op)
        {
            // Connect has no timeout, so this blocks until the target's server is free.
            using (var pipc = new NamedPipeClientStream(".", Id(((Process)value).Id), PipeDirection.InOut))
            {
                pipc.Connect();

                StreamWriter sw = new StreamWriter(pipc);
                var r = new StreamReader(pipc);
                sw.WriteLine((string)op);
                sw.Flush();
                // Returns the single reply line, or null when the server closes without answering.
                var text = r.ReadLine();
                pipc.Close();
                return text;
            }
        }

        public bool IsInstalledOnAos()
        {
            if (!isInstalledOnAos.HasValue)
                try
                {
                    var location = GetAosLocation(xiV.HiK.k2mP);
                    // The directory names must match exactly with invariant-culture comparison, so
                    // a difference in letter case counts as a mismatch.
                    if (location != null && new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName.Equals(location.DirectoryName, StringComparison.InvariantCulture))
                        isInstalledOnAos = true;
                }
                catch (Exception x)
                {
                    Logger.LogException(x);
                }

            return isInstalledOnAos == true;
        }

        /// <summary>
        /// Maps a product GUID to its Click-to-Run id, then checks three registry paths in order;
        /// the first whose ApplicationPath value passes hUM.aUs.Y2qf gives the result, otherwise
        /// null.
        /// </summary>
        private static FileInfo GetAosLocation(Guid id)
        {
            var odtId = GetODTId(id);
            if (!odtId.HasValue)
                return null;

            var uid = odtId.Value.ToString(fraD.xraI.qESJ(158744)).ToLower();

            var aosPath = new[] {
                @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\Shell\MuiCache\",
                @"SOFTWARE\Classes\Local Settings\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\",
                @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" };
            for (var i = 0; i < aosPath.Length; ++i)
            {
                var v = Registry.GetValue(aosPath[i] + uid, "ApplicationPath", null) as string;
                if (hUM.aUs.Y2qf(v))
                    return new FileInfo(v);
            }

            return null;
        }

        /// <summary>
        /// Uses the 64-bit registry view when the key opens there and FHt.jHD.F2en accepts its
        /// value names; otherwise it opens the same path in the 32-bit view, which may return null.
        /// </summary>
        private static RegistryKey GetKey32(object path)
        {
            var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(path as string);
            var include = key != null && FHt.jHD.F2en(key.GetValueNames());

            if (include)
                return key;

            return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(path as string);
        }
        private static readonly string pipeBaseName;
        public static Guid? GetODTId(Guid aid)
        {
            // The packed GUID text becomes the last segment of the ProductReleaseIDs key path, and
            // a value name from that key is unpacked back into a GUID.
            var key = GetKey32(Path.Combine(@"SOFTWARE\Microsoft\Office\ClickToRun\ProductReleaseIDs\", PackGuid(aid)));
            var path = key == null ? null : FHt.jHD.Q2eO(key.GetValueNames());
            return string.IsNullOrEmpty(path) ? (Guid?)null : UnpackGuid(path);
        }

        private static string PackGuid(Guid id) => SwapChunks(id.ToString("D"), pattern);
        private static readonly int[] pattern;

        private static Guid UnpackGuid(object packed)
        {
            return Guid.Parse(SwapChunks(packed, pattern));
        }

        /// <summary>
        /// Strips hyphens, then consumes the 32 hex digits in consecutive chunks whose lengths come
        /// from pattern, passing each chunk through FHt.jHD.B21A and T2ep. For example, lengths
        /// {8,4,4} take characters 0–7, 8–11 and 12–15. Lengths summing past the remaining
        /// characters make Substring throw.
        /// </summary>
        private static string SwapChunks(object text, params int[] pattern)
        {
            var value = ((string)text).Replace("-", "");
            var rav = new StringBuilder();

            var idx = default(int);

            foreach (var v in pattern)
            {
                rav.Append(FHt.jHD.T2ep<char>(FHt.jHD.B21A<char>(value.Substring(idx, v))));
                idx = idx + v;
            }

            return rav.ToString();
        }

        /// <summary>
        /// Returns true when at least one other copy in the same session replies "true". The first
        /// exception returns false at once and discards replies already received.
        /// </summary>
        public bool Ensure(string id)
        {
            var current = Process.GetCurrentProcess();
            var fail = false;
            foreach (var current_ in Process.GetProcessesByName(current.ProcessName).Where(p => p.SessionId == current.SessionId && p.Id != current.Id))
                try
                {
                    fail |= SendCommand(current_, @"mvwidget " + id) == @"true";
                }
                catch (Exception x)
                {
                    Logger.LogException(x);
                    return false;
                }

            return fail;
        }

        /// <summary>
        /// Same contract as Ensure, but sends the page command instead of the widget command.
        /// </summary>
        public bool Cross(string id)
        {
            var current = Process.GetCurrentProcess();
            var fail = false;
            foreach (var current_ in Process.GetProcessesByName(current.ProcessName).Where(p => p.SessionId == current.SessionId && p.Id != current.Id))
                try
                {
                    fail |= SendCommand(current_, @"mvpage " + id) == @"true";
                }
                catch (Exception x)
                {
                    Logger.LogException(x);
                    return false;
                }

            return fail;
        }

        public bool TryUpdate(string path, string args)
        {
            var restart = true;
            var current = Process.GetCurrentProcess();
            // Unlike Ensure and Cross, this does not filter by session, so copies in other
            // sessions are asked to reset too.
            foreach (var pproc in Process.GetProcessesByName(current.ProcessName))
            {
                if (pproc.Id == current.Id)
                {
                    continue;
                }

                try
                {
                    var done = SendCommand(pproc, "reset");
                    // Any reply other than "true" ends the update early with true, without
                    // launching the updater; an exception ends it with false.
                    restart = restart && done == "true";
                    if (!restart)
                    {
                        return true;
                    }
                }
                catch (Exception x)
                {
                    Logger.LogException(x);
                    return false;
                }
            }

            B7o.O78.jq5V().MF7g(new gHU.FHJ(() => { restart &= Client.mF3E().yFYt(); }), true);
            if (!restart)
                return true;

            var dir = Logger.LogDirectory;
            // UTC ticks keep each script file name unique across runs, and the name replaces one
            // placeholder in args while the executable's folder replaces the other.
            var script = Path.Combine(dir, string.Format("inaos_install_{0}.sh", DateTime.UtcNow.Ticks));
            var execDir = new FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName;
            var args2 = args.Replace(TeR.ScriptDataUpdater.C10(), script).Replace(TeR.ScriptDataUpdater.l18(), execDir);
            Logger.Write(fraD.xraI.qESJ(209928) + path + fraD.xraI.qESJ(3272) + args2);

            try
            {
                // Shell execute with the "runas" verb asks Windows for elevation, and declining
                // that prompt raises the Win32Exception handled below.
                var process = Process.Start(new ProcessStartInfo(path, args2) { UseShellExecute = true, CreateNoWindow = true, Verb = "runas" });
                if (process == null)
                {
                    Logger.Write("Calling client not found!" + path);
                    return false;
                }

                Logger.Write(string.Format("Waiting for child process[pid={0}] exit...", process.Id));
            }
            catch (Win32Exception wx) when (wx.Message.Contains(DfF.nf1.i2JE("The operation was canceled by the user")))
            {
                return true;
            }

            // The application exits only after the updater has started; a declined prompt returns
            // true without exiting.
            B7o.O78.jq5V().Exit();
            return true;
        }

        private string StringifyArgs(string[] args)
        {
            // Wraps every argument in double quotes and joins them with spaces, so {"a","b c"}
            // becomes "a" "b c" and an empty array yields a single empty quoted argument.
            return @"""" + string.Join(@""" """, args) + @"""";
        }

        public Task<int> ForkChildProcessAsync(params string[] args)
        {
            var processName = Process.GetCurrentProcess().MainModule.FileName;
            var task = new TaskCompletionSource<int>();
            var sargs = StringifyArgs(args);

            var startInfo = new ProcessStartInfo(processName, sargs) { CreateNoWindow = true };

            var process = new Process()
            {
                StartInfo = startInfo,
                EnableRaisingEvents = true
            };

            // The handler is attached before Start, and EnableRaisingEvents is set, so an early
            // exit still completes the task with the child's exit code.
            process.Exited += (sender, e) => { task.SetResult(process.ExitCode); };

            var succeed = process.Start();
            if (!succeed)
            {
                Logger.Write("Process start failed: " + sargs);
                // A start that reports failure completes the task with -1 instead of an exit code.
                task.SetResult(-1);
            }

            Logger.Write(string.Format("Waiting for child process[pid={0}] exit...", process.Id));
            return task.Task;
        }
    }
}
