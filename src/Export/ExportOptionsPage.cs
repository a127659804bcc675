/*
 * Shows a fixed dialog for choosing printer page settings and a print scale, and works out how a
 * region of a document maps onto a printed page. Assigning Pages creates a new PrintDocument, and
 * assigning that document refreshes the printer summary labels. PrintSettings converts between a
 * PrintSetup object and both the document's default page settings and the scale radio buttons.
 * CalculateScaleRatioPrint sets _ratio, which GetPageBounds then uses as a divisor together with
 * documentWidth, documentHeight, pageX and pageY.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
namespace Export
{
	public class ExportOptionsPage : Form
	{
		private IEnumerable<SIDp.xID2> pages;
		private PrintDocument printDocument = null;
		private bool showFootnotes = false;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button printButton;
		private System.Windows.Forms.Button printSetupButton;
		private System.Windows.Forms.GroupBox printerGroupBox;
		private System.Windows.Forms.Label printerValuePaper;
		private System.Windows.Forms.Label printerValuePaperSource;
		private System.Windows.Forms.Label printerValueOrientation;
		private System.Windows.Forms.Label printerValueMargins;
		private System.Windows.Forms.Label printerPropertyPaper;
		private System.Windows.Forms.Label printerPropertyPaperSource;
		private System.Windows.Forms.Label printerPropertyOrientation;
		private System.Windows.Forms.Label printerPropertyMargins;
		private System.Windows.Forms.GroupBox printContentsGroupBox;
		private System.Windows.Forms.Label scaleLabel;
		private System.Windows.Forms.RadioButton fitToHeightButton;
		private System.Windows.Forms.RadioButton fitToWidthButton;
		private System.Windows.Forms.RadioButton customScaleButton;
		private System.Windows.Forms.RadioButton fullSizeButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox zoomBox;
		private bool _showOverlays = false;
		private bool _showBackgroundStyles = false;
		/// <summary>
		/// Scale from document units to page units; the constructor sets it to -1 until
		/// CalculateScaleRatioPrint assigns a real value.
		/// </summary>
		private double _ratio = default(double);
		/// <summary>
		/// Top-left corner of the document region for the current page, read by GetPageBounds.
		/// </summary>
		private double pageX = default(double);
		private double pageY = default(double);
		private double documentWidth = default(double);
		private double documentHeight = default(double);

		public DocumentPrinting.PrintSetup PrintSettings
		{
			// Builds a new PrintSetup from printDocument's default page settings and the dialog
			// controls, so printDocument must be non-null.
			get
			{
				PageSettings pageSettings = printDocument.DefaultPageSettings;
				DocumentPrinting.PrintSetup settings = new DocumentPrinting.PrintSetup((cOam.GOad)null);
				settings.Margins = oqVl.KqVK.PqVz(pageSettings.Margins);
				settings.PaperSource = oqVl.KqVK.dqIx(pageSettings.PaperSource);
				settings.Landscape = pageSettings.Landscape;
				// Int32.Parse throws if the zoom text is not an integer, whichever scale button is
				// checked.
				settings.CustomScale = Int32.Parse(zoomBox.Text);

				// If no button is checked, PrintScale keeps the value the PrintSetup constructor
				// gave it.
				if(customScaleButton.Checked)
				{
					settings.PrintScale = Quaratia.DocumentModel.Settings.PrintScaleType.Custom;
				}
				else if(fitToHeightButton.Checked)
				{
					settings.PrintScale = Quaratia.DocumentModel.Settings.PrintScaleType.FitToHeight;
				}
				else if(fitToWidthButton.Checked)
				{
					settings.PrintScale = Quaratia.DocumentModel.Settings.PrintScaleType.FitToWidth;
				}
				else if(fullSizeButton.Checked)
				{
					settings.PrintScale = Quaratia.DocumentModel.Settings.PrintScaleType.FullSize;
				}
				return settings;
			}
			set
			{
				PageSettings pageSettings = printDocument.DefaultPageSettings;
				// Page settings are copied only when the incoming paper size has a nonzero width
				// and height; the scale buttons below are set either way.
				if(value.PaperSize.Height != 0 && value.PaperSize.Width != 0)
				{
					pageSettings.Margins = oqVl.KqVK.NqVD(value.Margins);
					pageSettings.PaperSource = oqVl.KqVK.jqVC(value.PaperSource);
					pageSettings.Landscape = value.Landscape;
					printDocument.DefaultPageSettings = pageSettings;
				}

				switch(value.PrintScale)
				{
					case Quaratia.DocumentModel.Settings.PrintScaleType.FitToWidth:
						fitToWidthButton.Checked = true;
						break;
					case Quaratia.DocumentModel.Settings.PrintScaleType.FitToHeight:
						fitToHeightButton.Checked = true;
						break;
					case Quaratia.DocumentModel.Settings.PrintScaleType.Custom:
						customScaleButton.Checked = true;
						// Setting the text raises ZoomBox_TextChanged, which checks the custom
						// button again.
						zoomBox.Text = value.CustomScale.ToString();
						break;
					// Any other value, including FullSize, selects full size.
					default:
						fullSizeButton.Checked = true;
						break;
				}
				SetPrintSettingsValue();
			}
		}

		public ExportOptionsPage()
		{
			dLvA.DLvO.MTTr();
			_ratio = -1;
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			okButton = new System.Windows.Forms.Button();
			printButton = new System.Windows.Forms.Button();
			printSetupButton = new System.Windows.Forms.Button();
			printerGroupBox = new System.Windows.Forms.GroupBox();
			printerValueMargins = new System.Windows.Forms.Label();
			printerPropertyMargins = new System.Windows.Forms.Label();
			printerValueOrientation = new System.Windows.Forms.Label();
			printerPropertyOrientation = new System.Windows.Forms.Label();
			printerValuePaperSource = new System.Windows.Forms.Label();
			printerPropertyPaperSource = new System.Windows.Forms.Label();
			printerPropertyPaper = new System.Windows.Forms.Label();
			printerValuePaper = new System.Windows.Forms.Label();
			printContentsGroupBox = new System.Windows.Forms.GroupBox();
			fullSizeButton = new System.Windows.Forms.RadioButton();
			zoomBox = new System.Windows.Forms.TextBox();
			scaleLabel = new System.Windows.Forms.Label();
			customScaleButton = new System.Windows.Forms.RadioButton();
			fitToWidthButton = new System.Windows.Forms.RadioButton();
			fitToHeightButton = new System.Windows.Forms.RadioButton();
			cancelButton = new System.Windows.Forms.Button();
			printerGroupBox.SuspendLayout();
			printContentsGroupBox.SuspendLayout();
			SuspendLayout();
			// 
			// okButton
			// 
			okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			okButton.Location = new System.Drawing.Point(296, 280);
			okButton.Name = lLQ0.ELQe.ULf1(219346);
			okButton.Size = new System.Drawing.Size(75, 23);
			okButton.TabIndex = 0;
			okButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(132252));
			okButton.Click += new System.EventHandler(OK_Click);
			// 
			// printButton
			// 
			printButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			printButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			printButton.Location = new System.Drawing.Point(136, 280);
			printButton.Name = lLQ0.ELQe.ULf1(219376);
			printButton.Size = new System.Drawing.Size(75, 23);
			printButton.TabIndex = 1;
			printButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156642));
			printButton.Click += new System.EventHandler(PrintButton_Click);
			// 
			// printSetupButton
			// 
			printSetupButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			printSetupButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			printSetupButton.Location = new System.Drawing.Point(264, 96);
			printSetupButton.Name = lLQ0.ELQe.ULf1(219402);
			printSetupButton.Size = new System.Drawing.Size(96, 23);
			printSetupButton.TabIndex = 2;
			printSetupButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(219446));
			printSetupButton.Click += new System.EventHandler(PrinterSetupButton_ClickButton);
			// 
			// printerGroupBox
			// 
			printerGroupBox.Controls.Add(printerValueMargins);
			printerGroupBox.Controls.Add(printerPropertyMargins);
			printerGroupBox.Controls.Add(printerValueOrientation);
			printerGroupBox.Controls.Add(printerPropertyOrientation);
			printerGroupBox.Controls.Add(printerValuePaperSource);
			printerGroupBox.Controls.Add(printerPropertyPaperSource);
			printerGroupBox.Controls.Add(printerPropertyPaper);
			printerGroupBox.Controls.Add(printerValuePaper);
			printerGroupBox.Controls.Add(printSetupButton);
			printerGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			printerGroupBox.Location = new System.Drawing.Point(8, 8);
			printerGroupBox.Name = lLQ0.ELQe.ULf1(219480);
			printerGroupBox.Size = new System.Drawing.Size(368, 128);
			printerGroupBox.TabIndex = 3;
			printerGroupBox.TabStop = false;
			printerGroupBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566));
			// 
			// printerValueMargins
			// 
			printerValueMargins.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			printerValueMargins.Location = new System.Drawing.Point(96, 72);
			printerValueMargins.Name = lLQ0.ELQe.ULf1(219502);
			printerValueMargins.Size = new System.Drawing.Size(264, 16);
			printerValueMargins.TabIndex = 3;
			printerValueMargins.Text = lLQ0.ELQe.ULf1(219502);
			// 
			// printerPropertyMargins
			// 
			printerPropertyMargins.Location = new System.Drawing.Point(8, 72);
			printerPropertyMargins.Name = lLQ0.ELQe.ULf1(219530);
			printerPropertyMargins.Size = new System.Drawing.Size(80, 16);
			printerPropertyMargins.TabIndex = 7;
			printerPropertyMargins.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157096));
			// 
			// printerValueOrientation
			// 
			printerValueOrientation.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			printerValueOrientation.Location = new System.Drawing.Point(96, 56);
			printerValueOrientation.Name = lLQ0.ELQe.ULf1(219546);
			printerValueOrientation.Size = new System.Drawing.Size(264, 16);
			printerValueOrientation.TabIndex = 2;
			printerValueOrientation.Text = lLQ0.ELQe.ULf1(219546);
			// 
			// printerPropertyOrientation
			// 
			printerPropertyOrientation.Location = new System.Drawing.Point(8, 56);
			printerPropertyOrientation.Name = lLQ0.ELQe.ULf1(219582);
			printerPropertyOrientation.Size = new System.Drawing.Size(80, 16);
			printerPropertyOrientation.TabIndex = 6;
			printerPropertyOrientation.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156962));
			// 
			// printerValuePaperSource
			// 
			printerValuePaperSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			printerValuePaperSource.Location = new System.Drawing.Point(96, 40);
			printerValuePaperSource.Name = lLQ0.ELQe.ULf1(219598);
			printerValuePaperSource.Size = new System.Drawing.Size(264, 16);
			printerValuePaperSource.TabIndex = 1;
			printerValuePaperSource.Text = lLQ0.ELQe.ULf1(219598);
			// 
			// printerPropertyPaperSource
			// 
			printerPropertyPaperSource.Location = new System.Drawing.Point(8, 40);
			printerPropertyPaperSource.Name = lLQ0.ELQe.ULf1(219146);
			printerPropertyPaperSource.Size = new System.Drawing.Size(80, 16);
			printerPropertyPaperSource.TabIndex = 5;
			printerPropertyPaperSource.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(219634));
			// 
			// printerPropertyPaper
			// 
			printerPropertyPaper.Location = new System.Drawing.Point(8, 24);
			printerPropertyPaper.Name = lLQ0.ELQe.ULf1(216926);
			printerPropertyPaper.Size = new System.Drawing.Size(64, 16);
			printerPropertyPaper.TabIndex = 4;
			printerPropertyPaper.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156904));
			// 
			// printerValuePaper
			// 
			printerValuePaper.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			printerValuePaper.Location = new System.Drawing.Point(96, 24);
			printerValuePaper.Name = lLQ0.ELQe.ULf1(219664);
			printerValuePaper.Size = new System.Drawing.Size(264, 16);
			printerValuePaper.TabIndex = 0;
			printerValuePaper.Text = lLQ0.ELQe.ULf1(219664);
			// 
			// printContentsGroupBox
			// 
			printContentsGroupBox.Controls.Add(fullSizeButton);
			printContentsGroupBox.Controls.Add(zoomBox);
			printContentsGroupBox.Controls.Add(scaleLabel);
			printContentsGroupBox.Controls.Add(customScaleButton);
			printContentsGroupBox.Controls.Add(fitToWidthButton);
			printContentsGroupBox.Controls.Add(fitToHeightButton);
			printContentsGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
			printContentsGroupBox.Location = new System.Drawing.Point(8, 144);
			printContentsGroupBox.Name = lLQ0.ELQe.ULf1(219696);
			printContentsGroupBox.Size = new System.Drawing.Size(368, 128);
			printContentsGroupBox.TabIndex = 4;
			printContentsGroupBox.TabStop = false;
			printContentsGroupBox.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99792));
			// 
			// fullSizeButton
			// 
			fullSizeButton.Checked = true;
			fullSizeButton.Location = new System.Drawing.Point(16, 24);
			fullSizeButton.Name = lLQ0.ELQe.ULf1(219718);
			fullSizeButton.Size = new System.Drawing.Size(208, 16);
			fullSizeButton.TabIndex = 5;
			fullSizeButton.TabStop = true;
			fullSizeButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157214));
			// 
			// customScaleButton
			// 
			customScaleButton.AutoSize = true;
			customScaleButton.Location = new System.Drawing.Point(16, 48);
			customScaleButton.Name = lLQ0.ELQe.ULf1(219748);
			customScaleButton.TabIndex = 2;
			customScaleButton.Height = 16;
			customScaleButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157236));
			customScaleButton.Size = customScaleButton.PreferredSize;
			// 
			// zoomBox
			// 
			zoomBox.CausesValidation = false;
			zoomBox.Location = new System.Drawing.Point(customScaleButton.Right + 2, 47);
			zoomBox.MaxLength = 3;
			zoomBox.Name = lLQ0.ELQe.ULf1(219772);
			zoomBox.Size = new System.Drawing.Size(27, 20);
			zoomBox.TabIndex = 4;
			zoomBox.Text = lLQ0.ELQe.ULf1(44456);
			zoomBox.TextChanged += new System.EventHandler(ZoomBox_TextChanged);
			// 
			// scaleLabel
			// 
			scaleLabel.Location = new System.Drawing.Point(zoomBox.Right, 50);
			scaleLabel.Name = lLQ0.ELQe.ULf1(219814);
			scaleLabel.Size = new System.Drawing.Size(58, 15);
			scaleLabel.TabIndex = 3;
			scaleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(18342));
			// 
			// fitToWidthButton
			// 
			fitToWidthButton.Location = new System.Drawing.Point(16, 72);
			fitToWidthButton.Name = lLQ0.ELQe.ULf1(219830);
			fitToWidthButton.Size = new System.Drawing.Size(300, 16);
			fitToWidthButton.TabIndex = 1;
			fitToWidthButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(219868));
			// 
			// fitToHeightButton
			// 
			fitToHeightButton.Location = new System.Drawing.Point(16, 96);
			fitToHeightButton.Name = lLQ0.ELQe.ULf1(219928);
			fitToHeightButton.Size = new System.Drawing.Size(300, 16);
			fitToHeightButton.TabIndex = 0;
			fitToHeightButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(219964));
			// 
			// cancelButton
			// 
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			cancelButton.Location = new System.Drawing.Point(216, 280);
			cancelButton.Name = lLQ0.ELQe.ULf1(217782);
			cancelButton.Size = new System.Drawing.Size(75, 23);
			cancelButton.TabIndex = 5;
			cancelButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902));
			// 
			// ExportOptionsPage
			// 
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			CancelButton = cancelButton;
			ClientSize = new System.Drawing.Size(384, 310);
			Controls.Add(cancelButton);
			Controls.Add(printContentsGroupBox);
			Controls.Add(printerGroupBox);
			Controls.Add(printButton);
			Controls.Add(okButton);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = lLQ0.ELQe.ULf1(220022);
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156642));
			printerGroupBox.ResumeLayout(false);
			printContentsGroupBox.ResumeLayout(false);
			printContentsGroupBox.PerformLayout();
			ResumeLayout(false);
		}
		#endregion

		private void SetPrintSettingsValue()
		{
			PageSettings pageSettings = printDocument.DefaultPageSettings;
			Margins margins = pageSettings.Margins;
			// PageSettings margins are in hundredths of an inch, so 100 is shown as 1; the values
			// are passed in the order Top, Left, Bottom, Right.
			printerValueMargins.Text = string.Format(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(220062)), margins.Top / 100.0, margins.Left / 100.0, margins.Bottom / 100.0, margins.Right / 100.0);
			printerValuePaper.Text = pageSettings.PaperSize.PaperName;
			printerValuePaperSource.Text = pageSettings.PaperSource.SourceName;
			printerValueOrientation.Text = !pageSettings.Landscape ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156990)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(157010));
		}

		/// <summary>
		/// Checks the zoom text only when custom scale is selected and accepts 10 to 800 inclusive:
		/// 5 shows a message and returns false, and text that is not a number shows another message
		/// and returns false.
		/// </summary>
		private bool IsValidZoom()
		{
			if(!customScaleButton.Checked)
				return true;

			try
			{
				double zoomValue = Double.Parse(zoomBox.Text);
				if(zoomValue < 10 || zoomValue > 800)
				{
					System.Windows.Forms.MessageBox.Show(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(156434)));
					return false;
				}
			}
			catch
			{
				System.Windows.Forms.MessageBox.Show(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(220156)));
				return false;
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
				// SetPrintSettingsValue reads printDocument.DefaultPageSettings, so a document
				// must be assigned here.
				printDocument = value;
				SetPrintSettingsValue();
			}
		}

		public IEnumerable<SIDp.xID2> Pages
		{
			get
			{
				return pages;
			}
			set
			{
				if(printDocument != null)
				{
					printDocument.Dispose();
					printDocument = null;
				}

				if(this.pages == value) return;
				this.pages = value;
				// Assigns through the property so the labels show the new document's defaults.
				PrintDocument = new PrintDocument();
			}
		}

		public bool ShowFootnotes { get { return showFootnotes;} set { showFootnotes = value; } }

		public bool ShowOverlays { get { return _showOverlays; } set { _showOverlays = value; } }

		public bool ShowBackgroundStyles { get { return _showBackgroundStyles; } set { _showBackgroundStyles = value; } }

		private void OK_Click(object sender, System.EventArgs e)
		{
			// Returns early when the zoom value fails validation.
			if(!IsValidZoom()) return;
		}

		/// <summary>
		/// Custom uses the zoom as a percentage, so "150" gives 1.5. Fit to height takes the
		/// smaller of the width and height ratios: a 800x1000 page and a 1600x1000 document give
		/// min(0.5, 1) = 0.5. Both fit modes cap the ratio at 1, so a 400-wide document on an
		/// 800-wide page stays at 1 rather than 2.
		/// </summary>
		private void CalculateScaleRatioPrint(global::Geometry.Size2D pageSize)
		{
			_ratio = 1;
			if(customScaleButton.Checked)
			{
				_ratio = Double.Parse(zoomBox.Text) / 100.0;
			}
			else if(fitToHeightButton.Checked)
			{
				double width = pageSize.Width / documentWidth;
				double height = pageSize.Height / documentHeight;
				_ratio = Math.Min(width, height);
				if(_ratio > 1)
				{
					_ratio = 1;
				}
			}
			else if(fitToWidthButton.Checked)
			{
				_ratio = pageSize.Width / documentWidth;
				if(_ratio > 1)
				{
					_ratio = 1;
				}
			}
			else if(fullSizeButton.Checked)
			{
				_ratio = 1;
			}
		}

		/// <summary>
		/// measureRect is the document region starting at (pageX, pageY) that fits in bounds at
		/// _ratio, clipped to what remains of the document. For example, with bounds 400 wide and a
		/// ratio of 0.5, the region can be 800 wide, but with documentWidth 1000 and pageX 600 it
		/// is clipped to 400. destRect is that size times _ratio, here 200, placed at
		/// bounds.Location.
		/// </summary>
		private void GetPageBounds(global::Geometry.Rect bounds, out global::Geometry.Rect measureRect, out global::Geometry.Rect destRect)
		{
			global::Geometry.Rect rect = new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(pageX, pageY), global::Geometry.Size2D.Zero);
			rect.Width = (documentWidth - pageX < bounds.Width / _ratio) ? (documentWidth - pageX) : (bounds.Width / _ratio);
			rect.Height = (documentHeight - pageY < bounds.Height / _ratio) ? (documentHeight - pageY) : (bounds.Height / _ratio);
			measureRect = rect;
			destRect = new global::Geometry.Rect(bounds.Location, new global::Geometry.Size2D(measureRect.Width * _ratio, measureRect.Height * _ratio));
		}

		private void PrintButton_Click(object sender, System.EventArgs e)
		{
		}

		private void PrinterSetupButton_ClickButton(object sender, System.EventArgs e)
		{
			// The dialog edits printDocument's page settings directly, and the labels are
			// refreshed afterwards whatever the dialog returns.
			System.Windows.Forms.PageSetupDialog psd = new System.Windows.Forms.PageSetupDialog();
			psd.Document = printDocument;
			psd.ShowDialog();

			SetPrintSettingsValue();
		}

		private void ZoomBox_TextChanged(object sender, System.EventArgs e)
		{
			// typing a zoom value selects the custom scale
			customScaleButton.Checked = true;
		}
	}
}
