namespace QpF {
    public partial class UpJ : System.Windows.Forms.Form {
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.GroupBox whatsThisGroup;
        private System.Windows.Forms.TableLayoutPanel whatsThisLayout;
        private System.Windows.Forms.Panel prototypeNotesPanel;
        private System.Windows.Forms.TextBox emailTxtBox;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Label emailLabel;
        private System.Windows.Forms.CheckBox includeNotesCheckBox;
        private System.Windows.Forms.Label optionalLabel2;
        private System.Windows.Forms.TextBox notesTxtBox;
        private System.Windows.Forms.Label optionalLabel;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Label reqInfoLabel;
        private readonly System.ComponentModel.Container components;

        private void InitializeComponent() {
            this.StatusLabel = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.whatsThisGroup = new System.Windows.Forms.GroupBox();
            this.whatsThisLayout = new System.Windows.Forms.TableLayoutPanel();
            this.prototypeNotesPanel = new System.Windows.Forms.Panel();
            this.emailTxtBox = new System.Windows.Forms.TextBox();
            this.emailLabel = new System.Windows.Forms.Label();
            this.errorLabel = new System.Windows.Forms.Label();
            this.includeNotesCheckBox = new System.Windows.Forms.CheckBox();
            this.optionalLabel = new System.Windows.Forms.Label();
            this.notesTxtBox = new System.Windows.Forms.TextBox();
            this.optionalLabel2 = new System.Windows.Forms.Label();
            this.reqInfoLabel = new System.Windows.Forms.Label();
            this.whatsThisGroup.SuspendLayout();
            this.whatsThisLayout.SuspendLayout();
            this.prototypeNotesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusLabel
            // 
            this.StatusLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.StatusLabel.Location = new System.Drawing.Point(0, 58);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(487, 43);
            this.StatusLabel.TabIndex = 2;
            this.StatusLabel.Text = "StatusLabel";
            this.StatusLabel.Click += new System.EventHandler(this.StatusLabelClick);
            // 
            // okBtn
            // 
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.okBtn.Location = new System.Drawing.Point(362, 400);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.TabIndex = 3;
            this.okBtn.Text = "okBtn";
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Click += new System.EventHandler(this.okBtnClick);
            // 
            // cancelBtn
            // 
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.cancelBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cancelBtn.Location = new System.Drawing.Point(440, 400);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.TabIndex = 4;
            this.cancelBtn.Text = "cancelBtn";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtnClick);
            // 
            // whatsThisGroup
            // 
            this.whatsThisGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.whatsThisGroup.Controls.Add(this.reqInfoLabel);
            this.whatsThisGroup.Controls.Add(this.whatsThisLayout);
            this.whatsThisGroup.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.whatsThisGroup.ForeColor = System.Drawing.Color.Black;
            this.whatsThisGroup.Location = new System.Drawing.Point(8, 3);
            this.whatsThisGroup.Name = "whatsThisGroup";
            this.whatsThisGroup.Size = new System.Drawing.Size(512, 391);
            this.whatsThisGroup.TabIndex = 7;
            this.whatsThisGroup.TabStop = false;
            this.whatsThisGroup.Text = "whatsThisGroup";
            this.whatsThisGroup.Enter += new System.EventHandler(this.commentsGroupEnter);
            // 
            // whatsThisLayout
            // 
            this.whatsThisLayout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.whatsThisLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.whatsThisLayout.BackColor = System.Drawing.Color.Transparent;
            this.whatsThisLayout.ColumnCount = 1;
            this.whatsThisLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.whatsThisLayout.Controls.Add(this.prototypeNotesPanel, 0, 1);
            this.whatsThisLayout.Controls.Add(this.notesTxtBox, 0, 3);
            this.whatsThisLayout.Controls.Add(this.optionalLabel, 0, 0);
            this.whatsThisLayout.Controls.Add(this.errorLabel, 0, 2);
            this.whatsThisLayout.Controls.Add(this.optionalLabel2, 0, 4);
            this.whatsThisLayout.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.whatsThisLayout.Location = new System.Drawing.Point(7, 22);
            this.whatsThisLayout.MaximumSize = new System.Drawing.Size(506, 375);
            this.whatsThisLayout.Name = "whatsThisLayout";
            this.whatsThisLayout.RowCount = 6;
            this.whatsThisLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.whatsThisLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.whatsThisLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.whatsThisLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.whatsThisLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.whatsThisLayout.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.whatsThisLayout.Size = new System.Drawing.Size(497, 345);
            this.whatsThisLayout.TabIndex = 9;
            this.whatsThisLayout.Paint += new System.Windows.Forms.PaintEventHandler(this.whatsThisLayoutPaint);
            // 
            // prototypeNotesPanel
            // 
            this.prototypeNotesPanel.Controls.Add(this.emailTxtBox);
            this.prototypeNotesPanel.Controls.Add(this.StatusLabel);
            this.prototypeNotesPanel.Controls.Add(this.emailLabel);
            this.prototypeNotesPanel.Controls.Add(this.includeNotesCheckBox);
            this.prototypeNotesPanel.Location = new System.Drawing.Point(3, 41);
            this.prototypeNotesPanel.Name = "prototypeNotesPanel";
            this.prototypeNotesPanel.Size = new System.Drawing.Size(503, 82);
            this.prototypeNotesPanel.TabIndex = 9;
            // 
            // emailTxtBox
            // 
            this.emailTxtBox.Location = new System.Drawing.Point(132, 4);
            this.emailTxtBox.Name = "emailTxtBox";
            this.emailTxtBox.Size = new System.Drawing.Size(351, 23);
            this.emailTxtBox.TabIndex = 0;
            // 
            // emailLabel
            // 
            this.emailLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.emailLabel.Location = new System.Drawing.Point(-1, 3);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Size = new System.Drawing.Size(144, 23);
            this.emailLabel.TabIndex = 1;
            this.emailLabel.Text = "emailLabel";
            this.emailLabel.Click += new System.EventHandler(this.emailLabelClick);
            // 
            // errorLabel
            // 
            this.errorLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.errorLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.errorLabel.Location = new System.Drawing.Point(3, 126);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(483, 16);
            this.errorLabel.TabIndex = 10;
            this.errorLabel.Text = "errorLabel";
            this.errorLabel.Visible = false;
            this.errorLabel.Click += new System.EventHandler(this.errLabelClick);
            // 
            // includeNotesCheckBox
            // 
            this.includeNotesCheckBox.AutoSize = true;
            this.includeNotesCheckBox.Location = new System.Drawing.Point(3, 28);
            this.includeNotesCheckBox.Name = "includeNotesCheckBox";
            this.includeNotesCheckBox.Size = new System.Drawing.Size(123, 27);
            this.includeNotesCheckBox.TabIndex = 1;
            this.includeNotesCheckBox.Text = "includeNotes";
            this.includeNotesCheckBox.UseVisualStyleBackColor = true;
            this.includeNotesCheckBox.CheckedChanged += new System.EventHandler(this.includeNotesCheckBoxCheckedChanged);
            // 
            // optionalLabel
            // 
            this.optionalLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.optionalLabel.Location = new System.Drawing.Point(3, 0);
            this.optionalLabel.Name = "optionalLabel";
            this.optionalLabel.Size = new System.Drawing.Size(496, 38);
            this.optionalLabel.TabIndex = 12;
            this.optionalLabel.Text = "whatThinkLabel";
            this.optionalLabel.Click += new System.EventHandler(this.label1Click);
            // 
            // notesTxtBox
            // 
            this.notesTxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesTxtBox.Location = new System.Drawing.Point(3, 145);
            this.notesTxtBox.Multiline = true;
            this.notesTxtBox.Name = "notesTxtBox";
            this.notesTxtBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.notesTxtBox.Size = new System.Drawing.Size(503, 164);
            this.notesTxtBox.TabIndex = 2;
            this.notesTxtBox.TextChanged += new System.EventHandler(this.notesTxtBoxTextChanged);
            // 
            // optionalLabel2
            // 
            this.optionalLabel2.Location = new System.Drawing.Point(3, 312);
            this.optionalLabel2.Name = "optionalLabel2";
            this.optionalLabel2.Size = new System.Drawing.Size(494, 33);
            this.optionalLabel2.TabIndex = 10;
            this.optionalLabel2.Text = "whatThinkLabel";
            this.optionalLabel2.Click += new System.EventHandler(this.optionalLabel_Click);
            // 
            // reqInfoLabel
            // 
            this.reqInfoLabel.Location = new System.Drawing.Point(10, 370);
            this.reqInfoLabel.Name = "reqInfoLabel";
            this.reqInfoLabel.Size = new System.Drawing.Size(494, 18);
            this.reqInfoLabel.TabIndex = 11;
            this.reqInfoLabel.Text = "*indicates required information";
            this.reqInfoLabel.Visible = false;
            this.reqInfoLabel.Click += new System.EventHandler(this.reqInfoLabelClick);
            // 
            // UpJ
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(530, 443);
            this.Controls.Add(this.whatsThisGroup);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpJ";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Feedback Form title";
            this.whatsThisGroup.ResumeLayout(false);
            this.whatsThisLayout.ResumeLayout(false);
            this.whatsThisLayout.PerformLayout();
            this.prototypeNotesPanel.ResumeLayout(false);
            this.prototypeNotesPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
