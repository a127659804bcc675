/*
 * Wires a document controller to its main window. The constructor subscribes to load and close,
 * save, undo and redo, and document events, then resets the remote flag, the page list and the
 * path, and creates the client and the sVmM helper. On startup QLnm may run a debug test suite and
 * may restore a backup. It then opens the stored path: remote documents are first copied to a
 * temporary folder through kLv6, and local ones reopen each saved page id. Every document event
 * rewrites a per-process session file with the current file name. Window load sizes the content,
 * may show sign-in prompts and starts sVmM, and window close stops it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;

using Quaratia.Ubiquity.FPRPC;

namespace VVdl
{
    public class IVdK : qsM.MsA
    {
        /// <summary>
        /// Null or empty means QLnm returns without opening anything.
        /// </summary>
        string documentPath;
        /// <summary>
        /// Page ids that QLnm reopens after a local document has been opened.
        /// </summary>
        List<Guid> pageIds;
        /// <summary>
        /// When true, QLnm downloads the document through kLv6 before opening the local copy.
        /// </summary>
        bool isRemoteDocument;

        public readonly lq0k.Cq0a sVmM;

        /// <summary>
        /// Filled once by the static constructor with six resource strings.
        /// </summary>
        public static readonly string[] wVmq;

        static IVdK()
        {
            dLvA.DLvO.MTTr();

            wVmq = new string[]
            {
                lLQ0.ELQe.ULf1(36764),
                lLQ0.ELQe.ULf1(36778),
                lLQ0.ELQe.ULf1(216470),
                lLQ0.ELQe.ULf1(216508),
                lLQ0.ELQe.ULf1(216532),
                lLQ0.ELQe.ULf1(216568)
            };
        }

        public string xVd2()
        {
            return documentPath;
        }
        public void fVdp(string path)
        {
            documentPath = path;
        }
        public List<Guid> LVmx()
        {
            return pageIds;
        }
        public void jVmr(List<Guid> ids)
        {
            pageIds = ids;
        }
        public bool DVmN()
        {
            return isRemoteDocument;
        }
        public void IVmc(bool value)
        {
            isRemoteDocument = value;
        }
        public gVmb.rVmj Window
        {
            get
            {
                return (gVmb.rVmj)KLnS();
            }
        }
        public override double ELvD()
        {
            return Window.ContentScale;
        }
        /// <summary>
        /// The event handlers are attached before the path, page list and remote flag are reset,
        /// and sVmM is created last with this instance.
        /// </summary>
        public IVdK(gVmb.rVmj window)
            : base(window, null, Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard)
        {
            dLvA.DLvO.MTTr();

            QLna().Gyo0(new EventHandler(OnDocumentEvent));

            window.Load += new EventHandler(OnWindowLoad);
            window.Closed += new EventHandler(OnWindowClosed);

            window.WVhb(new EventHandler(OnFileSave));
            window.hVhY(new EventHandler(OnUndo));
            window.qVhE(new EventHandler(OnRedo));

            IVmc(false);

            jVmr(new List<Guid>());

            fVdp(null);

            Nd3.FdY client = new Nd3.FdY();
            client.Client = this;
            THc(client);

            sVmM = new kq0D.nq07(this);
        }
        /// <summary>
        /// Completes only after sVmM.EFIn has finished.
        /// </summary>
        async public override Task FLnG()
        {
            await sVmM.EFIn();
        }
        /// <summary>
        /// The save, undo and redo handlers only raise the matching command flag and leave the real
        /// work to whatever reads these flags.
        /// </summary>
        void OnFileSave(object sender, EventArgs e)
        {
            qLnu().FileSave.Info.Value = true;
        }
        void OnUndo(object sender, EventArgs e)
        {
            qLnu().Undo.Info.Value = true;
        }
        void OnRedo(object sender, EventArgs e)
        {
            qLnu().Redo.Info.Value = true;
        }
        /// <summary>
        /// The order matters: a restored backup replaces the stored path and clears the remote flag
        /// before the path is checked.
        /// </summary>
        protected override void QLnm()
        {
            string test = DebugTools.DebugSettings.StringSetting6;
            if (!EVXj.StringExtensions.IsNullOrEmpty(test))
                DebugRunTestingSuite(test);

            string startupFile = TNew.BackupRecoveryDialog.RestoreCurrentDocumentBackup();
            if (EVXj.StringExtensions.IsNotNullOrEmpty(startupFile))
            {
                fVdp(startupFile);
                IVmc(false);
            }

            if (!EVXj.StringExtensions.IsNotNullOrEmpty(xVd2()))
                return;

            if (DVmN())
            {
                string localFile = kLv6(xVd2());
                // kLv6 returns an empty string on any failure, so a zero length skips the open.
                if (localFile.Length <= 0)
                    return;

                OpenDocument(localFile, false);
                return;
            }

            if (!AATQ.QATo.cAbI())
                return;

            OpenDocument(xVd2(), false);

            // Each id is opened and then the first one is opened again. For example, [A, B, C] is
            // opened as A, B, C, A. An empty list gives Guid.Empty, so nothing extra is opened.
            foreach (Guid id in LVmx())
                nLec(id, Guid.Empty, false);

            Guid first = LVmx().FirstOrDefault();
            if (first != Guid.Empty)
                nLec(first, Guid.Empty, false);
        }
        /// <summary>
        /// Runs the suite in a modal window with the given file, and blocks until that window
        /// closes.
        /// </summary>
        public override void DebugRunTestingSuite(string file)
        {
            wVQq.UVQM win = new wVQq.UVQM();
            win.TVQo(new Br86.br8R(this, file));
            win.xVQd(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(216254)));
            win.fVQw(false);

            win.ShowDialog();
        }
        /// <summary>
        /// Wraps the item in content for a login dialog whose title comes from a formatted resource
        /// string, then passes the dialog to the connection host.
        /// </summary>
        public override void pLv7(Jymw.IymE item)
        {
            Sr8t.Xr8w content = new Sr8t.Xr8w(item);

            mNMR.LoginDialog dialog = new mNMR.LoginDialog(null, false);
            dialog.mNqN(content);
            dialog.ENqx(AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(216290), new object[] { xIFu.xIFS.rIFl().jV07(2) }));
            dialog.NNM2(false);

            ClientApp.AppHost.GetConnections().qLl7(dialog);
        }
        /// <summary>
        /// The bounds are moved back by the offset. For example, location (100, 50) with offset
        /// (10, 5) becomes (90, 45). The unshifted location is kept for the floating move when
        /// restoring, and the header is shown only when not restoring.
        /// </summary>
        public override void SLv5(grNJ.ToolBoxPanel source, global::Geometry.Rect bounds, bool restoreLocation = false, global::Quaratia.Geometry.Vector2D offset = default)
        {
            var location = bounds.Location;
            bounds.Location = location - offset;

            if (!restoreLocation)
                source.ShowHeader(true);

            PVQa.RVQl child = PVQa.RVQl.owu(source, NHN(), bounds);

            // Show and Focus run inside the scope returned by RqOb.
            using (child.RqOb())
            {
                child.Show();
                child.Focus();
            }

            if (restoreLocation)
                source.BeginFloatingMove(location);

            OnChildWindowCreated(child);
        }

        void OnChildWindowCreated(PVQa.RVQl child)
        {
            B12G.C123.NotImplemented(0);
        }
        protected override void jLvk()
        {
        }
        protected override void pLnY()
        {
            // The first size list has three entries (two VUWy, then PUWI) and the second has one
            // PUWI entry.
            WUWq.GridDefinition dispatcher = new WUWq.GridDefinition();
            dispatcher.bUWD(new List<iU02.GridSize>
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            dispatcher.iUWR(new List<iU02.GridSize>
            {
                iU02.GridSize.PUWI
            });
            cHr(dispatcher);

            ((TqOI.DqOV)KLnS()).Host.AddControl(uHx());
        }
        protected override void wLvP()
        {
            TqOI.DqOV content = (TqOI.DqOV)KLnS();

            _ = content.Content;
            // Resizing the window re-lays out the content through vVdP.
            content.SizeChanged += new EventHandler(OnWindowSizeChanged);

            content.CommandKeyPressed += new EventHandler<S18i.p18b>(OnCommandKeyPressed);

            RL0.CLe view = new RL0.CLe(uHx(), this);

            xsl(view);
        }
        void OnCommandKeyPressed(object sender, S18i.p18b e)
        {
            m9v(e);
        }
        void OnWindowSizeChanged(object sender, EventArgs e)
        {
            vVdP();
        }
        /// <summary>
        /// Stretches the first child of the host to the full host rectangle from the origin, and
        /// sets the uHx size to host size divided by scale. For example, 800x600 at scale 2 gives
        /// 400x300. First throws if the host has no children.
        /// </summary>
        public void vVdP()
        {
            var host = ((TqOI.DqOV)KLnS()).Content;
            hqiW.yqi0 child = host.Children.First();

            var size = host.Rect.Size;
            child.Rect = (global::Geometry.Rect)(global::Quaratia.Geometry.Vector2D.Zero, size);

            uHx().Size = size / (double)host.Scale();
        }
        /// <summary>
        /// Creates a new folder named by a fresh GUID under the temporary path, so each download
        /// gets its own folder. The file name is the folder, a separator string and the URL file
        /// name.
        /// </summary>
        protected override string kLv6(string file)
        {
            string os = B12G.C123.O127().HL2Q().AppTemporaryPath;
            string name;

            string dir = System.IO.Path.Combine(os, Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            name = string.Concat(dir, lLQ0.ELQe.ULf1(28650), FileHelpers.FileUtils.UrlFileNameWithExtension(file));
            B12G.C123.o12u(name, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(148308)));

            Stream content = null;
            FileStream fileStream = null;
            try
            {
                // Requests the stored document path with the process's default credentials.
                FrontPageRPC client = new FrontPageRPC();
                client.Credentials = CredentialCache.DefaultCredentials;

                content = client.GetDocument(xVd2());

                fileStream = File.Create(name);

                byte[] byteBuffer = new byte[4096];
                int bytesRead;
                // Copies in 4096-byte chunks until Read returns 0. The final write of zero bytes
                // changes nothing.
                do
                {
                    bytesRead = content.Read(byteBuffer, 0, byteBuffer.Length);
                    fileStream.Write(byteBuffer, 0, bytesRead);
                }
                while (bytesRead > 0);
            }
            catch
            {
                // Any exception from the request or the copy turns the result into an empty
                // string, and the finally block still closes both streams.
                name = "";
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
                if (content != null) content.Close();
            }
            return name;
        }
        protected override void PLva()
        {
        }
        protected override void nLv3()
        {
        }
        /// <summary>
        /// The path is the temporary folder plus the process id and a fixed suffix. For example,
        /// process 1234 gives "1234" followed by the suffix, so each process writes its own file.
        /// </summary>
        public string zVmy()
        {
            string os = B12G.C123.n12P().AppTemporaryPath;
            int processId = Process.GetCurrentProcess().Id;
            return System.IO.Path.Combine(os, processId.ToString() + lLQ0.ELQe.ULf1(215968));
        }
        void OnDocumentEvent(object sender, EventArgs e)
        {
            WriteSessionFile(QLna().FileName, null);
        }
        /// <summary>
        /// Overwrites the session file with one line: the file name alone, or the file name, a
        /// separator string and the target.
        /// </summary>
        void WriteSessionFile(string fileName, string target = null)
        {
            StreamWriter file = new StreamWriter(zVmy(), false);
            if (!string.IsNullOrEmpty(target))
                file.WriteLine(fileName + lLQ0.ELQe.ULf1(3272) + target);
            else
                file.WriteLine(fileName);

            file.Close();
        }
        public override void iLeh(string target)
        {
            WriteSessionFile(QLna().FileName, target);
        }
        /// <summary>
        /// The content is sized before the window is made visible. The bitwise | evaluates UUHI
        /// even when shown is already true. The connection dialog appears only when no document
        /// path is set.
        /// </summary>
        async void OnWindowLoad(object sender, EventArgs e)
        {
            vVdP();
            ((Control)Window).Visible = true;

            bool shown = false;
            if (AATQ.QATo.GAjQ())
            {
                if (!yUsD.YUs7.VUHm().HasCredentials() || AATQ.QATo.RAjv())
                {
                    WcVB.ncVi.PcV3(yUsD.YUs7.VUHm(), false, false, true);
                    shown = true;
                }
            }

            if (AATQ.QATo.EATv())
                WcVB.ncVi.PcV3(yUsD.YUs7.VUHm(), false, true, true);

            if (xVd2() == null && (yUsD.YUs7.UUHI() | shown))
                ClientApp.AppHost.GetConnections().qLlK(this);

            if (yUsD.YUs7.mUHS() && !yUsD.YUs7.bUHX())
                psh(this);

            await sVmM.Start();
        }
        async void OnWindowClosed(object sender, EventArgs e)
        {
            await sVmM.Stop();
        }
        /// <summary>
        /// The editor found through focus takes priority, and the base result is used only when
        /// none is found.
        /// </summary>
        protected override fVnE.sVnG cLnf()
        {
            var editor = LLnv();

            if (editor != null)
                return editor;

            return base.cLnf();
        }
        /// <summary>
        /// Walks from the focused host to its focused control, then to the frame, then to the
        /// frame's host. A null or a type mismatch at any step returns null.
        /// </summary>
        public override fVnE.sVnG LLnv()
        {
            Quaratia.UI.Controls.ControlHost document = Quaratia.UI.Controls.ControlHost.FocusedHost;
            XOFN.YOFg view = document?.FocusedControl;
            MU4H.IU49 frame = view as MU4H.IU49;
            sqj4.Mqj5 host = frame?.vU4o() as sqj4.Mqj5;

            if (host is null)
                return null;

            return host.Editor;
        }
        /// <summary>
        /// Returns the focused editor only when it is a cqY3 and IL7J reports true.
        /// </summary>
        protected override object xLnn()
        {
            var editor = LLnv() as MqYG.cqY3;

            if (editor != null && editor.IL7J())
                return editor;

            return base.xLnn();
        }
        /// <summary>
        /// Creates a child window from the item and bounds and calls tc5Z(false) on the item before
        /// showing the child. Focus then returns to Editor.
        /// </summary>
        public override void fLv4(qc50.hc5e a, global::Geometry.Rect b)
        {
            var child = PVQa.RVQl.Create(a, NHN(), b);
            a.tc5Z(false);

            using (child.RqOb())
            {
                child.Show();
            }
            Editor.Focus();
        }
    }
}
