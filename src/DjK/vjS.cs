/*
 * Runs a multi-step import wizard in a dialog. The header shows the current page's title and
 * description, the page sits in the middle, and a bottom row holds an option button, a hidden
 * check box and the back, next and dismiss buttons. BuildLayout creates every control and assigns
 * Content, so it must run before ShowCurrentPage or UpdateButtons use those fields. Page and state
 * change handlers redraw from _wizard. The button and Enter handlers let the current page run GC46
 * and then ask _wizard to move. The dismiss and dialog-command handlers end the dialog through
 * qhp5().
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.Import;
using Quaratia.Constants;
using Quaratia.Platform;

namespace DjK
{
    public class vjS : H4h.k4c
    {
        /// <summary>
        /// Text for _optionCheck, resolved once in the static constructor.
        /// </summary>
        public static readonly string thQV;

        /// <summary>
        /// Holds all navigation state read here: the current page, the current step, whether back
        /// and next are enabled, and whether the option button shows.
        /// </summary>
        private readonly bC0.jCt _wizard;

        /// <summary>
        /// The page now in row 1 of _layout, kept so ShowCurrentPage can remove it before adding
        /// the next one.
        /// </summary>
        private GnV.JnP _currentPage;

        /// <summary>
        /// Outer grid with three rows (a fixed 50-unit header, a proportional page row and a fitted
        /// body row), one proportional column and 15 units of spacing.
        /// </summary>
        private global::MelsaVan.Models.Grid.GridTrackSizeList _layout;

        private V0H.TextLabel _titleLabel;

        private V0H.TextLabel _descriptionLabel;

        private Eff.wfO _optionButton;

        private Htz.utm _optionCheck;

        private Eff.wfO _backButton;

        private Eff.wfO _nextButton;

        static vjS()
        {
            // Runs first in the static constructor, ahead of the string lookup that fills thQV.
            VxDz.txDm.oWct5B();
            thQV = hVv.VV2.DT1g(wxDc.FxDB.bJku(93854));
        }

        private void OnPageChanged(object sender, EventArgs e)
        {
            ShowCurrentPage();
        }

        private void OnStateChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void OnDialogCommand(object sender, EventArgs e)
        {
            qhp5().Accept();
        }

        /// <summary>
        /// Enables next and back from _wizard. On the ImportSteps.Finish step the next button gets
        /// a different resource string, so the same button also serves the final step.
        /// </summary>
        private void UpdateButtons()
        {
            _nextButton.SetActive(_wizard.bhiY());
            _backButton.SetActive(_wizard.Yhir());
            _nextButton.Text = ((_wizard.zhic() != ImportSteps.Finish) ? hVv.VV2.DT1g(wxDc.FxDB.bJku(94020)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(94032)));
        }

        private void ShowCurrentPage()
        {
            // On the first call there is no page yet, so nothing is removed. Later calls take the
            // old page out first, so two pages never share row 1.
            if (_currentPage != null)
            {
                _layout.cC2p(_currentPage);
            }
            _currentPage = _wizard.Phab();
            // Row 1 is the proportional middle row set up in BuildLayout, between the header and
            // the button body.
            fnN.xn3.TsF3<int>(_currentPage, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 1);
            _layout.AddControl(_currentPage, true);
            // The option button shows only when _wizard.Jhg3() is true. The check box is hidden on
            // every page change, whatever its earlier state.
            _optionButton.Visible = _wizard.Jhg3();
            _optionCheck.Visible = false;
            // Each page must also be an eCh.SCc; any other page type makes this cast throw.
            _titleLabel.Text = ((eCh.SCc)_currentPage).Title;
            _descriptionLabel.Text = ((eCh.SCc)_currentPage).Description;
        }

        private void OnKeyDown(object sender, Cvq.gv7 e)
        {
            // Enter acts like clicking next. The null click args do no harm because OnNextClick
            // never reads them, and RvPa(true) is then called on the key event.
            if (e.ivPu() == AxKeys.Enter)
            {
                OnNextClick(sender, null);
                e.RvPa(true);
            }
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs GC46 on the page while it is still current, before _wizard.Ghal() may replace it.
        /// </summary>
        private void OnOptionClick(object sender, C20.a2t e)
        {
            ((eCh.SCc)_currentPage).GC46();
            _wizard.Ghal();
        }

        /// <summary>
        /// Same order as the option click: the page runs GC46 before _wizard.whaC() moves away from
        /// it.
        /// </summary>
        private void OnBackClick(object sender, C20.a2t e)
        {
            ((eCh.SCc)_currentPage).GC46();
            _wizard.whaC();
        }

        /// <summary>
        /// The page runs GC46 before _wizard.shaZ() moves on; Enter also comes through here.
        /// </summary>
        private void OnNextClick(object sender, C20.a2t e)
        {
            ((eCh.SCc)_currentPage).GC46();
            _wizard.shaZ();
        }

        /// <summary>
        /// Cancels through qhp5() without running GC46 on the page, unlike the navigation buttons.
        /// </summary>
        private void OnDismissClick(object sender, C20.a2t e)
        {
            qhp5().Cancel();
        }

        private void BuildLayout()
        {
            // nshJ takes rows and Oshq columns. The three rows here line up with row 1 for the
            // page and row 2 for the body.
            _layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            _layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[3]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fixed(50.0, double.MinValue),
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            _layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            _layout.eshP(15.0);
            Tto.JnPProvider header = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
            {
                VerticalAlignment = LayoutAlignment.Near
            };
            // Keeps its default Vertical setting, unlike buttonRow below, which sets it to false.
            VnM.jni headerText = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null);
            headerText.zsCZ(5.0);
            _titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Font = norratra.HtN.Current.PvN4()
            };
            _descriptionLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            global::MelsaVan.Models.Grid.GridTrackSizeList body = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            body.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // A single fitted row with two fitted columns and a proportional third, so the option
            // button and check box keep their natural width and the button area takes the rest.
            body.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[3] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            fnN.xn3.TsF3<int>(body, global::Quaratia.RP.Native.Grid.GridLayout.RowProperty, 2);
            _optionButton = new Eff.wfO();
            _optionButton.Qs8T(true);
            _optionButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(93974));
            _optionButton.osDP(OnOptionClick);
            _optionCheck = new Htz.utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = thQV
            };
            _optionCheck.Av6m(OnOptionChanged);
            // Pushes the button row to the far side horizontally, with one unit of padding in the
            // last RectD component.
            Tto.JnPProvider buttonArea = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Fit, default(global::Quaratia.RectD))
            {
                HorizontalAlignment = LayoutAlignment.Far,
                VerticalAlignment = LayoutAlignment.Fit,
                Padding = new global::Quaratia.RectD(0.0, 0.0, 0.0, 1.0)
            };
            VnM.jni buttonRow = new VnM.jni(true, 0.0, true, (IEnumerable<GnV.JnP>)null)
            {
                Vertical = false
            };
            buttonRow.Margin = new global::Quaratia.RectD(0.0, 0.0, 6.0, 0.0);
            _backButton = new Eff.wfO
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94000))
            };
            _backButton.MinimumWidth = 80.0;
            _backButton.Margin = new global::Quaratia.RectD(0.0, 0.0, 5.0, 0.0);
            _backButton.osDP(OnBackClick);
            // Next is the Default button and starts with the same text UpdateButtons uses for
            // steps before Finish.
            _nextButton = new Eff.wfO
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(94020)),
                Default = true
            };
            _nextButton.MinimumWidth = 80.0;
            _nextButton.Margin = new global::Quaratia.RectD(0.0, 0.0, 5.0, 0.0);
            _nextButton.osDP(OnNextClick);
            Eff.wfO dismissButton = new Eff.wfO
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68986))
            };
            dismissButton.MinimumWidth = 80.0;
            dismissButton.Margin = new global::Quaratia.RectD(0.0, 0.0, 0.0, 0.0);
            dismissButton.osDP(OnDismissClick);
            // Back, next and dismiss sit side by side in that order.
            buttonRow.AddControls(new GnV.JnP[3] { _backButton, _nextButton, dismissButton });
            buttonArea.AddControl(buttonRow, true);
            body.AddControls(new GnV.JnP[3] { _optionButton, _optionCheck, buttonArea });
            headerText.AddControls(new GnV.JnP[2] { _titleLabel, _descriptionLabel });
            header.AddControl(headerText, true);
            _layout.AddControls(new GnV.JnP[2] { header, body });
            // Content is set last, after every child has been attached.
            Content = _layout;
        }
    }
}
