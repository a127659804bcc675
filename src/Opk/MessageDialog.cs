/*
 * Shows a text message with OK and Cancel buttons in a fixed-size dialog window. The constructor
 * builds the controls first, then replaces the label's text, and Message reads and writes that
 * same label afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Opk
{
    public class MessageDialog : System.Windows.Forms.Form
    {
        private Label messageLabel;
        private Button okButton;
        private Button cancelButton;
        private Container components;

        public MessageDialog()
        {
            VxDz.txDm.oWct5B();
            // This call must run before the next line, because InitializeComponent creates
            // messageLabel.
            InitializeComponent();
            messageLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(211764));
        }

        #region Disposal
        protected override void Dispose( bool disposing )
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Setting Message after construction replaces the text the constructor assigned.
        /// </summary>
        public string Message
        {
            get
            {
                return messageLabel.Text;
            }
            set
            {
                messageLabel.Text = value;
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog));
            messageLabel = new System.Windows.Forms.Label();
            okButton = new System.Windows.Forms.Button();
            cancelButton = new System.Windows.Forms.Button();
            base.SuspendLayout();

            messageLabel.Location = new Point(8, 8);
            messageLabel.Name = wxDc.FxDB.bJku(211692);
            messageLabel.Size = new Size(328, 99);
            messageLabel.TabIndex = 0;
            messageLabel.Text = wxDc.FxDB.bJku(212490);

            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.FlatStyle = FlatStyle.System;
            okButton.Location = new Point(184, 108);
            okButton.Name = wxDc.FxDB.bJku(212516);
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(108378));
            okButton.Click += OkButton_Click;

            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.FlatStyle = FlatStyle.System;
            cancelButton.Location = new Point(264, 108);
            cancelButton.Name = wxDc.FxDB.bJku(212548);
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68986));

            AcceptButton = okButton;
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = cancelButton;
            base.ClientSize = new Size(344, 140);
            base.Controls.Add(cancelButton);
            base.Controls.Add(okButton);
            base.Controls.Add(messageLabel);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            MinimizeBox = false;
            base.Name = wxDc.FxDB.bJku(212576);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(160832));
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// The OK button closes the dialog through its DialogResult setting, not through this
        /// handler.
        /// </summary>
        private void OkButton_Click( object sender, System.EventArgs e )
        {
        }
    }
}
