using System;

namespace TeamSystemOutput
{
	public partial class EditExisting : System.Windows.Forms.Form
	{
		//  Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (!(components == null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		//  Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//  NOTE: The following procedure is required by the Windows Form Designer
		//  It can be modified using the Windows Form Designer.  
		//  Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditExisting));
			this.m_HelpButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_ItemLabel = new System.Windows.Forms.Label();
			this.m_WITCombo = new System.Windows.Forms.ComboBox();
			this.m_ProjectLabel = new System.Windows.Forms.Label();
			this.m_TeamServerLabel = new System.Windows.Forms.Label();
			this.m_ServerCombo = new System.Windows.Forms.ComboBox();
			this.m_UpdateButton = new System.Windows.Forms.Button();
			this.m_SearchTxtBox = new System.Windows.Forms.TextBox();
			this.m_ProjectCombo = new System.Windows.Forms.ComboBox();
			this.m_OutputGroupBox = new System.Windows.Forms.GroupBox();
			this.m_WorkItemGroupBox = new System.Windows.Forms.GroupBox();
			this.m_ItemListView = new System.Windows.Forms.ListView();
			this.Id = new System.Windows.Forms.ColumnHeader();
			this.ItemTitle = new System.Windows.Forms.ColumnHeader();
			this.m_WorkItemLabel = new System.Windows.Forms.Label();
			this.m_SearchButton = new System.Windows.Forms.Button();
			this.m_CommentsTxtBox = new System.Windows.Forms.TextBox();
			this.m_FileNameTxtBox = new System.Windows.Forms.TextBox();
			this.m_CommentsLabel = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_fileNameLabel = new System.Windows.Forms.Label();
			this.m_OutputGroupBox.SuspendLayout();
			this.m_WorkItemGroupBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			//
			//m_HelpButton
			//
			this.m_HelpButton.Location = new System.Drawing.Point(257, 402);
			this.m_HelpButton.Name = "m_HelpButton";
			this.m_HelpButton.Size = new System.Drawing.Size(75, 23);
			this.m_HelpButton.TabIndex = 4;
			this.m_HelpButton.Text = "Help";
			this.m_HelpButton.UseVisualStyleBackColor = true;
			this.m_HelpButton.Click += new System.EventHandler(this.HelpBtnClick);
			//
			//m_CancelButton
			//
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.Location = new System.Drawing.Point(178, 401);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 3;
			this.m_CancelButton.Text = "Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			//
			//m_ItemLabel
			//
			this.m_ItemLabel.AutoSize = true;
			this.m_ItemLabel.Location = new System.Drawing.Point(9, 77);
			this.m_ItemLabel.Name = "m_ItemLabel";
			this.m_ItemLabel.Size = new System.Drawing.Size(53, 13);
			this.m_ItemLabel.TabIndex = 8;
			this.m_ItemLabel.Text = "Item type:";
			//
			//m_WITCombo
			//
			this.m_WITCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_WITCombo.FormattingEnabled = true;
			this.m_WITCombo.Location = new System.Drawing.Point(89, 74);
			this.m_WITCombo.Name = "m_WITCombo";
			this.m_WITCombo.Size = new System.Drawing.Size(215, 21);
			this.m_WITCombo.TabIndex = 9;
			this.m_WITCombo.SelectedIndexChanged += new System.EventHandler(this.WitComboSelectedIndexChanged);
			//
			//m_ProjectLabel
			//
			this.m_ProjectLabel.AutoSize = true;
			this.m_ProjectLabel.Location = new System.Drawing.Point(8, 50);
			this.m_ProjectLabel.Name = "m_ProjectLabel";
			this.m_ProjectLabel.Size = new System.Drawing.Size(72, 13);
			this.m_ProjectLabel.TabIndex = 6;
			this.m_ProjectLabel.Text = "Team project:";
			//
			//m_TeamServerLabel
			//
			this.m_TeamServerLabel.AutoSize = true;
			this.m_TeamServerLabel.Location = new System.Drawing.Point(8, 23);
			this.m_TeamServerLabel.Name = "m_TeamServerLabel";
			this.m_TeamServerLabel.Size = new System.Drawing.Size(69, 13);
			this.m_TeamServerLabel.TabIndex = 4;
			this.m_TeamServerLabel.Text = "Team server:";
			//
			//m_ServerCombo
			//
			this.m_ServerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ServerCombo.FormattingEnabled = true;
			this.m_ServerCombo.Location = new System.Drawing.Point(89, 20);
			this.m_ServerCombo.Name = "m_ServerCombo";
			this.m_ServerCombo.Size = new System.Drawing.Size(215, 21);
			this.m_ServerCombo.TabIndex = 5;
			this.m_ServerCombo.SelectedIndexChanged += new System.EventHandler(this.ServerComboSelectedIndexChanged);
			//
			//m_UpdateButton
			//
			this.m_UpdateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_UpdateButton.Enabled = false;
			this.m_UpdateButton.Location = new System.Drawing.Point(99, 401);
			this.m_UpdateButton.Name = "m_UpdateButton";
			this.m_UpdateButton.Size = new System.Drawing.Size(75, 23);
			this.m_UpdateButton.TabIndex = 2;
			this.m_UpdateButton.Text = "Update";
			this.m_UpdateButton.UseVisualStyleBackColor = true;
			this.m_UpdateButton.Click += new System.EventHandler(this.UpdateBtnClick);
			//
			//m_SearchTxtBox
			//
			this.m_SearchTxtBox.Enabled = false;
			this.m_SearchTxtBox.Location = new System.Drawing.Point(107, 22);
			this.m_SearchTxtBox.Name = "m_SearchTxtBox";
			this.m_SearchTxtBox.Size = new System.Drawing.Size(163, 20);
			this.m_SearchTxtBox.TabIndex = 1;
			this.m_SearchTxtBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditExistingKeyUp);
			//
			//m_ProjectCombo
			//
			this.m_ProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_ProjectCombo.FormattingEnabled = true;
			this.m_ProjectCombo.Location = new System.Drawing.Point(89, 47);
			this.m_ProjectCombo.Name = "m_ProjectCombo";
			this.m_ProjectCombo.Size = new System.Drawing.Size(215, 21);
			this.m_ProjectCombo.TabIndex = 7;
			this.m_ProjectCombo.SelectedIndexChanged += new System.EventHandler(this.ProjectComboSelectedIndexChanged);
			//
			//m_OutputGroupBox
			//
			this.m_OutputGroupBox.Controls.Add(this.m_TeamServerLabel);
			this.m_OutputGroupBox.Controls.Add(this.m_ProjectLabel);
			this.m_OutputGroupBox.Controls.Add(this.m_ItemLabel);
			this.m_OutputGroupBox.Controls.Add(this.m_WITCombo);
			this.m_OutputGroupBox.Controls.Add(this.m_ProjectCombo);
			this.m_OutputGroupBox.Controls.Add(this.m_ServerCombo);
			this.m_OutputGroupBox.Location = new System.Drawing.Point(13, 12);
			this.m_OutputGroupBox.Name = "m_OutputGroupBox";
			this.m_OutputGroupBox.Size = new System.Drawing.Size(319, 108);
			this.m_OutputGroupBox.TabIndex = 5;
			this.m_OutputGroupBox.TabStop = false;
			this.m_OutputGroupBox.Text = "Output configuration";
			//
			//m_WorkItemGroupBox
			//
			this.m_WorkItemGroupBox.Controls.Add(this.m_ItemListView);
			this.m_WorkItemGroupBox.Controls.Add(this.m_WorkItemLabel);
			this.m_WorkItemGroupBox.Controls.Add(this.m_SearchTxtBox);
			this.m_WorkItemGroupBox.Controls.Add(this.m_SearchButton);
			this.m_WorkItemGroupBox.Location = new System.Drawing.Point(13, 212);
			this.m_WorkItemGroupBox.Name = "m_WorkItemGroupBox";
			this.m_WorkItemGroupBox.Size = new System.Drawing.Size(319, 182);
			this.m_WorkItemGroupBox.TabIndex = 1;
			this.m_WorkItemGroupBox.TabStop = false;
			this.m_WorkItemGroupBox.Text = "Work item search";
			//
			//m_ItemListView
			//
			this.m_ItemListView.AllowColumnReorder = true;
			this.m_ItemListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.Id,
				this.ItemTitle
			});
			this.m_ItemListView.FullRowSelect = true;
			this.m_ItemListView.Location = new System.Drawing.Point(11, 56);
			this.m_ItemListView.MultiSelect = false;
			this.m_ItemListView.Name = "m_ItemListView";
			this.m_ItemListView.Size = new System.Drawing.Size(293, 117);
			this.m_ItemListView.TabIndex = 3;
			this.m_ItemListView.UseCompatibleStateImageBehavior = false;
			this.m_ItemListView.View = System.Windows.Forms.View.Details;
			this.m_ItemListView.DoubleClick += new System.EventHandler(this.ItemListViewDoubleClick);
			this.m_ItemListView.SelectedIndexChanged += new System.EventHandler(this.ItemListViewSelectedIndexChanged);
			this.m_ItemListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ItemListViewColumnClick);
			this.m_ItemListView.Leave += new System.EventHandler(this.ItemListViewLeave);
			this.m_ItemListView.Click += new System.EventHandler(this.ItemListViewClick);
			//
			//Id
			//
			this.Id.Text = "Id";
			this.Id.Width = 50;
			//
			//ItemTitle
			//
			this.ItemTitle.Text = "Title";
			this.ItemTitle.Width = 239;
			//
			//m_WorkItemLabel
			//
			this.m_WorkItemLabel.AutoSize = true;
			this.m_WorkItemLabel.Location = new System.Drawing.Point(8, 25);
			this.m_WorkItemLabel.Name = "m_WorkItemLabel";
			this.m_WorkItemLabel.Size = new System.Drawing.Size(87, 13);
			this.m_WorkItemLabel.TabIndex = 0;
			this.m_WorkItemLabel.Text = "ID or keyword(s):";
			//
			//m_SearchButton
			//
			this.m_SearchButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_SearchButton.BackgroundImage")));
			this.m_SearchButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.m_SearchButton.Enabled = false;
			this.m_SearchButton.Location = new System.Drawing.Point(279, 19);
			this.m_SearchButton.Name = "m_SearchButton";
			this.m_SearchButton.Size = new System.Drawing.Size(25, 25);
			this.m_SearchButton.TabIndex = 2;
			this.m_SearchButton.UseVisualStyleBackColor = true;
			this.m_SearchButton.Click += new System.EventHandler(this.SearchBtnClick);
			//
			//m_CommentsTxtBox
			//
			this.m_CommentsTxtBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.m_CommentsTxtBox.Location = new System.Drawing.Point(89, 46);
			this.m_CommentsTxtBox.Name = "m_CommentsTxtBox";
			this.m_CommentsTxtBox.Size = new System.Drawing.Size(215, 20);
			this.m_CommentsTxtBox.TabIndex = 43;
			this.m_CommentsTxtBox.Text = "(Optional)";
			this.m_CommentsTxtBox.Click += new System.EventHandler(this.CommentsTxtBoxClick);
			this.m_CommentsTxtBox.Leave += new System.EventHandler(this.CommentsTxtBoxLeave);
			this.m_CommentsTxtBox.TextChanged += new System.EventHandler(this.CommentsTxtBoxTextChanged);
			//
			//m_FileNameTxtBox
			//
			this.m_FileNameTxtBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
			this.m_FileNameTxtBox.Location = new System.Drawing.Point(89, 21);
			this.m_FileNameTxtBox.Name = "m_FileNameTxtBox";
			this.m_FileNameTxtBox.Size = new System.Drawing.Size(215, 20);
			this.m_FileNameTxtBox.TabIndex = 42;
			this.m_FileNameTxtBox.Text = "(Optional)";
			this.m_FileNameTxtBox.Click += new System.EventHandler(this.FileNameTxtBoxClick);
			this.m_FileNameTxtBox.Leave += new System.EventHandler(this.FileNameTxtBoxLeave);
			this.m_FileNameTxtBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FileNameTxtBoxKeyPress);
			this.m_FileNameTxtBox.TextChanged += new System.EventHandler(this.FileNameTxtBoxTextChanged);
			//
			//m_CommentsLabel
			//
			this.m_CommentsLabel.AutoSize = true;
			this.m_CommentsLabel.Location = new System.Drawing.Point(11, 49);
			this.m_CommentsLabel.Name = "m_CommentsLabel";
			this.m_CommentsLabel.Size = new System.Drawing.Size(59, 13);
			this.m_CommentsLabel.TabIndex = 41;
			this.m_CommentsLabel.Text = "Comments:";
			//
			//groupBox1
			//
			this.groupBox1.Controls.Add(this.m_CommentsTxtBox);
			this.groupBox1.Controls.Add(this.m_FileNameTxtBox);
			this.groupBox1.Controls.Add(this.m_CommentsLabel);
			this.groupBox1.Controls.Add(this.m_fileNameLabel);
			this.groupBox1.Location = new System.Drawing.Point(13, 126);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(319, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Attachment information";
			//
			//m_fileNameLabel
			//
			this.m_fileNameLabel.AutoSize = true;
			this.m_fileNameLabel.Location = new System.Drawing.Point(11, 24);
			this.m_fileNameLabel.Name = "m_fileNameLabel";
			this.m_fileNameLabel.Size = new System.Drawing.Size(55, 13);
			this.m_fileNameLabel.TabIndex = 40;
			this.m_fileNameLabel.Text = "File name:";
			//
			//EditExisting
			//
			this.AcceptButton = this.m_UpdateButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(344, 432);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_HelpButton);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_UpdateButton);
			this.Controls.Add(this.m_OutputGroupBox);
			this.Controls.Add(this.m_WorkItemGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditExisting";
			this.Text = "Update Existing Item";
			this.m_OutputGroupBox.ResumeLayout(false);
			this.m_OutputGroupBox.PerformLayout();
			this.m_WorkItemGroupBox.ResumeLayout(false);
			this.m_WorkItemGroupBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			
		}
		private System.Windows.Forms.Button m_HelpButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.Label m_ItemLabel;
		private System.Windows.Forms.ComboBox m_WITCombo;
		private System.Windows.Forms.Label m_ProjectLabel;
		private System.Windows.Forms.Label m_TeamServerLabel;
		private System.Windows.Forms.ComboBox m_ServerCombo;
		private System.Windows.Forms.Button m_UpdateButton;
		private System.Windows.Forms.TextBox m_SearchTxtBox;
		private System.Windows.Forms.ComboBox m_ProjectCombo;
		private System.Windows.Forms.GroupBox m_OutputGroupBox;
		private System.Windows.Forms.GroupBox m_WorkItemGroupBox;
		private System.Windows.Forms.Label m_WorkItemLabel;
		private System.Windows.Forms.Button m_SearchButton;
		private System.Windows.Forms.ListView m_ItemListView;
		private System.Windows.Forms.ColumnHeader Id;
		private System.Windows.Forms.ColumnHeader ItemTitle;
		private System.Windows.Forms.TextBox m_CommentsTxtBox;
		private System.Windows.Forms.TextBox m_FileNameTxtBox;
		private System.Windows.Forms.Label m_CommentsLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label m_fileNameLabel;
	}
}
