#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace TeamSystemOutput
{
    /// <summary>
    ///     Class to create the form for specifying configuration.
    /// </summary>
    public class NewItem : Form
    {
        private bool m_bTipActive;
        private TextBox m_FileNameTxtBox;
        private Label m_fileNameLabel;
        private TextBox m_CommentsTxtBox;
        private Button m_CancelButton;
        private CheckBox m_ShowPromptCheckBox;
        private Label m_ItemLabel;
        private ComboBox m_WITCombo;
        private Label m_ProjectLabel;
        private Label m_ServerLabel;
        private ComboBox m_ServerCombo;
        private Button m_CreateButton;
        private ComboBox m_ProjectCombo;
        private GroupBox m_OutputGroupBox;
        private Label m_CommentsLabel;
        private GroupBox groupBox1;
        private readonly ToolTip m_ErrorTip = new ToolTip();
        private IContainer components;

        public NewItem()
        {
            InitializeComponent();                  // MUST be first
        }

        // utility method

        public bool ServerSetup(IList<string> serverUris)
        {
            // if connection error or nothing in this database
            if (WIConfig.PopulateServer(m_ServerCombo, serverUris))
            {
                m_ShowPromptCheckBox.Checked = !WIConfig.mp_PromptAlways;
                return true;
            }

            return false;
        }

        private void ServerComboSelectedIndexChanged(object sender, EventArgs e)
        {
            WIConfig.PopulateProjects(m_WITCombo, m_ProjectCombo, m_ServerCombo);
        }

        private void DbComboSelectedIndexChanged(object sender, EventArgs e)
        {
            // populate the combo boxes according to the user
            WIConfig.PopulateWorkItemTypes(m_ProjectCombo, m_WITCombo);
        }

        private void WitComboSelectedIndexChanged(object sender, EventArgs e)
        {
            // depending on which work item type is selected,
            // disable or enable the outputTable combo boxes
            WIConfig.HandleWorkItemTypes(m_WITCombo);
        }

        // evaluates each control; checks for null values, disables and enables outputTable listbox,
        // and and for an ok button to enable after all of the comboboxes have values in them
        private void CreateBtnClick(object sender, EventArgs e)
        {
            WIConfig.mp_FileName = m_FileNameTxtBox.Text;
            WIConfig.mp_Comments = m_CommentsTxtBox.Text;

            if (!WIConfig.ValidateConfig(m_ServerCombo, m_ProjectCombo, m_WITCombo)) 
            {
                // the user still needs to configure something, don't allow them to close 
                DialogResult = DialogResult.None;
                return;
            }

            WIConfig.mp_PromptAlways = !m_ShowPromptCheckBox.Checked;
            WIConfig.WriteXML();
        }

        private void FileNameTxtBoxClick(object sender, EventArgs e)
        {
            if (m_FileNameTxtBox.Text == "(Optional)")
            {
                m_FileNameTxtBox.Clear();
                m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
            }
        }

        private void CommentsTxtBoxClick(object sender, EventArgs e)
        {
            if (m_CommentsTxtBox.Text == "(Optional)")
            {
                m_CommentsTxtBox.Clear();
                m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
            }
        }

        private void FileNameTxtBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (WIConfig.ValidateFileName(e.KeyChar.ToString()) == false)
            {
                if (m_bTipActive == false)
                {
                    // NOTHING currently works in making the tooltip BALLON style
                    m_ErrorTip.ToolTipIcon = ToolTipIcon.None;
                    m_ErrorTip.IsBalloon = true;
                    m_ErrorTip.Show("A file name cannot contain any of the following characters:\n\t"
                                    + @"\ / : * ? "" < > | ", this, 153, 208);
                    m_ErrorTip.Active = true;
                    // and for some reason, it NEEDS to be shown twice!!
                    m_ErrorTip.Show("A file name cannot contain any of the following characters:\n\t"
                                    + @"\ / : * ? "" < > | ", this, 153, 208);
                    // so we can hide it
                    m_bTipActive = true;
                    e.Handled = true;
                }
                else
                    e.Handled = true;

                return;
            }

            // a valid key was entered, but we need to hide the old tooltip, so reset the bool var and hide the tip
            m_bTipActive = false;
            m_ErrorTip.Hide(this);
        }

        private void FileNameTxtBoxLeave(object sender, EventArgs e)
        {
            if (m_FileNameTxtBox.Text == "")
            {
                m_FileNameTxtBox.ForeColor = SystemColors.InactiveCaption;
                m_FileNameTxtBox.Text = "(Optional)";
            }
        }

        private void CommentsTxtBoxLeave(object sender, EventArgs e)
        {
            if (m_CommentsTxtBox.Text == "")
            {
                m_CommentsTxtBox.ForeColor = SystemColors.InactiveCaption;
                m_CommentsTxtBox.Text = "(Optional)";
            }
        }

        private void FileNameTxtBoxTextChanged(object sender, EventArgs e)
        {
            if ((m_FileNameTxtBox.Text != "(Optional)") && (m_FileNameTxtBox.Text != ""))
                m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
        }

        private void CommentsTxtBoxTextChanged(object sender, EventArgs e)
        {
            if ((m_CommentsTxtBox.Text != "(Optional)") && (m_CommentsTxtBox.Text != ""))
                m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
        }



        #region Stuff for the Windows Forms Designer

        // Clean up any resources being used (FOR the Windows Forms Designer).
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    
        // NOTE: The following procedure is required by the Windows Forms Designer.
        // DO NOT EDIT the method below using the code editor, only with the Designer.
        private void InitializeComponent()
        {
            m_CancelButton = new Button();
            m_ShowPromptCheckBox = new CheckBox();
            m_ItemLabel = new Label();
            m_WITCombo = new ComboBox();
            m_ProjectLabel = new Label();
            m_ServerLabel = new Label();
            m_ServerCombo = new ComboBox();
            m_CreateButton = new Button();
            m_ProjectCombo = new ComboBox();
            m_OutputGroupBox = new GroupBox();
            m_CommentsTxtBox = new TextBox();
            m_FileNameTxtBox = new TextBox();
            m_CommentsLabel = new Label();
            groupBox1 = new GroupBox();
            m_fileNameLabel = new Label();
            m_OutputGroupBox.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // cancelButton
            // 
            m_CancelButton.DialogResult = DialogResult.Cancel;
            m_CancelButton.Location = new System.Drawing.Point(240, 265);
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.Size = new System.Drawing.Size(75, 23);
            m_CancelButton.TabIndex = 10;
            m_CancelButton.Text = "&Cancel";
            m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // showPromptCheckBox
            // 
            m_ShowPromptCheckBox.AutoSize = true;
            m_ShowPromptCheckBox.BackColor = SystemColors.Control;
            m_ShowPromptCheckBox.Location = new System.Drawing.Point(13, 232);
            m_ShowPromptCheckBox.Name = "m_ShowPromptCheckBox";
            m_ShowPromptCheckBox.Size = new System.Drawing.Size(172, 17);
            m_ShowPromptCheckBox.TabIndex = 8;
            m_ShowPromptCheckBox.Text = "&Do not display this dialog again";
            m_ShowPromptCheckBox.UseVisualStyleBackColor = false;
            // 
            // itemBox
            // 
            m_ItemLabel.AutoSize = true;
            m_ItemLabel.Location = new System.Drawing.Point(12, 81);
            m_ItemLabel.Name = "m_ItemLabel";
            m_ItemLabel.Size = new System.Drawing.Size(53, 13);
            m_ItemLabel.TabIndex = 38;
            m_ItemLabel.Text = "Item type:";
            // 
            // witCombo
            // 
            m_WITCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_WITCombo.FormattingEnabled = true;
            m_WITCombo.Location = new System.Drawing.Point(101, 90);
            m_WITCombo.Name = "m_WITCombo";
            m_WITCombo.Size = new System.Drawing.Size(203, 21);
            m_WITCombo.TabIndex = 3;
            m_WITCombo.SelectedIndexChanged += new EventHandler(WitComboSelectedIndexChanged);
            // 
            // projectBox
            // 
            m_ProjectLabel.AutoSize = true;
            m_ProjectLabel.Location = new System.Drawing.Point(12, 54);
            m_ProjectLabel.Name = "m_ProjectLabel";
            m_ProjectLabel.Size = new System.Drawing.Size(72, 13);
            m_ProjectLabel.TabIndex = 1;
            m_ProjectLabel.Text = "Team project:";
            // 
            // serverBox
            // 
            m_ServerLabel.AutoSize = true;
            m_ServerLabel.Location = new System.Drawing.Point(12, 27);
            m_ServerLabel.Name = "m_ServerLabel";
            m_ServerLabel.Size = new System.Drawing.Size(69, 13);
            m_ServerLabel.TabIndex = 0;
            m_ServerLabel.Text = "Team server:";
            // 
            // serverCombo
            // 
            m_ServerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ServerCombo.FormattingEnabled = true;
            m_ServerCombo.Location = new System.Drawing.Point(101, 36);
            m_ServerCombo.Name = "m_ServerCombo";
            m_ServerCombo.Size = new System.Drawing.Size(203, 21);
            m_ServerCombo.TabIndex = 1;
            m_ServerCombo.SelectedIndexChanged += new EventHandler(ServerComboSelectedIndexChanged);
            // 
            // okButton
            // 
            m_CreateButton.DialogResult = DialogResult.OK;
            m_CreateButton.Location = new System.Drawing.Point(159, 265);
            m_CreateButton.Name = "m_CreateButton";
            m_CreateButton.Size = new System.Drawing.Size(75, 23);
            m_CreateButton.TabIndex = 9;
            m_CreateButton.Text = "C&reate";
            m_CreateButton.UseVisualStyleBackColor = true;
            m_CreateButton.Click += new EventHandler(CreateBtnClick);
            // 
            // projectCombo
            // 
            m_ProjectCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ProjectCombo.FormattingEnabled = true;
            m_ProjectCombo.Location = new System.Drawing.Point(101, 63);
            m_ProjectCombo.Name = "m_ProjectCombo";
            m_ProjectCombo.Size = new System.Drawing.Size(203, 21);
            m_ProjectCombo.TabIndex = 2;
            m_ProjectCombo.SelectedIndexChanged += new EventHandler(DbComboSelectedIndexChanged);
            // 
            // groupBox2
            // 
            m_OutputGroupBox.Controls.Add(m_ItemLabel);
            m_OutputGroupBox.Controls.Add(m_ProjectLabel);
            m_OutputGroupBox.Controls.Add(m_ServerLabel);
            m_OutputGroupBox.Location = new System.Drawing.Point(11, 12);
            m_OutputGroupBox.Name = "m_OutputGroupBox";
            m_OutputGroupBox.Size = new System.Drawing.Size(304, 115);
            m_OutputGroupBox.TabIndex = 0;
            m_OutputGroupBox.TabStop = false;
            m_OutputGroupBox.Text = "Output configuration";
            // 
            // commentsTxtBox
            // 
            m_CommentsTxtBox.ForeColor = SystemColors.InactiveCaption;
            m_CommentsTxtBox.Location = new System.Drawing.Point(89, 43);
            m_CommentsTxtBox.Name = "m_CommentsTxtBox";
            m_CommentsTxtBox.Size = new System.Drawing.Size(202, 20);
            m_CommentsTxtBox.TabIndex = 7;
            m_CommentsTxtBox.Text = "(Optional)";
            m_CommentsTxtBox.Click += new EventHandler(CommentsTxtBoxClick);
            m_CommentsTxtBox.TextChanged += new EventHandler(CommentsTxtBoxTextChanged);
            m_CommentsTxtBox.Leave += new EventHandler(CommentsTxtBoxLeave);
            // 
            // fileNameTxtBox
            // 
            m_FileNameTxtBox.ForeColor = SystemColors.InactiveCaption;
            m_FileNameTxtBox.Location = new System.Drawing.Point(89, 18);
            m_FileNameTxtBox.Name = "m_FileNameTxtBox";
            m_FileNameTxtBox.Size = new System.Drawing.Size(202, 20);
            m_FileNameTxtBox.TabIndex = 5;
            m_FileNameTxtBox.Text = "(Optional)";
            m_FileNameTxtBox.Click += new EventHandler(FileNameTxtBoxClick);
            m_FileNameTxtBox.TextChanged += new EventHandler(FileNameTxtBoxTextChanged);
            m_FileNameTxtBox.KeyPress += new KeyPressEventHandler(FileNameTxtBoxKeyPress);
            m_FileNameTxtBox.Leave += new EventHandler(FileNameTxtBoxLeave);
            // 
            // commentsLabel
            // 
            m_CommentsLabel.AutoSize = true;
            m_CommentsLabel.Location = new System.Drawing.Point(11, 46);
            m_CommentsLabel.Name = "m_CommentsLabel";
            m_CommentsLabel.Size = new System.Drawing.Size(59, 13);
            m_CommentsLabel.TabIndex = 6;
            m_CommentsLabel.Text = "&Comments:";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(m_CommentsTxtBox);
            groupBox1.Controls.Add(m_FileNameTxtBox);
            groupBox1.Controls.Add(m_CommentsLabel);
            groupBox1.Controls.Add(m_fileNameLabel);
            groupBox1.Location = new System.Drawing.Point(13, 137);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(302, 80);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Attachment information";
            // 
            // fileNameLabel
            // 
            m_fileNameLabel.AutoSize = true;
            m_fileNameLabel.Location = new System.Drawing.Point(11, 21);
            m_fileNameLabel.Name = "m_fileNameLabel";
            m_fileNameLabel.Size = new System.Drawing.Size(55, 13);
            m_fileNameLabel.TabIndex = 4;
            m_fileNameLabel.Text = "&File name:";
            // 
            // NewItem
            // 
            AcceptButton = m_CreateButton;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_CancelButton;
            ClientSize = new System.Drawing.Size(325, 297);
            Controls.Add(groupBox1);
            Controls.Add(m_CancelButton);
            Controls.Add(m_ShowPromptCheckBox);
            Controls.Add(m_WITCombo);
            Controls.Add(m_ServerCombo);
            Controls.Add(m_CreateButton);
            Controls.Add(m_ProjectCombo);
            Controls.Add(m_OutputGroupBox);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "NewItem";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Create New Item";
            TopMost = true;
            m_OutputGroupBox.ResumeLayout(false);
            m_OutputGroupBox.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
