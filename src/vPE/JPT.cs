/*
 * Edits two optional output files. Each has a check box above a row that holds a 360-wide path box
 * and a browse button. Each check box writes its flag through agDJ or ggpj and passes its state to
 * that row's browse holder via VYLW. Each path box writes its text through BgDk or UgpO on every
 * change. The Configuration setter reloads the flags and paths, and substitutes a default path
 * under u7H.DefaultReportPath when D2qK returns true for the stored path.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using B76;
using cwp;
using EventHelpers;
using LOj;
using nCs;
using oLN;
using prhM;
using Qw3;
using sO9;
using WPv;

namespace vPE
{
	internal class JPT : APh
	{
		private HCP firstFilePathBox;

		private XOw firstFileCheckBox;

		private XOw secondFileCheckBox;

		private UIBase secondFileBrowsePanel;

		private UIBase firstFileBrowsePanel;

		private HCP secondFilePathBox;

		/// <summary>
		/// SettingsChanged handlers are kept in this WeakEvent. Add receives true as its second
		/// argument, and OnSettingsChanged raises them with this as sender and EventArgs.Empty.
		/// </summary>
		private readonly WeakEvent changedHandlers = new WeakEvent();

		internal static JPT instance;

		public JPT()
		{
			Lraj.eraw.uYtZJ6();
			AwM panel = new AwM(true, 0d, true, (IEnumerable<kwG>)null);
			panel.NYxC(mEc.hEL.L7Nx);

			XOw firstCheck = new XOw("", ControlSize.Regular, true, false, false, true);
			firstCheck.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157460));
			firstFileCheckBox = firstCheck;
			firstFileCheckBox.eqvX(new EventHandler(OnFirstFileCheckChanged));
			AwM firstRow = new AwM(true, 0d, true, (IEnumerable<kwG>)null);
			// The row uses 8 for NYxC instead of the shared L7Nx value, and Vertical false places
			// the path box and browse holder side by side.
			firstRow.NYxC(8d);
			firstRow.Vertical = false;
			HCP firstPath = new HCP();
			firstPath.Width = 360d;
			firstFilePathBox = firstPath;
			firstFilePathBox.uq8N(new EventHandler(OnFirstFilePathChanged));
			HWo.DW8 firstBrowse = new HWo.DW8();
			UIBase firstBrowseHolder = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			firstBrowseHolder.VerticalAlignment = LayoutAlignment.Far;
			firstBrowseHolder.HorizontalAlignment = LayoutAlignment.Fit;
			firstBrowseHolder.Content = firstBrowse;
			firstFileBrowsePanel = firstBrowseHolder;
			firstBrowse.eYmH(new EventHandler<P57.H55>(OnBrowseFirstFile));
			firstRow.LYU6(new kwG[] { firstFilePathBox, firstFileBrowsePanel });
			panel.LYU6(new kwG[] { firstFileCheckBox, firstRow });

			XOw secondCheck = new XOw("", ControlSize.Regular, true, false, false, true);
			secondCheck.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(157504));
			// Only the second block's check box gets PYL2, with mEc.hEL.j7N9 as its second prKz
			// component.
			secondCheck.PYL2(new NrVy.prKz(0d, mEc.hEL.j7N9, 0d, 0d));
			secondFileCheckBox = secondCheck;
			secondFileCheckBox.eqvX(new EventHandler(OnSecondFileCheckChanged));
			AwM secondRow = new AwM(true, 0d, true, (IEnumerable<kwG>)null);
			secondRow.NYxC(8d);
			secondRow.Vertical = false;
			HCP secondPath = new HCP();
			secondPath.Width = 360d;
			secondFilePathBox = secondPath;
			secondFilePathBox.uq8N(new EventHandler(OnSecondFilePathChanged));
			HWo.DW8 secondBrowse = new HWo.DW8();
			UIBase secondBrowseHolder = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			secondBrowseHolder.VerticalAlignment = LayoutAlignment.Far;
			secondBrowseHolder.HorizontalAlignment = LayoutAlignment.Fit;
			secondBrowseHolder.Content = secondBrowse;
			secondFileBrowsePanel = secondBrowseHolder;
			secondBrowse.eYmH(new EventHandler<P57.H55>(OnBrowseSecondFile));
			secondRow.LYU6(new kwG[] { secondFilePathBox, secondFileBrowsePanel });
			panel.LYU6(new kwG[] { secondFileCheckBox, secondRow });

			UIBase outer = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(NrVy.prKz));
			outer.VerticalAlignment = LayoutAlignment.FitCenter;
			outer.HorizontalAlignment = LayoutAlignment.Fill;
			outer.Padding = mEc.hEL.s7Ns + new NrVy.prKz(-5d, 0d, 0d, 0d);
			outer.Content = panel;
			Content = outer;
		}

		private void OnFirstFileCheckChanged(object sender, EventArgs e)
		{
			Configuration.agDJ(firstFileCheckBox.Selected);
			// Only the browse holder follows the check box; the path box keeps its state and keeps
			// writing to the configuration.
			firstFileBrowsePanel.VYLW(firstFileCheckBox.Selected);
		}

		private void OnSecondFileCheckChanged(object sender, EventArgs e)
		{
			Configuration.ggpj(secondFileCheckBox.Selected);
			secondFileBrowsePanel.VYLW(secondFileCheckBox.Selected);
		}

		private void OnFirstFilePathChanged(object sender, EventArgs e)
		{
			Configuration.BgDk(firstFilePathBox.Text);
		}

		private void OnSecondFilePathChanged(object sender, EventArgs e)
		{
			Configuration.UgpO(secondFilePathBox.Text);
		}

		/// <summary>
		/// Event raised when the settings are modified by the user
		/// </summary>
		public event EventHandler SettingsChanged
		{
			add
			{
				changedHandlers.Add(value, true);
			}
			remove
			{
				changedHandlers.Remove(value);
			}
		}

		private void OnSettingsChanged(object sender, P57.H55 e)
		{
			changedHandlers.Raise(this, EventArgs.Empty);
		}

		private void OnBrowseFirstFile(object sender, P57.H55 e)
		{
			Yrhs dialog = new Yrhs();
			// Both browse handlers pass gcbb the same two-entry array. The first entry goes
			// through i2JE; the second is used as qESJ returns it.
			dialog.gcbb(new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(157552)), fraD.xraI.qESJ(157572) });
			// Only an OK result replaces the path box text; any other result leaves the current
			// path as it was.
			if (dialog.ucbC() == AxDialogResult.OK)
			{
				firstFilePathBox.Text = dialog.FileName;
			}
		}

		private void OnBrowseSecondFile(object sender, P57.H55 e)
		{
			Yrhs dialog = new Yrhs();
			dialog.gcbb(new string[] { DfF.nf1.i2JE(fraD.xraI.qESJ(157552)), fraD.xraI.qESJ(157572) });
			if (dialog.ucbC() == AxDialogResult.OK)
			{
				secondFilePathBox.Text = dialog.FileName;
			}
		}

		/// <summary>
		/// The configuration object to be edited
		/// </summary>
		public override jLe Configuration
		{
			set
			{
				base.Configuration = value;
				// These reads go through the inherited getter, which this override does not
				// replace, so they see the value assigned just above.
				firstFileCheckBox.Selected = Configuration.UgDy();
				firstFileBrowsePanel.VYLW(firstFileCheckBox.Selected);
				secondFileCheckBox.Selected = Configuration.Sgpr();
				secondFileBrowsePanel.VYLW(secondFileCheckBox.Selected);
				string firstPath;
				// If D2qK is true for the stored path, the box shows DefaultReportPath combined
				// with K2JI's result of formatting a text with xgpZ(). Path.Combine returns that
				// result alone if it is rooted. Otherwise the stored path is shown unchanged.
				if (hUM.aUs.D2qK(Configuration.SgDd()))
				{
					firstPath = System.IO.Path.Combine(u7H.DefaultReportPath, DfF.nf1.K2JI(fraD.xraI.qESJ(157586), new object[] { Configuration.xgpZ() }));
				}
				else
				{
					firstPath = Configuration.SgDd();
				}
				firstFilePathBox.Text = firstPath;
				string secondPath;
				if (hUM.aUs.D2qK(Configuration.ogpG()))
				{
					// The second default uses a different format text with the same xgpZ()
					// argument.
					secondPath = System.IO.Path.Combine(u7H.DefaultReportPath, DfF.nf1.K2JI(fraD.xraI.qESJ(157642), new object[] { Configuration.xgpZ() }));
				}
				else
				{
					secondPath = Configuration.ogpG();
				}
				secondFilePathBox.Text = secondPath;
			}
		}

		internal static bool HasNoInstance()
		{
			return instance == null;
		}

		internal static JPT GetInstance()
		{
			return instance;
		}
	}
}
