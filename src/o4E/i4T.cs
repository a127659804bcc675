/*
 * Builds a settings panel for choosing one of four configurations, opening that configuration for
 * editing, and picking a browser and a prototype view mode from two radio groups. BuildLayout
 * creates every control and assigns all the fields, so it must run before ConfigId, ApplySettings
 * or OnEditConfiguration is used; until then those fields are null and would throw. On apply, the
 * chosen configuration GUID is written to the client's document settings, then the browser and
 * view choices go to n7l.f7j. The configuration selector's index is turned into a GUID through the
 * configIds table.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;

namespace o4E
{
    public class i4T : mEc.hEL
    {
        /// <summary>
        /// The event arguments are ignored; this only forwards to ApplySettings.
        /// </summary>
        private void OnApply(object sender, f5i.F5X e)
        {
            ApplySettings();
        }

        /// <summary>
        /// Maps the selector's index, 0 to 3, to a configuration GUID. Any index outside this range
        /// makes ConfigId throw KeyNotFoundException, so the selector's entries must stay in step
        /// with these four keys.
        /// </summary>
        private readonly Dictionary<int, Guid> configIds = new Dictionary<int, Guid>{
            {0, Guid.Parse("f87b8340-da69-4c66-aa19-81f44e2f4f70")},
            {1, Guid.Parse("5990dfb7-5c92-4eea-b573-26f3bc0a295f")},
            {2, Guid.Parse("c93b0b03-6645-473d-9c17-b81c1a1a4035")},
            {3, Guid.Parse("6bc77db2-c248-42ca-8756-39b842f1a0a2")}
        };
        /// <summary>
        /// This client receives the configuration id in ApplySettings and is passed to the edit
        /// call in OnEditConfiguration.
        /// </summary>
        private readonly doC.coO client;

        private cwp.AwM configPanel;
        private wWE.mWT configSelector;
        private sWC.MWO configLink;
        private hC1.YCc optionsGroup;
        private wOW.HO2 defaultBrowserOption;
        private wOW.HO2 chromeOption;
        private wOW.HO2 edgeOption;
        private wOW.HO2 firefoxOption;
        private wOW.HO2 internetExplorerOption;
        private wOW.HO2 safariOption;
        private wOW.HO2 defaultViewOption;
        private wOW.HO2 pagesOpenOption;
        private wOW.HO2 playerMinimizedOption;

        public doC.coO Client { get { return client; } }
        /// <summary>
        /// Recomputed on every read from the selector's current index, so an index of 2 yields the
        /// third GUID in configIds.
        /// </summary>
        public Guid ConfigId { get { return configIds[configSelector.sYSN()]; } }

        private void ApplySettings()
        {
            // The configuration id is stored before the browser and view settings.
            Client.MF3x().DocumentSettings.VgQd(ConfigId);
            // Options are tested in a fixed order: default, Internet Explorer, Firefox, Safari,
            // Chrome, Edge. The first selected one wins, and if none is selected the browser
            // setting is left unchanged. This order differs from the on-screen order built in
            // BuildLayout.
            if (defaultBrowserOption.Selected)
            {
                n7l.f7j.kqZZ(Browser.Default);
            }
            else if (internetExplorerOption.Selected)
            {
                n7l.f7j.kqZZ(Browser.InternetExplorer);
            }
            else if (firefoxOption.Selected)
            {
                n7l.f7j.kqZZ(Browser.Firefox);
            }
            else if (safariOption.Selected)
            {
                n7l.f7j.kqZZ(Browser.Safari);
            }
            else if (chromeOption.Selected)
            {
                n7l.f7j.kqZZ(Browser.Chrome);
            }
            else if (edgeOption.Selected)
            {
                n7l.f7j.kqZZ(Browser.Edge);
            }

            // Same pattern for the view mode: the first selected option is applied, and with none
            // selected nothing is written.
            if (defaultViewOption.Selected)
            {
                n7l.f7j.gqZw(PrototypeViewOptions.Default);
            }
            else if (pagesOpenOption.Selected) n7l.f7j.gqZw(PrototypeViewOptions.PagesOpen);
            else if (playerMinimizedOption.Selected) n7l.f7j.gqZw(PrototypeViewOptions.PlayerMinimized);
        }

        /// <summary>
        /// The out parameter is required by the call but its value is discarded here.
        /// </summary>
        private void OnEditConfiguration(object sender, P57.H55 e)
        {
            JLV.oLK options;
            // Uses ConfigId at click time, so the configuration currently chosen in the selector
            // is the one that gets edited.
            yN4.LNE.lxJ(Client, ConfigId, out options, true, null);
        }

        /// <summary>
        /// Builds the control tree from the inside out and assigns it to Content only once it is
        /// complete.
        /// </summary>
        private void BuildLayout()
        {
            var rootGrid = new GridDefinitions.GridDefinition();
            // Two rows sized to their content, one for the configuration panel and one for the
            // options group, with one column filling the available width.
            rootGrid.qYrN(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fit,
                GridSizing.GridSize.Fit
            });
            rootGrid.CYrC(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Star
            });
            rootGrid.eYjO(2.0);
            configPanel = new cwp.AwM(true, 0.0, true, null);
            var configLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = DfF.nf1.i2JE(fraD.xraI.qESJ(145734))
            };
            // The selector sits in the Star column and stretches; the edit link sits in the Fit
            // column and keeps its natural width.
            var configRow = new GridDefinitions.GridDefinition();
            configRow.PYL2(new NrVy.prKz(10.0, 5.0, 0.0, 10.0));
            configRow.eYjO(10.0);
            configRow.CYrC(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Star,
                GridSizing.GridSize.Fit
            });
            configRow.qYrN(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fit
            });
            configSelector = new wWE.mWT();
            configSelector.iY5f(false);
            configSelector.tYy7(true);
            configLink = new sWC.MWO();
            configLink.Link = true;
            configLink.bYLx(true);
            configLink.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(145818));
            configLink.PYL2(new NrVy.prKz(0.0, 0.0, 10.0, 0.0));
            // Clicking the link opens the currently selected configuration through
            // OnEditConfiguration.
            configLink.eYmH(new EventHandler<P57.H55>(OnEditConfiguration));
            optionsGroup = new hC1.YCc();
            optionsGroup.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(145840));
            optionsGroup.hYLT(true);
            var optionsGrid = new GridDefinitions.GridDefinition();
            optionsGrid.qYrN(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Fit
            });
            // Two equal-width Star columns, one for each radio group.
            optionsGrid.CYrC(new GridSizing.GridSize[]
            {
                GridSizing.GridSize.Star,
                GridSizing.GridSize.Star
            });
            optionsGrid.eYjO(10.0);
            // Browser and view options each get their own RadioButtonSet, which keeps the two sets
            // of choices separate.
            var browserBorder = new lCS.RadioButtonSet();
            var browserStack = new cwp.AwM(true, 0.0, true, null);
            browserStack.NYxC(5.0);
            var browserLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = DfF.nf1.i2JE(fraD.xraI.qESJ(145862))
            };
            // Each option's text comes from the same Browser value that ApplySettings writes when
            // the option is selected, which keeps label and effect in step.
            defaultBrowserOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.pqlJ(Browser.Default)
            };
            chromeOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.pqlJ(Browser.Chrome)
            };
            edgeOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.pqlJ(Browser.Edge)
            };
            firefoxOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.pqlJ(Browser.Firefox)
            };
            internetExplorerOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.pqlJ(Browser.InternetExplorer)
            };
            safariOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.pqlJ(Browser.Safari)
            };
            var viewBorder = new lCS.RadioButtonSet();
            var viewStack = new cwp.AwM(true, 0.0, true, null);
            viewStack.NYxC(5.0);
            var viewLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = DfF.nf1.i2JE(fraD.xraI.qESJ(145880))
            };
            // View option labels come from aqRb with the same PrototypeViewOptions value that
            // ApplySettings applies.
            defaultViewOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.aqRb(PrototypeViewOptions.Default)
            };
            pagesOpenOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.aqRb(PrototypeViewOptions.PagesOpen)
            };
            playerMinimizedOption = new wOW.HO2("", ControlSize.Regular, true, false, false, true)
            {
                Text = l50.i5Q.aqRb(PrototypeViewOptions.PlayerMinimized)
            };
            // The label is placed first, followed by the options in display order.
            viewStack.LYU6(new Qw3.kwG[]
            {
                viewLabel,
                defaultViewOption,
                pagesOpenOption,
                playerMinimizedOption
            });
            viewBorder.lYUx(viewStack, true);
            // The display order here is default, Chrome, Edge, Firefox, Internet Explorer, Safari.
            browserStack.LYU6(new Qw3.kwG[]
            {
                browserLabel,
                defaultBrowserOption,
                chromeOption,
                edgeOption,
                firefoxOption,
                internetExplorerOption,
                safariOption
            });
            browserBorder.lYUx(browserStack, true);
            optionsGrid.LYU6(new Qw3.kwG[]
            {
                browserBorder,
                viewBorder
            });
            optionsGroup.lYUx(optionsGrid, true);
            configRow.LYU6(new Qw3.kwG[]
            {
                configSelector,
                configLink
            });
            configPanel.LYU6(new Qw3.kwG[]
            {
                configLabel,
                configRow
            });
            rootGrid.LYU6(new Qw3.kwG[]
            {
                configPanel,
                optionsGroup
            });
            // Content is assigned last, after all nested controls have been added.
            Content = rootGrid;
        }
    }
}
