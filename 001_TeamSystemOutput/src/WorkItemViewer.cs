/*
 * Shows one Team Foundation work item in a WorkItemFormControl, with the file at AttachmentPath
 * added to it as an attachment. ShowNew builds an unsaved item of the type in WIConfig, while
 * ShowEdit attaches the file to an existing item and saves at once; both then go through
 * ShowCommon, which points the base directory at Team Explorer's private assemblies and opens the
 * form. Static flags set by the Show methods steer the save, refresh and closing handlers, and
 * closing writes the window size to WIConfig. AttachmentPath has to be set before either Show
 * method, and the file is deleted when the form closes.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Microsoft.Win32;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;

namespace TeamSystemOutput
{

    public partial class WorkItemViewer : Form, IViewer, IActions
    {
        private WorkItemFormControl m_wifc;
        /// <summary>
        /// Static, so it is shared by all viewers; each constructor replaces it with the bar it
        /// adds to its own top panel.
        /// </summary>
        private static WorkItemInformationBar m_info;
        private WorkItem m_item;
        private static string m_TempPath;
        private static bool m_FirstSave;
        /// <summary>
        /// Chooses the edit or the new-item branch of the closing handler and of the "nothing to
        /// save" message.
        /// </summary>
        private static bool m_IsEdit;
        /// <summary>
        /// Position of the attachment added by ShowEdit, used to take it off again when the user
        /// declines on close.
        /// </summary>
        private static Int32 m_AttachmentIndex;

        public WorkItemViewer()
        {
            InitializeComponent();
            m_info = new WorkItemInformationBar();
            m_info.Size = m_info.PreferredSize;
            m_info.Dock = DockStyle.Top;
            // The info bar sits in the panel docked at the top, above the form control.
            this.panel1.Controls.Add(m_info);
        }

        protected override void OnClosed(EventArgs e)
        {            
            // base.OnClosed runs in the finally block even when deleting the file throws.
            try
            {
                File.Delete(m_TempPath);
            }
            finally
            {
                base.OnClosed(e);
            }
        }
        /// <summary>
        /// Replaces any earlier form control, which is disposed, with a new one bound to wi.
        /// WiOnFieldChanged is subscribed to wi once, however often wi is shown.
        /// </summary>
        public void ShowWorkItem(WorkItem wi)
        {
            using (Global.WaitCursor crs = new Global.WaitCursor())
            {
                Global.SetInfoText(m_info, "Loading control...");
                WorkItemFormControl wifc = new WorkItemFormControl();
                wifc.Dock = DockStyle.Fill;
                wifc.BackColor = SystemColors.Window;
                wifc.Item = wi;
                wifc.ReadOnly = false;
                // The old control is taken out of the panel before being disposed, so the panel
                // never holds a disposed control.
                if (this.m_wifc != null)
                {
                    this.m_pnlForm.Controls.Remove(m_wifc);
                    m_wifc.Dispose();
                }
                m_wifc = wifc;
                m_pnlForm.Controls.Add(m_wifc);
                wi.FieldChanged -= WiOnFieldChanged;
                wi.FieldChanged += WiOnFieldChanged;
                Global.SetInfoText(m_info, string.Empty);
                
                // Sets the caption from Title and clears the "Loading control..." text.
                Global.UpdateDirty(this);                
            }
        }

        public bool IsDirty
        {
            // False while no control has been created yet.
            get { return m_wifc != null && m_wifc.Item.IsDirty; }
        }

        public string Title
        {
            get
            {
                // Id 0 means the item was never saved, giving e.g. "Bug <new>" against "Bug 42".
                // Needs a control to exist.
                string id = m_wifc.Item.Id == 0 ? "<new>" : m_wifc.Item.Id.ToString();
                return m_wifc.Item.Type.Name.ToString() + " " + id ;
            }
        }

        public string DocId
        {
            get { return m_wifc.Item.Id.ToString(); }
        }

        public WorkItemInformationBar InfoBar
        {
            get { return m_info; }
        }

    	/// <summary>
    	/// The handlers ignore sender and arguments, so nulls are passed.
    	/// </summary>
    	public void SaveAction()
    	{
    		SaveButtonClick(null, null);
    	}

        public void RefreshAction()
        {
            RefreshButtonClick(null, null);
        }

        private void WiOnFieldChanged(object sender, WorkItemEventArgs e)
        {
            Global.UpdateDirty(this);
        }

        public static void ShowEdit(WorkItem wi, bool bModal)
        {
            m_IsEdit = true;
            string FullPathToFile;
            FullPathToFile = System.IO.Path.GetFullPath(m_TempPath);
            string comment;
            // An empty comment or the "(Optional)" text both fall back to a fixed comment.
            if (WIConfig.mp_Comments.Equals("") || WIConfig.mp_Comments.Equals("(Optional)"))
            {
                comment = "Screenshot captured with SnagIt.";
            }
            else
            {
                comment = WIConfig.mp_Comments;
            }
            Microsoft.TeamFoundation.WorkItemTracking.Client.Attachment workAttachment = new Microsoft.TeamFoundation.WorkItemTracking.Client.Attachment(m_TempPath, comment);

            WIConfig.mp_ItemId = wi.Id.ToString();

            wi.Attachments.Add(workAttachment);
            // The item is saved with the attachment before the form opens, so the file is already
            // on the server; m_FirstSave records that.
            wi.Save();
            // Taken as the last position after the save; e.g. three attachments give index 2.
            m_AttachmentIndex = wi.Attachments.Count - 1;
            m_FirstSave = true;
            ShowCommon(wi, bModal);            
        }

        public static void ShowNew(bool bModal)
        {
            m_IsEdit = false;
            // The item is not saved here; the attachment goes to the server with the first save
            // from the form.
            WorkItem wi = new WorkItem(WIConfig.mp_WIT);
            string comment;

            if (WIConfig.mp_Comments.Equals("") || WIConfig.mp_Comments.Equals("(Optional)"))
            {
                comment = "Screenshot created with SnagIt.";
            }
            else
            {
                comment = WIConfig.mp_Comments;
            }
            Microsoft.TeamFoundation.WorkItemTracking.Client.Attachment workAttachment = new Microsoft.TeamFoundation.WorkItemTracking.Client.Attachment(m_TempPath, comment);
            wi.Attachments.Add(workAttachment);
            ShowCommon(wi, bModal);            
        }

        private static void ShowCommon(WorkItem wi, bool bModal)
        {
            bModal = true;
            string Installed = "";
            // The 9.0 Team Explorer key wins; 8.0 is used only when 9.0 is absent.
            RegistryKey StudioKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                "Software\\Microsoft\\VisualStudio\\9.0\\InstalledProducts\\Team Explorer");
            if (StudioKey != null)
            {
                //Visual Studio 2008
                Installed = "9.0";
                StudioKey.Close();
            }

            StudioKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                "Software\\Microsoft\\VisualStudio\\8.0\\InstalledProducts\\Team Explorer");
            if (StudioKey != null)
            {
                //Visual Studio 2005
                if (Installed.Equals(""))
                    Installed = "8.0";
                StudioKey.Close();
            }

            // When neither key exists, Installed stays empty and the base VisualStudio key is
            // opened. If that key or its InstallDir is missing, the base directory is left as it
            // is.
            StudioKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\VisualStudio\\" + Installed);
            object installDir = null;
            if (StudioKey != null)
            {
                installDir = StudioKey.GetValue("InstallDir");
                StudioKey.Close();
            }
            // Used only when InstallDir was found, so a missing value leaves the base directory
            // alone.
            string path = installDir + "PrivateAssemblies\\";

            AppDomainUpdater domain = new AppDomainUpdater(AppDomain.CurrentDomain);
            if (installDir != null)
            {
                domain.BaseDirectory = path;
            }

            WorkItemViewer form = null;

            try
            {
                form = new WorkItemViewer();
                form.MdiParent = null;
                form.m_item = wi;
                // Size is restored only when both stored values are non-empty; a non-numeric value
                // throws and reaches the catch below.
                if ((WIConfig.mp_Height != "") && (WIConfig.mp_Width != ""))
                {
                    form.Height = Convert.ToInt32( WIConfig.mp_Height);
                    form.Width = Convert.ToInt32(WIConfig.mp_Width);
                }
            
                form.ShowWorkItem(wi);
                if (bModal)
                {
                    form.ShowDialog();
                    // A form closed after ShowDialog is hidden, not disposed.
                    form.Dispose();
                }
                else
                {
                    form.Show();
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the form is reported in a message box
                // instead of being passed to the caller.
                MessageBox.Show(ex.Message.ToString());
            }            
        }
        
        private void SaveButtonClick(object sender, EventArgs e)
        {
            // With nothing dirty, an edit that is still in its first-save state reports "Work item
            // saved." because ShowEdit already saved the attachment, and leaves that state.
            if ((m_wifc == null) || (m_wifc.Item == null) || !m_wifc.Item.IsDirty)
            {
                if (m_IsEdit && m_FirstSave)
                {
                    Global.SetInfoText(m_info, "Work item saved.");
                    m_FirstSave = false;
                    return;
                }
                else
                {
                    Global.SetInfoText(m_info, "No changes to save");
                    return;
                }
            }

            try
            {
                WorkItem workItem = m_wifc.Item;
                // The first invalid field is named with the error icon and nothing is saved.
                foreach (Field f in workItem.Fields)
                {
                    if (!f.IsValid)
                    {
                        Global.SetInfoError(m_info,
                            string.Format("Invalid value for field: {0}", f.Name));
                        return;
                    }
                }

                Stopwatch sw = Global.GetStartedStopWatch(this);
                using (new Global.WaitCursor())
                {
                    workItem.Save();
                    m_FirstSave = false;
                }
                double ms = sw.ElapsedMilliseconds;
                Global.SetInfoText(m_info, "Work item saved.");
            }
            catch (ClientException cex)
            {
                // Team Foundation client errors are shown as they are; others get a "Save failed"
                // prefix.
                Global.SetInfoText(m_info, cex.Message);
            }
            catch (Exception ex)
            {
                Global.SetInfoText(m_info, string.Format("Save failed. Error:{0}", ex.Message));
            }
            
        }
        /// <summary>
        /// Asks about unsaved changes before closing. Setting e.Cancel keeps the window open.
        /// </summary>
        private void WorkItemViewerFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {       
            // New item: Yes saves and cancels the close, so the user closes again; No closes and
            // drops the changes with the form; Cancel keeps it open.
            if (!m_IsEdit)
            {
                if (!this.IsDirty)
                {
                    this.SetSize();
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult result = MessageBox.Show(string.Format("Do you want to save changes to {0}?", this.Title), "Save changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        SaveButtonClick(null, null);
                        e.Cancel = true;
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                    else if (result == DialogResult.No)
                    {
                        this.SetSize();
                        this.DialogResult = DialogResult.OK;
                    }
                }
            }
            else
            {
                // Edit after the first save is confirmed and with no edits: close at once.
                if (!(m_FirstSave) && !(this.IsDirty))
                {
                    this.SetSize();
                    this.DialogResult = DialogResult.OK;
                }

                // While the first-save state holds, the prompt appears even with no new edits,
                // since the added attachment is what is being confirmed.
                if (m_FirstSave)
                {
                    DialogResult result = MessageBox.Show(string.Format("Do you want to save changes to {0}?", this.Title), "Save changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        // Edits made since ShowEdit are saved as well. If they cannot be, the
                        // window stays open with the reason in the info bar.
                        SaveButtonClick(null, null);
                        if (this.IsDirty)
                        {
                            e.Cancel = true;
                            return;
                        }
                        this.SetSize();
                        this.DialogResult = DialogResult.OK;
                            
                    }
                    else if (result == DialogResult.No)
                    {
                        // No: the form is hidden, edits are reset and the attachment ShowEdit
                        // added is removed and saved, so the server item loses the screenshot.
                        this.Visible = false;
                        this.m_wifc.Item.Reset();
                        Attachment a = m_wifc.Item.Attachments[m_AttachmentIndex];
                        m_wifc.Item.Attachments.Remove(a);
                        this.m_wifc.Item.Save();
                        m_FirstSave = false;
                        this.SetSize();
                        this.DialogResult = DialogResult.OK;
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        // Cancel keeps the window open.
                        e.Cancel = true;
                        this.DialogResult = DialogResult.Cancel;
                    }
                }
                else
                {
                    // Edit after the first save is confirmed: Yes calls Save directly, without the
                    // field check in SaveButtonClick, and keeps the window open; No resets the
                    // edits and closes.
                    if (!this.IsDirty)
                    {
                        this.SetSize();
                        this.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        DialogResult result = MessageBox.Show(string.Format("Do you want to save changes to {0}?", this.Title), "Save changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            this.m_wifc.Item.Save();
                            e.Cancel = true;
                        }
                        else if (result == DialogResult.No)
                        {
                            this.Visible = false;
                            this.m_wifc.Item.Reset();
                            this.SetSize();
                            this.DialogResult = DialogResult.OK;
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        private void RefreshButtonClick(object sender, EventArgs e)
        {
            // With no control or an item never saved, the control is rebuilt from m_item, which is
            // the same in-memory item.
            if ((m_wifc == null) || (m_wifc.Item == null) || (m_wifc.Item.Id == 0))
            {
                if (m_item != null)
                {
                    this.ShowWorkItem(m_item);
                }
                else
                {
                    MessageBox.Show("No item to show.", "Refresh item", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }

            // Unsaved changes are dealt with first: Yes saves them, No drops them, and a Cancel
            // answer leaves the form unchanged. The close prompt is not used here, since it also
            // ends the dialog.
            if (this.IsDirty)
            {
                DialogResult result = MessageBox.Show(string.Format("Do you want to save changes to {0}?", this.Title), "Save changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                if (result == DialogResult.Yes)
                {
                    SaveButtonClick(null, null);
                }
                else
                {
                    this.m_wifc.Item.Reset();
                }
            }
            // The control is rebuilt around the same item object, showing its state after the save
            // or reset.
            this.ShowWorkItem(m_wifc.Item);
        }
        /// <summary>
        /// Stores the current size as strings and writes the config, so the next ShowCommon opens
        /// at this size.
        /// </summary>
        private void SetSize()
        {
            int height = this.Height;
            WIConfig.mp_Height = height.ToString();
            WIConfig.mp_Width = this.Width.ToString();

            WIConfig.WriteXML();
        }
        /// <summary>
        /// Static and shared by all viewers; ShowEdit and ShowNew read it to build the attachment,
        /// and OnClosed deletes that file.
        /// </summary>
        public static string AttachmentPath
        {
            get { return m_TempPath; }
            set { m_TempPath = value; }
        }    
    }
}
