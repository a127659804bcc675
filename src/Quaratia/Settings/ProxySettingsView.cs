/*
 * Edits proxy settings in a dialog. One checkbox enables the server field and the detect link, and
 * a second checkbox enables an indented option row. The checkbox handlers keep these enabled
 * states in step. On an OK close, OnDialogClosing checks the server field and writes the proxy
 * flag and server text to AppSettings.Current.
 */
using System;
using System.Net;
using Quaratia.Framework.Localize;
using Quaratia.Platform;
using Quaratia.UI;
using Quaratia.UI.Controls;
using Quaratia.Localization;
using Label = global::Quaratia.Platform.UI.Controls.Label;

namespace Quaratia.Settings
{
	public class ProxySettingsView : DialogView
	{
		private void BuildLayout()
		{
			GridPanel layout = new GridPanel();
			layout.SetColumns(new SizeMode[] { SizeMode.Fill });
			// The five auto rows hold, in order: the proxy checkbox, the server row, the detect
			// link, the option checkbox and the option row.
			layout.SetRows(new SizeMode[] { SizeMode.Auto, SizeMode.Auto, SizeMode.Auto, SizeMode.Auto, SizeMode.Auto });
			layout.SetSpacing(10.0);
			this.proxyEnabledCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
			this.proxyEnabledCheckBox.Text = Localizer.Translate(StringTable.Get(166988));
			this.proxyServerRow = new GridPanel();
			this.proxyServerRow.SetColumns(new SizeMode[] { SizeMode.Auto, SizeMode.Fill });
			this.proxyServerRow.SetRows(new SizeMode[] { SizeMode.Auto });
			this.proxyServerRow.SetSpacing(5.0);
			Label proxyServerLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			proxyServerLabel.Text = Localizer.Translate(StringTable.Get(167016));
			this.proxyServerTextBox = new TextBox();
			this.proxyServerTextBox.SetPlaceholder(Localizer.Translate(StringTable.Get(167044)));
			this.detectProxyPanel = new FlowPanel(LayoutAlignment.Fit, LayoutAlignment.Fit, default(Thickness));
			this.detectProxyPanel.HorizontalAlignment = LayoutAlignment.Near;
			this.detectProxyPanel.VerticalAlignment = LayoutAlignment.Fit;
			this.detectProxyLink = new LinkLabel();
			this.detectProxyLink.Text = Localizer.Translate(StringTable.Get(167106));
			this.detectProxyLink.Link = true;
			this.detectProxyLink.SetUnderline(true);
			this.detectProxyLink.OnLinkClick += this.OnDetectProxyClick;
			this.optionCheckBox = new CheckBox("", ControlSize.Regular, true, false, false, true);
			this.optionCheckBox.Text = Localizer.Translate(StringTable.Get(167162));
			this.optionRow = new GridPanel();
			this.optionRow.SetColumns(new SizeMode[] { SizeMode.Auto, SizeMode.Fill });
			this.optionRow.SetRows(new SizeMode[] { SizeMode.Auto });
			this.optionRow.SetSpacing(5.0);
			// The 25-unit left padding indents the option row under its checkbox.
			this.optionRow.SetPadding(new Thickness(25.0, 0.0, 0.0, 0.0));
			Label optionLabel = new Label("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			optionLabel.Text = Localizer.Translate(StringTable.Get(167212));
			this.optionTextBox = new TextBox();
			this.optionTextBox.SetPlaceholder(Localizer.Translate(StringTable.Get(167222)));
			// The enabled states are first set from the checkboxes as they are at build time.
			// After that, the Action handlers below keep them in sync.
			this.proxyServerRow.SetEnabled(this.proxyEnabledCheckBox.Selected);
			this.detectProxyPanel.SetEnabled(this.proxyEnabledCheckBox.Selected);
			this.optionRow.SetEnabled(this.optionCheckBox.Selected);
			this.proxyEnabledCheckBox.Action += this.OnProxyEnabledChanged;
			this.optionCheckBox.Action += this.OnOptionChanged;
			this.optionRow.SetChildren(new Widget[]
			{
				optionLabel,
				this.optionTextBox
			});
			this.detectProxyPanel.AddWidget(this.detectProxyLink, true);
			this.proxyServerRow.SetChildren(new Widget[]
			{
				proxyServerLabel,
				this.proxyServerTextBox
			});
			layout.SetChildren(new Widget[]
			{
				this.proxyEnabledCheckBox,
				this.proxyServerRow,
				this.detectProxyPanel,
				this.optionCheckBox,
				this.optionRow
			});
			this.Content = layout;
		}

		private void OnProxyEnabledChanged(object sender, EventArgs e)
		{
			this.proxyServerRow.SetEnabled(this.proxyEnabledCheckBox.Selected);
			this.detectProxyPanel.SetEnabled(this.proxyEnabledCheckBox.Selected);
		}

		private void OnOptionChanged(object sender, EventArgs e)
		{
			this.optionRow.SetEnabled(this.optionCheckBox.Selected);
		}

		private void OnDialogClosing(object sender, DialogClosingEventArgs e)
		{
			// Only an OK close validates and saves. Any other result closes without changes.
			if (this.GetDialog().GetResult() != AxDialogResult.OK)
			{
				return;
			}
			// An enabled proxy with an empty server shows an error and keeps the dialog open, and
			// nothing is saved. Text of only spaces passes this check.
			if (this.proxyEnabledCheckBox.Selected && string.IsNullOrEmpty(this.proxyServerTextBox.Text))
			{
				AppShell.ShowError(Localizer.Translate(StringTable.Get(167310)));
				e.SetCancel(true);
				return;
			}
			// Both values are stored even when the proxy is disabled, so the server text is kept.
			AppSettings.Current.ProxyEnabled = this.proxyEnabledCheckBox.Selected;
			AppSettings.Current.ProxyServer = this.proxyServerTextBox.Text;
		}

		private void OnDetectProxyClick(object sender, LinkClickEventArgs e)
		{
			// The system default proxy is asked about a fixed test address. If that address would
			// bypass the proxy, an error appears and the server field is left unchanged. Otherwise
			// the field gets the proxy address the system would use for it.
			IWebProxy systemProxy = WebRequest.DefaultWebProxy;
			Uri testUri = new Uri(StringTable.Get(40388));
			if (systemProxy.IsBypassed(testUri))
			{
				AppShell.ShowError(Localizer.Translate(StringTable.Get(167374)));
				return;
			}
			this.proxyServerTextBox.Text = systemProxy.GetProxy(new Uri(StringTable.Get(40388))).ToString();
		}

		private CheckBox proxyEnabledCheckBox;

		private GridPanel proxyServerRow;

		private TextBox proxyServerTextBox;

		private FlowPanel detectProxyPanel;

		private LinkLabel detectProxyLink;

		private CheckBox optionCheckBox;

		private GridPanel optionRow;

		private TextBox optionTextBox;
	}
}
