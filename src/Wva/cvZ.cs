/*
 * A dialog that takes a licensee name and a license key, checks the pair while the user types and
 * applies it when the dialog closes with OK. BuildContent builds a four-row layout and, in
 * key-only mode, hides the licensee row and fills it with a fixed value. Each edit stops the
 * validation timer and restarts it only for plausible input, and each tick validates without
 * storing. On an OK close the pair is checked again with storing enabled, and a failure is passed
 * back to the closing event through nq3w(true).
 */
using System;
using System.Collections.Generic;

namespace Wva
{
	public class cvZ : dvh.hvk
	{
		private GridDefinitions.GridDefinition extraLayout;

		private GridDefinitions.GridDefinition contentLayout;

		private nCs.HCP licenseeBox;

		private eCr.MCy licenseeError;

		private nCs.HCP keyBox;

		private eCr.MCy keyError;

		/// <summary>
		/// When true, only the key is asked for and the licensee is fixed.
		/// </summary>
		private bool keyOnly;

		private readonly I2H.M2U validateTimer;

		private void FocusInput(object sender, EventArgs e)
		{
			if (keyOnly)
			{
				keyBox.Focus();
			}
			else
			{
				licenseeBox.Focus();
			}
		}

		protected override bool aFwS() => false;

		private void BuildContent()
		{
			if (keyOnly)
			{
				Title = DfF.nf1.i2JE(fraD.xraI.qESJ(105170));
			}
			else
			{
				Title = DfF.nf1.i2JE(fraD.xraI.qESJ(105122));
			}
			if (keyOnly)
			{
				Message = DfF.nf1.i2JE(fraD.xraI.qESJ(105328));
			}
			else
			{
				Message = DfF.nf1.i2JE(fraD.xraI.qESJ(105208));
			}
			// The four rows hold the licensee caption, licensee box, key caption and key box, in
			// the order given to LYU6.
			contentLayout = new GridDefinitions.GridDefinition();
			contentLayout.qYrN(new GridSizing.GridSize[4]
			{
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit,
				GridSizing.GridSize.Fit
			});
			contentLayout.CYrC(new GridSizing.GridSize[1]
			{
				GridSizing.GridSize.Star
			});
			contentLayout.PYL2(new NrVy.prKz(0.0, 60.0, 0.0, 0.0));
			contentLayout.vYrz(0.0);
			ValueTypes.ValuePair<string, string> rdV = arKb.wrKV.kn9a();
			licenseeBox = dvh.hvk.e7y2(rdV.First, 10.5);
			keyBox = dvh.hvk.e7y2(rdV.Second, 10.5);
			cwp.AwM label = dvh.hvk.X7yG(DfF.nf1.i2JE(fraD.xraI.qESJ(105510)), out licenseeError, default(NrVy.prKz));
			string keyCaption;
			if (keyOnly)
			{
				keyCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(105540));
			}
			else
			{
				keyCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(105530));
			}
			contentLayout.LYU6(new Qw3.kwG[4]
			{
				label,
				licenseeBox,
				dvh.hvk.X7yG(keyCaption, out keyError, new NrVy.prKz(0.0, 30.0, 0.0, 0.0)),
				keyBox
			});
			// The hidden licensee box still carries the fixed value, so the Licensee property and
			// TryActivate see that value in key-only mode.
			if (keyOnly)
			{
				licenseeBox.Text = fraD.xraI.qESJ(105570);
				licenseeBox.Visible = false;
				label.Visible = false;
			}
			k7yi.lYUx(contentLayout, true);
			licenseeBox.uq8N(OnInputChanged);
			keyBox.uq8N(OnInputChanged);
			f7yd.eYmH(new EventHandler<P57.H55>(OnLinkClicked));
		}

		private void ClearMessages()
		{
			licenseeError.Text = "";
			keyError.Text = "";
			k7yk.Text = "";
		}

		private void OnLinkClicked(object sender, P57.H55 e)
		{
			B7o.O78.jq5V().HF7B(Sf7.Kf5.Y2JP + fraD.xraI.qESJ(105586));
		}

		private void OnDialogClosing(object sender, f5i.F5X e)
		{
			// Any result other than OK leaves the license unchanged.
			if (D7NI().m7CM() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			ApplyOnClose(e);
		}

		private void ApplyOnClose(f5i.F5X e)
		{
			ValueTypes.ValuePair<string, string> current = arKb.wrKV.kn9a();
			// An unchanged pair is not applied again, except when the licensee is the fixed
			// key-only value.
			if (Licensee == current.First && Key == current.Second && Licensee.ToLowerInvariant() != fraD.xraI.qESJ(105570))
			{
				return;
			}
			if (!TryApplyLicense(out var _, true, true))
			{
				e.nq3w(true);
			}
		}

		private string Licensee => licenseeBox.Text;

		/// <summary>
		/// Only the key is trimmed here, because TryActivate tries trimmed forms of the licensee
		/// itself.
		/// </summary>
		private string Key => keyBox.Text.Trim();

		private static bool TryActivate(string licensee, string key, out Quaratia.International.LicenseErrorType error, bool store = true)
		{
			error = Quaratia.International.LicenseErrorType.None;
			using IEnumerator<string> enumerator = new BGc.IGt<string>
			{
				ReplaceNonBreakingSpaces(licensee.Trim()),
				licensee,
				licensee.Trim(),
				ReplaceNonBreakingSpaces(licensee)
			}.GetEnumerator();
			while (enumerator.MoveNext())
			{
				if (arKb.wrKV.inx6(enumerator.Current, key, out var _, out error))
				{
					if (store)
					{
						// The fixed licensee value stores only the key, while any other licensee
						// is stored as licensee, separator and key in a single string.
						if (licensee.ToLowerInvariant() == fraD.xraI.qESJ(105570))
						{
							arKb.wrKV.NnxU(key);
						}
						else
						{
							string data = licensee + fraD.xraI.qESJ(105606) + key;
							n7l.f7j.LqZq(false);
							n7l.f7j.KqTB(data);
						}
						arKb.wrKV.ynx5(true, true);
					}
					return true;
				}
			}
			return false;
		}

		private static string ReplaceNonBreakingSpaces(string text)
		{
			return text.Replace('\u00a0', ' ');
		}

		private void OnInputChanged(object sender, EventArgs e)
		{
			validateTimer.Stop();
			// Stopping first drops any pending check on each edit. The timer is restarted only
			// when both fields pass Y2qf and the key is exactly 64 characters long, and otherwise
			// old messages are cleared.
			if (!hUM.aUs.Y2qf(Licensee) || !hUM.aUs.Y2qf(Key) || Key.Length != 64)
			{
				ClearMessages();
				return;
			}
			validateTimer.Start();
		}

		private void OnValidateTimerTick(object sender, EventArgs e)
		{
			Validate(true);
		}

		private bool Validate(bool showSuccess = true)
		{
			return TryApplyLicense(out var _, false, showSuccess);
		}

		private bool TryApplyLicense(out string paddedKey, bool store, bool showSuccess)
		{
			ClearMessages();
			paddedKey = Key;
			// The key is padded to a multiple of four characters. A 62-character key gives num 2,
			// so the loop appends two characters, while a 64-character key gets none.
			int num = Key.Length % 4;
			if (num != 0)
			{
				for (; num < 4; num++)
				{
					paddedKey += fraD.xraI.qESJ(79654);
				}
			}
			if (TryActivate(Licensee, paddedKey, out var error, store))
			{
				if (hUM.aUs.Y2qf(Licensee) & showSuccess)
				{
					k7yk.FF7y(fraD.xraI.qESJ(105684));
					if (!Licensee.ToLowerInvariant().Equals(fraD.xraI.qESJ(105570)))
					{
						k7yk.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(105712));
					}
					else
					{
						k7yk.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(105764));
					}
				}
				return true;
			}
			string text = global::Quaratia.International.MessageText.GetLicenseErrorMessage(error, Quaratia.Platform.Configuration.Configurations.AppendVersion(true, false));
			// A wrong licensee is shown under the licensee box. In key-only mode that box is
			// hidden, so a general message is also set.
			if (error == Quaratia.International.LicenseErrorType.IncorrectLicensee)
			{
				licenseeError.Text = text;
				if (keyOnly)
				{
					k7yk.FF7y(fraD.xraI.qESJ(93964));
					k7yk.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(105612));
				}
				return false;
			}
			// Expired or version errors are shown through JqB5 instead of as plain text.
			if (error == Quaratia.International.LicenseErrorType.Expired || error == Quaratia.International.LicenseErrorType.NotValidForVersion)
			{
				k7yk.FF7y(fraD.xraI.qESJ(53154));
				k7yk.JqB5(text, null, null);
				return false;
			}
			k7yk.FF7y(fraD.xraI.qESJ(93964));
			// In key-only mode a fixed message replaces the detailed error text.
			if (keyOnly)
			{
				k7yk.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(105612));
			}
			else
			{
				k7yk.Text = text;
			}
			return false;
		}
	}
}
