/*
 * Lets a user pick a Team Foundation server, team project and work item type, saves that choice in
 * a settings XML file, and picks the work item and attachment file name for a captured image.
 * TeamSystemControl2012 is the public entry point. Its properties forward to WIConfig, and its
 * Choice and Edit methods either show a dialog or fall back to the saved settings through Connect.
 * WIConfig keeps all shared state in static properties, so every instance and dialog sees the same
 * server, store, project and type objects. It also fills the selection combo boxes, checks input,
 * and reads and writes the XML. ReadXML has to run before Connect so the saved names are filled
 * in; the server list comes from the current user's registry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using System.IO;

using Microsoft.Win32;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace TeamSystemOutput
{
    public class TeamSystemControl2012
    {
        /// <summary>
        /// Static, so it is shared by every instance. ChoiceUpdate and Edit set it and ShowEdit
        /// reads it; until one of them runs it holds null.
        /// </summary>
        private static WorkItem m_CurrentWorkItem;

        /// <summary>
        /// These properties keep no state of their own: they forward to static WIConfig members, so
        /// a value set through one instance is seen by all instances and by the dialogs.
        /// </summary>
        public string SettingsXmlPath
        {
            get { return WIConfig.mp_SettingsXmlPath; }
            set { WIConfig.mp_SettingsXmlPath = value; }
        }

        public bool PromptAlways
        {
            get { return WIConfig.mp_PromptAlways; }
            set { WIConfig.mp_PromptAlways = value; }
        }

        public string FileName
        {
            get { return WIConfig.mp_FileName; }
            set { WIConfig.mp_FileName = value; }
        }

        public string Comments
        {
            get { return WIConfig.mp_Comments; }
            set { WIConfig.mp_Comments = value; }
        }

        /// <summary>
        /// Held by WorkItemViewer rather than WIConfig, so it is also shared instead of kept per
        /// instance.
        /// </summary>
        public string AttachmentPath
        {
            get { return WorkItemViewer.AttachmentPath; }
            set { WorkItemViewer.AttachmentPath = value; }
        }

        public void ShowEdit(bool bModal)
        {
            // Opens the item picked most recently by ChoiceUpdate or Edit; bModal is passed
            // through unchanged.
            WorkItemViewer.ShowEdit(m_CurrentWorkItem, bModal);
        }

        /// <summary>
        /// Resolves the saved server, project and work item type names into live objects. Returns
        /// false when the saved project or type no longer matches; an object from an earlier
        /// connect never stands in for it.
        /// </summary>
        public bool Connect()
        {
            // Uses the server name that ReadXML loaded, so the settings file must have been read
            // first.
            WIConfig.mp_TFS = TeamFoundationServerFactory.GetServer(WIConfig.mp_strServer);
            WIConfig.mp_Store = (WorkItemStore)WIConfig.mp_TFS.GetService(typeof(WorkItemStore));
            WIConfig.mp_ProjectDB = null;
            WIConfig.mp_WIT = null;

            //Determining Team Project
            foreach (Project p in WIConfig.mp_Store.Projects)
            {
                // Plain string equality, so the saved name must match the project name exactly,
                // including case.
                if (p.Name == WIConfig.mp_strProject)
                {
                    WIConfig.mp_ProjectDB = p;
                    break;
                }
            }
            if (WIConfig.mp_ProjectDB == null)
                return false;

            //Determining Work Item type
            foreach (WorkItemType wi in WIConfig.mp_ProjectDB.WorkItemTypes)
            {
                if (wi.Name == WIConfig.mp_strWorkItemType)
                {
                    WIConfig.mp_WIT = wi;
                    break;
                }
            }

            // The project is already set when this is false, so a caller can tell which lookup
            // failed only by checking mp_ProjectDB.
            return WIConfig.mp_WIT != null;
        }

        public void Options(string packageDirectory)
        {
            Options options = new Options(packageDirectory);

            // GetServerUris returns null when the registry key is missing; the dialog then opens
            // only if ServerSetup accepts that list.
            if (options.ServerSetup(GetServerUris())) 
                options.ShowDialog();
        }

        /// <summary>
        /// Returns an empty string when ServerSetup refuses the server list, so no dialog was
        /// shown. Returns null when the dialog is cancelled, and otherwise the attachment file name
        /// to use.
        /// </summary>
        public string ChoiceUpdate()
        {
            EditExisting form = new EditExisting();
            string iCount = "";

            if (form.ServerSetup(GetServerUris()))
            {
                form.ShowDialog();

                if (form.DialogResult == DialogResult.OK)
                {
                    //This is the work item the user set to accept the image
                    m_CurrentWorkItem = WIConfig.mp_Store.GetWorkItem(Convert.ToInt32(WIConfig.mp_ItemId));

                    // The literal "(Optional)" counts as no name, the same as an empty string.
                    if (WIConfig.mp_FileName == "" || WIConfig.mp_FileName == "(Optional)")
                    {
                        // The default name numbers the new attachment after the existing ones; an
                        // item with 2 attachments gives "SNAG3".
                        int inum = m_CurrentWorkItem.Attachments.Count + 1;
                        iCount = "SNAG" + inum;
                    }
                    else
                    {
                        iCount = WIConfig.mp_FileName;
                    }
                }
                else //(DialogResult.Cancel)
                    return null;
            }

            return iCount;
        }

        /// <summary>
        /// Names the attachment the same way as ChoiceUpdate but shows no dialog. mp_Store and
        /// mp_ItemId must therefore already be set.
        /// </summary>
        public string Edit()
        {

            //This is the work item the user set to accept the image
            m_CurrentWorkItem = WIConfig.mp_Store.GetWorkItem(Convert.ToInt32(WIConfig.mp_ItemId));

            //Retrieving how many attachments are attached
            //Click this link to see Attachment Properties Structure
            //http://msdn.microsoft.com/en-us/library/microsoft.teamfoundation.workitemtracking.client.attachment.aspx

            string iCount;

            // If Filename was not populated, then use next attachment number for filename.
            if (WIConfig.mp_FileName == "" || WIConfig.mp_FileName == "(Optional)")
            {
                int inum = m_CurrentWorkItem.Attachments.Count + 1;
                iCount = "SNAG" + inum;
            }
            else
            {
                iCount = WIConfig.mp_FileName;
            }

            return iCount;

        }

        /// <summary>
        /// Returns an empty string when the dialog is not accepted, when ServerSetup refuses the
        /// server list, or when Connect fails. Callers can test for "" to learn that no item will
        /// be created.
        /// </summary>
        public string ChoiceNew()
        {
            string iCount = "";

            if (WIConfig.mp_PromptAlways)
            {
                NewItem newForm = new NewItem();
                if (newForm.ServerSetup(GetServerUris()))
                {
                    newForm.ShowDialog();

                    if (newForm.DialogResult == DialogResult.OK)
                    {
                        if (WIConfig.mp_FileName == "" || WIConfig.mp_FileName == "(Optional)")
                        {
                            // A new work item has no attachments yet, so numbering starts at 1.
                            iCount = "SNAG1";
                        }
                        else
                        {
                            iCount = WIConfig.mp_FileName;
                        }
                    }

                    // Don't check for DialogResult = Cancel, because this form can also be affirmed just by 
                    // clicking the Project button, which then invokes EditExisting's DialogResult (which 
                    // will still be DialogResult.OK anyway).
                }
            }
            else
            {
                // With prompting turned off, the saved server, project and type are used directly;
                // when one of them no longer matches, Connect returns false and nothing is made.
                if (Connect())
                {
                    // Default comments when going with no prompt
                    Comments = "Screenshot created with Snagit.";
                    // Matches the prompted path: a new item starts with no attachments.
                    iCount = "SNAG1";
                }
            }

            return iCount;

        }

        public bool HandleNew()
        {
            WIConfig.ReadXML();
            // Settings are reloaded before the viewer opens, so it uses what is saved on disk now
            // rather than values changed in memory.
            WorkItemViewer.ShowNew(false);
            return true;
        }

        public void ReadXML()
        {
            WIConfig.ReadXML();
        }

        /// <summary>
        /// Walks Instances\&lt;instance&gt;\Collections\&lt;collection&gt; under the Visual Studio
        /// 11.0 key of the current user. For each collection it reads the data of the first value
        /// name. Returns null when the top key is missing or cannot be opened, and an empty list
        /// when no collections exist.
        /// </summary>
        static IList<string> GetServerUris()
        {
            RegistryKey rkTeamFoundationInstances;
            try
            {
                rkTeamFoundationInstances = Registry.CurrentUser.OpenSubKey(
                    "Software\\Microsoft\\VisualStudio\\11.0\\TeamFoundation\\Instances\\");
            }
            catch (Exception)
            {
                return null;
            }
            if (rkTeamFoundationInstances == null)
                return null;

            List<string> serverUris = new List<string>();

            foreach (string instance in rkTeamFoundationInstances.GetSubKeyNames())
            {
                string instancesRegistryPath = "Software\\Microsoft\\VisualStudio\\11.0" +
                    "\\TeamFoundation\\Instances\\" + instance + "\\Collections\\";

                // An instance with no Collections subkey is skipped instead of ending the walk.
                RegistryKey rkInstances = Registry.CurrentUser.OpenSubKey(instancesRegistryPath);

                if (rkInstances != null)
                {
                    foreach (string collection in rkInstances.GetSubKeyNames())
                    {
                        RegistryKey rkInstance = Registry.CurrentUser.OpenSubKey(instancesRegistryPath + collection);

                        if (rkInstance != null)
                        {
                            string[] valNames = rkInstance.GetValueNames();
                            // The data is cast to string, so a collection key whose first value is
                            // not a string value throws InvalidCastException here.
                            serverUris.Add((string)rkInstance.GetValue(valNames[0]));
                            rkInstance.Close();
                        }
                    }
                    rkInstances.Close();
                }
            }
            rkTeamFoundationInstances.Close();
            return serverUris;
        }
    }

    internal static class WIConfig
    {
        /// <summary>
        /// Starts with a backslash because it is appended directly to mp_SettingsXmlPath, which
        /// carries no trailing separator.
        /// </summary>
        static string m_sXmlFileName = "\\Settings.XML";

        /// <summary>
        /// Starts both values as empty strings so the empty-name checks in TeamSystemControl2012
        /// match before anything has set them.
        /// </summary>
        static WIConfig()
        {
            mp_Comments = "";
            mp_FileName = "";
        }

        /// <summary>
        /// Returns false, after telling the user, when there is nothing to list. Otherwise it
        /// preselects the entry equal to the saved server, falling back to index 0. When several
        /// entries match, the last one wins.
        /// </summary>
        public static bool PopulateServer(ComboBox serverCombo, IList<string> serverUris)
        {
            if (serverUris == null || serverUris.Count == 0)
            {
                MessageBox.Show("There were no Team Foundation Servers detected, please connect to your server in Team Explorer");
                return false;
            }

            int serverDropDownWidth = serverCombo.Width;

            //Populates Server Combo with Server URL's from registry
            Font font = serverCombo.Font;
            Graphics g = serverCombo.CreateGraphics();
            // Select Configured Server
            int iSel = 0;

            for (int i = 0; i < serverUris.Count; i++)
            {
                if (serverUris[i] == mp_strServer)
                    iSel = i;
                serverCombo.Items.Add(serverUris[i]);
                // Adding 0.5 before truncating rounds to the nearest pixel: 180.3 becomes 180 and
                // 180.6 becomes 181. The drop-down widens to fit the longest URI but never gets
                // narrower than the combo box.
                int stringWidth = (int)(g.MeasureString(serverUris[i], font).Width + 0.5);
                serverDropDownWidth = Math.Max(stringWidth, serverDropDownWidth);
            }
            g.Dispose();
            serverCombo.SelectedIndex = iSel;
            serverCombo.DropDownWidth = serverDropDownWidth;

            return true;
        }

        /// <summary>
        /// Clears both dependent lists first, so projects and types from a server picked earlier do
        /// not linger when the new one fails to connect.
        /// </summary>
        public static void PopulateProjects(ComboBox witCombo, ComboBox projectCombo, ComboBox serverCombo)
        {
            projectCombo.Items.Clear();
            projectCombo.Text = "";

            witCombo.Items.Clear();
            witCombo.Text = "";

            int iSel = serverCombo.SelectedIndex;

            string serverUri = serverCombo.Items[iSel] as string;

            try
            {
                // With UICredentialsProvider the user can be prompted for credentials while
                // connecting.
                ICredentialsProvider provider = new UICredentialsProvider();
                mp_TFS = TeamFoundationServerFactory.GetServer(serverUri, provider);
            }
            catch (Exception e)
            {
                MessageBox.Show("Please select a valid Team Foundation Server in Team Explorer");
                MessageBox.Show(e.Message);
                return;
            }

            try
            {
                // Authenticating here makes credential failures show up as a message now instead
                // of during the project listing below.
                mp_TFS.Authenticate();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }

            // Reached only when connecting and authenticating worked, so the projects listed are
            // those of the selected server.
            mp_Store = (WorkItemStore)mp_TFS.GetService(typeof(WorkItemStore));

            int iSelIndex = 0;
            int projCount = 0;

            foreach (Project prj in mp_Store.Projects)
            {
                // Preselects the saved project by counting items as they are added. When no name
                // matches, the first project is selected.
                if (prj.Name == mp_strProject)
                    iSelIndex = projCount;

                CProjectGrp subPrj = new CProjectGrp(prj);
                projectCombo.Items.Add(subPrj);

                projCount++;
            }

            // A server without projects leaves the list empty, with nothing to select.
            if (projCount > 0)
                projectCombo.SelectedIndex = iSelIndex;
        }

        /// <summary>
        /// Sets mp_ProjectDB from the selected project and lists its types. If the selected item is
        /// not a CProjectGrp, the previous mp_ProjectDB is kept and its types are listed.
        /// </summary>
        public static void PopulateWorkItemTypes(ComboBox projectCombo, ComboBox witCombo)
        {
            witCombo.Items.Clear();
            witCombo.Text = "";

            int iSelPrj = projectCombo.SelectedIndex;

            CProjectGrp prjGrp = projectCombo.Items[iSelPrj] as CProjectGrp;

            if (prjGrp != null)
                mp_ProjectDB = prjGrp.prjGrp;


            //Determining Work Item type
            int witCount = 0;
            int witIndex = 0;

            foreach (WorkItemType wit in mp_ProjectDB.WorkItemTypes)
            {
                // The saved type is preselected only while the saved project is the one selected.
                // After switching to another project the first type is chosen, even if that
                // project has a type with the same name.
                if (wit.Name == mp_strWorkItemType && projectCombo.Text == mp_strProject)
                    witIndex = witCount;

                CWorkItemTypeGrp witGrp = new CWorkItemTypeGrp(wit);
                witCombo.Items.Add(witGrp);

                witCount++;
            }
            witCombo.SelectedIndex = witIndex;

        }

        /// <summary>
        /// Every empty combo is tinted light yellow, but only the first empty one, in the order
        /// server, project, type, is focused and dropped down. For example, with project and type
        /// empty, project opens and type is only tinted.
        /// </summary>
        public static bool ValidateConfig(ComboBox serverCombo, ComboBox projectCombo, ComboBox witCombo)
        {
            if (serverCombo.Text == "" || projectCombo.Text == "" || witCombo.Text == "")
            {
                if (serverCombo.Text == "")
                {
                    serverCombo.BackColor = Color.LightYellow;
                    serverCombo.Focus();
                    // These are closed before the server list opens so the later checks, which
                    // test DroppedDown, see only the server list open.
                    witCombo.DroppedDown = false;
                    projectCombo.DroppedDown = false;
                    serverCombo.DroppedDown = true;
                }

                if (projectCombo.Text == "")
                {
                    projectCombo.BackColor = Color.LightYellow;
                    if (!serverCombo.DroppedDown)
                    {
                        projectCombo.Focus();
                        projectCombo.DroppedDown = true;
                    }
                }

                if (witCombo.Text == "")
                {
                    witCombo.BackColor = Color.LightYellow;
                    if (!serverCombo.DroppedDown && !projectCombo.DroppedDown)
                    {
                        witCombo.Focus();
                        witCombo.DroppedDown = true;
                    }
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects the characters Windows forbids in file names, except control characters, which
        /// pass. An empty name passes.
        /// </summary>
        public static bool ValidateFileName(string strFileName)
        {
            string strFN = strFileName;

            // Stops at the first forbidden character: "shot:1" fails at ':' without looking at the
            // rest.
            for (int i = 0; i < strFN.Length; i++)
            {
                switch (strFN[i])
                {
                    case '/':
                        return false;
                    case '\\':
                        return false;
                    case ':':
                        return false;
                    case '*':
                        return false;
                    case '?':
                        return false;
                    case '<':
                        return false;
                    case '>':
                        return false;
                    case '|':
                        return false;
                    case '"':
                        return false;
                    default:
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Compares the item's area path with the project name exactly. An item filed under a
        /// sub-area such as "Proj\Sub" fails even when it belongs to project "Proj".
        /// </summary>
        public static bool ValidateWorkItem(string strWorkItemId, string strProject)
        {
            // Needs mp_Store to be connected. Convert.ToInt32 throws on a non-numeric id.
            WorkItem wi = mp_Store.GetWorkItem(Convert.ToInt32(strWorkItemId));

            if (wi.AreaPath == strProject)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Stores the selected type in mp_WIT, which WriteXML then saves. An item that is not a
        /// CWorkItemTypeGrp leaves the earlier type in place.
        /// </summary>
        public static void HandleWorkItemTypes(ComboBox witCombo)
        {
            int iSel = witCombo.SelectedIndex;

            CWorkItemTypeGrp witGrp = witCombo.Items[iSel] as CWorkItemTypeGrp;

            if (witGrp != null)
                mp_WIT = witGrp.witGrp;
        }

        public static void ReadXML()
        {
            // Defaults are set before the file is checked. They survive a missing file and a file
            // without TF_Width or TF_Height elements.
            mp_Width = "600";
            mp_Height = "660";

            //Reading Our Settings XML file
            XmlTextReader textReader = new XmlTextReader(mp_SettingsXmlPath + m_sXmlFileName);
            // With no resolver, external resources such as DTDs named in the file are not fetched.
            textReader.XmlResolver = null;

            // A missing file means first use: prompt on and no saved names, so ChoiceNew shows the
            // dialog instead of calling Connect.
            if (!File.Exists(mp_SettingsXmlPath + m_sXmlFileName))
            {
                mp_PromptAlways = true;
                mp_AddToDescription = false;
                mp_strServer = "";
                mp_strProject = "";
                mp_strWorkItemType = "";
                textReader.Close();
                return;
            }

            try
            {
                while (textReader.Read())
                {
                    if (textReader.NodeType == XmlNodeType.Element)
                    {
                        // Only elements named TF_ are acted on. The output_config root element
                        // that WriteXML writes, and any other element, is passed over.
                        switch (textReader.Name)
                        {
                            case ("TF_Prompt"):
                                // Convert.ToBoolean accepts "True" or "False" in any case and
                                // turns a missing attribute into false. Other text throws and ends
                                // up in the catch below. WriteXML writes this value with
                                // Convert.ToString, so it reads back unchanged.
                                if (Convert.ToBoolean(textReader.GetAttribute("name")))
                                {
                                    mp_PromptAlways = true;
                                }
                                else
                                {
                                    mp_PromptAlways = false;
                                }
                                break;

                            case ("TF_Server"):
                                mp_strServer = textReader.GetAttribute("name");
                                break;

                            case ("TF_Project"):
                                mp_strProject = textReader.GetAttribute("name");
                                break;

                            case ("TF_WorkItemType"):
                                mp_strWorkItemType = textReader.GetAttribute("name");
                                break;

                            case ("TF_Width"):
                                mp_Width = textReader.GetAttribute("width");
                                break;

                            case ("TF_Height"):
                                mp_Height = textReader.GetAttribute("height");
                                break;
                        }
                    }

                }
            }
            catch
            {
                // Any read or parse error restores the missing-file defaults. It also drops the
                // connected server, store, project and type, so the next Connect or dialog starts
                // fresh. Values read before the error are discarded too.
                mp_PromptAlways = true;
                mp_AddToDescription = false;
                mp_strServer = "";
                mp_strProject = "";
                mp_strWorkItemType = "";
                textReader.Close();
                mp_TFS = null;
                mp_Store = null;
                mp_ProjectDB = null;
                mp_WIT = null;
            }

            textReader.Close();
        }

        /// <summary>
        /// Saves names taken from the live objects rather than the mp_str strings. mp_TFS,
        /// mp_ProjectDB and mp_WIT must therefore be set, by Connect or by the combo handlers,
        /// before this runs. The server's Name goes under TF_Server, which ReadXML loads back into
        /// mp_strServer for Connect.
        /// </summary>
        public static void WriteXML()
        {
            //Create our XML file
            System.Xml.XmlTextWriter xmlDoc = null;

            //If directory does not Exists, create it...
            if (!Directory.Exists(mp_SettingsXmlPath))
            {
                Directory.CreateDirectory(mp_SettingsXmlPath + "\\");
            }

            //Instantiate our XMLTextWriter, that will write the XML to our destination path file
            //The file "Settings.xml", will be created in the destination path
            try
            {
                // Creates or overwrites the file. If that fails the user sees the message and
                // nothing is written.
                xmlDoc = new XmlTextWriter(mp_SettingsXmlPath + m_sXmlFileName, UTF8Encoding.UTF8);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            if (xmlDoc != null)
            {
                //Use indentation for readability
                xmlDoc.Formatting = Formatting.Indented;

                //Begin writing tags
                xmlDoc.WriteStartElement("output_config");

                xmlDoc.WriteStartElement("TF_Server");
                xmlDoc.WriteAttributeString("name", mp_TFS.Name);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("TF_Project");
                xmlDoc.WriteAttributeString("name", mp_ProjectDB.Name);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("TF_WorkItemType");
                xmlDoc.WriteAttributeString("name", mp_WIT.Name);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("TF_Prompt");
                // Stored under the attribute "name", the same attribute ReadXML reads for
                // TF_Prompt.
                xmlDoc.WriteAttributeString("name", Convert.ToString(mp_PromptAlways));
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("TF_Width");
                // Width and height are kept as strings and written back exactly as read, with no
                // number check.
                xmlDoc.WriteAttributeString("width", mp_Width);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteStartElement("TF_Height");
                xmlDoc.WriteAttributeString("height", mp_Height);
                xmlDoc.WriteEndElement();

                xmlDoc.WriteEndElement(); //end of root element

                //Close xmlDoc
                xmlDoc.Close();
            }
        }

        /// <summary>
        /// mp_str values are names loaded from the settings file. The mp_TFS, mp_Store,
        /// mp_ProjectDB and mp_WIT objects below are resolved from them by Connect or by the
        /// Populate and Handle methods.
        /// </summary>
        public static string mp_strServer       { get; set; }
        public static string mp_strServerStore  { get; set; }
        public static string mp_strProject      { get; set; }
        public static string mp_strWorkItemType { get; set; }
        public static bool mp_PromptAlways      { get; set; }
        /// <summary>
        /// Read as an integer work item id by ChoiceUpdate and Edit.
        /// </summary>
        public static string mp_ItemId { get; set; }
        public static TeamFoundationServer  mp_TFS { get; set; }
        public static WorkItemStore mp_Store { get; set; }
        public static Project mp_ProjectDB { get; set; }
        public static WorkItemType mp_WIT { get; set; }
        public static string mp_SettingsXmlPath { get; set; }
        public static bool mp_AddToDescription { get; set; }
        /// <summary>
        /// Start as "600" and "660" on every ReadXML, then take whatever the file holds.
        /// </summary>
        public static string mp_Width { get; set; }
        public static string mp_Height { get; set; }


        public static string mp_FileName { get; set; }
        public static string mp_Comments { get; set; }
    }

    /// <summary>
    /// Wraps a Project so a ComboBox displays its name through ToString while the item still
    /// carries the object. PopulateWorkItemTypes reads prjGrp back from the selected item.
    /// </summary>
    public class CProjectGrp
    {
        public Project prjGrp;

        public CProjectGrp(Project cpPrj)
        {
            prjGrp = cpPrj;
        }

        public override string ToString()
        {
            return prjGrp.Name;
        }
    }

    /// <summary>
    /// Same pattern for work item types. HandleWorkItemTypes reads witGrp back from the selected
    /// item into mp_WIT.
    /// </summary>
    public class CWorkItemTypeGrp
    {
        public WorkItemType witGrp;

        public CWorkItemTypeGrp(WorkItemType cpWit)
        {
            witGrp = cpWit;
        }

        public override string ToString()
        {
            return witGrp.Name;
        }
    }
}
