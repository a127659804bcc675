/*
 * A fixed dialog that runs its attached Task when activated and mirrors the task's progress and
 * remaining-time text on its controls. Setting Task unsubscribes the handlers from the previous
 * task and subscribes them to the new one. The task's Finished event sets DialogResult to OK,
 * which closes the form when it is shown modally. Any exception from the run is stored in Error,
 * which Success reads, and is rethrown only when CatchErrors is false. Task must be set before the
 * form is activated.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using hr2a;
using dLvA;
using AIVB;

namespace Quaratia.Prototype.Windows
{
	public class SimpleProgressTaskForm : Form
	{
		public SimpleProgressTaskForm()
		{
			DLvO.MTTr();
			this.InitializeComponent();
			this.progressBar.Minimum = 0;
			this.progressBar.Maximum = 100;
			// By default, errors from the run are captured rather than propagated.
			this.CatchErrors = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.progressBar = new ProgressBar();
			this.timeRemaining = new Label();
			this.cancelButton = new Button();
			this.currentFile = new Label();
			this.timeRemainingLabel = new Label();
			base.SuspendLayout();
			this.progressBar.Location = new Point(11, 43);
			this.progressBar.Name = "progressBar1";
			this.progressBar.Size = new Size(349, 15);
			this.progressBar.TabIndex = 0;
			this.timeRemaining.Location = new Point(64, 15);
			this.timeRemaining.Name = "timeRemaining";
			this.timeRemaining.Size = new Size(296, 26);
			this.timeRemaining.TabIndex = 2;
			this.cancelButton.FlatStyle = FlatStyle.System;
			this.cancelButton.Location = new Point(287, 72);
			this.cancelButton.Name = "cancel";
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = sIVi.UIVh("Cancel");
			this.cancelButton.Click += this.OnCancelClick;
			this.currentFile.Location = new Point(8, 64);
			this.currentFile.Name = "currentFile";
			this.currentFile.Size = new Size(352, 47);
			this.currentFile.TabIndex = 4;
			this.timeRemainingLabel.Location = new Point(8, 15);
			this.timeRemainingLabel.Name = "timeRemainingLabel";
			this.timeRemainingLabel.Size = new Size(59, 26);
			this.timeRemainingLabel.TabIndex = 1;
			this.timeRemainingLabel.Text = sIVi.UIVh("Time remaining:");
			base.AutoScaleBaseSize = new Size(5, 13);
			base.ClientSize = new Size(368, 104);
			base.ControlBox = false;
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.timeRemaining);
			base.Controls.Add(this.progressBar);
			base.Controls.Add(this.currentFile);
			base.Controls.Add(this.timeRemainingLabel);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "SimpleProgressTaskForm";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			base.Text = sIVi.UIVh("Generation in Progress");
			base.ResumeLayout(false);
		}

		protected override void OnActivated(EventArgs e)
		{
			this.OnLoad(e);
			// Activation can happen more than once; if either check on the task returns true, the
			// run call below is skipped.
			if (this.Task.wr2D())
			{
				return;
			}
			if (this.Task.Gr26())
			{
				return;
			}
			// Lets pending window messages, such as painting, be processed before the synchronous
			// task call occupies this thread.
			System.Windows.Forms.Application.DoEvents();
			try
			{
				this.Task.WLuC();
			}
			catch (Exception ex)
			{
				this.Error = ex;
				// The result is set even on failure, so callers should check Success rather than
				// DialogResult.
				base.DialogResult = DialogResult.OK;
				if (!this.CatchErrors)
				{
					throw;
				}
			}
		}

		public bool Success
		{
			get
			{
				return this.Error == null;
			}
		}

		public Exception Error
		{
			get
			{
				return this.error;
			}
			private set
			{
				this.error = value;
			}
		}

		public bool CatchErrors
		{
			get
			{
				return this.catchErrors;
			}
			set
			{
				this.catchErrors = value;
			}
		}

		public bool CancelButtonVisible
		{
			get
			{
				return this.cancelButton.Visible;
			}
			set
			{
				this.cancelButton.Visible = value;
			}
		}

		public string CurrentFile
		{
			set
			{
				this.currentFile.Text = value;
			}
		}

		public Ar2l Task
		{
			get
			{
				return this.task;
			}
			set
			{
				// Handlers are removed from the old task so that it no longer updates this form.
				if (this.task != null)
				{
					this.DetachTask();
				}
				this.task = value;
				if (this.task != null)
				{
					this.AttachTask();
				}
			}
		}

		public ProgressBarStyle ProgressStyle
		{
			set
			{
				this.progressBar.Style = value;
			}
		}

		private void AttachTask()
		{
			this.Task.Finished += this.OnTaskFinished;
			this.Task.hrpN(new EventHandler(this.OnProgressChanged));
			this.Task.XrpI(new EventHandler(this.OnTimeRemainingChanged));
		}

		private void DetachTask()
		{
			this.Task.Finished -= this.OnTaskFinished;
			this.Task.Jrpc(new EventHandler(this.OnProgressChanged));
			this.Task.rrpy(new EventHandler(this.OnTimeRemainingChanged));
		}

		private void OnTaskFinished(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
		}

		private void OnProgressChanged(object sender, EventArgs e)
		{
			// Clamps the value to the bar's Maximum of 100; for example, 130.7 is cast to 130 and
			// shown as 100.
			this.progressBar.Value = Math.Min((int)this.Task.hr22(), 100);
		}

		private void OnTimeRemainingChanged(object sender, EventArgs e)
		{
			this.timeRemaining.Text = this.Task.hrpx();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.Task.Cancel();
		}

		private Ar2l task;

		private ProgressBar progressBar;

		private Label timeRemaining;

		private Button cancelButton;

		private Label currentFile;

		private Container components;

		private Label timeRemainingLabel;

		private bool catchErrors;

		private Exception error;
	}
}
