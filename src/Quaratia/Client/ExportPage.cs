/*
 * Hosts an eight-tab export dialog and checks its settings before the dialog is accepted. The
 * constructor keeps the masters flag and working-set file name, and uCsc stamps both onto the
 * configuration record it receives before handing that record to the panel returned by LMw7; ICs5
 * repeats the hand-off. When the dialog closes with OK, ECsi runs IsExportSettingsValid, which
 * checks file paths, settles and normalizes the export path, writes it back into the record and
 * may create its parent folder. ACRS swaps in a freshly loaded record that keeps four values from
 * the current one.
 */
using System;
using System.IO;

namespace Quaratia.Client
{
    #pragma warning disable
    public class ExportPage : JZb.cZR
    {
        private h6d.t6x _export;
        private rZm.qZw _options;
        private mZO.LZ0 _publish;
        private eZn.zZf _codeGeneration;
        private HiddenAdaptiveLayoutOption _styles;
        private j6u.ElementListSpecialControlDetailsPane _workingSetLesc;
        private XZt.AZv _export_dev;
        private I68.J6a _plugins;
        /// <summary>
        /// Set once in the constructor and written into each record that uCsc receives.
        /// </summary>
        private readonly bool _generateMasters;
        private readonly string _workingSetFileName;
        private icZ.dc4 _registryRecord;
        public ExportPage(Ppf.opO owner, System.Guid packageId, bool generateMasters, string workingSetFileName) : base(owner, packageId, false, 750d)
        {
            _generateMasters = generateMasters;
            _workingSetFileName = workingSetFileName;
            Fhpj(true);
            qhp5().Title = hVv.VV2.DT1g(wxDc.FxDB.bJku(154930));
            qhp5().ShowButtons = true;
            qhp5().OkText = hVv.VV2.DT1g(wxDc.FxDB.bJku(154978));
            qhp5().CancelText = hVv.VV2.DT1g(wxDc.FxDB.bJku(57200));
        }
        protected override string OC44()
        {
            return wxDc.FxDB.bJku(29542);
        }
        /// <summary>
        /// Only _export is built with uMwZ() and the ACsY callback; the other seven panels take no
        /// arguments. All eight are keyed by their localized section names and handed to uMwb
        /// together in one map.
        /// </summary>
        protected override void ACsF()
        {
            #region Components

            _export = new h6d.t6x(uMwZ());
            _export.MMmW(ACsY);

            _options = new rZm.qZw();

            _publish = new mZO.LZ0();

            _codeGeneration = new eZn.zZf();

            _styles = new HiddenAdaptiveLayoutOption();

            _workingSetLesc = new j6u.ElementListSpecialControlDetailsPane();

            _export_dev = new XZt.AZv();

            _plugins = new I68.J6a();

            sPO.LPv<string, GnV.JnP> sectionNamesToTabPages = new sPO.LPv<string, GnV.JnP>();
            string exportSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(155022));
            sectionNamesToTabPages[exportSection] = _export;

            string optionsSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(37910));
            sectionNamesToTabPages[optionsSection] = _options;

