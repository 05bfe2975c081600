/*
 * Dialog that gathers a team server, project and work item type, plus an optional attachment file
 * name and comments, and keeps them in the static WIConfig state. ServerSetup fills the server
 * list first. Picking a server loads its projects, picking a project loads its item types, and
 * picking a type records it, with each step delegated to WIConfig. Create copies both text boxes
 * into WIConfig, checks the three combos, then saves the prompt flag and settings to XML before
 * closing with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using TeamSystemOutput;

namespace TeamSystemOutput
{
	public class NewItem : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_HelpButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.CheckBox m_ShowPromptCheckBox;
		private System.Windows.Forms.Label m_ItemLabel;
		private System.Windows.Forms.ComboBox m_WITCombo;
		private System.Windows.Forms.Label m_ProjectLabel;
		private System.Windows.Forms.Label m_ServerLabel;
		private System.Windows.Forms.ComboBox m_ServerCombo;
		private System.Windows.Forms.Button m_CreateButton;
		private System.Windows.Forms.ComboBox m_ProjectCombo;
		private System.Windows.Forms.GroupBox m_OutputGroupBox;
		private System.Windows.Forms.TextBox m_CommentsTxtBox;
        private System.Windows.Forms.TextBox m_FileNameTxtBox;
		private System.Windows.Forms.Label m_CommentsLabel;
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label m_fileNameLabel;
        private ToolTip m_ErrorTip = new ToolTip();

        /// <summary>
        /// Set once the invalid-character balloon is shown, so repeated bad keys don't show it
        /// again; the next accepted key clears it and hides the balloon.
        /// </summary>
        private bool m_bTipActive = false;

		public NewItem()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns PopulateServer's result. The checkbox is set only on success, as the inverse of
		/// mp_PromptAlways, so checked means the flag is stored as false.
		/// </summary>
		public bool ServerSetup()
		{
			if (WIConfig.PopulateServer(m_ServerCombo))
			{
				m_ShowPromptCheckBox.Checked = !WIConfig.mp_PromptAlways;
				return true;
			}

			return false;
		}

		private void ServerComboSelectedIndexChanged(object sender, EventArgs e)
		{
			WIConfig.PopulateProjects( m_WITCombo, m_ProjectCombo, m_ServerCombo );
		}

		private void DbComboSelectedIndexChanged(object sender, EventArgs e)
		{
			WIConfig.PopulateWorkItemTypes( m_ProjectCombo, m_WITCombo );
		}

		private void WitComboSelectedIndexChanged(object sender, EventArgs e)
		{
			WIConfig.HandleWorkItemTypes(m_WITCombo);
		}

		/// <summary>
		/// The dialog is given DialogResult OK only once the choice is complete, so an incomplete
		/// choice leaves it open. The "(Optional)" placeholder text is stored as it stands.
		/// </summary>
		private void CreateBtnClick(object sender, EventArgs e)
		{
			WIConfig.mp_FileName = m_FileNameTxtBox.Text;
			WIConfig.mp_Comments = m_CommentsTxtBox.Text;

			if ( !WIConfig.ValidateConfig(m_ServerCombo, m_ProjectCombo, m_WITCombo))
			{
				return;
			}
			
			// Saved only after validation passes, so a rejected Create leaves the stored prompt
			// flag unchanged.
			WIConfig.mp_PromptAlways = !m_ShowPromptCheckBox.Checked;
			WIConfig.WriteXML();
			this.DialogResult = DialogResult.OK;
		}

		private void HelpBtnClick(object sender, EventArgs e)
		{
			Help.ShowHelp(this.Parent, "Package\\{D904782C-3E1A-4cfc-A68B-D420AF600BCA}\\SnagIt_Team_System_10.chm");
		}

		/// <summary>
		/// A click clears the grey "(Optional)" placeholder and switches to the normal text colour;
		/// real text is left alone.
		/// </summary>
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

        /// <summary>
        /// Each typed character is checked on its own. A forbidden one is swallowed through
        /// e.Handled, and a balloon listing the forbidden characters appears at a fixed point
        /// relative to the form. Backspace and other allowed keys pass and hide the balloon.
        /// </summary>
        private void FileNameTxtBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            if (WIConfig.ValidateFileName(e.KeyChar.ToString()) == false)
            {
                if (m_bTipActive == false)
                {
                    m_ErrorTip.ToolTipIcon = ToolTipIcon.None;
                    m_ErrorTip.IsBalloon = true;
                    String tipStr = "A file name cannot contain any of the following characters:\n\t\\ / : * ? \" < > | ";
                    m_ErrorTip.Show(tipStr, this, 153, 208);
                    m_ErrorTip.Active = true;
                    m_ErrorTip.Show(tipStr, this, 153, 208);
                    m_bTipActive = true;

                    e.Handled = true;
                }
                else
                    e.Handled = true;

                return;
            }
            m_bTipActive = false;
            m_ErrorTip.Hide(this);
        }

		/// <summary>
		/// An emptied box gets the grey placeholder back once focus moves away.
		/// </summary>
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


		/// <summary>
		/// Turns the text dark once real text appears; setting the placeholder itself keeps the
		/// grey colour that Leave applied.
		/// </summary>
		private void FileNameTxtBoxTextChanged(object sender, EventArgs e)
		{
			if (m_FileNameTxtBox.Text != "(Optional)" && m_FileNameTxtBox.Text != "")
			{
				m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
			}
		}

		private void CommentsTxtBoxTextChanged(object sender, EventArgs e)
		{
			if (m_CommentsTxtBox.Text != "(Optional)" && m_CommentsTxtBox.Text != "")
			{
				m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
			}
		}
		/// <summary>
		/// Lays out the controls and wires the handlers; Enter triggers Create through
		/// AcceptButton, and Escape or Cancel closes with DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_HelpButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_ShowPromptCheckBox = new System.Windows.Forms.CheckBox();
			this.m_ItemLabel = new System.Windows.Forms.Label();
			this.m_WITCombo = new System.Windows.Forms.ComboBox();
			this.m_ProjectLabel = new System.Windows.Forms.Label();
			this.m_ServerLabel = new System.Windows.Forms.Label();
			this.m_ServerCombo = new System.Windows.Forms.ComboBox();
			this.m_CreateButton = new System.Windows.Forms.Button();
			this.m_ProjectCombo = new System.Windows.Forms.ComboBox();
			this.m_OutputGroupBox = new System.Windows.Forms.GroupBox();
			this.m_CommentsTxtBox = new System.Windows.Forms.TextBox();
			this.m_FileNameTxtBox = new System.Windows.Forms.TextBox();
			this.m_CommentsLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_fileNameLabel = new System.Windows.Forms.Label();
			this.m_OutputGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			// m_HelpButton
			//
			this.m_HelpButton.Location = new System.Drawing.Point(240, 265);
			this.m_HelpButton.Name = "m_HelpButton";
			this.m_HelpButton.Size = new System.Drawing.Size(75, 23);
			this.m_HelpButton.TabIndex = 8;
			this.m_HelpButton.Text = "&Help";
			this.m_HelpButton.UseVisualStyleBackColor = true;
			this.m_HelpButton.Click += new System.EventHandler(this.HelpBtnClick);
			//
			// m_CancelButton
			//
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(161, 265);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 7;
			this.m_CancelButton.Text = "&Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			//
			// m_ShowPromptCheckBox
			//
			this.m_ShowPromptCheckBox.AutoSize = true;
			this.m_ShowPromptCheckBox.BackColor = System.Drawing.SystemColors.Control;
			this.m_ShowPromptCheckBox.Location = new System.Drawing.Point(13, 232);
			this.m_ShowPromptCheckBox.Name = "m_ShowPromptCheckBox";
			this.m_ShowPromptCheckBox.Size = new System.Drawing.Size(172, 17);
			this.m_ShowPromptCheckBox.TabIndex = 5;
			this.m_ShowPromptCheckBox.Text = "Do not display this dialog again";
			this.m_ShowPromptCheckBox.UseVisualStyleBackColor = false;
			//
			// m_ItemLabel
			//
			this.m_ItemLabel.AutoSize = true;
			this.m_ItemLabel.Location = new System.Drawing.Point(12, 81);
			this.m_ItemLabel.Name = "m_ItemLabel";
			this.m_ItemLabel.Size = new System.Drawing.Size(53, 13);
			this.m_ItemLabel.TabIndex = 38;
			this.m_ItemLabel.Text = "Item type:";
			//
			// m_WITCombo
			//
			this.m_WITCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_WITCombo.FormattingEnabled = true;
			this.m_WITCombo.Location = new System.Drawing.Point(101, 90);
			this.m_WITCombo.Name = "m_WITCombo";
			this.m_WITCombo.Size = new System.Drawing.Size(203, 21);
			this.m_WITCombo.TabIndex = 3;
			this.m_WITCombo.SelectedIndexChanged += new System.EventHandler(this.WitComboSelectedIndexChanged);
			//
			// m_ProjectLabel
			//
			this.m_ProjectLabel.AutoSize = true;
			this.m_ProjectLabel.Location = new System.Drawing.Point(12, 54);
			this.m_ProjectLabel.Name = "m_ProjectLabel";
			this.m_ProjectLabel.Size = new System.Drawing.Size(72, 13);
			this.m_ProjectLabel.TabIndex = 1;
			this.m_ProjectLabel.Text = "Team project:";
			//
			// m_ServerLabel
			//
			this.m_ServerLabel.AutoSize = true;
			this.m_ServerLabel.Location = new System.Drawing.Point(12, 27);
			this.m_ServerLabel.Name = "m_ServerLabel";
			this.m_ServerLabel.Size = new System.Drawing.Size(69, 13);
			this.m_ServerLabel.TabIndex = 0;
			this.m_ServerLabel.Text = "Team server:";
			//
			// m_ServerCombo
			//
			this.m_ServerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ServerCombo.FormattingEnabled = true;
			this.m_ServerCombo.Location = new System.Drawing.Point(101, 36);
			this.m_ServerCombo.Name = "m_ServerCombo";
			this.m_ServerCombo.Size = new System.Drawing.Size(203, 21);
			this.m_ServerCombo.TabIndex = 1;
			this.m_ServerCombo.SelectedIndexChanged += new System.EventHandler(this.ServerComboSelectedIndexChanged);
			//
			// m_CreateButton
			//
			this.m_CreateButton.Location = new System.Drawing.Point(82, 265);
			this.m_CreateButton.Name = "m_CreateButton";
			this.m_CreateButton.Size = new System.Drawing.Size(75, 23);
			this.m_CreateButton.TabIndex = 6;
			this.m_CreateButton.Text = "C&reate";
			this.m_CreateButton.UseVisualStyleBackColor = true;
			this.m_CreateButton.Click += new System.EventHandler(this.CreateBtnClick);
			//
			// m_ProjectCombo
			//
			this.m_ProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ProjectCombo.FormattingEnabled = true;
			this.m_ProjectCombo.Location = new System.Drawing.Point(101, 63);
			this.m_ProjectCombo.Name = "m_ProjectCombo";
			this.m_ProjectCombo.Size = new System.Drawing.Size(203, 21);
			this.m_ProjectCombo.TabIndex = 2;
			this.m_ProjectCombo.SelectedIndexChanged += new System.EventHandler(this.DbComboSelectedIndexChanged);
			//
			// m_OutputGroupBox
			//
			this.m_OutputGroupBox.Controls.Add(this.m_ItemLabel);
			this.m_OutputGroupBox.Controls.Add(this.m_ProjectLabel);
			this.m_OutputGroupBox.Controls.Add(this.m_ServerLabel);
			this.m_OutputGroupBox.Location = new System.Drawing.Point(11, 12);
			this.m_OutputGroupBox.Name = "m_OutputGroupBox";
			this.m_OutputGroupBox.Size = new System.Drawing.Size(304, 115);
			this.m_OutputGroupBox.TabIndex = 0;
			this.m_OutputGroupBox.TabStop = false;
			this.m_OutputGroupBox.Text = "Output configuration";
			//
			// m_CommentsTxtBox
			//
			this.m_CommentsTxtBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.m_CommentsTxtBox.Location = new System.Drawing.Point(89, 43);
			this.m_CommentsTxtBox.Name = "m_CommentsTxtBox";
			this.m_CommentsTxtBox.Size = new System.Drawing.Size(202, 20);
			this.m_CommentsTxtBox.TabIndex = 43;
			this.m_CommentsTxtBox.Text = "(Optional)";
			this.m_CommentsTxtBox.Click += new System.EventHandler(this.CommentsTxtBoxClick);
			this.m_CommentsTxtBox.Leave += new System.EventHandler(this.CommentsTxtBoxLeave);
			this.m_CommentsTxtBox.TextChanged += new System.EventHandler(this.CommentsTxtBoxTextChanged);
			//
			// m_FileNameTxtBox
			//
			this.m_FileNameTxtBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.m_FileNameTxtBox.Location = new System.Drawing.Point(89, 18);
			this.m_FileNameTxtBox.Name = "m_FileNameTxtBox";
			this.m_FileNameTxtBox.Size = new System.Drawing.Size(202, 20);
			this.m_FileNameTxtBox.TabIndex = 42;
			this.m_FileNameTxtBox.Text = "(Optional)";
			this.m_FileNameTxtBox.Click += new System.EventHandler(this.FileNameTxtBoxClick);
			this.m_FileNameTxtBox.Leave += new System.EventHandler(this.FileNameTxtBoxLeave);
			this.m_FileNameTxtBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FileNameTxtBoxKeyPress);
			this.m_FileNameTxtBox.TextChanged += new System.EventHandler(this.FileNameTxtBoxTextChanged);
			//
			// m_CommentsLabel
			//
			this.m_CommentsLabel.AutoSize = true;
			this.m_CommentsLabel.Location = new System.Drawing.Point(11, 46);
			this.m_CommentsLabel.Name = "m_CommentsLabel";
			this.m_CommentsLabel.Size = new System.Drawing.Size(59, 13);
			this.m_CommentsLabel.TabIndex = 41;
			this.m_CommentsLabel.Text = "Comments:";
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.m_CommentsTxtBox);
			this.groupBox1.Controls.Add(this.m_FileNameTxtBox);
			this.groupBox1.Controls.Add(this.m_CommentsLabel);
			this.groupBox1.Controls.Add(this.m_fileNameLabel);
			this.groupBox1.Location = new System.Drawing.Point(13, 137);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(302, 80);
			this.groupBox1.TabIndex = 4;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Attachment information";
			//
			// m_fileNameLabel
			//
			this.m_fileNameLabel.AutoSize = true;
			this.m_fileNameLabel.Location = new System.Drawing.Point(11, 21);
			this.m_fileNameLabel.Name = "m_fileNameLabel";
			this.m_fileNameLabel.Size = new System.Drawing.Size(55, 13);
			this.m_fileNameLabel.TabIndex = 40;
			this.m_fileNameLabel.Text = "File name:";
			//
			// NewItem
			//
			this.AcceptButton = this.m_CreateButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(325, 297);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_HelpButton);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_ShowPromptCheckBox);
			this.Controls.Add(this.m_WITCombo);
			this.Controls.Add(this.m_ServerCombo);
			this.Controls.Add(this.m_CreateButton);
			this.Controls.Add(this.m_ProjectCombo);
			this.Controls.Add(this.m_OutputGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewItem";
			this.Text = "Create New Item";
			this.m_OutputGroupBox.ResumeLayout(false);
			this.m_OutputGroupBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
