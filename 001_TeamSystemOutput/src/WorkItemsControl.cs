/*
 * Holds the shared connection and settings state behind the NewItem dialog as static fields, and
 * loads or saves it as an XML file. PopulateServer lists servers from the registry. Selecting one
 * connects and lists its projects, selecting a project lists its work item types, and
 * HandleWorkItemTypes records the chosen type, so m_tfs, m_store, m_prj and m_wit fill in that
 * order. Each list preselects the entry whose name matches what ReadXML loaded. Setting
 * SelectedIndex raises the combo's SelectedIndexChanged, so saved choices cascade down without
 * clicks. WriteXML then stores the chosen names with the prompt flag and size.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.TeamFoundation;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Common;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using System.IO;
using System.Xml;
using System.Drawing;


namespace TeamSystemOutput
{
    class WIConfig
    {
        /// <summary>
        /// Starts with a backslash because it is appended directly to the settings folder path.
        /// </summary>
        private static String m_sXmlFileName = "\\Settings.XML";
        /// <summary>
        /// Hold the dialog's file name and comments text as entered, through mp_FileName and
        /// mp_Comments.
        /// </summary>
        private static String m_sFileName = "";
        private static String m_sComments = "";

        #region config_fields

        /// <summary>
        /// Live server, store, project and type objects for the current selection; WriteXML saves
        /// their names, and ReadXML nulls them when parsing fails.
        /// </summary>
        private static TeamFoundationServer m_tfs = null;
        private static WorkItemStore m_store = null;
        private static Project m_prj = null;
        private static WorkItemType m_wit = null;

        /// <summary>
        /// Names loaded from the settings file, compared against list entries to preselect them.
        /// </summary>
        private static string m_server_str = null;
        private static string m_store_str = null;
        private static string m_project_str = null;
        private static string m_wit_str = null;
        /// <summary>
        /// Backs mp_PromptAlways and is written to TF_Prompt as "True" or "False", which ReadXML
        /// parses back.
        /// </summary>
        private static bool m_prompt_yes = false;
        private static string m_item_id = null;

        private static string m_sSettingsXmlPath = null;
        private static string m_sTempPath;

        private static bool m_bDesc = false;
        private static String m_nWidth;
        private static String m_nHeight;

        #endregion

	    #region populate_controls
        /// <summary>
        /// Reads server names as the value names of a per-user registry key, trying the 9.0 path
        /// before the 8.0 one. A lone server is added and selected outright. With several, the one
        /// equal to mp_strServer is preselected, and if none matches nothing is selected. Zero
        /// values still return true with an empty list.
        /// </summary>
        public static Boolean PopulateServer(ComboBox serverCombo)
        {
            RegistryKey serverKey = null;

            try
            {
                serverKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\VisualStudio\\9.0\\TeamFoundation\\Servers");

                if (serverKey == null)
                {
                    serverKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\VisualStudio\\8.0\\TeamFoundation\\Servers");
                }

            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            // Neither version's key exists, so there is no server list to show.
            if (serverKey == null)
            {
                MessageBox.Show("There were no Team Foundation Servers detected, please connect to your server in Team Explorer");
                return false;
            }
            
            String[] valueNames = serverKey.GetValueNames();
            serverKey.Close();

            // Example: a single value name is selected at index 0 even when it differs from the
            // stored server name.
            if (valueNames.Length == 1)
            {
                serverCombo.Items.Add(valueNames[0]);
                serverCombo.SelectedIndex = 0;
                return true;
            }


            int iSelectElementIndex = 0;
            bool bFound = false;

            for (int i = 0; i < valueNames.Length; i++)
            {
                if (valueNames[i] == WIConfig.mp_strServer)
                {
                    bFound = true;
                    iSelectElementIndex = i;
                }
                serverCombo.Items.Add(valueNames[i]);
            }

            if (bFound)
                serverCombo.SelectedIndex = iSelectElementIndex;

            return true;
        }

        /// <summary>
        /// Clears the project and type lists, then reads the selected server name and connects with
        /// a credentials provider that can prompt the user. After authenticating, it lists every
        /// project of the work item store wrapped in CProjectGrp. The entry named mp_strProject is
        /// preselected, which starts the type load.
        /// </summary>
        public static void PopulateProjects(ComboBox witCombo, ComboBox projectCombo, ComboBox serverCombo)
        {
            projectCombo.Items.Clear();
            projectCombo.Text = "";
            
            witCombo.Items.Clear();
            witCombo.Text = "";

            int i2 = serverCombo.SelectedIndex;
            string projCollectionUri = null;

            projCollectionUri = serverCombo.Items[i2] as string;

            ICredentialsProvider credProvider = new UICredentialsProvider();
            try
            {
                // If GetServer or Authenticate throws, the project list stays empty, so no
                // earlier server's projects are listed for this one.
                m_tfs = TeamFoundationServerFactory.GetServer(projCollectionUri, credProvider);

            }
            catch(Exception ex)
            {
                MessageBox.Show("Please select a valid Team Foundation Server in Team Explorer");
                MessageBox.Show(ex.Message);
                return;
            }
            
            try
            {
                m_tfs.Authenticate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            
            // Fetched as a service of the authenticated server and kept so ValidateWorkItem can
            // reach it through mp_Store.
            m_store = (WorkItemStore)m_tfs.GetService(typeof(WorkItemStore));
            
            int index = 0;
            int iSelect = 0;
            bool bFound = false;

            foreach(Project prj in m_store.Projects)
            {
                if (prj.Name == WIConfig.mp_strProject)
                {
                    bFound = true;
                    iSelect = index;
                }

                CProjectGrp prjGrp = new CProjectGrp(prj);

                projectCombo.Items.Add(prjGrp);

                index++;
            }

            if (bFound)
                projectCombo.SelectedIndex = iSelect;
            

        }

        /// <summary>
        /// Rebuilds the type list for the selected project and stores that project in m_prj for
        /// WriteXML.
        /// </summary>
        public static void PopulateWorkItemTypes(ComboBox projectCombo, ComboBox witCombo)
        {
            witCombo.Items.Clear();
            witCombo.Text = "";
            
            int selectedIndex = projectCombo.SelectedIndex;
            CProjectGrp prjGrp = projectCombo.Items[selectedIndex] as CProjectGrp;
            m_prj = prjGrp.prjGrp;


            int index = 0;
            int iSelect = 0;
            bool bFound = false;

            foreach (WorkItemType wit in m_prj.WorkItemTypes)
            {
                // Both conditions must hold. A type with the saved name is preselected only inside
                // the saved project, so a same-named type in another project stays unselected.
                if (wit.Name == WIConfig.mp_strWorkItemType && projectCombo.Text == WIConfig.mp_strProject)
                {
                    bFound = true;
                    iSelect = index;
                }

                CWorkItemTypeGrp witGrp = new CWorkItemTypeGrp(wit);

                witCombo.Items.Add(witGrp);

                index++;
            }

            if (bFound)
                witCombo.SelectedIndex = iSelect;
        }
        #endregion

        #region validate_config
        /// <summary>
        /// Checks only that each combo shows text. Every empty combo is tinted light yellow, but
        /// only the first empty one, in server, project, type order, gets focus and drops open,
        /// because the later checks skip when an earlier list is down. Example: server set, project
        /// and type empty: both turn yellow, the project list opens, and the type list stays
        /// closed.
        /// </summary>
        public static bool ValidateConfig(ComboBox serverCombo, ComboBox projectCombo, ComboBox witCombo)
        {
            if (serverCombo.Text == "" || projectCombo.Text == "" || witCombo.Text == "" )
            {
                if (serverCombo.Text == "")
                {
                    serverCombo.BackColor = Color.LightYellow;
                    serverCombo.Focus();
                    witCombo.DroppedDown = false;
                    projectCombo.DroppedDown = false;
                    serverCombo.DroppedDown = true;
                }

                if (projectCombo.Text == "")
                {
                    projectCombo.BackColor = Color.LightYellow;

                    if (serverCombo.DroppedDown == false)
                    {
                        projectCombo.Focus();
                        projectCombo.DroppedDown = true; 
                    }
                }

                if (witCombo.Text == "")
                {
                    witCombo.BackColor = Color.LightYellow;
                    
                    if (serverCombo.DroppedDown == false && projectCombo.DroppedDown == false)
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
        /// Rejects a string holding any character Windows forbids in file names, the ones the
        /// tooltip lists. An empty string passes.
        /// </summary>
        public static bool ValidateFileName(string strFileName)
        {
            // Example: "a?b" returns false at index 1, while "report.png" returns true.
            for (int i = 0; i < strFileName.Length; i++)
            {
                switch (strFileName[i])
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
                }
            }

            return true;
        }

        /// <summary>
        /// The ID must parse as an integer, or Convert.ToInt32 throws. A match needs AreaPath to
        /// be the given project or one of its sub-areas, such as "Project\UI".
        /// </summary>
        public static bool ValidateWorkItem(String strWorkItemId, String strProject)
        {
            //Get the work item of the ID given
            WorkItem item = WIConfig.mp_Store.GetWorkItem(Convert.ToInt32(strWorkItemId));

            // Example with project "Web": area paths "Web" and "Web\UI" match, while "Website"
            // fails because the prefix test includes the backslash.
            if (item.AreaPath != strProject && !item.AreaPath.StartsWith(strProject + "\\"))
                return false;

            return true;
        }
        #endregion

        #region handle_controls
        /// <summary>
        /// Unwraps the selected CWorkItemTypeGrp into m_wit, which WriteXML later saves by name.
        /// </summary>
        public static void HandleWorkItemTypes(ComboBox wit_Combo)
        {
            CWorkItemTypeGrp witGrp = wit_Combo.Items[wit_Combo.SelectedIndex] as CWorkItemTypeGrp;

            m_wit = witGrp.witGrp;
        }
        #endregion

        #region handle_XML

        /// <summary>
        /// Reads mp_SettingsXmlPath plus the file name, so that path must be set first, and this
        /// must run before PopulateServer for saved names to be preselected. Width and height start
        /// at default strings and change only if their elements appear. Each recognised element
        /// sets one value from its attribute, and other nodes are skipped.
        /// </summary>
        public static void ReadXML()
        {

            mp_Width = "600";
            mp_Height = "660";

            XmlTextReader reader = new XmlTextReader(m_sSettingsXmlPath + m_sXmlFileName);
            reader.XmlResolver = null;

            //If the XML isn't there by some chance, reinitialize
            if (File.Exists(m_sSettingsXmlPath + m_sXmlFileName) == false)
            {
                mp_PromptAlways = true;
                m_bDesc = false;
                mp_strServer = "";
                mp_strProject = "";
                mp_strWorkItemType = "";

                reader.Close();
                return;
            }

            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "TF_Prompt")
                    {
                        // Convert.ToBoolean accepts "True" or "False" in any case and gives false
                        // for a missing attribute; any other text throws into the catch below.
                        if (Convert.ToBoolean(reader.GetAttribute("name")) == true)
                            mp_PromptAlways = true;
                        else
                            mp_PromptAlways = false;
                    }
                    else if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "TF_Server")
                    {
                        mp_strServer = reader.GetAttribute("name");
                    }
                    else if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "TF_Project")
                    {
                        mp_strProject = reader.GetAttribute("name");
                    }
                    else if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "TF_WorkItemType")
                    {
                        mp_strWorkItemType = reader.GetAttribute("name");
                    }
                    else if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "TF_Width")
                    {
                        mp_Width = reader.GetAttribute("width");
                    }
                    else if (reader.NodeType == XmlNodeType.Element &&
                        reader.Name == "TF_Height")
                    {
                        mp_Height = reader.GetAttribute("height");
                    }
                }
            }
            catch
            {

                // Malformed XML resets the saved names and prompt flag and drops the connection
                // objects, discarding values read before the failure; width and height keep
                // whatever was read.
                mp_PromptAlways = true; 
                m_bDesc = false;
                mp_strServer = "";
                mp_strProject = "";
                mp_strWorkItemType = "";

                reader.Close();
                m_tfs = null;
                m_store = null;
                m_prj = null;
                m_wit = null;
      
            }
            finally
            {
                reader.Close();
            }

            return;
        }

        /// <summary>
        /// Creates the settings folder if needed, then writes one output_config root holding
        /// TF_Server, TF_Project, TF_WorkItemType, TF_Prompt, TF_Width and TF_Height, each with the
        /// attribute ReadXML looks for. It reads the names of m_tfs, m_prj and m_wit and the width
        /// and height strings, so a full selection and a ReadXML call must come first. If the file
        /// can't be opened, the error is shown and nothing is written.
        /// </summary>
        public static void WriteXML()
        {
            XmlTextWriter writer = null;

            bool bDirExists = Directory.Exists(m_sSettingsXmlPath);
            if (bDirExists == false)
            {
                DirectoryInfo xmlCreateHandle = null;
                xmlCreateHandle = Directory.CreateDirectory(m_sSettingsXmlPath + "\\");
            }

            try
            {
                // Constructing an XmlTextWriter from a path creates the file or truncates an
                // existing one.
                writer = new XmlTextWriter(m_sSettingsXmlPath + m_sXmlFileName, System.Text.Encoding.UTF8);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }

            writer.Formatting = Formatting.Indented;

            //Start writing XML Document
            writer.WriteStartElement("output_config");

            writer.WriteStartElement("TF_Server");
            writer.WriteAttributeString("name", m_tfs.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("TF_Project");
            writer.WriteAttributeString("name", m_prj.Name);
            writer.WriteEndElement();

            writer.WriteStartElement("TF_WorkItemType");
            writer.WriteAttributeString("name", m_wit.Name);
            writer.WriteEndElement();
 
            writer.WriteStartElement("TF_Prompt");
            writer.WriteAttributeString("name", Convert.ToString(m_prompt_yes));
            writer.WriteEndElement();

            writer.WriteStartElement("TF_Width");
            writer.WriteAttributeString("width", m_nWidth.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("TF_Height");
            writer.WriteAttributeString("height", m_nHeight.ToString());
            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.Close();

            return;
        }
        #endregion

        #region field_accessors
        public static String mp_strServer
        {
            get { return m_server_str; }
            set { m_server_str = value; }
        }

        public static String mp_strServerStore
        {
            get { return m_store_str; }
            set { m_store_str = value; }
        }

        public static String mp_strProject
        {
            get { return m_project_str; }
            set { m_project_str = value; }
        }

        public static String mp_strWorkItemType
        {
            get { return m_wit_str; }
            set { m_wit_str = value; }
        }

        /// <summary>
        /// NewItem shows its "do not display" checkbox as the inverse of this value and writes the
        /// inverse back on Create.
        /// </summary>
        public static bool mp_PromptAlways
        {
            get { return m_prompt_yes; }
            set { m_prompt_yes = value; }
        }

        public static String mp_ItemId
        {
            get { return m_item_id; }
            set { m_item_id = value; }
        }

        public static TeamFoundationServer mp_TFS
        {
            get { return m_tfs; }
            set { m_tfs = value; }
        }

        public static WorkItemStore mp_Store
        {
            get { return m_store; }
            set { m_store = value; }
        }

        public static Project mp_ProjectDB
        {
            get { return m_prj; }
            set { m_prj = value; }
        }
        
        public static WorkItemType mp_WIT
        {
            get { return m_wit; }
            set { m_wit = value; }
        }

        public static String mp_SettingsXmlPath
        {
            get { return m_sSettingsXmlPath; }
            set { m_sSettingsXmlPath = value; }
        }

        public static bool mp_AddToDescription
        {
            get { return m_bDesc; }
            set { m_bDesc = value; }
        }

        public static String mp_Width
        {
            get { return m_nWidth; }
            set { m_nWidth = value; }
        }

        public static String mp_Height
        {
            get { return m_nHeight; }
            set { m_nHeight = value; }
        }

        public static String mp_FileName
        {
            get { return m_sFileName; }
            set { m_sFileName = value; }
        }

        public static String mp_Comments
        {
            get { return m_sComments; }
            set { m_sComments = value; }
        }
        #endregion
    }


    /// <summary>
    /// Wraps a Project so the combo lists it by Name while the item keeps the object;
    /// PopulateWorkItemTypes casts the selected item back to reach it.
    /// </summary>
    public class CProjectGrp
    {
        public Project prjGrp;

       
        public CProjectGrp(Project cp_prj)
        {
            this.prjGrp = cp_prj;
        }

        public override string ToString()
        {
            return prjGrp.Name.ToString();
        }
    }

    /// <summary>
    /// Same wrapper for a WorkItemType, unwrapped by HandleWorkItemTypes.
    /// </summary>
    public class CWorkItemTypeGrp
    {
        public WorkItemType witGrp;


        public CWorkItemTypeGrp(WorkItemType cp_wit)
        {
            this.witGrp = cp_wit;
        }

        public override string ToString()
        {
            return witGrp.Name.ToString();
        }
    }
}
