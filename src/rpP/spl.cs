using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace rpP
{
    /// <summary>
    /// Build C's progress form (the twin of build A's Quaratia.Prototype.Windows.SimpleProgressTaskForm):
    /// starts an operation when first activated, shows its progress and status text, lets the user
    /// cancel it, and sets its result OK when the operation finishes (which closes it when shown modal).
    /// </summary>
    public class spl : Form
    {
        private o8J.u8k task;

        private ProgressBar progressBar;

        private Label statusLabel;

        private Button cancelButton;

        private Label statusCaptionLabel;

        private Container components;

        private bool catchErrors;

        private bool started;

        public spl()
        {
            VxDz.txDm.oWct5B();
            InitializeComponent();
            progressBar.Minimum = 0;
            progressBar.Maximum = 100;
            // Errors are captured by default; rTMa(false) makes OnActivated rethrow them.
            catchErrors = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            progressBar = new ProgressBar();
            statusLabel = new Label();
            cancelButton = new Button();
            statusCaptionLabel = new Label();
            SuspendLayout();
            progressBar.Location = new Point(11, 43);
            progressBar.Size = new Size(349, 15);
            progressBar.TabIndex = 0;
            statusLabel.Location = new Point(64, 15);
            statusLabel.Size = new Size(296, 26);
            statusLabel.TabIndex = 2;
            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Location = new Point(287, 72);
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 3;
            cancelButton.Text = hVv.VV2.DT1g("Cancel");
            cancelButton.Click += OnCancelClick;
            statusCaptionLabel.Location = new Point(8, 15);
            statusCaptionLabel.Size = new Size(59, 26);
            statusCaptionLabel.TabIndex = 1;
            statusCaptionLabel.Text = hVv.VV2.DT1g("Time remaining:");
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(368, 104);
            ControlBox = false;
            Controls.Add(cancelButton);
            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            Controls.Add(statusCaptionLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = hVv.VV2.DT1g("Generation in Progress");
            ResumeLayout(false);
        }

        /// <summary>
        /// Starts the operation the first time the form is activated. An error closes the form
        /// and is rethrown unless errors are caught.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (started || task == null)
            {
                return;
            }
            started = true;
            Application.DoEvents();
            try
            {
                task.JC6U();
            }
            catch (Exception)
            {
                DialogResult = DialogResult.OK;
                if (!catchErrors)
                {
                    throw;
                }
            }
        }

        /// <summary>Whether an error of the operation is kept from its caller.</summary>
        public void rTMa(bool value)
        {
            catchErrors = value;
        }

        public void jTM1(bool cancelVisible)
        {
            cancelButton.Visible = cancelVisible;
        }

        public void FTMZ(ProgressBarStyle style)
        {
            progressBar.Style = style;
        }

        /// <summary>
        /// Sets the operation. Handlers are only attached: a form shows one operation in its life.
        /// </summary>
        public void sTMI(o8J.u8k value)
        {
            task = value;
            if (task == null)
            {
                return;
            }
            task.Finished += OnTaskFinished;
            task.ftS6(new EventHandler(OnProgressChanged));
            task.UtSX(new EventHandler(OnStatusChanged));
        }

        private void OnTaskFinished(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void OnProgressChanged(object sender, EventArgs e)
        {
            // Clamped to the bar's 0..100 range, which it would otherwise throw on.
            progressBar.Value = (int)Math.Max(Math.Min(task.HtSc(), 100d), 0d);
        }

        private void OnStatusChanged(object sender, EventArgs e)
        {
            statusLabel.Text = task.OtSn();
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            task.Cancel();
        }
    }
}
