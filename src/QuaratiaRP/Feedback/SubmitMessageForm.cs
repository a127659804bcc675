/*
 * Shows a dialog that collects an email address and a message and hands them to a
 * BNME.ErrorReportDialog command. It runs in one of two modes, chosen by whether
 * command.GetError() returns null. With no error it works as a feedback form and requires both
 * fields. With an error it logs the error, puts the error text into the message box and lets Send
 * go ahead even with empty fields. Send copies the fields into the command, calls Submit and saves
 * settings based on its result. Cancel and Escape record Cancel and keep the unsent text.
 * ClientSettings carries the email, the copy choice and the unsent feedback from one showing to
 * the next.
 */
namespace QuaratiaRP.Feedback
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using Quaratia.Platform;

    using EVXj;
    using lLQ0;

    public class SubmitMessageForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gpbxSubmittedMessage;
        private System.Windows.Forms.TableLayoutPanel tlpInfo;
        private System.Windows.Forms.Panel pnlEmail;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblEmailDescription;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.CheckBox chkbxCopyToSender;
        private System.Windows.Forms.Label lblSubmittedMessage;
        private System.Windows.Forms.TextBox txtSubmittedMessage;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Label lblCheckLogWarning;
        private readonly System.ComponentModel.Container components = null;
        /// <summary>
        /// Set once from the constructor argument and never reassigned. Every handler reads it
        /// through GetSubmitCommand, so the whole form works against this one command.
        /// </summary>
        private readonly BNME.ErrorReportDialog submitCommand;

        public SubmitMessageForm(BNME.ErrorReportDialog command)
        {
            dLvA.DLvO.MTTr();
            try
            {
                // When there is an error, it is passed to two separate sinks. Any exception from
                // these calls is caught and dropped, so construction still reaches
                // InitializeComponent.
                if (command.GetError() != null)
                {
                    B12G.C123.O127().zLp3(command.GetError());
                    global::Logging.Logger.cVzH(command.GetError());
                }
            }
            catch (Exception)
            {
            }

            // Must run before the lines below, since they set text and state on controls that
            // InitializeComponent creates.
            InitializeComponent();
            this.btnSend.Text = AIVB.sIVi.UIVh(ELQe.ULf1(102026));
            this.btnCancel.Text = AIVB.sIVi.UIVh(ELQe.ULf1(67902));
            this.chkbxCopyToSender.Text = GIVS.SharedStrings.LIIP;
            var last = Quaratia.Client.ClientSettings.Email;
            if (StringExtensions.IsNotNullOrEmpty(last))
            {
                this.txtEmail.Text = last;
            }

            this.txtEmail.TextChanged += txtEmail_TextChanged;

            chkbxCopyToSender.Checked = Quaratia.Client.ClientSettings.CopyToSubmitter;
            chkbxCopyToSender.Enabled = StringExtensions.IsNotNullOrEmpty(last);
            submitCommand = command;
            // Feedback mode sets its texts and returns early. Everything after this block runs
            // only for an error report.
            if (command.GetError() == null)
            {
                this.Text = GIVS.SharedStrings.NIIR;
                this.gpbxSubmittedMessage.Text = AIVB.sIVi.UIVh(ELQe.ULf1(102082));
                this.lblMessage.Text = AIVB.sIVi.UIVh(ELQe.ULf1(217866));
                this.lblSubmittedMessage.ForeColor = System.Drawing.SystemColors.ControlText;
                this.lblSubmittedMessage.Text = AIVB.sIVi.UIVh(ELQe.ULf1(103340));
                this.lblEmailDescription.Text = AIVB.sIVi.UIVh(ELQe.ULf1(102902));

                return;
            }

            this.Text = GIVS.SharedStrings.TII6;
            this.lblEmail.Text = AIVB.sIVi.UIVh(ELQe.ULf1(102822));
            this.gpbxSubmittedMessage.Text = AIVB.sIVi.UIVh(ELQe.ULf1(102042));
            this.lblMessage.Text = AIVB.sIVi.UIVh(ELQe.ULf1(218120));
            this.lblSubmittedMessage.ForeColor = System.Drawing.Color.Red;
            this.lblSubmittedMessage.Text = AIVB.sIVi.UIVh(ELQe.ULf1(103100));
            this.lblEmailDescription.Text = AIVB.sIVi.UIVh(ELQe.ULf1(218448));
            this.lblCheckLogWarning.Visible = true;
            this.lblCheckLogWarning.Text = AIVB.sIVi.UIVh(ELQe.ULf1(218586));
            // The new text is the error message, then the separator from ELQe.ULf1(102070), then
            // whatever the box already held.
            this.txtSubmittedMessage.Text = command.GetError().Message + ELQe.ULf1(102070) + this.txtSubmittedMessage.Text;
        }
        private void txtEmail_TextChanged(object sender, System.EventArgs e)
        {
            this.chkbxCopyToSender.Enabled = StringExtensions.IsNotNullOrEmpty(this.txtEmail.Text);
        }
        protected override void OnShown(System.EventArgs eventargs)
        {
            base.OnShown(eventargs);
            this.txtEmail.Select();
        }
        protected override void Dispose(bool disposing)
        {
            if ((disposing))
            {
                if ((components != null))
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// tlpInfo has six rows, five of them used: message label, email panel, warning label,
        /// message box and caption. Row 3 takes 100 percent, so the message box fills the height
        /// the other rows leave over. lblWarning and lblCheckLogWarning start hidden. The
        /// constructor shows lblCheckLogWarning in error mode, and Send shows lblWarning.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gpbxSubmittedMessage = new System.Windows.Forms.GroupBox();
            this.lblCheckLogWarning = new System.Windows.Forms.Label();
            this.tlpInfo = new System.Windows.Forms.TableLayoutPanel();
            this.pnlEmail = new System.Windows.Forms.Panel();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblEmailDescription = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.chkbxCopyToSender = new System.Windows.Forms.CheckBox();
            this.txtSubmittedMessage = new System.Windows.Forms.TextBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblSubmittedMessage = new System.Windows.Forms.Label();
            this.gpbxSubmittedMessage.SuspendLayout();
            this.tlpInfo.SuspendLayout();
            this.pnlEmail.SuspendLayout();
            this.SuspendLayout();
            //
            // btnSend
            //
            this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSend.Font = new System.Drawing.Font(ELQe.ULf1(218698), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, System.Convert.ToByte(0));
            this.btnSend.Location = new System.Drawing.Point(362, 400);
            this.btnSend.Name = ELQe.ULf1(218718);
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 3;
            this.btnSend.Text = ELQe.ULf1(102026);
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += btnSend_Click;
            //
            // btnCancel
            //
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Font = new System.Drawing.Font(ELQe.ULf1(218698), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, System.Convert.ToByte(0));
            this.btnCancel.Location = new System.Drawing.Point(440, 400);
            this.btnCancel.Name = ELQe.ULf1(217782);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = ELQe.ULf1(67902);
            this.btnCancel.Click += btnCancel_Click;
            //
            // gpbxSubmittedMessage
            //
            this.gpbxSubmittedMessage.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gpbxSubmittedMessage.Controls.Add(this.lblCheckLogWarning);
            this.gpbxSubmittedMessage.Controls.Add(this.tlpInfo);
            this.gpbxSubmittedMessage.Font = new System.Drawing.Font(ELQe.ULf1(218698), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, System.Convert.ToByte(0));
            this.gpbxSubmittedMessage.ForeColor = System.Drawing.Color.Black;
            this.gpbxSubmittedMessage.Location = new System.Drawing.Point(8, 3);
            this.gpbxSubmittedMessage.Name = ELQe.ULf1(218746);
            this.gpbxSubmittedMessage.Size = new System.Drawing.Size(512, 391);
            this.gpbxSubmittedMessage.TabIndex = 7;
            this.gpbxSubmittedMessage.TabStop = false;
            this.gpbxSubmittedMessage.Text = ELQe.ULf1(218782);
            this.gpbxSubmittedMessage.Enter += gpbxSubmittedMessage_Enter;
            //
            // lblCheckLogWarning
            //
            this.lblCheckLogWarning.Location = new System.Drawing.Point(10, 370);
            this.lblCheckLogWarning.Name = ELQe.ULf1(218816);
            this.lblCheckLogWarning.Size = new System.Drawing.Size(494, 18);
            this.lblCheckLogWarning.TabIndex = 11;
            this.lblCheckLogWarning.Text = ELQe.ULf1(218586);
            this.lblCheckLogWarning.Visible = false;
            this.lblCheckLogWarning.Click += lblCheckLogWarning_Click;
            //
            // tlpInfo
            //
            this.tlpInfo.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
            this.tlpInfo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpInfo.BackColor = System.Drawing.Color.Transparent;
            this.tlpInfo.ColumnCount = 1;
            this.tlpInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpInfo.Controls.Add(this.pnlEmail, 0, 1);
            this.tlpInfo.Controls.Add(this.txtSubmittedMessage, 0, 3);
            this.tlpInfo.Controls.Add(this.lblMessage, 0, 0);
            this.tlpInfo.Controls.Add(this.lblWarning, 0, 2);
            this.tlpInfo.Controls.Add(this.lblSubmittedMessage, 0, 4);
            this.tlpInfo.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tlpInfo.Location = new System.Drawing.Point(7, 22);
            this.tlpInfo.MaximumSize = new System.Drawing.Size(506, 375);
            this.tlpInfo.Name = ELQe.ULf1(218850);
            this.tlpInfo.RowCount = 6;
            this.tlpInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpInfo.Size = new System.Drawing.Size(497, 345);
            this.tlpInfo.TabIndex = 9;
            this.tlpInfo.Paint += tlpInfo_Paint;
            //
            // pnlEmail
            //
            this.pnlEmail.Controls.Add(this.txtEmail);
            this.pnlEmail.Controls.Add(this.lblEmailDescription);
            this.pnlEmail.Controls.Add(this.lblEmail);
            this.pnlEmail.Controls.Add(this.chkbxCopyToSender);
            this.pnlEmail.Location = new System.Drawing.Point(3, 41);
            this.pnlEmail.Name = ELQe.ULf1(218888);
            this.pnlEmail.Size = new System.Drawing.Size(503, 82);
            this.pnlEmail.TabIndex = 9;
            //
            // txtEmail
            //
            this.txtEmail.Location = new System.Drawing.Point(132, 4);
            this.txtEmail.Name = ELQe.ULf1(218904);
            this.txtEmail.Size = new System.Drawing.Size(351, 23);
            this.txtEmail.TabIndex = 0;
            //
            // lblEmailDescription
            //
            this.lblEmailDescription.ImageAlign = ContentAlignment.TopLeft;
            this.lblEmailDescription.Location = new System.Drawing.Point(0, 58);
            this.lblEmailDescription.Name = ELQe.ULf1(218932);
            this.lblEmailDescription.Size = new System.Drawing.Size(487, 43);
            this.lblEmailDescription.TabIndex = 2;
            this.lblEmailDescription.Text = ELQe.ULf1(102902);
            this.lblEmailDescription.Click += lblEmailDescription_Click;
            //
            // lblEmail
            //
            this.lblEmail.Location = new System.Drawing.Point(-1, 3);
            this.lblEmail.Name = ELQe.ULf1(216926);
            this.lblEmail.Size = new System.Drawing.Size(144, 23);
            this.lblEmail.TabIndex = 1;
            this.lblEmail.Text = ELQe.ULf1(102774);
            this.lblEmail.TextAlign = ContentAlignment.MiddleLeft;
            this.lblEmail.Click += lblEmail_Click;
            //
            // chkbxCopyToSender
            //
            this.chkbxCopyToSender.AutoSize = true;
            this.chkbxCopyToSender.Location = new System.Drawing.Point(3, 28);
            this.chkbxCopyToSender.Name = ELQe.ULf1(218960);
            this.chkbxCopyToSender.Size = new System.Drawing.Size(123, 27);
            this.chkbxCopyToSender.TabIndex = 1;
            this.chkbxCopyToSender.Text = ELQe.ULf1(102870);
            this.chkbxCopyToSender.UseVisualStyleBackColor = true;
            this.chkbxCopyToSender.CheckedChanged += chkbxCopyToSender_CheckedChanged;
            //
            // txtSubmittedMessage
            //
            this.txtSubmittedMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubmittedMessage.Location = new System.Drawing.Point(3, 145);
            this.txtSubmittedMessage.Multiline = true;
            this.txtSubmittedMessage.Name = ELQe.ULf1(218988);
            this.txtSubmittedMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSubmittedMessage.Size = new System.Drawing.Size(503, 164);
            this.txtSubmittedMessage.TabIndex = 2;
            this.txtSubmittedMessage.TextChanged += txtSubmittedMessage_TextChanged;
            //
            // lblMessage
            //
            this.lblMessage.ImageAlign = ContentAlignment.TopLeft;
            this.lblMessage.Location = new System.Drawing.Point(3, 0);
            this.lblMessage.Name = ELQe.ULf1(219020);
            this.lblMessage.Size = new System.Drawing.Size(496, 38);
            this.lblMessage.TabIndex = 12;
            this.lblMessage.Text = ELQe.ULf1(219044);
            this.lblMessage.Click += lblMessage_Click;
            //
            // lblWarning
            //
            this.lblWarning.Anchor = AnchorStyles.Left;
            this.lblWarning.ImageAlign = ContentAlignment.TopLeft;
            this.lblWarning.Location = new System.Drawing.Point(3, 126);
            this.lblWarning.Name = ELQe.ULf1(219146);
            this.lblWarning.Size = new System.Drawing.Size(483, 16);
            this.lblWarning.TabIndex = 10;
            this.lblWarning.Text = ELQe.ULf1(219162);
            this.lblWarning.Visible = false;
            this.lblWarning.Click += lblWarning_Click;
            //
            // lblSubmittedMessage
            //
            this.lblSubmittedMessage.Location = new System.Drawing.Point(3, 312);
            this.lblSubmittedMessage.Name = ELQe.ULf1(219286);
            this.lblSubmittedMessage.Size = new System.Drawing.Size(494, 33);
            this.lblSubmittedMessage.TabIndex = 10;
            this.lblSubmittedMessage.Text = ELQe.ULf1(103340);
            this.lblSubmittedMessage.Click += lblSubmittedMessage_Click;
            //
            // FSubmitMessage
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(530, 443);
            this.Controls.Add(this.gpbxSubmittedMessage);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSend);
            this.Font = new System.Drawing.Font(ELQe.ULf1(218698), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, System.Convert.ToByte(0));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ELQe.ULf1(219314);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = ELQe.ULf1(218782);
            this.gpbxSubmittedMessage.ResumeLayout(false);
            this.tlpInfo.ResumeLayout(false);
            this.tlpInfo.PerformLayout();
            this.pnlEmail.ResumeLayout(false);
            this.pnlEmail.PerformLayout();
            this.ResumeLayout(false);
        }

        public BNME.ErrorReportDialog GetSubmitCommand()
        {
            return submitCommand;
        }

        /// <summary>
        /// The feedback draft is kept only when nothing was submitted and there is no error. For
        /// example, cancelling a feedback form holding "Hello" stores "Hello", while error mode
        /// always stores "". The email, passed through EVXw, and the checkbox state are saved every
        /// time.
        /// </summary>
        public void SaveSettings(bool submitted)
        {
            if (submitted || GetSubmitCommand().GetError() != null)
                Quaratia.Client.ClientSettings.Feedback = "";
            else
                Quaratia.Client.ClientSettings.Feedback = this.txtSubmittedMessage.Text;

            Quaratia.Client.ClientSettings.Email = StringExtensions.EVXw(this.txtEmail.Text);
            Quaratia.Client.ClientSettings.CopyToSubmitter = this.chkbxCopyToSender.Checked;
        }

        private void btnSend_Click(object sender, System.EventArgs e)
        {
            string warningMessage;
            var emailMissing = false;
            var messageMissing = false;
            // In error mode neither field is checked, so both flags stay false and Send always
            // goes through.
            if ((GetSubmitCommand().GetError() == null))
            {
                emailMissing = StringExtensions.IsNullOrEmpty(StringExtensions.EVXw(this.txtEmail.Text));
                messageMissing = StringExtensions.IsNullOrEmpty(StringExtensions.EVXw(this.txtSubmittedMessage.Text));
            }

            if ((emailMissing || messageMissing))
            {
                // If the email is present, only the message is missing (103418). If the email is
                // missing, both may be missing (103476), or only the email is (103440). The chosen
                // text is then put into the 103536 template.
                if (!emailMissing)
                {
                    warningMessage = AIVB.sIVi.UIVh(ELQe.ULf1(103418));
                }
                else if (messageMissing)
                {
                    warningMessage = AIVB.sIVi.UIVh(ELQe.ULf1(103476));
                }
                else
                    warningMessage = AIVB.sIVi.UIVh(ELQe.ULf1(103440));

                this.lblWarning.ForeColor = System.Drawing.Color.Red;
                this.lblWarning.Text = AIVB.sIVi.CIVm(ELQe.ULf1(103536), warningMessage);

                this.lblWarning.Visible = true;

                return;
            }

            // The result, message, email and copy flag are all set on the command before Submit
            // runs. Submit's boolean result then decides whether SaveSettings clears the stored
            // draft.
            GetSubmitCommand().SetDialogResult(AxDialogResult.OK);
            GetSubmitCommand().Message = this.txtSubmittedMessage.Text;
            GetSubmitCommand().Email = StringExtensions.EVXw(this.txtEmail.Text);

            GetSubmitCommand().lNM0(chkbxCopyToSender.Checked);
            SaveSettings(GetSubmitCommand().Submit());
            this.Close();
        }
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            GetSubmitCommand().SetDialogResult(AxDialogResult.Cancel);
            SaveSettings(false);
            this.Close();
        }
        /// <summary>
        /// Escape runs the full cancel path, which saves settings and closes the form, before the
        /// key is passed on to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                btnCancel_Click(btnCancel, System.EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// These empty handlers are wired up in InitializeComponent. Removing one also means
        /// removing its += line there.
        /// </summary>
        private void tlpInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }
        private void txtSubmittedMessage_TextChanged(object sender, System.EventArgs e)
        {
        }
        private void chkbxCopyToSender_CheckedChanged(object sender, System.EventArgs e)
        {
        }
        private void lblSubmittedMessage_Click(object sender, System.EventArgs e)
        {
        }
        private void gpbxSubmittedMessage_Enter(object sender, System.EventArgs e)
        {
        }
        private void lblEmail_Click(object sender, System.EventArgs e)
        {
        }
        private void lblEmailDescription_Click(object sender, System.EventArgs e)
        {
        }
        private void lblMessage_Click(object sender, System.EventArgs e)
        {
        }
        private void lblWarning_Click(object sender, System.EventArgs e)
        {
        }
        private void lblCheckLogWarning_Click(object sender, System.EventArgs e)
        {
        }
    }
}
