/*
 * Lets the user review page setup and choose a print scale for a set of pages in a modal WinForms
 * dialog. The Pages setter owns a PrintDocument that every settings member reads, so it must be
 * assigned first. Stored settings flow in through SetSettings and back out through GetSettings.
 * UpdateScale and GetDimensions derive a scale factor and print and page rectangles from the
 * chosen mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Quaratia;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Settings;
using Quaratia.LocalResources;
using Quaratia.Graphics.RenderTree;
using Quaratia.Utils;
using Quaratia.Core;
using System.Linq;
using Quaratia.Localization;


namespace Quaratia.Controls
{
	public class PrintSitemapDialogXP : System.Windows.Forms.Form
	{
		private IEnumerable<PageModel> pages;
		private System.Drawing.Printing.PrintDocument printDocument;
		private bool showFootnotes;	
	
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button printButton;
		private System.Windows.Forms.Button pageSetupButton;
		private System.Windows.Forms.GroupBox pageInfoGroupBox;
		private System.Windows.Forms.Label paperSizeValue;
		private System.Windows.Forms.Label paperSourceValue;
		private System.Windows.Forms.Label orientValue;
		private System.Windows.Forms.Label marginValue;
		private System.Windows.Forms.Label marginLabel;
		private System.Windows.Forms.Label orientLabel;
		private System.Windows.Forms.Label paperSourceLabel;
		private System.Windows.Forms.Label paperSizeLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton fitToHeightRadioButton;
		private System.Windows.Forms.RadioButton fitToWidthRadioButton;
		private System.Windows.Forms.RadioButton customRadioButton;
		private System.Windows.Forms.RadioButton fullSizeRadioButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox customTextBox;
		private bool showAnnotations;
		private bool showBackgroundStyles;
		/// <summary>
		/// A negative start value marks the factor as not yet computed by UpdateScale.
		/// </summary>
		private double scale = -1;
		private double hm;
		private double vm;
		private double pw;
		private double ph;

		public PrintScaleSettings GetSettings()
		{
			PageSettings pageSettings = printDocument.DefaultPageSettings;

			var settings = new PrintScaleSettings();
			settings.SetMargins(pageSettings.Margins.ToRenderTreeRect());
			settings.SetPaperSource(pageSettings.PaperSource.ToDocument());
			settings.Landscape = pageSettings.Landscape;
			// Runs for every mode, not just custom, so the text box must always hold an integer.
			settings.Percent = int.Parse(customTextBox.Text);

			if (customRadioButton.Checked)
				settings.SetScaleType(PrintScaleType.Custom);
			else if (fullSizeRadioButton.Checked)
				settings.SetScaleType(PrintScaleType.FullSize);
			else if (fitToWidthRadioButton.Checked)
				settings.SetScaleType(PrintScaleType.FitToWidth);
			else if (fitToHeightRadioButton.Checked)
				settings.SetScaleType(PrintScaleType.FitToHeight);

			return settings;
		}

		public void SetSettings(PrintScaleSettings settings)
		{
			PageSettings pageSettings = printDocument.DefaultPageSettings;
			// A zero width or height leaves the document's page fields untouched and only the
			// scale radio buttons change.
			if (settings.GetPaperSize().Height != 0 && settings.GetPaperSize().Width != 0)
			{
				pageSettings.Margins = settings.GetMargins().ToMarginsObject();
				pageSettings.PaperSource = settings.GetPaperSource().ToPaperSource();
				pageSettings.Landscape = settings.Landscape;
				this.printDocument.DefaultPageSettings = pageSettings;
			}

			switch (settings.GetScaleType())
			{
				case PrintScaleType.Custom:
					this.customRadioButton.Checked = true;
					// This assignment fires customTextBox_TextChanged, which re-checks the already
					// checked custom button.
					this.customTextBox.Text = settings.Percent.ToString();
					break;
				case PrintScaleType.FullSize:
					this.fullSizeRadioButton.Checked = true;
					break;
				case PrintScaleType.FitToWidth:
					this.fitToWidthRadioButton.Checked = true;
					break;
				case PrintScaleType.FitToHeight:
					this.fitToHeightRadioButton.Checked = true;
					break;
				// Scale types outside the four listed select full size.
				default:
					this.fullSizeRadioButton.Checked = true;
					break;
			}

			UpdateUI();
		}

		public PrintSitemapDialogXP()
		{
			//
			// Required for Win Form Designer support
			//
			InitializeComponent();
		}

		protected System.Drawing.Printing.PrintDocument PrintDocument
		{
			get
			{
				return printDocument;
			}
			set
			{
				printDocument = value;
				// Refreshes the labels at once, so the new value must not be null.
				UpdateUI();
			}
		}

		public IEnumerable<PageModel> Pages
		{
			get
			{
				return pages;
			}
			set
			{
				// Reassigning the same instance is a no-op.
				if (this.pages != value)
				{
					if (printDocument != null)
					{
						// Disposing before replacing releases the previous document; its page
						// setup does not carry over.
						printDocument.Dispose();
						printDocument = null;
					}

					this.pages = value;
					// The new document starts with default page settings, shown through the
					// PrintDocument setter.
					PrintDocument = new System.Drawing.Printing.PrintDocument();
				}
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
	
		public bool ShowAnnotations
		{
			get
			{
				return showAnnotations;
			}
			set
			{
				showAnnotations = value;
			}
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

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			ValidateCustom();
		}
		
		private void printButton_Click(object sender, System.EventArgs e)
		{
		}

		private void UpdateScale(Quaratia.Graphics.RenderTree.Size size)
		{
			scale = 1;
			// A custom value of "250" yields 2.5, the only way the factor can exceed 1.
			if (customRadioButton.Checked)
				scale = double.Parse(customTextBox.Text) / 100;
			else if (fitToHeightRadioButton.Checked)
			{
				// The smaller ratio wins so both sides fit: a size of 600 by 300 against pw 800
				// and ph 600 gives min(0.75, 0.5) = 0.5.
				scale = Math.Min(size.Width / pw, size.Height / ph);
				if (scale > 1)
					scale = 1;
			}
			else if (fitToWidthRadioButton.Checked)
			{
				// Only width counts here; 400 against pw 800 gives 0.5.
				scale = size.Width / pw;
				if (scale > 1)
					scale = 1;
			}
			else if (fullSizeRadioButton.Checked)
				scale = 1;
		}

		private void GetDimensions(Quaratia.Graphics.RenderTree.Rect bounds, out Quaratia.Graphics.RenderTree.Rect printBounds, out Quaratia.Graphics.RenderTree.Rect pageBounds)
		{
			Quaratia.Graphics.RenderTree.Rect printRect = new Quaratia.Graphics.RenderTree.Rect(new Quaratia.Graphics.RenderTree.Point(hm, vm), Quaratia.Graphics.RenderTree.Size.Empty);

			// Dividing by scale converts bounds into unscaled units before comparing with the room
			// after the offset; at scale 2 a bounds width of 200 becomes 100, smaller than pw 900
			// minus hm 100, so 100 is used.
			printRect.Width = (pw - hm < bounds.Width / scale) ? pw - hm : bounds.Width / scale;
			printRect.Height = (ph - vm < bounds.Height / scale) ? ph - vm : bounds.Height / scale;
			printBounds = printRect;

			pageBounds = new Quaratia.Graphics.RenderTree.Rect(bounds.Location, new Quaratia.Graphics.RenderTree.Size(printBounds.Width * scale, printBounds.Height * scale));
		}
		
		private bool ValidateCustom()
		{
			if (!customRadioButton.Checked)
				return true;

			try
			{
				double curp = Double.Parse(customTextBox.Text);
				// The lower limit of 10 and upper limit of 800 are both inclusive.
				if (curp < 10.0)
				{
					MessageBox.Show(Localizer.GetString("MessageBox.PercentCantBeLessThanTen"));
					return false;
				}
				if (curp > 800.0)
				{
					MessageBox.Show(Localizer.GetString("MessageBox.PercentCantBeLessThanTen"));
					return false;
				}
				return true;
			}
			catch
			{
				// Reached for empty or non-numeric text.
				MessageBox.Show(Localizer.GetString("MessageBox.InvalidPercent"));
				return false;
			}
		}

		private void pageSetupButton_Click(object sender, System.EventArgs e)
		{
			PageSetupDialog setupDialog = new PageSetupDialog();
			// The dialog works on the live document, so changes apply even before this form
			// closes.
			setupDialog.Document = printDocument;
			setupDialog.ShowDialog();
			UpdateUI();
		}

		private void UpdateUI()
		{
			paperSizeValue.Text = printDocument.DefaultPageSettings.PaperSize.PaperName;
			paperSourceValue.Text = printDocument.DefaultPageSettings.PaperSource.SourceName;
			Margins sizes = printDocument.DefaultPageSettings.Margins;
			// Divides hundredths of an inch by 100.0, so 100 shows as 1.
			marginValue.Text = string.Format(Localizer.GetString("PageSetup.MarginValueFormat"), sizes.Top / 100.0, sizes.Left / 100.0, sizes.Bottom / 100.0, sizes.Right / 100.0);
			orientValue.Text = printDocument.DefaultPageSettings.Landscape ? Localizer.GetString("PageSetup.Landscape") : Localizer.GetString("PageSetup.Portrait");
		}

		private void customTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Typing a percentage switches the mode to custom.
			customRadioButton.Checked = true;
		}

		/// <summary>
		/// Order matters here: customTextBox and label1 take their x positions from the control to
		/// their left, and TextChanged is attached after the default text so it does not select
		/// custom.
		/// </summary>
		private void InitializeComponent()
		{
			this.cancelButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.pageSetupButton = new System.Windows.Forms.Button();
			this.pageInfoGroupBox = new System.Windows.Forms.GroupBox();
			this.paperSizeValue = new System.Windows.Forms.Label();
			this.paperSourceValue = new System.Windows.Forms.Label();
			this.orientValue = new System.Windows.Forms.Label();
			this.marginValue = new System.Windows.Forms.Label();
			this.marginLabel = new System.Windows.Forms.Label();
			this.orientLabel = new System.Windows.Forms.Label();
			this.paperSourceLabel = new System.Windows.Forms.Label();
			this.paperSizeLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.customTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.fitToHeightRadioButton = new System.Windows.Forms.RadioButton();
			this.fitToWidthRadioButton = new System.Windows.Forms.RadioButton();
			this.fullSizeRadioButton = new System.Windows.Forms.RadioButton();
			this.customRadioButton = new System.Windows.Forms.RadioButton();
			this.printButton = new System.Windows.Forms.Button();
			this.pageInfoGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OKButton.Location = new System.Drawing.Point(296, 280);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 0;
			this.OKButton.Text = "&OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// printButton
			// 
			this.printButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.printButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.printButton.Location = new System.Drawing.Point(136, 280);
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(75, 23);
			this.printButton.TabIndex = 1;
			this.printButton.Text = "Print Sitemap";
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// pageSetupButton
			// 
			this.pageSetupButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.pageSetupButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.pageSetupButton.Location = new System.Drawing.Point(264, 96);
			this.pageSetupButton.Name = "pageSetupButton";
			this.pageSetupButton.Size = new System.Drawing.Size(96, 23);
			this.pageSetupButton.TabIndex = 2;
			this.pageSetupButton.Text = "&Page Setup...";
			this.pageSetupButton.Click += new System.EventHandler(this.pageSetupButton_Click);
			// 
			// pageInfoGroupBox
			// 
			this.pageInfoGroupBox.Controls.Add(this.marginValue);
			this.pageInfoGroupBox.Controls.Add(this.marginLabel);
			this.pageInfoGroupBox.Controls.Add(this.orientValue);
			this.pageInfoGroupBox.Controls.Add(this.orientLabel);
			this.pageInfoGroupBox.Controls.Add(this.paperSourceValue);
			this.pageInfoGroupBox.Controls.Add(this.paperSourceLabel);
			this.pageInfoGroupBox.Controls.Add(this.paperSizeLabel);
			this.pageInfoGroupBox.Controls.Add(this.paperSizeValue);
			this.pageInfoGroupBox.Controls.Add(this.pageSetupButton);
			this.pageInfoGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.pageInfoGroupBox.Location = new System.Drawing.Point(8, 8);
			this.pageInfoGroupBox.Name = "pageInfoGroupBox";
			this.pageInfoGroupBox.Size = new System.Drawing.Size(368, 128);
			this.pageInfoGroupBox.TabIndex = 3;
			this.pageInfoGroupBox.TabStop = false;
			this.pageInfoGroupBox.Text = "&Page Setup:";
			// 
			// marginValue
			// 
			this.marginValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.marginValue.Location = new System.Drawing.Point(96, 72);
			this.marginValue.Name = "marginValue";
			this.marginValue.Size = new System.Drawing.Size(264, 16);
			this.marginValue.TabIndex = 3;
			this.marginValue.Text = "marginValue";
			// 
			// marginLabel
			// 
			this.marginLabel.Location = new System.Drawing.Point(8, 72);
			this.marginLabel.Name = "marginLabel";
			this.marginLabel.Size = new System.Drawing.Size(80, 16);
			this.marginLabel.TabIndex = 7;
			this.marginLabel.Text = "Margins:";
			// 
			// orientValue
			// 
			this.orientValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.orientValue.Location = new System.Drawing.Point(96, 56);
			this.orientValue.Name = "orientValue";
			this.orientValue.Size = new System.Drawing.Size(264, 16);
			this.orientValue.TabIndex = 2;
			this.orientValue.Text = "orientValue";
			// 
			// orientLabel
			// 
			this.orientLabel.Location = new System.Drawing.Point(8, 56);
			this.orientLabel.Name = "orientLabel";
			this.orientLabel.Size = new System.Drawing.Size(80, 16);
			this.orientLabel.TabIndex = 6;
			this.orientLabel.Text = "Orientation:";
			// 
			// paperSourceValue
			// 
			this.paperSourceValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.paperSourceValue.Location = new System.Drawing.Point(96, 40);
			this.paperSourceValue.Name = "paperSourceValue";
			this.paperSourceValue.Size = new System.Drawing.Size(264, 16);
			this.paperSourceValue.TabIndex = 1;
			this.paperSourceValue.Text = "paperSourceValue";
			// 
			// paperSourceLabel
			// 
			this.paperSourceLabel.Location = new System.Drawing.Point(8, 40);
			this.paperSourceLabel.Name = "paperSourceLabel";
			this.paperSourceLabel.Size = new System.Drawing.Size(80, 16);
			this.paperSourceLabel.TabIndex = 5;
			this.paperSourceLabel.Text = "Paper Source:";
			// 
			// paperSizeLabel
			// 
			this.paperSizeLabel.Location = new System.Drawing.Point(8, 24);
			this.paperSizeLabel.Name = "paperSizeLabel";
			this.paperSizeLabel.Size = new System.Drawing.Size(64, 16);
			this.paperSizeLabel.TabIndex = 4;
			this.paperSizeLabel.Text = "Paper Size:";
			// 
			// paperSizeValue
			// 
			this.paperSizeValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.paperSizeValue.Location = new System.Drawing.Point(96, 24);
			this.paperSizeValue.Name = "paperSizeValue";
			this.paperSizeValue.Size = new System.Drawing.Size(264, 16);
			this.paperSizeValue.TabIndex = 0;
			this.paperSizeValue.Text = "paperSizeValue";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.fullSizeRadioButton);
			this.groupBox1.Controls.Add(this.customTextBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.customRadioButton);
			this.groupBox1.Controls.Add(this.fitToWidthRadioButton);
			this.groupBox1.Controls.Add(this.fitToHeightRadioButton);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.groupBox1.Location = new System.Drawing.Point(8, 144);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 128);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Print Scale";
			// 
			// fullSizeRadioButton
			// 
			this.fullSizeRadioButton.Checked = true;
			this.fullSizeRadioButton.Location = new System.Drawing.Point(16, 24);
			this.fullSizeRadioButton.Name = "fullSizeRadioButton";
			this.fullSizeRadioButton.Size = new System.Drawing.Size(208, 16);
			this.fullSizeRadioButton.TabIndex = 5;
			this.fullSizeRadioButton.TabStop = true;
			this.fullSizeRadioButton.Text = "Full Size";
			// 
			// customRadioButton
			// 
			this.customRadioButton.AutoSize = true;
			this.customRadioButton.Location = new System.Drawing.Point(16, 48);
			this.customRadioButton.Name = "customRadioButton";
			this.customRadioButton.TabIndex = 2;
			this.customRadioButton.Height = 16;
			this.customRadioButton.Text = "Custom Scale (10 - 800 percent) - print";
			this.customRadioButton.Size = this.customRadioButton.PreferredSize;
			// 
			// customTextBox
			// 
			this.customTextBox.CausesValidation = false;
			this.customTextBox.Location = new System.Drawing.Point(this.customRadioButton.Right + 2, 47);
			this.customTextBox.MaxLength = 3;
			this.customTextBox.Name = "customTextBox";
			this.customTextBox.Size = new System.Drawing.Size(27, 20);
			this.customTextBox.TabIndex = 4;
			this.customTextBox.Text = "100";
			this.customTextBox.TextChanged += new System.EventHandler(this.customTextBox_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(this.customTextBox.Right, 50);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 15);
			this.label1.TabIndex = 3;
			this.label1.Text = "Print settings have changed. How would you like to print this sitemap?";
			// 
			// fitToWidthRadioButton
			// 
			this.fitToWidthRadioButton.Location = new System.Drawing.Point(16, 72);
			this.fitToWidthRadioButton.Name = "fitToWidthRadioButton";
			this.fitToWidthRadioButton.Size = new System.Drawing.Size(300, 16);
			this.fitToWidthRadioButton.TabIndex = 1;
			this.fitToWidthRadioButton.Text = "Fit to printable area width";
			// 
			// fitToHeightRadioButton
			// 
			this.fitToHeightRadioButton.Location = new System.Drawing.Point(16, 96);
			this.fitToHeightRadioButton.Name = "fitToHeightRadioButton";
			this.fitToHeightRadioButton.Size = new System.Drawing.Size(300, 16);
			this.fitToHeightRadioButton.TabIndex = 0;
			this.fitToHeightRadioButton.Text = "Fit to printable area height (do not print pages without links to top level pages";
			// 
			// button2
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cancelButton.Location = new System.Drawing.Point(216, 280);
			this.cancelButton.Name = "button2";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "&Cancel";
			// 
			// PrintSitemapDialogXP
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(384, 310);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.pageInfoGroupBox);
			this.Controls.Add(this.printButton);
			this.Controls.Add(this.OKButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PrintSitemapDialogXP";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Print Sitemap";
			this.pageInfoGroupBox.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
