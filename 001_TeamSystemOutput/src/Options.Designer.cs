using System;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;

namespace TeamSystemOutput
{
    public class Options : Form
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_HelpButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ShowPromptCheckBox = new System.Windows.Forms.CheckBox();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_ItemLabel = new System.Windows.Forms.Label();
            this.m_WITCombo = new System.Windows.Forms.ComboBox();
            this.m_ProjectLabel = new System.Windows.Forms.Label();
            this.m_ServerLabel = new System.Windows.Forms.Label();
            this.m_ServerCombo = new System.Windows.Forms.ComboBox();
            this.m_ProjectCombo = new System.Windows.Forms.ComboBox();
            this.m_OutputGroupBox = new System.Windows.Forms.GroupBox();
            this.m_OutputGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // m_HelpButton
            //
            this.m_HelpButton.Location = new System.Drawing.Point(179, 174);
            this.m_HelpButton.Name = "m_HelpButton";
            this.m_HelpButton.Size = new System.Drawing.Size(75, 23);
            this.m_HelpButton.TabIndex = 7;
            this.m_HelpButton.Text = "&Help";
            this.m_HelpButton.UseVisualStyleBackColor = true;
            this.m_HelpButton.Click += new System.EventHandler(this.HelpButtonClick);
            //
            // m_CancelButton
            //
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(100, 174);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            //
            // m_ShowPromptCheckBox
            //
            this.m_ShowPromptCheckBox.AutoSize = true;
            this.m_ShowPromptCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this.m_ShowPromptCheckBox.Location = new System.Drawing.Point(15, 144);
            this.m_ShowPromptCheckBox.Name = "m_ShowPromptCheckBox";
            this.m_ShowPromptCheckBox.Size = new System.Drawing.Size(191, 17);
            this.m_ShowPromptCheckBox.TabIndex = 4;
            this.m_ShowPromptCheckBox.Text = "Always ask for configuration details";
            this.m_ShowPromptCheckBox.UseVisualStyleBackColor = false;
            //
            // m_OkButton
            //
            this.m_OkButton.Location = new System.Drawing.Point(21, 174);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 5;
            this.m_OkButton.Text = "&OK";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.OkButtonClick);
            //
            // m_ItemLabel
            //
            this.m_ItemLabel.AutoSize = true;
            this.m_ItemLabel.Location = new System.Drawing.Point(12, 82);
            this.m_ItemLabel.Name = "m_ItemLabel";
            this.m_ItemLabel.Size = new System.Drawing.Size(53, 13);
            this.m_ItemLabel.TabIndex = 45;
            this.m_ItemLabel.Text = "Item type:";
            //
            // m_WITCombo
            //
            this.m_WITCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_WITCombo.FormattingEnabled = true;
            this.m_WITCombo.Location = new System.Drawing.Point(102, 91);
            this.m_WITCombo.Name = "m_WITCombo";
            this.m_WITCombo.Size = new System.Drawing.Size(136, 21);
            this.m_WITCombo.TabIndex = 3;
            this.m_WITCombo.SelectedIndexChanged += new System.EventHandler(this.WITComboSelectedIndexChanged);
            //
            // m_ProjectLabel
            //
            this.m_ProjectLabel.AutoSize = true;
            this.m_ProjectLabel.Location = new System.Drawing.Point(12, 54);
            this.m_ProjectLabel.Name = "m_ProjectLabel";
            this.m_ProjectLabel.Size = new System.Drawing.Size(72, 13);
            this.m_ProjectLabel.TabIndex = 44;
            this.m_ProjectLabel.Text = "Team project:";
            //
            // m_ServerLabel
            //
            this.m_ServerLabel.AutoSize = true;
            this.m_ServerLabel.Location = new System.Drawing.Point(12, 26);
            this.m_ServerLabel.Name = "m_ServerLabel";
            this.m_ServerLabel.Size = new System.Drawing.Size(69, 13);
            this.m_ServerLabel.TabIndex = 43;
            this.m_ServerLabel.Text = "Team server:";
            //
            // m_ServerCombo
            //
            this.m_ServerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ServerCombo.FormattingEnabled = true;
            this.m_ServerCombo.Location = new System.Drawing.Point(102, 35);
            this.m_ServerCombo.Name = "m_ServerCombo";
            this.m_ServerCombo.Size = new System.Drawing.Size(136, 21);
            this.m_ServerCombo.TabIndex = 1;
            this.m_ServerCombo.SelectedIndexChanged += new System.EventHandler(this.ServerComboSelectedIndexChanged);
            //
            // m_ProjectCombo
            //
            this.m_ProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ProjectCombo.FormattingEnabled = true;
            this.m_ProjectCombo.Location = new System.Drawing.Point(102, 63);
            this.m_ProjectCombo.Name = "m_ProjectCombo";
            this.m_ProjectCombo.Size = new System.Drawing.Size(136, 21);
            this.m_ProjectCombo.TabIndex = 2;
            this.m_ProjectCombo.SelectedIndexChanged += new System.EventHandler(this.ProjectComboSelectedIndexChanged);
            //
            // m_OutputGroupBox
            //
            this.m_OutputGroupBox.Controls.Add(this.m_ItemLabel);
            this.m_OutputGroupBox.Controls.Add(this.m_ServerLabel);
            this.m_OutputGroupBox.Controls.Add(this.m_ProjectLabel);
            this.m_OutputGroupBox.Location = new System.Drawing.Point(11, 12);
            this.m_OutputGroupBox.Name = "m_OutputGroupBox";
            this.m_OutputGroupBox.Size = new System.Drawing.Size(241, 118);
            this.m_OutputGroupBox.TabIndex = 0;
            this.m_OutputGroupBox.TabStop = false;
            this.m_OutputGroupBox.Text = "Output configuration";
            //
            // Options
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(264, 206);
            this.Controls.Add(this.m_WITCombo);
            this.Controls.Add(this.m_ServerCombo);
            this.Controls.Add(this.m_ProjectCombo);
            this.Controls.Add(this.m_OutputGroupBox);
            this.Controls.Add(this.m_HelpButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_ShowPromptCheckBox);
            this.Controls.Add(this.m_OkButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Team System Options";
            this.m_OutputGroupBox.ResumeLayout(false);
            this.m_OutputGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private string m_dirPackage = "";
        public Options(string dirPackage)
        {
            m_dirPackage = dirPackage;
            InitializeComponent();
            WIConfig.ReadXML();
        }

        public bool ServerSetup()
        {
            if (WIConfig.PopulateServer(this.m_ServerCombo))
            {
                this.m_ShowPromptCheckBox.Checked = WIConfig.mp_PromptAlways;
                return true;
            }
            else
                return false;
        }

        public void ServerComboSelectedIndexChanged(object sender, EventArgs e)
        {
            WIConfig.PopulateProjects(m_WITCombo, m_ProjectCombo, m_ServerCombo);
        }

        private void ProjectComboSelectedIndexChanged(object sender, EventArgs e)
        {
            WIConfig.PopulateWorkItemTypes(m_ProjectCombo, m_WITCombo);
        }

        private void WITComboSelectedIndexChanged(object sender, EventArgs e)
        {
            WIConfig.HandleWorkItemTypes(m_WITCombo);
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            if (WIConfig.ValidateConfig(m_ServerCombo, m_ProjectCombo, m_WITCombo) == false)
            {
                return;
            }

            WIConfig.mp_PromptAlways = m_ShowPromptCheckBox.Checked;
            WIConfig.WriteXML();
            DialogResult = DialogResult.OK;
        }

        private void HelpButtonClick(object sender, EventArgs e)
        {
            Help.ShowHelp(this.Parent, this.m_dirPackage + "\\SnagIt_Team_System_10.chm");
        }

        private Button m_HelpButton;
        private Button m_CancelButton;
        private CheckBox m_ShowPromptCheckBox;
        private Button m_OkButton;
        private Label m_ItemLabel;
        private ComboBox m_WITCombo;
        private Label m_ProjectLabel;
        private Label m_ServerLabel;
        private ComboBox m_ServerCombo;
        private ComboBox m_ProjectCombo;
        private GroupBox m_OutputGroupBox;
    }
}
