namespace TeamSystemOutput{
        partial class WorkItemViewer
        {            
                /// <summary>
                /// Required designer variable.
                /// </summary>
                private System.ComponentModel.IContainer components = null;

                private System.Windows.Forms.Panel panel2;
                private System.Windows.Forms.Button btnRefresh;
                private System.Windows.Forms.Button btnSave;
                private System.Windows.Forms.Panel m_pnlForm;
                private System.Windows.Forms.Button btnClose;
                private System.Windows.Forms.Panel panel1;
            
                /// <summary>
                /// Clean up any resources being used.
                /// </summary>
                /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
                this.panel1 = new System.Windows.Forms.Panel();
                this.panel2 = new System.Windows.Forms.Panel();
                this.btnClose = new System.Windows.Forms.Button();
                this.btnRefresh = new System.Windows.Forms.Button();
                this.btnSave = new System.Windows.Forms.Button();
                this.m_pnlForm = new System.Windows.Forms.Panel();
                this.panel2.SuspendLayout();
                this.SuspendLayout();
                // 
                // panel1
                // 
                this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
                this.panel1.Location = new System.Drawing.Point(0, 0);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(801, 27);
                this.panel1.TabIndex = 0;
                // 
                // panel2
                // 
                this.panel2.Controls.Add(this.btnClose);
                this.panel2.Controls.Add(this.btnRefresh);
                this.panel2.Controls.Add(this.btnSave);
                this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
                this.panel2.Location = new System.Drawing.Point(0, 450);
                this.panel2.Name = "panel2";
                this.panel2.Size = new System.Drawing.Size(801, 29);
                this.panel2.TabIndex = 1;
                // 
                // btnClose
                // 
                this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
                this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.btnClose.Location = new System.Drawing.Point(714, 3);
                this.btnClose.Name = "btnClose";
                this.btnClose.Size = new System.Drawing.Size(75, 23);
                this.btnClose.TabIndex = 7;
                this.btnClose.Text = "&Close";
                this.btnClose.UseVisualStyleBackColor = true;
                this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
                // 
                // btnRefresh
                // 
                this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
                this.btnRefresh.Location = new System.Drawing.Point(10, 3);
                this.btnRefresh.Name = "btnRefresh";
                this.btnRefresh.Size = new System.Drawing.Size(75, 23);
                this.btnRefresh.TabIndex = 5;
                this.btnRefresh.Text = "&Refresh";
                this.btnRefresh.Click += new System.EventHandler(this.RefreshButtonClick);
                // 
                // btnSave
                // 
                this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
                this.btnSave.Location = new System.Drawing.Point(635, 3);
                this.btnSave.Name = "btnSave";
                this.btnSave.Size = new System.Drawing.Size(75, 23);
                this.btnSave.TabIndex = 6;
                this.btnSave.Text = "&Save";
                this.btnSave.Click += new System.EventHandler(this.SaveButtonClick);
                // 
                // m_pnlForm
                // 
                this.m_pnlForm.Dock = System.Windows.Forms.DockStyle.Fill;
                this.m_pnlForm.Location = new System.Drawing.Point(0, 27);
                this.m_pnlForm.Name = "m_pnlForm";
                this.m_pnlForm.Size = new System.Drawing.Size(801, 423);
                this.m_pnlForm.TabIndex = 2;
                // 
                // WorkItemViewer
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.CancelButton = this.btnClose;
                this.ClientSize = new System.Drawing.Size(801, 479);
                this.Controls.Add(this.m_pnlForm);
                this.Controls.Add(this.panel1);
                this.Controls.Add(this.panel2);
                this.Name = "WorkItemViewer";
                this.Text = "Work Item Viewer";
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WorkItemViewerFormClosing);
                this.panel2.ResumeLayout(false);
                this.ResumeLayout(false);

            }

            private void btnClose_Click(object sender, System.EventArgs e)
            {
                // A modal viewer is already closed by the button's dialog result; closing it once
                // more would ask about unsaved changes twice.
                if (!this.Modal)
                {
                    Close();
                }
            }
            #endregion
        }
    }
