/*
 * Two dialogs are built in code here. FeedbackDialog lays out labels, an email box, a contact
 * checkbox and a message box, and on closing with an OK result checks that both fields are filled
 * before storing them in Gei.deX. With any other result it stores them without checking.
 * ImportWizardDialog puts the wizard's current page in the middle row of its grid, swaps it when
 * the page changes, and sets the Back and Next buttons from the wizard's state.
 */
using Quaratia.Client.Import;
using Quaratia.Constants;
using Quaratia.Platform;
using System;
using System.Collections.Generic;

namespace Feedback
{

public partial class FeedbackDialog : mEc.hEL
{
	private hC1.YCc m_dialogPanel;

	private eCr.MCy m_introLabel;

	private eCr.MCy m_errorLabel;

	private eCr.MCy m_emailLabel;

	private eCr.MCy m_emailHintLabel;

	private nCs.HCP m_emailText;

	private LOj.XOw m_contactCheck;

	private eCr.MCy m_messageLabel;

	private eCr.MCy m_messageHintLabel;

	private eCr.MCy m_validationLabel;

	private mCA.jCg m_messageText;

	private eCr.MCy m_noteLabel;

	private eCr.MCy m_footerLabel;

	/// <summary>
	/// When set, message checks are skipped, the saved message is always empty, and the contact
	/// checkbox follows the email check.
	/// </summary>
	private readonly Exception m_exception;

	private void OnEmailTextChanged(object sender, EventArgs e)
	{
		UpdateContactEnabled();
	}

	private void OnShown(object sender, EventArgs e)
	{
		m_emailText.Focus();
	}

	private void InitializeComponent()
	{
		m_dialogPanel = new hC1.YCc();
		m_dialogPanel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102648));

		GridDefinitions.GridDefinition mainGrid = new GridDefinitions.GridDefinition();
		mainGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
		mainGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
		mainGrid.eYjO(mEc.hEL.L7Nx);

		m_introLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_introLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102682));

		m_errorLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_errorLabel.Visible = false;
		m_errorLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(102904));

		GridDefinitions.GridDefinition emailGrid = new GridDefinitions.GridDefinition();
		emailGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
		emailGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
		emailGrid.eYjO(5d);

		m_emailLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_emailLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103340));

		m_emailHintLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_emailHintLabel.Visible = false;
		m_emailHintLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103388));

		m_emailText = new nCs.HCP();
		m_emailText.uq8N(new EventHandler(OnEmailTextChanged));

		m_contactCheck = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
		m_contactCheck.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103436));
		m_contactCheck.VYLW(false);
		g7NS(m_contactCheck);

		m_messageLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_messageLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103468));

		m_messageHintLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_messageHintLabel.Visible = false;
		m_messageHintLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103488));

		m_validationLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_validationLabel.Visible = false;
		m_validationLabel.FF7y(fraD.xraI.qESJ(93964));

		m_messageText = new mCA.jCg();
		m_messageText.FF7y(fraD.xraI.qESJ(53154));
		m_messageText.KqNN(false);

		m_noteLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_noteLabel.Visible = false;
		m_noteLabel.FF7y(fraD.xraI.qESJ(93964));
		m_noteLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103666));

		m_footerLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_footerLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(103906));

		emailGrid.LYU6(new Qw3.kwG[] { m_emailLabel, m_emailHintLabel, m_emailText });
		mainGrid.LYU6(new Qw3.kwG[] { m_introLabel, m_errorLabel, emailGrid, m_messageLabel, m_messageHintLabel, m_validationLabel, m_messageText, m_noteLabel, m_footerLabel });
		m_dialogPanel.lYUx(mainGrid, true);
		Content = m_dialogPanel;
	}

	private void UpdateContactEnabled()
	{
		bool enabled;
		if (m_exception == null)
		{
			enabled = true;
		}
		else
		{
			// Only with an exception does the email text decide whether contact can be chosen.
			enabled = hUM.aUs.Y2qf(m_emailText.Text);
		}
		m_contactCheck.VYLW(enabled);
	}

	private void SaveValues(bool clearMessage)
	{
		string message;
		// The typed message is dropped when the caller asks for it or an exception is present.
		if (clearMessage || m_exception != null)
		{
			message = "";
		}
		else
		{
			message = m_messageText.Text;
		}
		Gei.deX.QnH = message;
		Gei.deX.Email = hUM.aUs.q2q9(m_emailText.Text);
		Gei.deX.tnp = m_contactCheck.Selected;
	}

	private void OnClosing(object sender, f5i.F5X e)
	{
		// A non-OK result saves through Cancel, so no fields are checked.
		if (D7NI().m7CM() != AxDialogResult.OK)
			Cancel();
		else
			Submit(e);
	}

	private void Cancel()
	{
		SaveValues(false);
	}

	private void Submit(f5i.F5X e)
	{
		if (m_exception == null)
		{
			bool emailEmpty = FHt.jHD.IsEmpty(hUM.aUs.q2q9(m_emailText.Text));
			bool messageEmpty = FHt.jHD.IsEmpty(hUM.aUs.q2q9(m_messageText.Text));
			if (emailEmpty || messageEmpty)
			{
				string missing;
				// Message only missing uses 103984, email only missing uses 104006, and both
				// missing uses 104042.
				if (!emailEmpty)
				{
					missing = DfF.nf1.i2JE(fraD.xraI.qESJ(103984));
				}
				else if (!messageEmpty)
				{
					missing = DfF.nf1.i2JE(fraD.xraI.qESJ(104006));
				}
				else
				{
					missing = DfF.nf1.i2JE(fraD.xraI.qESJ(104042));
				}
				m_validationLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(104102), new object[] { missing });
				m_validationLabel.Visible = true;
				// Flags the closing args and returns before SaveValues, so nothing is stored.
				e.nq3w(true);
				return;
			}
		}
		// j7d0 decides whether the message is cleared when saving.
		SaveValues(j7d0());
		if (D7NI().m7CM() != AxDialogResult.OK)
		{
			e.nq3w(true);
		}
	}
}
}

