/*
 * Runs a fixed-size feedback dialog that collects an email address, a contact choice and a message
 * for the model returned by M2Gs. Submit checks both fields unless the model's f7CD() is non-null,
 * and shows a red error line when a check fails. Otherwise it fills the model, calls Submit and
 * closes. Cancel and Escape record a Cancel result instead, and both paths end in f2G1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using hUM;
using O4K;
using Quaratia.Platform;

namespace PoY
{
	public class Goi : Form
	{
		private Button submitButton;

		private Button cancelButton;

		private GroupBox feedbackGroupBox;

		private TableLayoutPanel layoutPanel;

		private Panel emailPanel;

		private TextBox emailTextBox;

		private Label emailNoteLabel;

		private Label emailLabel;

		private CheckBox contactCheckBox;

		private Label footerLabel;

		private TextBox messageTextBox;

		private Label introLabel;

		private Label errorLabel;

		private Label statusLabel;

		private readonly System.ComponentModel.Container components;

		private readonly f4N model;

		public f4N M2Gs()
		{
			return model;
		}

		private void OnEmailTextChanged(object sender, EventArgs e)
		{
			contactCheckBox.Enabled = aUs.Y2qf(emailTextBox.Text);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			emailTextBox.Select();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public void f2G1(bool submitted)
		{
			// QnH keeps the typed message only when Submit did not return true and f7CD() is null.
			// Otherwise it is set to empty.
			Gei.deX.QnH = ((submitted || M2Gs().f7CD() != null) ? "" : messageTextBox.Text);
			Gei.deX.Email = aUs.q2q9(emailTextBox.Text);
			Gei.deX.tnp = contactCheckBox.Checked;
		}

		private void OnSubmitClick(object sender, EventArgs e)
		{
			if (M2Gs().f7CD() == null)
			{
				bool emailInvalid = aUs.D2qK(aUs.q2q9(emailTextBox.Text));
				bool messageInvalid = aUs.D2qK(aUs.q2q9(messageTextBox.Text));
				// The non-short-circuit | computes both flags. The branch below then picks one of
				// three reasons: only the message failed, both failed, or only the email failed.
				if (emailInvalid | messageInvalid)
				{
					string reason;
					if (!emailInvalid)
					{
						reason = DfF.nf1.i2JE(fraD.xraI.qESJ(103984));
					}
					else if (messageInvalid)
					{
						reason = DfF.nf1.i2JE(fraD.xraI.qESJ(104042));
					}
					else
					{
						reason = DfF.nf1.i2JE(fraD.xraI.qESJ(104006));
					}
					errorLabel.Text = DfF.nf1.K2JI(fraD.xraI.qESJ(104102), new object[] { reason });
					errorLabel.Visible = true;
					errorLabel.ForeColor = Color.Red;
					return;
				}
			}
			// This is reached when validation passes or is skipped. The value Submit() returns
			// decides in f2G1 whether the message text is kept.
			M2Gs().T7Ca(AxDialogResult.OK);
			M2Gs().Message = messageTextBox.Text;
			M2Gs().Email = aUs.q2q9(emailTextBox.Text);
			M2Gs().c7Cz(contactCheckBox.Checked);
			f2G1(M2Gs().Submit());
			Close();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			M2Gs().T7Ca(AxDialogResult.Cancel);
			f2G1(false);
			Close();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				// Escape runs the cancel path, which closes the form, and the key is still passed
				// on to the base handler.
				OnCancelClick(cancelButton, EventArgs.Empty);
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
		}

		private void OnLayoutPanelPaint(object sender, PaintEventArgs e)
		{
		}

		private void OnMessageTextChanged(object sender, EventArgs e)
		{
		}

		private void OnContactCheckedChanged(object sender, EventArgs e)
		{
		}

		private void OnFooterLabelClick(object sender, EventArgs e)
		{
		}

		private void OnControlClick(object sender, EventArgs e)
		{
		}

		private void OnGroupBoxEnter(object sender, EventArgs e)
		{
		}

		private void OnEmailLabelClick(object sender, EventArgs e)
		{
		}

		private void OnEmailNoteLabelClick(object sender, EventArgs e)
		{
		}

		private void OnButtonClick(object sender, EventArgs e)
		{
		}

		private void OnIntroLabelClick(object sender, EventArgs e)
		{
		}

		private void OnErrorLabelClick(object sender, EventArgs e)
		{
		}

		private void OnStatusLabelClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Rows 0 to 4 of the one-column table hold the intro, the email panel, the error line, the
		/// message box and the footer. Only row 3 is sized at 100 percent, so the docked message
		/// box takes the spare height.
		/// </summary>
		private void InitializeComponent()
		{
			submitButton = new Button();
			cancelButton = new Button();
			feedbackGroupBox = new GroupBox();
			statusLabel = new Label();
			layoutPanel = new TableLayoutPanel();
			emailPanel = new Panel();
			emailTextBox = new TextBox();
			emailNoteLabel = new Label();
			emailLabel = new Label();
			contactCheckBox = new CheckBox();
			messageTextBox = new TextBox();
			introLabel = new Label();
			errorLabel = new Label();
			footerLabel = new Label();
			feedbackGroupBox.SuspendLayout();
			layoutPanel.SuspendLayout();
			emailPanel.SuspendLayout();
			SuspendLayout();
			submitButton.FlatStyle = FlatStyle.System;
			submitButton.Font = new Font(fraD.xraI.qESJ(213108), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			submitButton.Location = new Point(362, 400);
			submitButton.Name = fraD.xraI.qESJ(213128);
			submitButton.Size = new Size(75, 23);
			submitButton.TabIndex = 3;
			submitButton.Text = fraD.xraI.qESJ(102592);
			submitButton.UseVisualStyleBackColor = false;
			submitButton.Click += new EventHandler(OnSubmitClick);
			cancelButton.FlatStyle = FlatStyle.System;
			cancelButton.Font = new Font(fraD.xraI.qESJ(213108), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			cancelButton.Location = new Point(440, 400);
			cancelButton.Name = fraD.xraI.qESJ(212192);
			cancelButton.Size = new Size(75, 23);
			cancelButton.TabIndex = 4;
			cancelButton.Text = fraD.xraI.qESJ(68598);
			cancelButton.Click += new EventHandler(OnCancelClick);
			feedbackGroupBox.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			feedbackGroupBox.Controls.Add(statusLabel);
			feedbackGroupBox.Controls.Add(layoutPanel);
			feedbackGroupBox.Font = new Font(fraD.xraI.qESJ(213108), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			feedbackGroupBox.ForeColor = Color.Black;
			feedbackGroupBox.Location = new Point(8, 3);
			feedbackGroupBox.Name = fraD.xraI.qESJ(213156);
			feedbackGroupBox.Size = new Size(512, 391);
			feedbackGroupBox.TabIndex = 7;
			feedbackGroupBox.TabStop = false;
			feedbackGroupBox.Text = fraD.xraI.qESJ(213192);
			feedbackGroupBox.Enter += new EventHandler(OnGroupBoxEnter);
			statusLabel.Location = new Point(10, 370);
			statusLabel.Name = fraD.xraI.qESJ(213226);
			statusLabel.Size = new Size(494, 18);
			statusLabel.TabIndex = 11;
			statusLabel.Text = fraD.xraI.qESJ(212996);
			statusLabel.Visible = false;
			statusLabel.Click += new EventHandler(OnStatusLabelClick);
			layoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			layoutPanel.BackColor = Color.Transparent;
			layoutPanel.ColumnCount = 1;
			layoutPanel.ColumnStyles.Add(new ColumnStyle());
			layoutPanel.Controls.Add(emailPanel, 0, 1);
			layoutPanel.Controls.Add(messageTextBox, 0, 3);
			layoutPanel.Controls.Add(introLabel, 0, 0);
			layoutPanel.Controls.Add(errorLabel, 0, 2);
			layoutPanel.Controls.Add(footerLabel, 0, 4);
			layoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
			layoutPanel.Location = new Point(7, 22);
			layoutPanel.MaximumSize = new Size(506, 375);
			layoutPanel.Name = fraD.xraI.qESJ(213260);
			layoutPanel.RowCount = 6;
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.RowStyles.Add(new RowStyle());
			layoutPanel.Size = new Size(497, 345);
			layoutPanel.TabIndex = 9;
			layoutPanel.Paint += new PaintEventHandler(OnLayoutPanelPaint);
			emailPanel.Controls.Add(emailTextBox);
			emailPanel.Controls.Add(emailNoteLabel);
			emailPanel.Controls.Add(emailLabel);
			emailPanel.Controls.Add(contactCheckBox);
			emailPanel.Location = new Point(3, 41);
			emailPanel.Name = fraD.xraI.qESJ(213298);
			emailPanel.Size = new Size(503, 82);
			emailPanel.TabIndex = 9;
			emailTextBox.Location = new Point(132, 4);
			emailTextBox.Name = fraD.xraI.qESJ(213314);
			emailTextBox.Size = new Size(351, 23);
			emailTextBox.TabIndex = 0;
			emailNoteLabel.ImageAlign = ContentAlignment.TopLeft;
			emailNoteLabel.Location = new Point(0, 58);
			emailNoteLabel.Name = fraD.xraI.qESJ(213342);
			emailNoteLabel.Size = new Size(487, 43);
			emailNoteLabel.TabIndex = 2;
			emailNoteLabel.Text = fraD.xraI.qESJ(103468);
			emailNoteLabel.Click += new EventHandler(OnEmailNoteLabelClick);
			emailLabel.Location = new Point(-1, 3);
			emailLabel.Name = fraD.xraI.qESJ(211336);
			emailLabel.Size = new Size(144, 23);
			emailLabel.TabIndex = 1;
			emailLabel.Text = fraD.xraI.qESJ(103340);
			emailLabel.TextAlign = ContentAlignment.MiddleLeft;
			emailLabel.Click += new EventHandler(OnEmailLabelClick);
			contactCheckBox.AutoSize = true;
			contactCheckBox.Location = new Point(3, 28);
			contactCheckBox.Name = fraD.xraI.qESJ(213370);
			contactCheckBox.Size = new Size(123, 27);
			contactCheckBox.TabIndex = 1;
			contactCheckBox.Text = fraD.xraI.qESJ(103436);
			contactCheckBox.UseVisualStyleBackColor = true;
			contactCheckBox.CheckedChanged += new EventHandler(OnContactCheckedChanged);
			messageTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			messageTextBox.Location = new Point(3, 145);
			messageTextBox.Multiline = true;
			messageTextBox.Name = fraD.xraI.qESJ(213398);
			messageTextBox.ScrollBars = ScrollBars.Vertical;
			messageTextBox.Size = new Size(503, 164);
			messageTextBox.TabIndex = 2;
			messageTextBox.TextChanged += new EventHandler(OnMessageTextChanged);
			introLabel.ImageAlign = ContentAlignment.TopLeft;
			introLabel.Location = new Point(3, 0);
			introLabel.Name = fraD.xraI.qESJ(213430);
			introLabel.Size = new Size(496, 38);
			introLabel.TabIndex = 12;
			introLabel.Text = fraD.xraI.qESJ(213454);
			introLabel.Click += new EventHandler(OnIntroLabelClick);
			errorLabel.Anchor = AnchorStyles.Left;
			errorLabel.ImageAlign = ContentAlignment.TopLeft;
			errorLabel.Location = new Point(3, 126);
			errorLabel.Name = fraD.xraI.qESJ(213556);
			errorLabel.Size = new Size(483, 16);
			errorLabel.TabIndex = 10;
			errorLabel.Text = fraD.xraI.qESJ(213572);
			errorLabel.Visible = false;
			errorLabel.Click += new EventHandler(OnErrorLabelClick);
			footerLabel.Location = new Point(3, 312);
			footerLabel.Name = fraD.xraI.qESJ(213696);
			footerLabel.Size = new Size(494, 33);
			footerLabel.TabIndex = 10;
			footerLabel.Text = fraD.xraI.qESJ(103906);
			footerLabel.Click += new EventHandler(OnFooterLabelClick);
			base.AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.White;
			base.ClientSize = new Size(530, 443);
			base.Controls.Add(feedbackGroupBox);
			base.Controls.Add(cancelButton);
			base.Controls.Add(submitButton);
			Font = new Font(fraD.xraI.qESJ(213108), 12f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = fraD.xraI.qESJ(213724);
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			Text = fraD.xraI.qESJ(213192);
			feedbackGroupBox.ResumeLayout(false);
			layoutPanel.ResumeLayout(false);
			layoutPanel.PerformLayout();
			emailPanel.ResumeLayout(false);
			emailPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
