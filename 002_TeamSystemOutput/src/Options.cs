#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace TeamSystemOutput
{
    public class Options : Form
    {
        private string m_dirPackage = "";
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

        public Options(string dirPackage)
        {
            m_dirPackage = dirPackage;
            InitializeComponent();                                 // MUST be first
            WIConfig.ReadXML();
        }

        // utility method
        public bool ServerSetup(IList<string> serverUris)
        {
            // if connection error or nothing in this database
            if (WIConfig.PopulateServer(m_ServerCombo, serverUris))
            {
                m_ShowPromptCheckBox.Checked = WIConfig.mp_PromptAlways;
                return true;
            }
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

        // evaluates each control; checks for null values, disables and enables outputTable listbox,
        // and and for an ok button to enable after all of the comboboxes have values in them
        private void OkButtonClick(object sender, EventArgs e)
        {
            if (!WIConfig.ValidateConfig(m_ServerCombo,m_ProjectCombo,m_WITCombo)) 
            {
                // the user still needs to configure something, don't allow them to close 
                DialogResult = DialogResult.None;
                return;
            }

            // setup some values, and write 'em out to the file
            WIConfig.mp_PromptAlways = m_ShowPromptCheckBox.Checked;
            WIConfig.WriteXML();
        }

        private System.ComponentModel.IContainer components;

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
            m_OkButton = new Button();
            m_ItemLabel = new Label();
            m_WITCombo = new ComboBox();
            m_ProjectLabel = new Label();
            m_ServerLabel = new Label();
            m_ServerCombo = new ComboBox();
            m_ProjectCombo = new ComboBox();
            m_OutputGroupBox = new GroupBox();
            m_OutputGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // cancelButton
            // 
            m_CancelButton.DialogResult = DialogResult.Cancel;
            m_CancelButton.Location = new System.Drawing.Point(177, 174);
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.Size = new System.Drawing.Size(75, 23);
            m_CancelButton.TabIndex = 6;
            m_CancelButton.Text = "&Cancel";
            m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // showPromptCheckBox
            // 
            m_ShowPromptCheckBox.AutoSize = true;
            m_ShowPromptCheckBox.BackColor = SystemColors.Control;
            m_ShowPromptCheckBox.Location = new System.Drawing.Point(15, 144);
            m_ShowPromptCheckBox.Name = "m_ShowPromptCheckBox";
            m_ShowPromptCheckBox.Size = new System.Drawing.Size(191, 17);
            m_ShowPromptCheckBox.TabIndex = 4;
            m_ShowPromptCheckBox.Text = "Always ask for configuration details";
            m_ShowPromptCheckBox.UseVisualStyleBackColor = false;
            // 
            // okButton
            // 
            m_OkButton.DialogResult = DialogResult.OK;
            m_OkButton.Location = new System.Drawing.Point(96, 174);
            m_OkButton.Name = "m_OkButton";
            m_OkButton.Size = new System.Drawing.Size(75, 23);
            m_OkButton.TabIndex = 5;
            m_OkButton.Text = "&OK";
            m_OkButton.UseVisualStyleBackColor = true;
            m_OkButton.Click += new EventHandler(OkButtonClick);
            // 
            // itemBox
            // 
            m_ItemLabel.AutoSize = true;
            m_ItemLabel.Location = new System.Drawing.Point(12, 82);
            m_ItemLabel.Name = "m_ItemLabel";
            m_ItemLabel.Size = new System.Drawing.Size(53, 13);
            m_ItemLabel.TabIndex = 45;
            m_ItemLabel.Text = "Item type:";
            // 
            // witCombo
            // 
            m_WITCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_WITCombo.FormattingEnabled = true;
            m_WITCombo.Location = new System.Drawing.Point(102, 91);
            m_WITCombo.Name = "m_WITCombo";
            m_WITCombo.Size = new System.Drawing.Size(136, 21);
            m_WITCombo.TabIndex = 3;
            m_WITCombo.SelectedIndexChanged += new EventHandler(WITComboSelectedIndexChanged);
            // 
            // projectBox
            // 
            m_ProjectLabel.AutoSize = true;
            m_ProjectLabel.Location = new System.Drawing.Point(12, 54);
            m_ProjectLabel.Name = "m_ProjectLabel";
            m_ProjectLabel.Size = new System.Drawing.Size(72, 13);
            m_ProjectLabel.TabIndex = 44;
            m_ProjectLabel.Text = "Team project:";
            // 
            // serverBox
            // 
            m_ServerLabel.AutoSize = true;
            m_ServerLabel.Location = new System.Drawing.Point(12, 26);
            m_ServerLabel.Name = "m_ServerLabel";
            m_ServerLabel.Size = new System.Drawing.Size(69, 13);
            m_ServerLabel.TabIndex = 43;
            m_ServerLabel.Text = "Team server:";
            // 
            // serverCombo
            // 
            m_ServerCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ServerCombo.FormattingEnabled = true;
            m_ServerCombo.Location = new System.Drawing.Point(102, 35);
            m_ServerCombo.Name = "m_ServerCombo";
            m_ServerCombo.Size = new System.Drawing.Size(136, 21);
            m_ServerCombo.TabIndex = 1;
            m_ServerCombo.SelectedIndexChanged += new EventHandler(ServerComboSelectedIndexChanged);
            // 
            // projectCombo
            // 
            m_ProjectCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_ProjectCombo.FormattingEnabled = true;
            m_ProjectCombo.Location = new System.Drawing.Point(102, 63);
            m_ProjectCombo.Name = "m_ProjectCombo";
            m_ProjectCombo.Size = new System.Drawing.Size(136, 21);
            m_ProjectCombo.TabIndex = 2;
            m_ProjectCombo.SelectedIndexChanged += new EventHandler(ProjectComboSelectedIndexChanged);
            // 
            // outputTableOptGroup
            // 
            m_OutputGroupBox.Controls.Add(m_ItemLabel);
            m_OutputGroupBox.Controls.Add(m_ServerLabel);
            m_OutputGroupBox.Controls.Add(m_ProjectLabel);
            m_OutputGroupBox.Location = new System.Drawing.Point(11, 12);
            m_OutputGroupBox.Name = "m_OutputGroupBox";
            m_OutputGroupBox.Size = new System.Drawing.Size(241, 118);
            m_OutputGroupBox.TabIndex = 0;
            m_OutputGroupBox.TabStop = false;
            m_OutputGroupBox.Text = "Output configuration";
            // 
            // Options
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = m_CancelButton;
            ClientSize = new System.Drawing.Size(264, 206);
            Controls.Add(m_WITCombo);
            Controls.Add(m_ServerCombo);
            Controls.Add(m_ProjectCombo);
            Controls.Add(m_OutputGroupBox);
            Controls.Add(m_CancelButton);
            Controls.Add(m_ShowPromptCheckBox);
            Controls.Add(m_OkButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Options";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Team System Options";
            TopMost = true;
            m_OutputGroupBox.ResumeLayout(false);
            m_OutputGroupBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