namespace ImportWizard
{

public class ImportWizardDialog : mEc.hEL
{
	public static readonly string OptionText;

	private readonly ihC.rhO m_wizard;

	private Qw3.kwG m_currentPage;

	private GridDefinitions.GridDefinition m_layoutGrid;

	private eCr.MCy m_titleLabel;

	private eCr.MCy m_descriptionLabel;

	private sWC.MWO m_optionsButton;

	private LOj.XOw m_optionCheck;

	private sWC.MWO m_backButton;

	private sWC.MWO m_nextButton;

	private void OnPageChanged(object sender, EventArgs e)
	{
		ShowCurrentPage();
	}

	private void OnStateChanged(object sender, EventArgs e)
	{
		UpdateButtons();
	}

	private void OnHostRequest(object sender, EventArgs e)
	{
		D7NI().Ok();
	}

	private void UpdateButtons()
	{
		m_nextButton.VYLW(m_wizard.X7F9());
		m_backButton.VYLW(m_wizard.x7FU());
		string text;
		// Every step but Finish shows the same text as the initial Next label.
		if (m_wizard.B7Fk() != ImportSteps.Finish)
		{
			text = DfF.nf1.i2JE(fraD.xraI.qESJ(93670));
		}
		else
		{
			text = DfF.nf1.i2JE(fraD.xraI.qESJ(93682));
		}
		m_nextButton.Text = text;
	}

	private void ShowCurrentPage()
	{
		if (m_currentPage != null)
		{
			// Removing the old page first keeps a single page in the grid.
			m_layoutGrid.nFrK(m_currentPage);
		}
		m_currentPage = m_wizard.j73e();
		// Row 1 is the Star row between the 50-unit header and the button row.
		Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(m_currentPage, GridCells.GridCellArea.Row, 1);
		m_layoutGrid.lYUx(m_currentPage, true);
		m_optionsButton.Visible = m_wizard.t7SG();
		m_optionCheck.Visible = false;
		// The page from j73e must implement Ahc.IhL or these casts throw.
		m_titleLabel.Text = ((Ahc.IhL)(object)m_currentPage).Title;
		m_descriptionLabel.Text = ((Ahc.IhL)(object)m_currentPage).Description;
	}

