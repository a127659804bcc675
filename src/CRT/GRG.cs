/*
 * Shows a sign-in dialog that names the requesting server, prefills a user name and can offer a
 * save checkbox, then records what the user entered. The constructor builds the layout first,
 * fills the fields, focuses the name field once the dialog is shown, and registers OnAccept.
 * OnAccept copies the password, the edited name and the checkbox state into properties. Callers
 * should read Password, fMxd() and Save only after acceptance, because before it they hold null,
 * null and false.
 */
using System;
using Quaratia.Platform;

namespace CRT
{
	public class GRG : H4h.k4c
	{

		// user interface
		private V0H.TextLabel _text;
		private P0y.H0b userName;
		private zfd.ffx userPassword;
		private Htz.utm _checkbox;

		/// <summary>
		/// The message line shows the server that asks for the sign-in, the name field starts with
		/// the given user name, and the save checkbox is shown only when saving is offered.
		/// </summary>
		public GRG(string server, string name, bool offerSave)
		{
			VxDz.txDm.oWct5B();
			// _Initialize must run before the next lines because it creates _text, userName and
			// _checkbox. Assigning to them earlier would throw a NullReferenceException.
			_Initialize();
			_text.Text = server;
			userName.Text = name;
			SetSaveVisible(offerSave);
			qhp5().Shown += new EventHandler(OnInitialFocus);
			qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnAccept));
		}

		private void _Initialize()
		{
			var stack = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			stack.Oshq(new[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			stack.nshJ(new[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			stack.eshP(5);

			// heading
			var titleLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166142)),
			};

			// text
			_text = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

			// labels
			var userNameLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166158)),
			};

			// username
			userName = new P0y.H0b();

			// labels
			var userPasswordLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166180)),
			};

			// password
			userPassword = new zfd.ffx(ControlSize.Small);

			// spacer
			var spacer = new GnV.JnP();

			_checkbox = new Htz.utm("", ControlSize.Regular, true, false, false, true)
			{
				Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(166202)),
			};

			// The eight controls added here match the two-entry and four-entry track lists set
			// above, since 2 × 4 = 8.
			stack.AddControls(new GnV.JnP[]
			{
				titleLabel,
				_text,
				userNameLabel,
				userName,
				userPasswordLabel,
				userPassword,
				spacer,
				_checkbox,
			});

			Content = stack;
		}

		// focus on the user name field
		private void OnInitialFocus(object sender, EventArgs e) => userName.Focus();

		public string Password { get; private set; }

		private string _correctedPageName;
		/// <summary>
		/// Returns the user name as it stood in the name field when the dialog was accepted. It may
		/// differ from the name passed to the constructor, and it stays null until OnAccept runs.
		/// </summary>
		public string fMxd() => _correctedPageName;
		private void SetCorrectedPageName(string value)
		{
			_correctedPageName = value;
		}

		public bool Save { get; private set; }

		private void SetSaveVisible(bool value)
		{
			_checkbox.Visible = value;
		}

		private void OnAccept(object sender, h2J.VariableEventArgs e)
		{
			// All three values are copied when the dialog is accepted, so later edits to the
			// controls do not change them.
			Password = userPassword.Password;
			SetCorrectedPageName(userName.Text);
			Save = _checkbox.Selected;
		}
	}
}
