/*
 * Shows a fixed-size dialog where the user picks paper settings and a print scaling mode for a set
 * of pages. The paper settings live in a PrintDocument. Assigning pages through P2Og replaces that
 * document, and the PrintDocument setter then refreshes the labels. So a document must exist
 * before E2Or, I2Oj or UpdatePageInfo run. I2Oj pushes an oDT into the document and the radio
 * buttons, and E2Or reads them back into a new oDT. ComputeScale and GetVisibleRegion turn the
 * chosen mode into a scale factor, and a clipped source and destination rectangle, from the page
 * size and offset fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Quaratia.DocumentModel.Settings;
using DfF;
using DrxM;
using drv9;
using irxv;
using mRL;
using SzW;
using XDE;
using xrnm;

namespace toD
{
	public class moI : Form
	{
		private IEnumerable<NRt> pages;

		private PrintDocument printDocument;

		private bool showFootnotes;

		private Button saveButton;

		private Button okButton;

		private Button pageSetupButton;

		private GroupBox paperGroupBox;

		private Label paperNameLabel;

		private Label paperSourceLabel;

		private Label orientationLabel;

		private Label marginsLabel;

		private Label paperNameCaptionLabel;

		private Label paperSourceCaptionLabel;

		private Label orientationCaptionLabel;

		private Label marginsCaptionLabel;

		private GroupBox scalingGroupBox;

		private Label scaleUnitLabel;

		private RadioButton fitToWindowRadioButton;

		private RadioButton fitToWidthRadioButton;

		private RadioButton scaleRadioButton;

		private RadioButton defaultRadioButton;

		private Button cancelButton;

		private TextBox scaleTextBox;

		private bool printOption;

		private bool showBackgroundStyles;

		private double scale;

		private double offsetX;

		private double offsetY;

		private double pageWidth;

		private double pageHeight;

		public moI()
		{
			// Scale stays at -1.0 until ComputeScale sets it. GetVisibleRegion divides by it, so
			// ComputeScale must run first.
			scale = -1.0;
			InitializeComponent();
		}

		public oDT E2Or()
		{
			// Reads printDocument directly, so this throws if no pages were assigned yet.
			PageSettings defaultPageSettings = printDocument.DefaultPageSettings;
			oDT result = new oDT((rz2)null);
			result.Margins = YrvR.ToAxMargin(defaultPageSettings.Margins);
			result.PageAlign = YrvR.ToAxPageSource(defaultPageSettings.PaperSource);
			result.Landscape = defaultPageSettings.Landscape;
			// int.Parse throws on text that is not a whole number, such as "12.5", even though
			// ValidateScale would accept it.
			result.CustomScalePercentage = int.Parse(scaleTextBox.Text);
			// If no radio button is checked, PrintScaleType keeps whatever the oDT constructor
			// gave it.
			if (scaleRadioButton.Checked)
			{
				result.PrintScaleType = PrintScaleType.Custom;
			}
			else if (fitToWindowRadioButton.Checked)
			{
				result.PrintScaleType = PrintScaleType.FitToHeight;
			}
			else if (fitToWidthRadioButton.Checked)
			{
				result.PrintScaleType = PrintScaleType.FitToWidth;
			}
			else if (defaultRadioButton.Checked)
			{
				result.PrintScaleType = PrintScaleType.FullSize;
			}
			return result;
		}

		public void I2Oj(oDT pageSetup)
		{
			PageSettings pageSettings = printDocument.DefaultPageSettings;
			// A zero paper width or height leaves the document's paper settings untouched, but the
			// scale mode below is still applied.
			if (pageSetup.PaperSize.Height != 0 && pageSetup.PaperSize.Width != 0)
			{
				pageSettings.Margins = YrvR.GetDrawingMargin(pageSetup.Margins);
				pageSettings.PaperSource = YrvR.GetDrawingPageSource(pageSetup.PageAlign);
				pageSettings.Landscape = pageSetup.Landscape;
				printDocument.DefaultPageSettings = pageSettings;
			}
			// Any scale type other than the three named ones selects Default. In the Custom case,
			// setting the text also fires ScaleTextBox_TextChanged.
			switch (pageSetup.PrintScaleType)
			{
			case PrintScaleType.FitToWidth:
				fitToWidthRadioButton.Checked = true;
				break;
			case PrintScaleType.FitToHeight:
				fitToWindowRadioButton.Checked = true;
				break;
			case PrintScaleType.Custom:
				scaleRadioButton.Checked = true;
				scaleTextBox.Text = pageSetup.CustomScalePercentage.ToString();
				break;
			default:
				defaultRadioButton.Checked = true;
				break;
			}
			UpdatePageInfo();
		}

		private void InitializeComponent()
		{
			this.saveButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.pageSetupButton = new System.Windows.Forms.Button();
			this.paperGroupBox = new System.Windows.Forms.GroupBox();
			this.marginsLabel = new System.Windows.Forms.Label();
			this.marginsCaptionLabel = new System.Windows.Forms.Label();
			this.orientationLabel = new System.Windows.Forms.Label();
			this.orientationCaptionLabel = new System.Windows.Forms.Label();
			this.paperSourceLabel = new System.Windows.Forms.Label();
			this.paperSourceCaptionLabel = new System.Windows.Forms.Label();
			this.paperNameCaptionLabel = new System.Windows.Forms.Label();
			this.paperNameLabel = new System.Windows.Forms.Label();
			this.scalingGroupBox = new System.Windows.Forms.GroupBox();
			this.defaultRadioButton = new System.Windows.Forms.RadioButton();
			this.scaleTextBox = new System.Windows.Forms.TextBox();
			this.scaleUnitLabel = new System.Windows.Forms.Label();
			this.scaleRadioButton = new System.Windows.Forms.RadioButton();
			this.fitToWidthRadioButton = new System.Windows.Forms.RadioButton();
			this.fitToWindowRadioButton = new System.Windows.Forms.RadioButton();
			this.cancelButton = new System.Windows.Forms.Button();
			this.paperGroupBox.SuspendLayout();
			this.scalingGroupBox.SuspendLayout();
			base.SuspendLayout();
			this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.saveButton.Location = new System.Drawing.Point(296, 280);
			this.saveButton.Name = "vitaminbuttonSave";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.TabIndex = 0;
			this.saveButton.Text = DfF.nf1.i2JE("Save");
			this.saveButton.Click += new System.EventHandler(SaveButton_Click);
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.okButton.Location = new System.Drawing.Point(136, 280);
			this.okButton.Name = "vitaminbuttonOk";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 1;
			this.okButton.Text = DfF.nf1.i2JE("OK");
			this.okButton.Click += new System.EventHandler(OkButton_Click);
			this.pageSetupButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.pageSetupButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.pageSetupButton.Location = new System.Drawing.Point(264, 96);
			this.pageSetupButton.Name = "vitaminbuttonPageSetup";
			this.pageSetupButton.Size = new System.Drawing.Size(96, 23);
			this.pageSetupButton.TabIndex = 2;
			this.pageSetupButton.Text = DfF.nf1.i2JE("Page Setup");
			this.pageSetupButton.Click += new System.EventHandler(PageSetupButton_Click);
			this.paperGroupBox.Controls.Add(this.marginsLabel);
			this.paperGroupBox.Controls.Add(this.marginsCaptionLabel);
			this.paperGroupBox.Controls.Add(this.orientationLabel);
			this.paperGroupBox.Controls.Add(this.orientationCaptionLabel);
			this.paperGroupBox.Controls.Add(this.paperSourceLabel);
			this.paperGroupBox.Controls.Add(this.paperSourceCaptionLabel);
			this.paperGroupBox.Controls.Add(this.paperNameCaptionLabel);
			this.paperGroupBox.Controls.Add(this.paperNameLabel);
			this.paperGroupBox.Controls.Add(this.pageSetupButton);
			this.paperGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.paperGroupBox.Location = new System.Drawing.Point(8, 8);
			this.paperGroupBox.Name = "vitaminLabel2";
			this.paperGroupBox.Size = new System.Drawing.Size(368, 128);
			this.paperGroupBox.TabIndex = 3;
			this.paperGroupBox.TabStop = false;
			this.paperGroupBox.Text = DfF.nf1.i2JE("Paper");
			this.marginsLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.marginsLabel.Location = new System.Drawing.Point(96, 72);
			this.marginsLabel.Name = "vitaminLabel8";
			this.marginsLabel.Size = new System.Drawing.Size(264, 16);
			this.marginsLabel.TabIndex = 3;
			this.marginsLabel.Text = "vitaminLabel8";
			this.marginsCaptionLabel.Location = new System.Drawing.Point(8, 72);
			this.marginsCaptionLabel.Name = "vitaminLabel4";
			this.marginsCaptionLabel.Size = new System.Drawing.Size(80, 16);
			this.marginsCaptionLabel.TabIndex = 7;
			this.marginsCaptionLabel.Text = DfF.nf1.i2JE("Paper size: ");
			this.orientationLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.orientationLabel.Location = new System.Drawing.Point(96, 56);
			this.orientationLabel.Name = "vitaminLabel7";
			this.orientationLabel.Size = new System.Drawing.Size(264, 16);
			this.orientationLabel.TabIndex = 2;
			this.orientationLabel.Text = "vitaminLabel7";
			this.orientationCaptionLabel.Location = new System.Drawing.Point(8, 56);
			this.orientationCaptionLabel.Name = "vitaminLabel1";
			this.orientationCaptionLabel.Size = new System.Drawing.Size(80, 16);
			this.orientationCaptionLabel.TabIndex = 6;
			this.orientationCaptionLabel.Text = DfF.nf1.i2JE("vitaminLabel1");
			this.paperSourceLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.paperSourceLabel.Location = new System.Drawing.Point(96, 40);
			this.paperSourceLabel.Name = "vitaminLabel1";
			this.paperSourceLabel.Size = new System.Drawing.Size(264, 16);
			this.paperSourceLabel.TabIndex = 1;
			this.paperSourceLabel.Text = "vitaminLabel1";
			this.paperSourceCaptionLabel.Location = new System.Drawing.Point(8, 40);
			this.paperSourceCaptionLabel.Name = "vitaminLabel3";
			this.paperSourceCaptionLabel.Size = new System.Drawing.Size(80, 16);
			this.paperSourceCaptionLabel.TabIndex = 5;
			this.paperSourceCaptionLabel.Text = DfF.nf1.i2JE("Source:");
			this.paperNameCaptionLabel.Location = new System.Drawing.Point(8, 24);
			this.paperNameCaptionLabel.Name = "vitaminLabel9";
			this.paperNameCaptionLabel.Size = new System.Drawing.Size(64, 16);
			this.paperNameCaptionLabel.TabIndex = 4;
			this.paperNameCaptionLabel.Text = DfF.nf1.i2JE("Tray:");
			this.paperNameLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.paperNameLabel.Location = new System.Drawing.Point(96, 24);
			this.paperNameLabel.Name = "vitaminLabel3";
			this.paperNameLabel.Size = new System.Drawing.Size(264, 16);
			this.paperNameLabel.TabIndex = 0;
			this.paperNameLabel.Text = "vitaminLabel3";
			this.scalingGroupBox.Controls.Add(this.defaultRadioButton);
			this.scalingGroupBox.Controls.Add(this.scaleTextBox);
			this.scalingGroupBox.Controls.Add(this.scaleUnitLabel);
			this.scalingGroupBox.Controls.Add(this.scaleRadioButton);
			this.scalingGroupBox.Controls.Add(this.fitToWidthRadioButton);
			this.scalingGroupBox.Controls.Add(this.fitToWindowRadioButton);
			this.scalingGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.scalingGroupBox.Location = new System.Drawing.Point(8, 144);
			this.scalingGroupBox.Name = "vitaminGroupBox1";
			this.scalingGroupBox.Size = new System.Drawing.Size(368, 128);
			this.scalingGroupBox.TabIndex = 4;
			this.scalingGroupBox.TabStop = false;
			this.scalingGroupBox.Text = DfF.nf1.i2JE("Print Quality");
			this.defaultRadioButton.Checked = true;
			this.defaultRadioButton.Location = new System.Drawing.Point(16, 24);
			this.defaultRadioButton.Name = "vitaminRadioButton4";
			this.defaultRadioButton.Size = new System.Drawing.Size(208, 16);
			this.defaultRadioButton.TabIndex = 5;
			this.defaultRadioButton.TabStop = true;
			this.defaultRadioButton.Text = DfF.nf1.i2JE("&Default");
			this.scaleRadioButton.AutoSize = true;
			this.scaleRadioButton.Location = new System.Drawing.Point(16, 48);
			this.scaleRadioButton.Name = "vitaminRadioButton3";
			this.scaleRadioButton.TabIndex = 2;
			this.scaleRadioButton.Height = 16;
			this.scaleRadioButton.Text = DfF.nf1.i2JE("&Scale to:");
			this.scaleRadioButton.Size = this.scaleRadioButton.PreferredSize;
			this.scaleTextBox.CausesValidation = false;
			this.scaleTextBox.Location = new System.Drawing.Point(this.scaleRadioButton.Right + 2, 47);
			this.scaleTextBox.MaxLength = 3;
			this.scaleTextBox.Name = "vitaminTextBox1";
			this.scaleTextBox.Size = new System.Drawing.Size(27, 20);
			this.scaleTextBox.TabIndex = 4;
			this.scaleTextBox.Text = "100";
			this.scaleTextBox.TextChanged += new System.EventHandler(ScaleTextBox_TextChanged);
			this.scaleUnitLabel.Location = new System.Drawing.Point(this.scaleTextBox.Right, 50);
			this.scaleUnitLabel.Name = "vitaminTextBox2";
			this.scaleUnitLabel.Size = new System.Drawing.Size(58, 15);
			this.scaleUnitLabel.TabIndex = 3;
			this.scaleUnitLabel.Text = DfF.nf1.i2JE("Pages");
			this.fitToWidthRadioButton.Location = new System.Drawing.Point(16, 72);
			this.fitToWidthRadioButton.Name = "vitaminRadioButton2";
			this.fitToWidthRadioButton.Size = new System.Drawing.Size(300, 16);
			this.fitToWidthRadioButton.TabIndex = 1;
			this.fitToWidthRadioButton.Text = DfF.nf1.i2JE("&Fit To Width");
			this.fitToWindowRadioButton.Location = new System.Drawing.Point(16, 96);
			this.fitToWindowRadioButton.Name = "vitaminRadioButton1";
			this.fitToWindowRadioButton.Size = new System.Drawing.Size(300, 16);
			this.fitToWindowRadioButton.TabIndex = 0;
			this.fitToWindowRadioButton.Text = DfF.nf1.i2JE("&Fit To Window");
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(216, 280);
			this.cancelButton.Name = "vitaminbuttonCancel";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = DfF.nf1.i2JE("Cancel");
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.CancelButton = this.cancelButton;
			base.ClientSize = new System.Drawing.Size(384, 310);
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.scalingGroupBox);
			base.Controls.Add(this.paperGroupBox);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.saveButton);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "vitaminPrintPreviewForm";
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = DfF.nf1.i2JE("Page Setup");
			this.paperGroupBox.ResumeLayout(false);
			this.scalingGroupBox.ResumeLayout(false);
			this.scalingGroupBox.PerformLayout();
			base.ResumeLayout(false);
		}

		private void UpdatePageInfo()
		{
			System.Drawing.Printing.PageSettings defaultPageSettings = this.printDocument.DefaultPageSettings;
			Margins margins = defaultPageSettings.Margins;
			// Margins come in hundredths of an inch, so a Top margin of 100 is shown as 1.
			this.marginsLabel.Text = string.Format(DfF.nf1.i2JE("Top = {0}  Left = {1}  Bottom = {2}  Right = {3}"), margins.Top / 100.0, margins.Left / 100.0, margins.Bottom / 100.0, margins.Right / 100.0);
			this.paperNameLabel.Text = defaultPageSettings.PaperSize.PaperName;
			this.paperSourceLabel.Text = defaultPageSettings.PaperSource.SourceName;
			this.orientationLabel.Text = ((!defaultPageSettings.Landscape) ? DfF.nf1.i2JE("Portrait") : DfF.nf1.i2JE("Landscape"));
		}

		private bool ValidateScale()
		{
			if (this.scaleRadioButton.Checked)
			{
				try
				{
					double percentage = double.Parse(this.scaleTextBox.Text);
					// The bounds are inclusive: "800" passes and "9.5" fails. Other modes skip
					// this check entirely.
					if (percentage < 10.0 || percentage > 800.0)
					{
						System.Windows.Forms.MessageBox.Show(DfF.nf1.i2JE(fraD.xraI.qESJ(158056)));
						return false;
					}
				}
				catch
				{
					// Any parse failure lands here, including empty text or an overflowing value.
					System.Windows.Forms.MessageBox.Show(DfF.nf1.i2JE("The percentage must be a numeric value."));
					return false;
				}
			}
			return true;
		}

		protected PrintDocument PrintDocument
		{
			get
			{
				return printDocument;
			}
			set
			{
				printDocument = value;
				UpdatePageInfo();
			}
		}

		public IEnumerable<NRt> U2O2()
		{
			return pages;
		}

		public void P2Og(IEnumerable<NRt> value)
		{
			// This is a reference comparison. Passing the same instance again keeps the current
			// document and its page settings.
			if (pages != value)
			{
				if (printDocument != null)
				{
					// Replacing the document discards paper settings chosen earlier through the
					// Page Setup dialog.
					printDocument.Dispose();
					printDocument = null;
				}
				pages = value;
				PrintDocument = new System.Drawing.Printing.PrintDocument();
			}
		}

		public bool ShowFootnotes
		{
			get
			{
				return showFootnotes;
			}
			set
			{
				showFootnotes = value;
			}
		}

		public bool B2Oc()
		{
			return printOption;
		}

		public void q2OI(bool value)
		{
			printOption = value;
		}

		public bool ShowBackgroundStyles
		{
			get
			{
				return showBackgroundStyles;
			}
			set
			{
				showBackgroundStyles = value;
			}
		}

		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			ValidateScale();
		}

		private void ComputeScale(wrnp area)
		{
			scale = 1.0;
			if (scaleRadioButton.Checked)
			{
				// For example, "150" gives a scale of 1.5.
				scale = double.Parse(scaleTextBox.Text) / 100.0;
			}
			else if (fitToWindowRadioButton.Checked)
			{
				// The smaller ratio makes the whole page fit. For example, a 400x300 area and an
				// 800x1000 page give min(0.5, 0.3) = 0.3. The cap at 1.0 keeps small pages from
				// being enlarged.
				double widthScale = area.Width / pageWidth;
				double heightScale = area.Height / pageHeight;
				scale = Math.Min(widthScale, heightScale);
				if (scale > 1.0)
				{
					scale = 1.0;
				}
			}
			else if (fitToWidthRadioButton.Checked)
			{
				// Only the width is considered, so tall pages may extend past the area's height.
				scale = area.Width / pageWidth;
				if (scale > 1.0)
				{
					scale = 1.0;
				}
			}
			else if (defaultRadioButton.Checked)
			{
				scale = 1.0;
			}
		}

		private void GetVisibleRegion(prxs target, out prxs source, out prxs destination)
		{
			// The region starts at the current offset into the page, in page units.
			prxs region = new prxs(new srxh(offsetX, offsetY), wrnp.ncIT);
			double width;
			// The target width is converted to page units, but it is clipped to what remains past
			// offsetX. For example, pageWidth 800, offsetX 600 and a target 400 wide at scale 0.5
			// would need 800, but only 200 remains, so the width is 200.
			if (!(pageWidth - offsetX < target.Width / scale))
			{
				width = target.Width / scale;
			}
			else
			{
				width = pageWidth - offsetX;
			}
			region.Width = width;
			double height;
			if (!(pageHeight - offsetY < target.Height / scale))
			{
				height = target.Height / scale;
			}
			else
			{
				height = pageHeight - offsetY;
			}
			region.Height = height;
			source = region;
			// The destination is the source size converted back by scale and anchored at the
			// target's location. A 200-wide source at 0.5 becomes 100 wide.
			destination = new prxs(target.Location, new wrnp(source.Width * scale, source.Height * scale));
		}

		private void OkButton_Click(object sender, System.EventArgs e)
		{
		}

		private void PageSetupButton_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.PageSetupDialog pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			pageSetupDialog.Document = printDocument;
			// The dialog edits the document's DefaultPageSettings in place. The labels are
			// refreshed whether the user confirms or cancels.
			pageSetupDialog.ShowDialog();
			UpdatePageInfo();
		}

		private void ScaleTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a value switches the dialog to custom scaling.
			scaleRadioButton.Checked = true;
		}
	}
}