	private void OnKeyDown(object sender, P7V.y7K e)
	{
		if (e.sqFb() == AxKeys.Enter)
		{
			// Enter behaves like Next, passing null args.
			OnNextClick(sender, null);
			e.CqFz(true);
		}
	}

	private void OnOptionCheckChanged(object sender, EventArgs e)
	{
	}

	private void OnOptionsClick(object sender, P57.H55 e)
	{
		((Ahc.IhL)(object)m_currentPage).CFwU();
		m_wizard.G73c();
	}

	private void OnBackClick(object sender, P57.H55 e)
	{
		((Ahc.IhL)(object)m_currentPage).CFwU();
		m_wizard.Y73E();
	}

	private void OnNextClick(object sender, P57.H55 e)
	{
		((Ahc.IhL)(object)m_currentPage).CFwU();
		// The page's CFwU runs before the wizard moves on, as in Back and Options.
		m_wizard.I73I();
	}

	private void OnCancelClick(object sender, P57.H55 e)
	{
		D7NI().Cancel();
	}

	private void InitializeComponent()
	{
		m_layoutGrid = new GridDefinitions.GridDefinition();
		m_layoutGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(50d, double.MinValue), GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
		m_layoutGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
		m_layoutGrid.eYjO(15d);

		sO9.UIBase headerPanel = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
		headerPanel.VerticalAlignment = LayoutAlignment.Near;

		cwp.AwM headerStack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
		headerStack.NYxC(5d);

		m_titleLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		m_titleLabel.Font = hOX.TOf.Current.Rqa8();

		m_descriptionLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

		GridDefinitions.GridDefinition buttonGrid = new GridDefinitions.GridDefinition();
		buttonGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
		buttonGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
		Quaratia.Platform.Controls.ControlExtensions.SetProperty<int>(buttonGrid, GridCells.GridCellArea.Row, 2);

		m_optionsButton = new sWC.MWO();
		m_optionsButton.bYLx(true);
		m_optionsButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(93624));
		m_optionsButton.eYmH(new EventHandler<P57.H55>(OnOptionsClick));

		m_optionCheck = new LOj.XOw("", ControlSize.Regular, true, false, false, true);
		m_optionCheck.Text = OptionText;
		m_optionCheck.eqvX(new EventHandler(OnOptionCheckChanged));

		sO9.UIBase buttonAlign = new sO9.UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit, default(NrVy.prKz));
		buttonAlign.HorizontalAlignment = LayoutAlignment.Far;
		buttonAlign.VerticalAlignment = LayoutAlignment.Fit;
		buttonAlign.Padding = new NrVy.prKz(0d, 0d, 0d, 1d);

		cwp.AwM buttonStack = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
		buttonStack.Vertical = false;
		buttonStack.PYL2(new NrVy.prKz(0d, 0d, 6d, 0d));

		m_backButton = new sWC.MWO();
		m_backButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(93650));
		m_backButton.eYL5(80d);
		m_backButton.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));
		m_backButton.eYmH(new EventHandler<P57.H55>(OnBackClick));

		m_nextButton = new sWC.MWO();
		m_nextButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(93670));
		m_nextButton.Default = true;
		m_nextButton.eYL5(80d);
		m_nextButton.PYL2(new NrVy.prKz(0d, 0d, 5d, 0d));
		m_nextButton.eYmH(new EventHandler<P57.H55>(OnNextClick));

		sWC.MWO cancelButton = new sWC.MWO();
		cancelButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
		cancelButton.eYL5(80d);
		cancelButton.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));
		cancelButton.eYmH(new EventHandler<P57.H55>(OnCancelClick));

		buttonStack.LYU6(new Qw3.kwG[] { m_backButton, m_nextButton, cancelButton });
		buttonAlign.lYUx(buttonStack, true);
		buttonGrid.LYU6(new Qw3.kwG[] { m_optionsButton, m_optionCheck, buttonAlign });
		headerStack.LYU6(new Qw3.kwG[] { m_titleLabel, m_descriptionLabel });
		headerPanel.lYUx(headerStack, true);
		m_layoutGrid.LYU6(new Qw3.kwG[] { headerPanel, buttonGrid });
		Content = m_layoutGrid;
	}
}
}
