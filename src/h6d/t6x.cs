using System;
using System.Collections.Generic;
using System.IO;

namespace h6d
{
    /// <summary>
    /// The main page of the export dialog (build C; build A's twin is
    /// LNY8.SpecificationSettingsDialog): the output file of the document, a link that puts the
    /// default file back and, when the dialog is opened for a template, the template file and the
    /// check box that makes the export use it. Every edit is written straight into the settings.
    /// </summary>
    public class t6x : Quaratia.Client.PublishingPanel
    {
        private P0y.H0b outputPathTextBox;
        private QfU.efX browseOutputButton;
        private V0H.TextLabel descriptionLabel;
        private readonly bool showTemplateOptions;
        private Htz.utm useTemplateCheckBox;
        private P0y.H0b templatePathTextBox;
        private QfU.efX browseTemplateButton;
        private VnM.jni templatePanel;
        private readonly rVz.qVm changedHandlers;
        private readonly List<GnV.JnP> lockableControls;

        public t6x(bool showTemplateOptions)
        {
            changedHandlers = new rVz.qVm();
            lockableControls = new List<GnV.JnP>();
            this.showTemplateOptions = showTemplateOptions;
            InitializeLayout();
        }

        private void InitializeLayout()
        {
            VnM.jni content = new VnM.jni(true, 0d, true, null);
            content.zsCZ(H4h.k4c.thXy);

            descriptionLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            VnM.jni outputRow = new VnM.jni(true, 0d, true, null);
            outputRow.zsCZ(10d);
            outputRow.Vertical = false;
            // In the template variant the output row starts disabled; otherwise it is enabled from
            // the outset.
            outputRow.SetActive(!showTemplateOptions);

            outputPathTextBox = new P0y.H0b();
            outputPathTextBox.Width = 450d;
            outputPathTextBox.qvzJ(new EventHandler(OnOutputPathChanged));

            browseOutputButton = new QfU.efX();
            browseOutputButton.osDP(new EventHandler<C20.a2t>(OnBrowseOutputClick));

            outputRow.AddControls(new GnV.JnP[] { outputPathTextBox, browseOutputButton });

            nfy.Dfb resetLink = new nfy.Dfb(hVv.VV2.DT1g(wxDc.FxDB.bJku(147436)));
            resetLink.osDP(new EventHandler<C20.a2t>(OnResetOutputClick));

            content.AddControls(new GnV.JnP[] { descriptionLabel, outputRow, resetLink });
            // These controls are the ones the lock (lMms) enables or disables together.
            lockableControls.AddRange(new GnV.JnP[] { outputRow, resetLink });

            if (showTemplateOptions)
                content.AddControl(CreateTemplateSection(), true);

            Tto.JnPProvider host = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(global::Quaratia.RectD));
            host.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            host.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            host.Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d);
            host.Content = content;
            Content = host;
        }

        private void OnResetOutputClick(object sender, C20.a2t e)
        {
            // Assigning Text raises the change handler, so the default is also stored in the
            // settings.
            outputPathTextBox.Text = DefaultOutputPath;
        }

        private GnV.JnP CreateTemplateSection()
        {
            VnM.jni section = new VnM.jni(true, 0d, true, null);
            section.Margin = new global::Quaratia.RectD(0d, H4h.k4c.lhXT, 0d, 0d);

            V0H.TextLabel titleLabel = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // The title and the check box text (A's 152718, 152770) are hidden strings whose build C
            // ids are not known, so they are left unset.

            templatePanel = new VnM.jni(true, 0d, true, null);
            templatePanel.zsCZ(8d);
            templatePanel.Vertical = false;
            templatePanel.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
            // The template path row starts disabled; OnUseTemplateChanged enables it when the
            // check box is selected.
            templatePanel.SetActive(false);

            templatePathTextBox = new P0y.H0b();
            templatePathTextBox.Width = 450d;
            templatePathTextBox.qvzJ(new EventHandler(OnTemplatePathChanged));

            browseTemplateButton = new QfU.efX();
            browseTemplateButton.osDP(new EventHandler<C20.a2t>(OnBrowseTemplateClick));

            useTemplateCheckBox = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            useTemplateCheckBox.Margin = new global::Quaratia.RectD(0d, 10d, 0d, 0d);
            useTemplateCheckBox.Av6m(new EventHandler(OnUseTemplateChanged));

            templatePanel.AddControls(new GnV.JnP[] { templatePathTextBox, browseTemplateButton });
            section.AddControls(new GnV.JnP[] { titleLabel, templatePanel, useTemplateCheckBox });
            return section;
        }

        private void OnUseTemplateChanged(object sender, EventArgs e)
        {
            // The flag is written to the settings before the row is toggled.
            Configuration.n0Ls(useTemplateCheckBox.Selected);
            templatePanel.SetActive(useTemplateCheckBox.Selected);
        }

        private void OnOutputPathChanged(object sender, EventArgs e)
        {
            Configuration.x0Lh().HtmlFile = outputPathTextBox.Text;
        }

        private void OnTemplatePathChanged(object sender, EventArgs e)
        {
            Configuration.T0LB(templatePathTextBox.Text);
        }

        /// <summary>Adds a handler of the page's changed event; editing a path does not raise it.</summary>
        public void MMmW(EventHandler handler)
        {
            changedHandlers.Add(handler, true);
        }

        private void OnBrowseOutputClick(object sender, C20.a2t e)
        {
            BrowseInto(outputPathTextBox);
        }

        private void OnBrowseTemplateClick(object sender, C20.a2t e)
        {
            BrowseInto(templatePathTextBox);
        }

        /// <summary>Any result other than OK, cancel included, leaves the box unchanged.</summary>
        private static void BrowseInto(P0y.H0b box)
        {
            JxCi.txCy dialog = new JxCi.txCy();
            dialog.xWXF(hVv.VV2.DT1g(wxDc.FxDB.bJku(154786)), wxDc.FxDB.bJku(154818));
            if (dialog.gWXf() != Quaratia.Platform.AxDialogResult.OK)
                return;
            box.Text = dialog.FileName;
        }

        /// <summary>
        /// The default output file: the export's name with the document suffix, in the default
        /// folder, or in the documents folder (Tv1f) when only that one exists (build A's twin).
        /// </summary>
        private string DefaultOutputPath
        {
            get
            {
                string directory = DvI.Yv1.DefaultSpecificationPath;
                if (!Directory.Exists(directory) && Directory.Exists(DvI.Yv1.Tv1f()))
                    directory = DvI.Yv1.Tv1f();
                return Path.Combine(directory ?? "", string.Concat(Configuration.M0Yw(), wxDc.FxDB.bJku(154834)));
            }
        }

        /// <summary>
        /// Locks the output row and the reset link; only the template variant can be locked, and
        /// the template controls keep their own state.
        /// </summary>
        public void lMms(bool value)
        {
            if (!showTemplateOptions)
                return;
            SetActive(true);
            lockableControls.ForEach(control => control.SetActive(!value));
        }

        public override icZ.dc4 Configuration
        {
            set
            {
                base.Configuration = value;
                // The description's texts (A's 152916, or 152890 + name + 152904) are hidden strings whose
                // build C ids are not known, so it is left unset.

                // An empty stored output file is replaced by the default, which the change handler
                // then writes back into the settings.
                string outputFile = value.x0Lh().HtmlFile;
                outputPathTextBox.Text = !string.IsNullOrEmpty(outputFile) ? outputFile : DefaultOutputPath;

                if (showTemplateOptions)
                {
                    templatePathTextBox.Text = value.H0LW();
                    useTemplateCheckBox.Selected = value.j0Lv();
                }
            }
        }
    }
}