            string publishSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(33984));
            sectionNamesToTabPages[publishSection] = _publish;

            string codeGenerationSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(37426));
            sectionNamesToTabPages[codeGenerationSection] = _codeGeneration;

            string stylesSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(155040));
            sectionNamesToTabPages[stylesSection] = _styles;

            string workingSetSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(37924));
            sectionNamesToTabPages[workingSetSection] = _workingSetLesc;

            string exportDevSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(55100));
            sectionNamesToTabPages[exportDevSection] = _export_dev;

            string pluginsSection = hVv.VV2.DT1g(wxDc.FxDB.bJku(155064));
            sectionNamesToTabPages[pluginsSection] = _plugins;

            uMwb(sectionNamesToTabPages);
            #endregion
        }
        protected override void ICs5()
        {
            ((PublishingPanel)LMw7()).Configuration = _registryRecord;
        }
        /// <summary>
        /// The base runs first, then the record is cast to icZ.dc4, so any other configuration type
        /// throws InvalidCastException here. The constructor values are stamped on before the panel
        /// receives the record.
        /// </summary>
        protected override void uCsc(Icq.SpecSettings configuration)
        {
            base.uCsc(configuration);
            _registryRecord = (icZ.dc4)configuration;
            _registryRecord.n0Ls(_generateMasters);
            _registryRecord.T0LB(_workingSetFileName);
            ((PublishingPanel)LMw7()).Configuration = _registryRecord;
        }
        public override void ECsi(object sender, h2J.VariableEventArgs w)
        {
            base.ECsi(sender, w);
			// Validation runs only for an OK result; any other result returns right after the base
			// handler.
			if (qhp5().DialogResult != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if(!IsExportSettingsValid())
            {
			    // A failure is reported by setting w.Value to true; every failing check has
			    // already shown a message or asked a question.
			    w.Value = true;
            }
        }
        /// <summary>
        /// Returns false at the first check that fails.
        /// </summary>
        private bool IsExportSettingsValid()
        {
            if(!AppRuntime.AppHost.Services.iCt8(_registryRecord.x0Lh().BackgroundLayerImageFilePath()))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(155084)));
                return (false);
            }
            // The second path is checked only when a file already exists there, so a missing file
            // passes.
            if(File.Exists(_registryRecord.c0LO()))
            {
                if(!AppRuntime.AppHost.Services.iCt8(_registryRecord.c0LO()))
                {
                    AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(155234)));
                    return (false);
                }
            }
            // The export path defaults to HtmlFile and comes from H0LW only when both j0Lv() and
            // QCRF() are true.
            string exportDir = _registryRecord.x0Lh().HtmlFile;
            if(_registryRecord.j0Lv())
            {
                if(QCRF())
                {
                    exportDir = _registryRecord.H0LW();
                }
            }
            if(exportDir.Length == 0)
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(155492)));
                return (false);
            }
            // EndsWith without a StringComparison is case-sensitive and uses the current culture.
            if(!exportDir.EndsWith(wxDc.FxDB.bJku(154834)))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(155624)));
                return (false);
            }
            vvV.MvP normalizedExportPath;
            string exportDirNormalized;
            try
            {
                // Parsing can throw on malformed text, and that case shows the same message as an
                // empty path.
                normalizedExportPath = new vvV.MvP(exportDir);
            }
            catch (Exception)
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(155492)));
                return (false);
            }
            // FileInfo treats the normalized path as a file, so parentDirPath is its containing
            // folder. For a\b\c it is a\b, and that folder is what gets checked and created below.
            exportDirNormalized = normalizedExportPath.KvQC(); string parentDirPath = new FileInfo(exportDirNormalized).Directory.FullName;
            // Trace: j0Lv false and QCRF true reads HtmlFile and writes back to HtmlFile; j0Lv
            // true and QCRF true reads H0LW and writes through T0LB; QCRF false reads HtmlFile and
            // writes through T0LB.
            if(!_registryRecord.j0Lv() && QCRF())
            {
                _registryRecord.x0Lh().HtmlFile = exportDirNormalized;
            }
            else
            {
                _registryRecord.T0LB(exportDirNormalized);
            }
            // A missing parent folder is created only after a yes answer. A no, or a failing
            // CreateDirectory, returns false even though the record already holds the new path.
            if(!Directory.Exists(parentDirPath))
            {
                if(AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(18718)), AppRuntime.AppHost.DefaultCaption))
                {
                    try
                    {
                        Directory.CreateDirectory(parentDirPath);
                    }
                    catch
                    {
                        AppRuntime.AppHost.ShowWarningMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(155788)), null);
                        return false;
                    }
                }
                else
                {
                    return (false);
                }
            }
            // A0Lq gets the same condition that chose H0LW as the source, so it is true exactly
            // when the path came from H0LW.
            _registryRecord.A0Lq(_registryRecord.j0Lv() && QCRF());
            return true;
        }
        public override bool QCRF()
        {
            return base.QCRF();
        }
        public override void yCRc(bool value)
        {
            base.yCRc(value);
            _export.lMms(value);
        }
        /// <summary>
        /// Reads four values before the record is replaced, loads a fresh record for the package
        /// and cast-checks it as icZ.dc4. It then copies the values in: M0Yw goes to T0Yt and R0Lu
        /// goes to A0Lq. Assigning Configuration last installs the refreshed record.
        /// </summary>
        public override void ACRS()
        {
            string workingSetFileName = _registryRecord.M0Yw();
            string exportDir = _registryRecord.H0LW();
            bool generateMasters = _registryRecord.j0Lv();
            bool useExportDir = _registryRecord.R0Lu();

            icZ.dc4 updatedDescriptor = (icZ.dc4)DHZ.nH4.Ilg(Client, Configuration.PackageId);
            updatedDescriptor.T0LB(exportDir);
            updatedDescriptor.n0Ls(generateMasters);
            updatedDescriptor.A0Lq(useExportDir);
            updatedDescriptor.T0Yt(workingSetFileName);
            Configuration = updatedDescriptor;
        }
    }
    #pragma warning restore
}
