/*
 * Edits the settings of a configuration's target and can replace or open the target file. Setting
 * Configuration loads the settings object into nine text boxes, and each change handler, except
 * for textBox6, writes its box back into that object. The preset buttons fill the boxes with fixed
 * strings, so the values reach the settings through those handlers. The import and bundled-file
 * actions share one guard sequence: target available, dialog accepted, replacement confirmed, then
 * an overwriting copy.
 */
namespace iPg
{
	public partial class xPS : zPb.wPV
	{
		private nCs.HCP textBox1;

		private nCs.HCP textBox2;

		private nCs.HCP textBox3;

		private nCs.HCP textBox4;

		private nCs.HCP textBox5;

		private nCs.HCP textBox6;

		private nCs.HCP textBox7;

		private nCs.HCP textBox8;

		private nCs.HCP textBox9;

		/// <summary>
		/// Taken from the configuration when Configuration is set. The change handlers dereference
		/// it, so they rely on a configuration having been assigned first.
		/// </summary>
		private YDg.ODS settings;

		private void OnOpenClick(object sender, P57.H55 e)
		{
			OpenTarget();
		}

		private void OpenTarget()
		{
			// Any exception from opening the target becomes a message, not a crash.
			try
			{
				B7o.O78.jq5V().HF7B(Configuration.TgCW().igmh());
			}
			catch
			{
				B7o.O78.fq5Z(DfF.nf1.i2JE(fraD.xraI.qESJ(156544)), null);
			}
		}

		private void OnImportClick(object sender, P57.H55 e)
		{
			// Cancelling at any step below returns with the target untouched.
			if (!IsTargetAvailable())
			{
				ShowUnavailableMessage();
				return;
			}
			Wrhm.Brhp dialog = new Wrhm.Brhp();
			dialog.gcbb(new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(154436)), fraD.xraI.qESJ(154468) });
			if (dialog.ucbC() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if (!ConfirmReplace())
			{
				return;
			}
			// The third argument allows overwriting an existing target file.
			System.IO.File.Copy(dialog.FileName, Configuration.TgCW().igmh(), true);
		}

		private void OnChooseBundledClick(object sender, P57.H55 e)
		{
			if (!IsTargetAvailable())
			{
				ShowUnavailableMessage();
				return;
			}
			rsD.qsI dialog = new rsD.qsI();
			if (dialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if (!ConfirmReplace())
			{
				return;
			}
			// Builds the source path as a directory from Dq5B, then a localized subfolder, then
			// the name chosen in the dialog.
			string path = System.IO.Path.Combine(B7o.O78.Dq5B().IFsA(), DfF.nf1.i2JE(fraD.xraI.qESJ(156654)));
			path = System.IO.Path.Combine(path, dialog.jGSQ());
			// If the file is missing, nothing is copied or opened, but the step below still runs.
			if (System.IO.File.Exists(path))
			{
				System.IO.File.Copy(path, Configuration.TgCW().igmh(), true);
				OpenTarget();
			}
			qGnj.mgAo(dialog.JGS9());
		}

		private bool IsTargetAvailable()
		{
			return B7o.O78.jq5V().JF71(Configuration.TgCW().igmh());
		}

		private bool ConfirmReplace()
		{
			return B7o.O78.Pq5o(DfF.nf1.i2JE(fraD.xraI.qESJ(156684)), null);
		}

		private void ShowUnavailableMessage()
		{
			B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(156960)));
		}

		private void OnTextBox1Changed(object sender, System.EventArgs e)
		{
			settings.ygmt(textBox1.Text);
		}

		private void OnTextBox2Changed(object sender, System.EventArgs e)
		{
			settings.YgUj(textBox2.Text);
		}

		private void OnTextBox8Changed(object sender, System.EventArgs e)
		{
			settings.dgUO(textBox8.Text);
		}

		private void OnTextBox3Changed(object sender, System.EventArgs e)
		{
			settings.YgUq(textBox3.Text);
		}

		private void OnTextBox4Changed(object sender, System.EventArgs e)
		{
			settings.QgUc(textBox4.Text);
		}

		private void OnTextBox5Changed(object sender, System.EventArgs e)
		{
			settings.kgU3(textBox5.Text);
		}

		private void OnTextBox7Changed(object sender, System.EventArgs e)
		{
			settings.igU4(textBox7.Text);
		}

		private void OnTextBox9Changed(object sender, System.EventArgs e)
		{
			settings.agUA(textBox9.Text);
		}

		/// <summary>
		/// Fills six boxes and leaves textBox5, textBox6 and textBox7 as they were. Both presets
		/// use the same string id for textBox9.
		/// </summary>
		private void OnFirstPresetClick(object sender, P57.H55 e)
		{
			textBox1.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(156262));
			textBox2.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(156284));
			textBox8.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(156306));
			textBox3.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(156328));
			textBox4.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157070));
			textBox9.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(137506));
		}

		private void OnSecondPresetClick(object sender, P57.H55 e)
		{
			textBox1.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157092));
			textBox2.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157124));
			textBox8.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157156));
			textBox3.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157188));
			textBox4.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157220));
			textBox5.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157258));
			textBox6.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157292));
			textBox7.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157336));
			textBox9.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(137506));
		}

		private static nCs.HCP CreateTextBox()
		{
			return new nCs.HCP();
		}

		public override ELT.WikiLinkInstanceDefinition Configuration
		{
			set
			{
				// settings is assigned before the boxes are filled, so any change handler fired
				// during filling writes into the new settings object.
				base.Configuration = value;
				settings = Configuration.TgCW().ugmU();
				textBox1.Text = settings.Lgm8();
				textBox2.Text = settings.OgUr();
				textBox8.Text = settings.qgUG();
				textBox3.Text = settings.ggUg();
				textBox4.Text = settings.ngUn();
				textBox5.Text = settings.QgUi();
				textBox6.Text = settings.lgUS();
				textBox7.Text = settings.SgUJ();
				textBox9.Text = settings.lgUk();
			}
		}
	}
}
