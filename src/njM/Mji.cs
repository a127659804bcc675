/*
 * Builds a dialog that collects an email address and a password, then writes them and a remember
 * choice to pdN.Yd3 when it closes. BuildLayout puts the remember check box in LeadingContent and
 * stacks the other controls in a nine-row grid inside a group box. Each edit to the email box
 * re-evaluates whether the check box is enabled. On closing, an OK result goes through Submit,
 * which checks both fields while _error is null and shows an error instead of storing when one is
 * empty. Any other result goes through Cancel, which stores the current values.
 */
using System;
using Quaratia.Platform;

namespace njM
{
    public partial class Mji : H4h.k4c
    {
        private R02.d09 _group;

        private V0H.TextLabel _introLabel;

        private V0H.TextLabel _hintLabel;

        private V0H.TextLabel _emailLabel;

        private V0H.TextLabel _emailHintLabel;

        private P0y.H0b _emailBox;

        private Htz.utm _rememberCheck;

        private V0H.TextLabel _passwordLabel;

        private V0H.TextLabel _passwordHintLabel;

        private V0H.TextLabel _errorLabel;

        private W0C.d0T _passwordBox;

        private V0H.TextLabel _warningLabel;

        private V0H.TextLabel _footerLabel;

        /// <summary>
        /// When set, Submit skips the empty-field checks and StoreCredentials stores an empty
        /// password. The remember check box is then enabled only while the email box has text.
        /// </summary>
        private readonly Exception _error;

        /// <summary>
        /// Hooked to the email box in BuildLayout, so each text change re-runs UpdateRememberCheck.
        /// </summary>
        private void OnEmailTextChanged(object sender, EventArgs e)
        {
            UpdateRememberCheck();
        }

        private void FocusEmail(object sender, EventArgs e)
        {
            _emailBox.Focus();
        }

        private void BuildLayout()
        {
            _group = new R02.d09
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(102998))
            };
            global::MelsaVan.Models.Grid.GridTrackSizeList content = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            content.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            // Nine rows, one per control added at the end. Only row 6, the password box, is
            // proportional, so it takes any extra height while the labels keep their fitted size.
            content.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[9]
            {
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit,
                global::MelsaVan.Models.Grid.GridTrackSize.Fit
            });
            // Row spacing comes from the shared thXy value on H4h.k4c.
            content.eshP(H4h.k4c.thXy);
            _introLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103032))
            };
            _hintLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Visible = false,
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103254))
            };
            global::MelsaVan.Models.Grid.GridTrackSizeList emailRow = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            // Three columns: a fitted label, a fitted hint and a proportional column, so the email
            // box takes the remaining width.
            emailRow.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[3] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            emailRow.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[1] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            emailRow.eshP(5.0);
            _emailLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103690))
            };
            _emailHintLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Visible = false,
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103738))
            };
            _emailBox = new P0y.H0b();
            _emailBox.qvzJ(OnEmailTextChanged);
            _rememberCheck = new Htz.utm("", ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103786))
            };
            // Starts disabled; UpdateRememberCheck is the only other place in this class that
            // changes it.
            _rememberCheck.SetActive(false);
            // Placed in LeadingContent, not in the grid, so it is not one of the nine rows.
            LeadingContent = _rememberCheck;
            _passwordLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103818))
            };
            _passwordHintLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Visible = false,
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(103838))
            };
            // Starts hidden and is shown by Submit when a field is empty. It shares its style name
            // with _warningLabel.
            _errorLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Visible = false
            };
            _errorLabel.SetStyleName(wxDc.FxDB.bJku(94314));
            _passwordBox = new W0C.d0T();
            _passwordBox.SetStyleName(wxDc.FxDB.bJku(53518));
            _passwordBox.SvAJ(false);
            _warningLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Visible = false
            };
            _warningLabel.SetStyleName(wxDc.FxDB.bJku(94314));
            _warningLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(104016));
            _footerLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(104256))
            };
            emailRow.AddControls(new GnV.JnP[3] { _emailLabel, _emailHintLabel, _emailBox });
            content.AddControls(new GnV.JnP[9] { _introLabel, _hintLabel, emailRow, _passwordLabel, _passwordHintLabel, _errorLabel, _passwordBox, _warningLabel, _footerLabel });
            _group.AddControl(content, true);
            Content = _group;
        }

        private void UpdateRememberCheck()
        {
            // Example: with _error null the box is enabled even for an empty email. With _error
            // set and an empty email it is disabled, and typing one character enables it.
            _rememberCheck.SetActive(_error == null || global::MelsaVan.StringExtensions.IsNotEmpty(_emailBox.Text));
        }

        private void StoreCredentials(bool clearPassword)
        {
            // The password is kept only when clearPassword is false and _error is null; otherwise
            // an empty string is written. Example: Cancel passes false, so with no _error the
            // typed password is stored.
            pdN.Yd3.imc = ((!clearPassword && _error == null) ? _passwordBox.Text : "");
            // Uses the same RemovePattern call that Submit applies before its emptiness check.
            pdN.Yd3.Email = global::MelsaVan.StringExtensions.RemovePattern(_emailBox.Text);
            pdN.Yd3.zmn = _rememberCheck.Selected;
        }

        private void OnDialogClosing(object sender, h2J.VariableEventArgs command)
        {
            // Only an OK result is validated. Every other result just stores the current values
            // through Cancel.
            if (qhp5().DialogResult == AxDialogResult.OK)
            {
                Submit(command);
            }
            else
            {
                Cancel();
            }
        }

        private void Cancel()
        {
            StoreCredentials(clearPassword: false);
        }

        private void Submit(h2J.VariableEventArgs e)
        {
            // With _error set, the emptiness checks are skipped and the values are stored as they
            // are.
            if (_error == null)
            {
                // Both fields are tested after RemovePattern, so text that RemovePattern strips
                // away counts as empty.
                bool flag = Wgh.zgc.IsEmpty(global::MelsaVan.StringExtensions.RemovePattern(_emailBox.Text));
                bool flag2 = Wgh.zgc.IsEmpty(global::MelsaVan.StringExtensions.RemovePattern(_passwordBox.Text));
                if (flag || flag2)
                {
                    // Chooses the message by which field is empty. Email filled but password empty
                    // gives 104334, both empty gives 104392, and only the email empty gives
                    // 104356. The chosen text is then formatted into the 104452 template.
                    string text = ((!flag) ? hVv.VV2.DT1g(wxDc.FxDB.bJku(104334)) : (flag2 ? hVv.VV2.DT1g(wxDc.FxDB.bJku(104392)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(104356))));
                    _errorLabel.Text = hVv.VV2.IT1i(wxDc.FxDB.bJku(104452), new object[1] { text });
                    _errorLabel.Visible = true;
                    // Setting e.Value and returning here means nothing is stored while a required
                    // field is empty.
                    e.Value = true;
                    return;
                }
            }
            // ShQO() decides whether the stored password is cleared.
            StoreCredentials(ShQO());
            // e.Value is also set when the dialog result at this point is not OK.
            if (qhp5().DialogResult != AxDialogResult.OK)
            {
                e.Value = true;
            }
        }
    }
}
