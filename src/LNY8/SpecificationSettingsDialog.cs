/*
 * Builds a settings panel where the user picks an output file path. When it is constructed with
 * showTemplateOptions, the panel also offers a template path, with a checkbox that toggles the
 * template row. Edits to the text boxes and checkbox are passed straight to vN3u. Assigning
 * Configuration reads values back from vN3u into the controls. SelectedPath chooses the template
 * or output box by the flag and vN3u.Q1BV(), and Locked toggles only the output row and reset
 * link.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LNY8
{
    internal class SpecificationSettingsDialog : gN3Z.rN3X
    {
        private KUQl.PUQK outputPathTextBox;
        private VOVB.LOVi browseOutputButton;
        private nUd5.yUdP descriptionLabel;
        /// <summary>
        /// Set once in the constructor. Every template field stays null when this is false, so each
        /// use of those fields is guarded by this flag.
        /// </summary>
        private bool showTemplateOptions;
        private HUwh.IUwm useTemplateCheckBox;
        private KUQl.PUQK templatePathTextBox;
        private VOVB.LOVi browseTemplateButton;
        private hOM0.wOMe templatePanel;
        /// <summary>
        /// Backing store for the Changed event; subscribers are added with a second argument of
        /// true.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent changedHandlers;
        /// <summary>
        /// Filled in InitializeLayout with the output row and the reset link only; the Locked
        /// setter walks this list.
        /// </summary>
        private readonly List<XOFN.YOFg> lockableControls;
        private bool locked;

        /// <summary>
        /// Both collections and the flag must be assigned before InitializeLayout, because it adds
        /// to lockableControls and branches on showTemplateOptions.
        /// </summary>
        public SpecificationSettingsDialog(bool showTemplateOptions)
        {
            changedHandlers = new pIyO.SimpleWeakEvent();
            lockableControls = new List<XOFN.YOFg>();
            this.showTemplateOptions = showTemplateOptions;
            InitializeLayout();
        }

        private void InitializeLayout()
        {
            hOM0.wOMe content = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            content.IOM4(CNUY.lNUB.pNU6);

            descriptionLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);

            hOM0.wOMe outputRow = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            outputRow.IOM4(10d);
            outputRow.Vertical = false;
            // The row gets nO94(false) when template options are shown and nO94(true) otherwise.
            outputRow.nO94(!showTemplateOptions);

            KUQl.PUQK outputTextBox = new KUQl.PUQK();
            outputTextBox.Width = 450d;
            outputPathTextBox = outputTextBox;
            outputPathTextBox.FUv8(new EventHandler(OnOutputPathChanged));

            browseOutputButton = new VOVB.LOVi();
            browseOutputButton.GOLJ(new EventHandler<b14t.c14w>(OnBrowseOutputClick));

            outputRow.WOFX(new XOFN.YOFg[] { outputPathTextBox, browseOutputButton });

            // The link's handler overwrites the output text box with DefaultOutputPath, discarding
            // whatever the user typed.
            wOVy.sOVI resetLink = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145496)));
            resetLink.GOLJ(new EventHandler<b14t.c14w>(OnResetOutputClick));

            content.WOFX(new XOFN.YOFg[] { descriptionLabel, outputRow, resetLink });
            // The description label and the template section are deliberately not lockable.
            lockableControls.AddRange(new XOFN.YOFg[] { outputRow, resetLink });

            if (showTemplateOptions)
                content.vOFS(CreateTemplateSection(), true);

            vUEa.oUEl host = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(BAW8.BoundingBox));
            host.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            host.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            // The padding is hNUR plus a BoundingBox whose first component is -5, so the first
            // edge is inset 5 units less than hNUR.
            host.Padding = CNUY.lNUB.hNUR + new BAW8.BoundingBox(-5d, 0d, 0d, 0d);
            host.Content = content;
            Content = host;
        }

        private void OnResetOutputClick(object sender, b14t.c14w e)
        {
            outputPathTextBox.Text = DefaultOutputPath;
        }

        private XOFN.YOFg CreateTemplateSection()
        {
            hOM0.wOMe section = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            section.KO99(new BAW8.BoundingBox(0d, CNUY.lNUB.YNUP, 0d, 0d));

            nUd5.yUdP titleLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(152718));

            hOM0.wOMe panel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            panel.IOM4(8d);
            panel.Vertical = false;
            panel.KO99(new BAW8.BoundingBox(0d, 10d, 0d, 0d));
            // The template row starts with nO94(false); OnUseTemplateChanged later passes the
            // checkbox's Selected value here.
            panel.nO94(false);
            templatePanel = panel;

            KUQl.PUQK templateTextBox = new KUQl.PUQK();
            templateTextBox.Width = 450d;
            templatePathTextBox = templateTextBox;
            templatePathTextBox.FUv8(new EventHandler(OnTemplatePathChanged));

            browseTemplateButton = new VOVB.LOVi();
            browseTemplateButton.GOLJ(new EventHandler<b14t.c14w>(OnBrowseTemplateClick));

            HUwh.IUwm checkBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            checkBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(152770));
            checkBox.KO99(new BAW8.BoundingBox(0d, 10d, 0d, 0d));
            useTemplateCheckBox = checkBox;
            useTemplateCheckBox.uUtw(new EventHandler(OnUseTemplateChanged));

            templatePanel.WOFX(new XOFN.YOFg[] { templatePathTextBox, browseTemplateButton });
            section.WOFX(new XOFN.YOFg[] { titleLabel, templatePanel, useTemplateCheckBox });
            return section;
        }

        private void OnUseTemplateChanged(object sender, EventArgs e)
        {
            // The same Selected value goes both to vN3u.e1BI and to the template row's nO94.
            vN3u.e1BI(useTemplateCheckBox.Selected);
            templatePanel.nO94(useTemplateCheckBox.Selected);
        }

        private void OnOutputPathChanged(object sender, EventArgs e)
        {
            // Runs on every change registered through FUv8, writing the raw text without any check
            // that the path exists.
            vN3u.B1Bx().IyEU(outputPathTextBox.Text);
        }

        private void OnTemplatePathChanged(object sender, EventArgs e)
        {
            vN3u.I1BU(templatePathTextBox.Text);
        }

        public string SelectedPath
        {
            get
            {
                // The && short-circuit means that with the flag false, Q1BV is never called and
                // the null template box is never touched, so the output box is always used.
                if (showTemplateOptions && vN3u.Q1BV())
                    return templatePathTextBox.Text;
                return outputPathTextBox.Text;
            }
            set
            {
                if (showTemplateOptions && vN3u.Q1BV())
                    templatePathTextBox.Text = value;
                else
                    outputPathTextBox.Text = value;
            }
        }

        public event EventHandler Changed
        {
            // The remove accessor passes only the handler, and OnChanged raises every remaining
            // subscriber with EventArgs.Empty.
            add { changedHandlers.Add(value, true); }
            remove { changedHandlers.Remove(value); }
        }

        private void OnChanged(object sender, b14t.c14w e)
        {
            changedHandlers.Raise(this, EventArgs.Empty);
        }

        private void OnBrowseOutputClick(object sender, b14t.c14w e)
        {
            RM5T.fM5H dialog = new RM5T.fM5H();
            // Both browse handlers use the same two filter strings. Any result other than OK
            // returns early and leaves the text box unchanged.
            dialog.mM5x(new string[] { AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(152828)), lLQ0.ELQe.ULf1(152860) });
            if (dialog.rM5N() != Quaratia.Platform.AxDialogResult.OK)
                return;
            outputPathTextBox.Text = dialog.FileName;
        }

        private void OnBrowseTemplateClick(object sender, b14t.c14w e)
        {
            RM5T.fM5H dialog = new RM5T.fM5H();
            dialog.mM5x(new string[] { AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(152828)), lLQ0.ELQe.ULf1(152860) });
            if (dialog.rM5N() != Quaratia.Platform.AxDialogResult.OK)
                return;
            templatePathTextBox.Text = dialog.FileName;
        }

        private string DefaultOutputPath
        {
            get
            {
                // Falls back to c1zt() only when the default directory is missing and c1zt()
                // exists. If neither exists, the missing default directory is still used. The file
                // name is Configuration.n1FD() followed by a fixed suffix.
                string directory = Y1pD.T1p7.DefaultSpecificationPath;
                if (!Directory.Exists(directory) && Directory.Exists(Y1pD.T1p7.c1zt()))
                    directory = Y1pD.T1p7.c1zt();
                return Path.Combine(directory, string.Concat(Configuration.n1FD(), lLQ0.ELQe.ULf1(152876)));
            }
        }

        public bool Locked
        {
            get { return locked; }
            set
            {
                // The setter does nothing unless template options are shown, so locked stays false
                // in that case. Otherwise, for example, Locked = true calls nO94(true) on the
                // dialog and nO94(false) on each lockable control.
                if (!showTemplateOptions)
                    return;
                locked = value;
                nO94(true);
                lockableControls.ForEach(control => control.nO94(!value));
            }
        }

        public override Q1iz.O1ip Configuration
        {
            set
            {
                // The base setter runs first, before the controls are filled from vN3u.
                base.Configuration = value;

                descriptionLabel.Text = showTemplateOptions
                    ? lLQ0.ELQe.ULf1(152916)
                    : string.Concat(lLQ0.ELQe.ULf1(152890), vN3u.n1FD(), lLQ0.ELQe.ULf1(152904));

                // A non-empty saved output path wins; a null or empty one is replaced by
                // DefaultOutputPath.
                outputPathTextBox.Text = !EVXj.StringExtensions.IsNullOrEmpty(vN3u.E1BN()) ? vN3u.E1BN() : DefaultOutputPath;

                if (showTemplateOptions)
                {
                    // The template fields exist only when the flag is set, so they are loaded only
                    // inside this branch.
                    templatePathTextBox.Text = vN3u.N1B1();
                    useTemplateCheckBox.Selected = vN3u.Q1BV();
                }
            }
        }
    }
}
