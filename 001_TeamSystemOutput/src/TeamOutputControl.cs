/*
 * Gives a host program one entry point for work-item output. Its properties read and write static
 * state on WIConfig and WorkItemViewer, so every instance and every dialog shares the same
 * settings. Connect turns the saved server, project and item type names into live objects.
 * ChoiceNew and ChoiceUpdate either run a dialog or connect directly, then choose an attachment
 * file name; Edit chooses one for the saved item id. ShowEdit and HandleNew open the viewer.
 */
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TeamSystemOutput
{ 
    /// <summary>
    /// Team System Output interface
    /// </summary>
    public class TeamSystemControl2008
    {
        public TeamSystemControl2008()
        {
        }

        /// <summary>
        /// Like the properties below, this forwards to a static field, so a value set through one
        /// instance is seen by all instances and by the dialogs that read WIConfig.
        /// </summary>
        public string SettingsXmlPath
        {
            set
            {
                WIConfig.mp_SettingsXmlPath = value;
            }
            get
            {
                return WIConfig.mp_SettingsXmlPath;
            }
        }

        public bool PromptAlways
        {
            set
            {
                WIConfig.mp_PromptAlways = value;
            }
            get
            {
                return WIConfig.mp_PromptAlways;
            }
        }

        public string FileName
        {
            set
            {
                WIConfig.mp_FileName = value;
            }
            get
            {
                return WIConfig.mp_FileName;
            }
        }

        public string Comments
        {
            set
            {
                WIConfig.mp_Comments = value;
            }
            get
            {
                return WIConfig.mp_Comments;
            }
        }

        public string AttachmentPath
        {
            set
            {
                WorkItemViewer.AttachmentPath = value;
            }
            get
            {
                return WorkItemViewer.AttachmentPath;
            }
        }

        /// <summary>
        /// m_CurrentWorkItem is assigned only in ChoiceUpdate after an OK dialog; until then it is
        /// null when passed here.
        /// </summary>
        public void ShowEdit(bool bModal)
        {
            WorkItemViewer.ShowEdit(m_CurrentWorkItem, bModal);
        }

        /// <summary>
        /// Needs the server, project and item type names already stored in WIConfig; names are
        /// compared with ==, so case and spacing must match exactly.
        /// </summary>
        public bool Connect( )
        {
            WIConfig.mp_TFS = TeamFoundationServerFactory.GetServer(WIConfig.mp_strServer);
			WIConfig.mp_Store = (WorkItemStore)WIConfig.mp_TFS.GetService(typeof(WorkItemStore));
            // A project or item type from an earlier connect must not stand in for a saved name
            // that no longer matches; then false is returned.
            WIConfig.mp_ProjectDB = null;
            WIConfig.mp_WIT = null;
            // Linear search; the first project with a matching name wins.
            foreach (Project p in WIConfig.mp_Store.Projects)
            {
				if (p.Name == WIConfig.mp_strProject)
				{
                    WIConfig.mp_ProjectDB = p;
                    break;
				}
            }
            if (WIConfig.mp_ProjectDB == null)
            {
                return false;
            }
            foreach (WorkItemType wit in WIConfig.mp_ProjectDB.WorkItemTypes)
            {
                if (wit.Name == WIConfig.mp_strWorkItemType)
                {
                    WIConfig.mp_WIT = wit;
                    break;
                }
            }
            

            // True only when both the project and the item type matched.
            return WIConfig.mp_WIT != null;
        }

        /// <summary>
        /// The dialog opens only if ServerSetup succeeds; the result of ShowDialog is not checked
        /// here, since the OK handler itself writes the settings.
        /// </summary>
        public void Options(string packageDirectory)
        {
            Options options = new Options(packageDirectory);
            if (options.ServerSetup() == true)
            {
                options.ShowDialog();
            }
        }

        /// <summary>
        /// Returns "" when setup fails or the dialog is cancelled. With no chosen name, a work item
        /// holding 2 attachments gives "SNAG3"; one holding none gives "SNAG1".
        /// </summary>
        public string ChoiceUpdate()
        {
            EditExisting existingEdit = new EditExisting();
            string strFile = "";

            if (existingEdit.ServerSetup() == true)
			{
                existingEdit.ShowDialog();
                if (existingEdit.DialogResult == DialogResult.OK)
				{
                    // Convert.ToInt32 throws on text that is not a whole number, so the dialog
                    // must leave a numeric item id.
                    m_CurrentWorkItem = WIConfig.mp_Store.GetWorkItem(System.Convert.ToInt32(WIConfig.mp_ItemId));
                    if (WIConfig.mp_FileName == "" || WIConfig.mp_FileName == "(Optional)")
                    {
						if (m_CurrentWorkItem.Attachments.Count == 0)
							strFile = "SNAG1";
						else
                            strFile = "SNAG" + (m_CurrentWorkItem.Attachments.Count + 1).ToString();
                    }
                    else
                    {
                        strFile = WIConfig.mp_FileName;
                    }
				}
			}

            return strFile;
        }

        /// <summary>
        /// Unlike ChoiceUpdate, this does not change m_CurrentWorkItem, so a later ShowEdit still
        /// opens the item from the last ChoiceUpdate.
        /// </summary>
        public string Edit()
        {
            WorkItem wi = WIConfig.mp_Store.GetWorkItem(System.Convert.ToInt32(WIConfig.mp_ItemId));

            string strFile = "";
            if (WIConfig.mp_FileName == "" || WIConfig.mp_FileName == "(Optional)")
            {
                if (wi.Attachments.Count == 0)
                    strFile = "SNAG1";
                else
                    strFile = "SNAG" + (wi.Attachments.Count + 1).ToString();
            }
            else
            {
                strFile = WIConfig.mp_FileName;
            }

            return strFile;
        }

        public string ChoiceNew()
        {
            string strFile = "";

            // With prompting on, the NewItem dialog supplies the details; otherwise the saved
            // settings are used through Connect and a fixed comment is set.
            if (WIConfig.mp_PromptAlways == true)
            {
                NewItem newItem = new NewItem();
                if (newItem.ServerSetup() == true)
                {
                    newItem.ShowDialog();
                    if (newItem.DialogResult == DialogResult.OK)
                    {
                        // A new item has no attachments yet, so the default name is "SNAG1" unless
                        // a name was typed.
                        if (WIConfig.mp_FileName == "" || WIConfig.mp_FileName == "(Optional)")
                        {
                            strFile = "SNAG1";
                        }
                        else
                        {
                            strFile = WIConfig.mp_FileName;
                        }
                    }
                }
            }
            else
            {
                // If Connect cannot match the saved project or item type, "" is returned.
                if (Connect() == true)
                {
                    Comments = "Screenshot created with SnagIt.";
                    strFile = "SNAG1";
                }
            }

            return strFile;
        }

        public bool HandleNew()
        {
            // Reloads the settings first so the viewer sees what is stored, not stale values;
            // returns true whatever happens.
            WIConfig.ReadXML();
            WorkItemViewer.ShowNew(false);
            return true;
        }

        public void ReadXML()
        {
            WIConfig.ReadXML();
        }


        /// <summary>
        /// Static, so every instance of this class shares one current work item.
        /// </summary>
        static WorkItem m_CurrentWorkItem = null;
    }
}
