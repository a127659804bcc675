/*
 * Builds a settings panel with two parallel report options, each made of a checkbox, a path box
 * 360 wide and a browse button. Every control writes its state into Configuration as it changes.
 * The checkboxes store their flags and pass the same state to nO94 on the matching browse host,
 * and the path boxes store their text. Assigning Configuration reloads everything and fills an
 * empty stored path with a default under T1p7.DefaultReportPath. Separately, MNE1 and CNEU let
 * callers add and remove EventHandler delegates in a SimpleWeakEvent list.
 */
using System;
using System.IO;
using AIVB;
using Quaratia.Platform;
using b14t;
using BAW8;
using CNUY;
using dLvA;
using EVXj;
using GNG2;
using hOM0;
using HUwh;
using KUQl;
using L1LY;
using lLQ0;
using oOIL;
using pIyO;
using RM5T;
using VOVB;
using vUEa;
using Y1pD;

namespace CNEx
{
    internal class DNGz : qNGJ
    {
        private PUQK _firstReportPathBox;
        private IUwm _firstReportCheckBox;
        private IUwm _secondReportCheckBox;
        private oUEl _secondBrowseHost;
        private oUEl _firstBrowseHost;
        private PUQK _secondReportPathBox;
        /// <summary>
        /// Holds the delegates added through MNE1. CNEU removes a delegate from this same list.
        /// </summary>
        private readonly SimpleWeakEvent _changedHandlers;

        public DNGz()
        {
            DLvO.MTTr();
            _changedHandlers = new SimpleWeakEvent();

            var rows = new wOMe(true, 0, true, null);
            rows.IOM4(lNUB.pNU6);

            _firstReportCheckBox = new IUwm("");
            _firstReportCheckBox.Text = sIVi.UIVh(ELQe.ULf1(155852));
            _firstReportCheckBox.uUtw(OnFirstReportToggled);

            // Vertical is false on each report's row, so the path box and browse host are laid out
            // across rather than down.
            var firstRow = new wOMe(true, 0, true, null);
            firstRow.IOM4(8);
            firstRow.Vertical = false;

            _firstReportPathBox = new PUQK();
            _firstReportPathBox.Width = 360;
            _firstReportPathBox.FUv8(OnFirstReportPathChanged);

            zOIq firstBrowseButton = new LOVi();
            var firstBrowseHost = new vUEa.oUEl();
            firstBrowseHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            firstBrowseHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            firstBrowseHost.Content = firstBrowseButton;
            _firstBrowseHost = firstBrowseHost;
            // OnBrowseFirstReport writes only to the path box's Text and never calls Configuration
            // itself.
            firstBrowseButton.GOLJ(OnBrowseFirstReport);
            firstRow.WOFX(_firstReportPathBox, _firstBrowseHost);

            rows.WOFX(_firstReportCheckBox, firstRow);

            var secondReportCheckBox = new IUwm("");
            secondReportCheckBox.Text = sIVi.UIVh(ELQe.ULf1(155896));
            secondReportCheckBox.KO99(new BoundingBox(0, lNUB.YNUP, 0, 0));
            _secondReportCheckBox = secondReportCheckBox;
            _secondReportCheckBox.uUtw(OnSecondReportToggled);

            var secondRow = new wOMe(true, 0, true, null);
            secondRow.IOM4(8);
            secondRow.Vertical = false;

            _secondReportPathBox = new PUQK();
            _secondReportPathBox.Width = 360;
            _secondReportPathBox.FUv8(OnSecondReportPathChanged);

            var secondBrowseButton = new LOVi();
            var secondBrowseHost = new vUEa.oUEl();
            secondBrowseHost.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            secondBrowseHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            secondBrowseHost.Content = secondBrowseButton;
            _secondBrowseHost = secondBrowseHost;
            secondBrowseButton.GOLJ(OnBrowseSecondReport);
            secondRow.WOFX(_secondReportPathBox, _secondBrowseHost);

            rows.WOFX(_secondReportCheckBox, secondRow);

            var container = new vUEa.oUEl();
            container.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            container.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            container.Padding = lNUB.hNUR + new BoundingBox(-5, 0, 0, 0);
            container.Content = rows;
            Content = container;
        }

