/*
 * Shows a form that collects an email address and notes from the user, either as plain feedback or
 * as an error report when the wrapped ConnectToServerWindow carries an Error. The constructor
 * reports that error, fills the controls from the preferences held in pdN.Yd3, and picks the
 * feedback or error wording for every label. OK checks the fields (in feedback mode only), copies
 * them onto the input object, calls its Submit and writes the state back to pdN.Yd3 through
 * UpdateState. Cancel and Escape set a Cancel result, save the state the same way and close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaratia.Platform;
using Quaratia.Widget;
using BZA;
using Preferences;
using Quaratia.Localization;

namespace QpF {
    public partial class UpJ : Form {

        /// <summary>
        /// Input object shared with the caller through Input; on close it receives DialogResult,
        /// and on OK also Message, Email and IncludeNotes.
        /// </summary>
        private readonly ConnectToServerWindow _ib;

        public UpJ(ConnectToServerWindow input) {
            // Runs before InitializeComponent, and any exception from either report call is caught
            // and ignored, so reporting cannot stop the form from being built.
            try {
                if (input.Error != null) {
                    DebugPublish.Instance.ReportError(input.Error);
                    QualityAssure.ReportError(input.Error);
                }
            } catch (Exception) { }
            InitializeComponent();
            okBtn.Text = Localizer.Translate(StringTable.Comments_Ok);
            cancelBtn.Text = Localizer.Translate(StringTable.Comments_Cancel);
            includeNotesCheckBox.Text = yV0.hVt.IncludeNotesLabel;
            string email = pdN.Yd3.Email;
            // A stored email is copied only when it is non-empty; otherwise the box keeps its
            // designer text.
            if (global::MelsaVan.StringExtensions.IsNotEmpty(email)) {
                emailTxtBox.Text = email;
            }
            // Attached after the prefill, so the assignment above does not raise it; the checkbox
            // state is instead set explicitly below.
            emailTxtBox.TextChanged += new System.EventHandler(emailTxtBoxEmailChanged);
            includeNotesCheckBox.Checked = pdN.Yd3.zmn;
            // Notes can only be included when an email address is present.
            includeNotesCheckBox.Enabled = global::MelsaVan.StringExtensions.IsNotEmpty(email);
            _ib = input;
            if (input.Error == null) {
                Text = yV0.hVt.FeedbackTitle;
                whatsThisGroup.Text = Localizer.Translate(StringTable.Comments_WhatsThis);
                optionalLabel.Text = Localizer.Translate(StringTable.Comments_WhatDoYouThink);
                optionalLabel2.ForeColor = SystemColors.ControlText;
                optionalLabel2.Text = Localizer.Translate(StringTable.NoEmailWarning);
                StatusLabel.Text = Localizer.Translate(StringTable.Comments_Feedback);
            } else {
                Text = yV0.hVt.ErrorReportTitle;
                emailLabel.Text = Localizer.Translate(StringTable.Comments_Email);
                whatsThisGroup.Text = Localizer.Translate(StringTable.Error_WhatHappened);
                optionalLabel.Text = Localizer.Translate(StringTable.Error_WhatWereYouDoing);
                optionalLabel2.ForeColor = Color.Red;
                optionalLabel2.Text = Localizer.Translate(StringTable.Error_NoEmailWarning);
                StatusLabel.Text = Localizer.Translate(StringTable.Comments_Error);
                reqInfoLabel.Visible = true;
                reqInfoLabel.Text = Localizer.Translate(StringTable.Comments_RequiredInfo);
                // The error message goes in front of any existing notes text, separated by
                // ErrorSpacer.
                notesTxtBox.Text = input.Error.Message + StringTable.ErrorSpacer + notesTxtBox.Text;
            }
        }

        private void emailTxtBoxEmailChanged(object sender, EventArgs e) {
            // Keeps the notes checkbox enabled only while the email box is non-empty.
            includeNotesCheckBox.Enabled = global::MelsaVan.StringExtensions.IsNotEmpty(emailTxtBox.Text);
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            // Focus goes to the email box once the form is on screen.
            emailTxtBox.Select();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        public ConnectToServerWindow Input {
            get {
                return _ib;
            }
        }

        public void UpdateState(bool submitted) {
            // The draft notes are kept in imc only for unsubmitted feedback; a cancelled feedback
            // form stores its notes, while a successful submit or any error report stores an empty
            // string.
            string message = submitted || Input.Error != null ? "" : notesTxtBox.Text;
            pdN.Yd3.imc = message;
            // Saved with RemovePattern applied, matching the value passed to the input object on
            // OK.
            pdN.Yd3.Email = global::MelsaVan.StringExtensions.RemovePattern(emailTxtBox.Text);
            pdN.Yd3.zmn = includeNotesCheckBox.Checked;
        }

        private void okBtnClick(object sender, EventArgs e) {
            if (Input.Error == null) {
                // Only feedback requires both fields; an error report can be sent with either one
                // empty.
                bool emailMissing = global::MelsaVan.StringExtensions.IsEmpty(global::MelsaVan.StringExtensions.RemovePattern(emailTxtBox.Text));
                bool notesMissing = global::MelsaVan.StringExtensions.IsEmpty(global::MelsaVan.StringExtensions.RemovePattern(notesTxtBox.Text));
                if (emailMissing || notesMissing) {
                    string missing;
                    // Email present means only the notes are missing, notes present means only the
                    // email is missing, otherwise both are missing.
                    if (!emailMissing) {
                        missing = Localizer.Translate(StringTable.Comments_AdditionalInformation);
                    } else if (!notesMissing) {
                        missing = Localizer.Translate(StringTable.Comments_EmailAddress);
                    } else {
                        missing = Localizer.Translate(StringTable.Comments_EmailAndAdditionalInformation);
                    }
                    errorLabel.Text = Localizer.TranslateFormat(StringTable.Comments_FieldMissing, missing);
                    errorLabel.Visible = true;
                    errorLabel.ForeColor = Color.Red;
                    // Returns without closing, so the user can fill in the fields and press OK
                    // again.
                    return;
                }
            }
            _ib.DialogResult = AxDialogResult.OK;
            _ib.Message = notesTxtBox.Text;
            _ib.Email = global::MelsaVan.StringExtensions.RemovePattern(emailTxtBox.Text);
            _ib.IncludeNotes = includeNotesCheckBox.Checked;
            // The value returned by Submit decides whether the draft notes are cleared from
            // preferences.
            UpdateState(_ib.Submit());
            Close();
        }

        private void cancelBtnClick(object sender, EventArgs e) {
            _ib.DialogResult = AxDialogResult.Cancel;
            UpdateState(false);
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            // Escape takes the cancel path, closing the form, and the key is still passed on to
            // the base handler.
            if (keyData == Keys.Escape) {
                cancelBtnClick(cancelBtn, EventArgs.Empty);
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This and the handlers below have empty bodies and do nothing when their events fire.
        /// </summary>
        private void whatsThisLayoutPaint(object sender, PaintEventArgs e) {
        }

        private void layoutPanelPaint(object sender, PaintEventArgs e) {

        }

        private void notesTxtBoxTextChanged(object sender, EventArgs e) {
                                     
        }

        private void includeNotesCheckBoxCheckedChanged(object sender, EventArgs e) {
            
        }

        private void checkErrors(object sender, EventArgs e) {
            
        }

        private void emailLabelClick(object sender, EventArgs e) {
            
        }

        private void label1Click(object sender, EventArgs e) {
            
        }

        private void StatusLabelClick(object sender, EventArgs e) {
            
        }

        private void optionalLabel_Click(object sender, EventArgs e) {
            
        }

        private void reqInfoLabelClick(object sender, EventArgs e) {
            
        }

        private void errLabelClick(object sender, EventArgs e) {
            
        }

        private void WhatsthisClick(object sender, EventArgs e) {

        }

        private void commentsGroupEnter(object sender, EventArgs e) {

        }
    }
}
