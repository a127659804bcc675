/*
 * Builds a pane with two matching sections, primary and secondary. Each section has a checkbox and
 * a row holding a path text box and a browse button. Edits in any control are written straight
 * into the shared Configuration object, so a configuration must be assigned before the user
 * interacts with the pane. Assigning a configuration copies its flags and paths back into the
 * controls. If a stored path is empty, the path box gets a default under the report folder that is
 * built from the configuration's output folder name. The browse buttons open a file dialog and put
 * the chosen file name into the matching path box.
 */
namespace OutputFiles {
    internal class OutputFilesPane : PreferencePanes.PreferencePane {
        private P0y.H0b primaryPathBox;
        private Htz.utm primaryCheck;
        private Htz.utm secondaryCheck;
        private Tto.JnPProvider secondaryBrowseHost;
        private Tto.JnPProvider primaryBrowseHost;
        private P0y.H0b secondaryPathBox;
        /// <summary>
        /// Holds subscribers to the Changed event. The pane's own handlers never invoke these
        /// subscribers; they only write to Configuration.
        /// </summary>
        private readonly rVz.qVm changedHandlers;

        public OutputFilesPane() {
            VxDz.txDm.oWct5B();
            changedHandlers = new rVz.qVm();
            VnM.jni layout = new VnM.jni(true, 0d, true, null);
            layout.zsCZ(H4h.k4c.thXy);

            primaryCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            primaryCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157810));
            // The two sections are built the same way, with the same control types, row spacing
            // and 360-wide path box. A change to one section's layout should be made in the other
            // too.
            primaryCheck.Av6m(OnPrimaryCheckChanged);
            VnM.jni primaryRow = new VnM.jni(true, 0d, true, null);
            primaryRow.zsCZ(8d);
            primaryRow.Vertical = false;
            primaryPathBox = new P0y.H0b {
                Width = 360d
            };
            primaryPathBox.qvzJ(OnPrimaryPathChanged);
            QfU.efX primaryBrowse = new QfU.efX();
            primaryBrowseHost = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Content = primaryBrowse,
            };
            primaryBrowse.osDP(OnBrowsePrimary);
            primaryRow.AddControls(new GnV.JnP[] { primaryPathBox, primaryBrowseHost });
            layout.AddControls(new GnV.JnP[] { primaryCheck, primaryRow });

            secondaryCheck = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            secondaryCheck.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(157854));
            secondaryCheck.Margin = new global::Quaratia.RectD(0d, H4h.k4c.lhXT, 0d, 0d);
            secondaryCheck.Av6m(OnSecondaryCheckChanged);
            VnM.jni secondaryRow = new VnM.jni(true, 0d, true, null);
            secondaryRow.zsCZ(8d);
            secondaryRow.Vertical = false;
            secondaryPathBox = new P0y.H0b {
                Width = 360d
            };
            secondaryPathBox.qvzJ(OnSecondaryPathChanged);
            QfU.efX secondaryBrowse = new QfU.efX();
            secondaryBrowseHost = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit,
                Content = secondaryBrowse,
            };
            secondaryBrowse.osDP(OnBrowseSecondary);
            secondaryRow.AddControls(new GnV.JnP[] { secondaryPathBox, secondaryBrowseHost });
            layout.AddControls(new GnV.JnP[] { secondaryCheck, secondaryRow });

            Content = new Tto.JnPProvider {
                VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter,
                HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill,
                Padding = H4h.k4c.ehXM + new global::Quaratia.RectD(-5d, 0d, 0d, 0d),
                Content = layout,
            };
        }

        /// <summary>
        /// Subscriptions are stored in changedHandlers rather than in a compiler-generated field.
        /// The add path passes true as a second argument, and remove takes only the handler.
        /// </summary>
        public event System.EventHandler Changed {
            add {
                changedHandlers.Add(value, true);
            }
            remove {
                changedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Stores the checkbox state in the configuration and enables or disables only the browse
        /// button's host. The path box itself stays editable either way.
        /// </summary>
        private void OnPrimaryCheckChanged(object sender, System.EventArgs e) {
            Configuration.J0n2(primaryCheck.Selected);
            primaryBrowseHost.SetActive(primaryCheck.Selected);
        }

        private void OnSecondaryCheckChanged(object sender, System.EventArgs e) {
            Configuration.e0Ug(secondaryCheck.Selected);
            secondaryBrowseHost.SetActive(secondaryCheck.Selected);
        }

        /// <summary>
        /// Copies the box text into the configuration unchanged, so a browsed file name and a typed
        /// value are stored the same way.
        /// </summary>
        private void OnPrimaryPathChanged(object sender, System.EventArgs e) {
            Configuration.u0ne(primaryPathBox.Text);
        }

        private void OnSecondaryPathChanged(object sender, System.EventArgs e) {
            Configuration.V0U3(secondaryPathBox.Text);
        }

        private void OnBrowsePrimary(object sender, C20.a2t e) {
            JxCi.txCy dialog = new JxCi.txCy();
            // Both browse handlers pass the same two-string array to the dialog. A change to the
            // secondary browse handler should be kept in step with this one.
            dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(157902)), wxDc.FxDB.bJku(157922) });
            // On any result other than OK the path box and configuration are left as they were.
            // Only a confirmed choice replaces the text.
            if (dialog.gWXf() != Quaratia.Platform.AxDialogResult.OK)
                return;
            primaryPathBox.Text = dialog.FileName;
        }

        private void OnBrowseSecondary(object sender, C20.a2t e) {
            JxCi.txCy dialog = new JxCi.txCy();
            dialog.xWXF(new string[] { hVv.VV2.DT1g(wxDc.FxDB.bJku(157902)), wxDc.FxDB.bJku(157922) });
            if (dialog.gWXf() != Quaratia.Platform.AxDialogResult.OK)
                return;
            secondaryPathBox.Text = dialog.FileName;
        }

        public override jcQ.vcA Configuration {
            set {
                // The base is assigned first because the lines below read from Configuration. If
                // setting a control raises its change handler, that handler writes into this new
                // configuration rather than the old one.
                base.Configuration = value;
                primaryCheck.Selected = Configuration.X0nV();
                // Re-applied here so the browse host matches the loaded flag even if assigning
                // Selected does not raise the checkbox handler.
                primaryBrowseHost.SetActive(primaryCheck.Selected);
                secondaryCheck.Selected = Configuration.l0Ui();
                secondaryBrowseHost.SetActive(secondaryCheck.Selected);
                // An empty stored path falls back to DefaultReportPath combined with a formatted
                // name that includes OutputFolderName. For example, an empty path with folder name
                // X gives DefaultReportPath joined to the name formatted with X.
                primaryPathBox.Text = !global::MelsaVan.StringExtensions.IsEmpty(Configuration.m0n5())
                    ? Configuration.m0n5()
                    : System.IO.Path.Combine(DvI.Yv1.DefaultReportPath, hVv.VV2.IT1i(wxDc.FxDB.bJku(157936), new object[] { Configuration.OutputFolderName }));
                // Same fallback as the primary path, but it formats a different name string, so
                // the two defaults differ even for the same folder name.
                secondaryPathBox.Text = !global::MelsaVan.StringExtensions.IsEmpty(Configuration.a0Uk())
                    ? Configuration.a0Uk()
                    : System.IO.Path.Combine(DvI.Yv1.DefaultReportPath, hVv.VV2.IT1i(wxDc.FxDB.bJku(157992), new object[] { Configuration.OutputFolderName }));
            }
        }
    }
}
