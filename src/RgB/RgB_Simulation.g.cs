using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace RgB
{
    public partial class Ng0 : Dgq.Cgu
    {
        static Ng0 instance;
        readonly iej.eew m_Document;
        readonly bool fromFolder;
        readonly string m_Initial;
        string m_File;

        static double delta;
        static Ni9.ViR lastOpened;
        static QY8.kYa currentProgress;

        public Ng0(doC.coO diagramEditor, string initial)
        {
            this.m_Document = (iej.eew)diagramEditor;
            fromFolder = !Gfg.FileHelper.f2RS(initial);
            m_Initial = fromFolder ? initial : Gfg.FileHelper.Folder(initial);
            m_File = initial;
        }

        #region Helpers
        static void GC()
        {
            instance.DjDl(instance.njDk() + delta);
            B7o.O78.jq5V().NFIW();
        }

        protected override void bFIV()
        {
            List<string> files;
            instance = this;
            using (iej.eew.fRe())
            {
                try
                {
                    if (m_File == fraD.xraI.qESJ(14340))
                    {
                        Logging.RPProcess.LogBlock(fraD.xraI.qESJ(74874), (Action)RunShapeScenario);
                        return;
                    }
                    if (!fromFolder)
                    {
                        files = FHt.jHD.B2eT<string>(m_File);
                    }
                    else
                    {
                        files = (from it in Directory.GetFiles(m_Initial)
                                 where Gfg.FileHelper.f2RS(it)
                                 select it).ToList();
                    }
                    double deltaPerFile = 100.0 / files.Count;
                    foreach (var f in files)
                    {
                        var fInfo = new FileInfo(f);
                        Logging.RPProcess.LogBlock(fInfo.Name, (Action)(() =>
                        {
                            ProcessFile(fInfo.FullName, deltaPerFile);
                        }));
                    }
                }
                finally
                {
                    if (OXk.DebugSettings.I2kc())
                    {
                        B7o.O78.Dq5B().MFko();
                        Logging.RPProcess.Quit(null, null);
                    }
                }
            }
            instance = null;
        }

        void ProcessFile(string file, double deltaPerFile)
        {
            m_File = file;
            try
            {
                Rf4.Logger.WriteFormat(fraD.xraI.qESJ(74904), new object[] { Gfg.FileHelper.FileName(file, false) });
                Logging.RPProcess.PageBlock(fraD.xraI.qESJ(74948), (Action)(() => m_Document.OpenDocument(file, false)));

                int total = 1;
                total += 4 * m_Document.MF3x().agK7().qnOK().Count(info => info.fnrt() == fraD.xraI.qESJ(2338) || info.fnrt() == fraD.xraI.qESJ(13500));
                if (OXk.DebugSettings.v2AN > 0)
                {
                    total += OXk.DebugSettings.v2AN;
                }
                delta = deltaPerFile / total;
                GC();
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(74968) + m_File + fraD.xraI.qESJ(1512), e);
            }
            try
            {
                Logging.RPProcess.PageBlock(fraD.xraI.qESJ(75000), (Action)(() =>
                {
                    HandleWidgets(m_Document, m_Document.MF3x());
                }));
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(75028) + m_File, e);
            }
            try
            {
                if (OXk.DebugSettings.v2AN > 0)
                {
                    PreprocessFlowsAndDynamicPanelStates(m_Document, m_Document.MF3x(), OXk.DebugSettings.v2AN);
                }
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(75100) + m_File, e);
            }
            try
            {
                Logging.RPProcess.PageBlock(fraD.xraI.qESJ(75178), (Action)(() =>
                {
                    HandleMasters(m_Document.MF3x());
                }));
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(75212) + m_File + fraD.xraI.qESJ(1512), e);
            }
            try
            {
                Logging.RPProcess.PageBlock(fraD.xraI.qESJ(75250), (Action)(() =>
                {
                    NjHa(m_Document.MF3x(), Path.Combine(m_Initial, fraD.xraI.qESJ(203446), Gfg.FileHelper.FileName(file, false)), false, false);
                }));
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(75270) + m_File + fraD.xraI.qESJ(1512), e);
            }
            try
            {
                if (!OXk.DebugSettings.H2kl())
                {
                    Logging.RPProcess.PageBlock(fraD.xraI.qESJ(75308), (Action)(() =>
                    {
                        IjHH(m_Document.MF3x(), Path.Combine(m_Initial, fraD.xraI.qESJ(203446), Gfg.FileHelper.FileName(file, false), fraD.xraI.qESJ(203480)));
                    }));
                }
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(75326) + m_File + fraD.xraI.qESJ(1512), e);
            }
            try
            {
                m_Document.MF3x().MarkClean();
                m_Document.uFYD(Guid.Empty, Guid.Empty, false);
                m_Document.MF3x().KgoF();
                Logging.RPProcess.PageBlock(fraD.xraI.qESJ(75412), (Action)(() =>
                {
                    HandleWidgets(m_Document, m_Document.MF3x());
                }));
            }
            catch (Exception e)
            {
                throw new Exception(fraD.xraI.qESJ(75444) + m_File, e);
            }
            var MemoryUse = (int)(Process.GetCurrentProcess().WorkingSet64 / (1024 * 1024));
            Logging.RPProcess.Trace(fraD.xraI.qESJ(75522) + Gfg.FileHelper.FileName(file, false), MemoryUse.ToString());
        }

        void HandleWidgets(doC.coO diagramEditor, gD8.eDa diagram)
        {
            foreach (var obj in diagram.agK7().qnOK().Where(info => info.fnrt() == fraD.xraI.qESJ(2338) || info.fnrt() == fraD.xraI.qESJ(13500)).ToList())
            {
                try
                {
                    HandleWidget(diagramEditor, obj);
                }
                catch (Exception e)
                {
                    throw new Exception(fraD.xraI.qESJ(75560) + obj.jnjj(), e);
                }
            }
        }

        void PreprocessFlowsAndDynamicPanelStates(doC.coO diagramEditor, gD8.eDa diagram, int count)
        {
            var descendants = diagram.agK7().qnOK().Where(info => info.fnrt() == fraD.xraI.qESJ(2338) || info.fnrt() == fraD.xraI.qESJ(13500)).ToList();
            var random = new Random();
            if (descendants.Count == 0)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                var widget = descendants[random.Next(descendants.Count)];
                try
                {
                    HandleWidget(diagramEditor, widget);
                }
                catch (Exception e)
                {
                    throw new Exception(string.Format(fraD.xraI.qESJ(75632), i, widget.jnjj()), e);
                }
            }
        }

        void HandleWidget(doC.coO diagramEditor, MzC.xzO widget)
        {
            if (widget.fnrt() == fraD.xraI.qESJ(2338) || widget.fnrt() == fraD.xraI.qESJ(13500))
            {
                qjDR(DfF.nf1.K2JI(fraD.xraI.qESJ(74792), new object[] { widget.jnjj() }));
                B7o.O78.jq5V().NFIW();

                string message = fraD.xraI.qESJ(75736) + widget.jnjj() + fraD.xraI.qESJ(75768) + Rf4.Logger.MemoryUsage(false);
                Rf4.Logger.WriteFormat(message, Array.Empty<object>());
                Logging.RPProcess.Message(message, Array.Empty<object>());

                using (B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    diagramEditor.uFYD(widget.PackageId, Guid.Empty, false);
                }
                GC();
            }
        }

        void HandleMasters(gD8.eDa diagram)
        {
            foreach (var obj in diagram.agK7().qnOK().ToList())
            {
                qjDR(DfF.nf1.K2JI(fraD.xraI.qESJ(74752), new object[] { obj.jnjj() }));
                B7o.O78.jq5V().NFIW();

                using (B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    var document = diagram.OpenDocument(obj.PackageId, obj.fnrt());
                    if (document != null)
                    {
                        Stream stream = null;
                        var persistence = document as E92.f9C;
                        if (persistence != null)
                        {
                            stream = persistence.GgRU();
                        }
                        diagram.Kghz(document, stream);
                        document.Dispose();
                    }
                }
                GC();
            }
        }

        void RunShapeScenario()
        {
            var diagramEditor = (sQP.HQ4)m_Document.DiagramEditor;
            int total = 100;
            Logging.RPProcess.PageBlock(string.Format(fraD.xraI.qESJ(76082), total), (Action)(() => AddShapes(diagramEditor, total)));
            Logging.RPProcess.PageBlock(string.Format(fraD.xraI.qESJ(76110), total), (Action)(() => FillShapes(diagramEditor, total)));
        }

        void AddShapes(sQP.HQ4 diagramEditor, int total)
        {
            int column = 0;
            int row = 0;
            int columns = 10;
            int width = 100;
            int height = 100;
            int count = 0;
            while (count < total)
            {
                foreach (var shape in l50.i5Q.Rq39)
                {
                    var vectorShape = new Quaratia.DocumentModel.Objects.VectorShape(diagramEditor.Diagram.TngZ(), Quaratia.Platform.Shape.Rectangle, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
                    var location = new irxv.srxh(column * width, row * height);
                    var size = new xrnm.wrnp(90d, 90d);
                    vectorShape.Bgj3(new DrxM.prxs(location, size), true);
                    vectorShape.Shape = shape;
                    vectorShape.Fill = new Mrn8.Xrna(XrKJ.WrKo.snQh(count % 30 / 30d, 1d, 1d, 1d));

                    var widgets = new List<FRF.sR1> { (FRF.sR1)vectorShape };
                    var command = ILU.wLJ.qgtY(widgets, diagramEditor.Diagram, diagramEditor.nGt7(), default(irxv.srxh), null);
                    diagramEditor.SGpA(command, true);

                    column = (column + 1) % columns;
                    if (column == 0)
                    {
                        row++;
                    }
                    if (count % 50 == 0)
                    {
                        diagramEditor.jGCQ(new irxv.srxh(0d, location.Y));
                    }
                    count++;
                    qjDR(string.Format(fraD.xraI.qESJ(203502), count));
                    DjDl(count * 100d / total);
                    B7o.O78.jq5V().NFIW();
                    if (count >= total)
                    {
                        break;
                    }
                }
            }
        }

        void FillShapes(sQP.HQ4 diagramEditor, int total)
        {
            int count = 0;
            foreach (Quaratia.DocumentModel.Objects.VectorShape shape in diagramEditor.DiagramObjects)
            {
                int[] primes = { 2, 3, 5, 7, 11, 13, 17 };
                shape.Fill = new UrbB.lrb0(FHt.jHD.T2ep<jrVc.SrVL>(primes.Select(n => new jrVc.SrVL((n - 2) / 15, XrKJ.WrKo.snQh((n + count) % 30 / 30d, 1d, 1d, 1d)))));
                if (count % 50 == 0)
                {
                    diagramEditor.jGCQ(new irxv.srxh(0d, shape.Location.Y));
                }
                diagramEditor.PGv3(shape, false, true);
                count++;
                qjDR(string.Format(fraD.xraI.qESJ(203530), count));
                DjDl(count * 100d / total);
                B7o.O78.jq5V().NFIW();
            }
        }
        #endregion

        #region Logs

        static void __Log1(object sender, object args)
        {
            if (instance != null)
            {
                instance.qjDR(DfF.nf1.K2JI(fraD.xraI.qESJ(75782), new object[] { lastOpened.J2oE() }));
                string message = fraD.xraI.qESJ(75822) + lastOpened.J2oE() + fraD.xraI.qESJ(75768) + Rf4.Logger.MemoryUsage(false);
                Rf4.Logger.WriteFormat(message, Array.Empty<object>());
                Logging.RPProcess.Message(message, Array.Empty<object>());
                GC();
            }
        }

        static void __Log2(object sender, object args)
        {
            var progressMessage = (QY8.kYa)sender;

            if (instance != null)
            {
                instance.qjDR(progressMessage.tFZE());
                string message = fraD.xraI.qESJ(76050) + currentProgress.g2ZU() + fraD.xraI.qESJ(75768) + Rf4.Logger.MemoryUsage(false);
                Rf4.Logger.WriteFormat(message, Array.Empty<object>());
                Logging.RPProcess.Message(message, Array.Empty<object>());
            }
        }
        #endregion
    }
}