        private void OnFirstReportToggled(object sender, System.EventArgs e)
        {
            Configuration.H1Ld(_firstReportCheckBox.Selected);
            // The browse host follows the checkbox, receiving true when it is checked and false
            // when it is not, and the setter repeats this.
            _firstBrowseHost.nO94(_firstReportCheckBox.Selected);
        }

        private void OnSecondReportToggled(object sender, System.EventArgs e)
        {
            Configuration.T1Fy(_secondReportCheckBox.Selected);
            _secondBrowseHost.nO94(_secondReportCheckBox.Selected);
        }

        private void OnFirstReportPathChanged(object sender, System.EventArgs e)
        {
            // Stores the raw text on each change, including an empty string. After the box is
            // cleared, e1Lo gets an empty string, and the next Configuration assignment shows the
            // default path again.
            Configuration.e1Lo(_firstReportPathBox.Text);
        }

        private void OnSecondReportPathChanged(object sender, System.EventArgs e)
        {
            Configuration.V1FO(_secondReportPathBox.Text);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void MNE1(EventHandler handler)
        {
            // The true flag is passed unchanged to SimpleWeakEvent.Add. CNEU is the matching
            // removal.
            _changedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void CNEU(EventHandler handler)
        {
            _changedHandlers.Remove(handler);
        }

        private void OnBrowseFirstReport(object sender, c14w e)
        {
            // mM5x receives a localized description plus an unlocalized second string. Any result
            // other than OK, such as a cancel, returns without touching the box.
            var dialog = new fM5H();
            dialog.mM5x(new[]
            {
                sIVi.UIVh(ELQe.ULf1(155944)), ELQe.ULf1(116092)
            });
            if (dialog.rM5N() != AxDialogResult.OK)
            {
                return;
            }

            _firstReportPathBox.Text = dialog.FileName;
        }

        private void OnBrowseSecondReport(object sender, c14w e)
        {
            // Works like OnBrowseFirstReport, with the same dialog strings, but fills the second
            // path box.
            var dialog = new fM5H();
            dialog.mM5x(new[]
            {
                sIVi.UIVh(ELQe.ULf1(155944)), ELQe.ULf1(116092)
            });
            if (dialog.rM5N() != AxDialogResult.OK)
            {
                return;
            }

            _secondReportPathBox.Text = dialog.FileName;
        }

        public override R1LB Configuration
        {
            set
            {
                // The reads below go through the Configuration getter, so they depend on
                // base.Configuration having just been set to value.
                base.Configuration = value;
                _firstReportCheckBox.Selected = Configuration.z1Lt();
                // nO94 is applied here with the same value the toggle handler would pass, so the
                // host matches the loaded flag.
                _firstBrowseHost.nO94(_firstReportCheckBox.Selected);

                _secondReportCheckBox.Selected = Configuration.y1FI();
                _secondBrowseHost.nO94(_secondReportCheckBox.Selected);

                // Falls back to a default when StringExtensions.IsNullOrEmpty reports the stored
                // path as empty: CIVm combines string 155964 with n1FD(), and Path.Combine places
                // the result under T1p7.DefaultReportPath. A stored path of "" therefore shows
                // that default, while a non-empty stored path is shown as it is.
                var firstPath = StringExtensions.IsNullOrEmpty(Configuration.U1Lh()) ?
                    Path.Combine(T1p7.DefaultReportPath, sIVi.CIVm(ELQe.ULf1(155964), Configuration.n1FD())) :
                    Configuration.U1Lh();

                _firstReportPathBox.Text = firstPath;

                // Same fallback for the second report, using string 156020 with the same n1FD()
                // argument.
                var secondPath = StringExtensions.IsNullOrEmpty(Configuration.Y1FU()) ?
                    Path.Combine(T1p7.DefaultReportPath, sIVi.CIVm(ELQe.ULf1(156020), Configuration.n1FD())) :
                    Configuration.Y1FU();

                _secondReportPathBox.Text = secondPath;
            }
        }
    }
}
