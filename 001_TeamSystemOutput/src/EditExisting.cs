using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace TeamSystemOutput
{
	public partial class EditExisting : Form
	{
		/// <summary>
		/// Starts at -1, which matches no column, so the first click on any header counts as a new
		/// column and sorts ascending.
		/// </summary>
		private int sortColumn = -1;
		private ToolTip m_ErrorTip = new ToolTip();
		
		public EditExisting()
		{
			// Settings must be read before ServerSetup is called, because WIConfig fills the
			// combos from them.
			InitializeComponent();
			
			//  Read the values from an XML file to the WIConfig class
			WIConfig.ReadXML();
		}
		
		//  This method populates the list of servers
		public bool ServerSetup()
		{
			//  Call a class method to populate the TFS server
			return WIConfig.PopulateServer(m_ServerCombo);
		}
		
		private void ServerComboSelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			//  Call a class method to populate the projects for the selected TFS server 
			WIConfig.PopulateProjects(m_WITCombo, m_ProjectCombo, m_ServerCombo);
		}
		
		private void ProjectComboSelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			
			//  Disable the search button
			m_SearchTxtBox.Enabled = false;
			// Search results belong to the previous project, so they are cleared before the item
			// types for the new project are loaded.
			m_SearchButton.Enabled = false;
			
			//  Clear any existing search results
			m_ItemListView.Items.Clear();
			m_SearchTxtBox.Text = "";
			
			//  Call a class method to populate the work item types for the selected project
			WIConfig.PopulateWorkItemTypes(m_ProjectCombo, m_WITCombo);
		}
		
		private void WitComboSelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			//  Determine the state of the work item type selected from the list to determine the
			//  attributes and fields that should be set when an item is created with this type
			WIConfig.HandleWorkItemTypes(m_WITCombo);

			//  Activate the search button and textbox controls so that a search can be performed
			//  for a work item
			m_SearchButton.Enabled = true;
			m_SearchTxtBox.Enabled = true;
			m_SearchTxtBox.Text = "";
			// Changing the item type makes the old results stale, so they are cleared and
			// searching starts again.
			m_ItemListView.Items.Clear();
			m_SearchTxtBox.Focus();
		}
		
		private void UpdateBtnClick(System.Object sender, System.EventArgs e)
		{
			// The raw box text is stored. It is "(Optional)" when the user never typed in the box.
			WIConfig.mp_FileName = m_FileNameTxtBox.Text;
			WIConfig.mp_Comments = m_CommentsTxtBox.Text;
			
			WIConfig.WriteXML();

			// SelectedItems[0] needs a selection. The Update button is enabled only while
			// SelectedItems.Count is above 0, or while focus is moving to the button itself.
			WIConfig.mp_ItemId = m_ItemListView.SelectedItems[0].Text;
		}
		
		private void HelpBtnClick(System.Object sender, System.EventArgs e)
		{
			Help.ShowHelp(this.Parent, "Package\\{D904782C-3E1A-4cfc-A68B-D420AF600BCA}\\SnagIt_Team_System_10.chm");
		}

		private void SearchBtnClick(System.Object sender, System.EventArgs e)
		{
			DoSearch();
		}


		private void DoSearch()
		{
			m_ItemListView.Items.Clear();
			
			// Trimming keeps ParseKeywords from producing empty keywords at either end.
			string searchWord = m_SearchTxtBox.Text.Trim();

			//  If the search word is empty, return no result
			if (searchWord == "") {
				NoResults();

			} else {
				string strQuery = BuildQuery(searchWord, m_ServerCombo.Text, m_ProjectCombo.Text, m_WITCombo.Text);
				Microsoft.TeamFoundation.WorkItemTracking.Client.WorkItemCollection workItems = WIConfig.mp_Store.Query(strQuery);
				
				//  Place the searchKeywords into a string array for comparison
				ArrayList keywords = ParseKeywords(searchWord);
				
				//  Flag to determine if a work item ID matches one of the search keywords
				bool bMatch = false;
				
				//  ListView item index position, and the item whose ID matched a keyword
				int itemIndex = 0;
				ListViewItem matchItem = null;
				
				//  Check if there were returned results
				if (workItems.Count > 0) {
					m_ItemListView.Enabled = true;
					//  Add the work items found into the listview for the user to see
					foreach (WorkItem wi in workItems) {
						int itemId = wi.Id;
						ListViewItem items = new ListViewItem(itemId.ToString());
						items.SubItems.Add(wi.Title);
						m_ItemListView.Items.Add(items);
						
						//  Check whether the work item ID matches one of the search keywords
						for (int j = 0; j <= keywords.Count - 1; j++) {
							// Keywords carry doubled quotes from ParseKeywords, but that never
							// changes a numeric keyword, so comparing it with the ID text still
							// works.
							if (wi.Id.ToString() == keywords[j].ToString()) {
								bMatch = true;
								matchItem = items;
							}
						}
					}
				
				} else {
					NoResults();
				}
				
				// itemIndex stays 0 unless an ID matched a keyword, so a single result is
				// preselected even without a match. If several IDs match, the last match wins. For
				// example, the search "12 40" returning items 12, 33 and 40 selects the row for
				// item 40. A list sorted by a column puts each row in its sorted place, so the row
				// is taken from the item once all are in.
				if (bMatch) {
					itemIndex = matchItem.Index;
				}
				if (bMatch | (workItems.Count == 1)) {
					m_ItemListView.Items[itemIndex].Selected = true;
					m_ItemListView.Items[itemIndex].Focused = true;
					m_ItemListView.Focus();
				}
			}
		}


		
		/// <summary>
		/// The filler rows and the message use the first column for empty text, so the message
		/// shows under Title. The list is disabled so the filler rows cannot be selected. DoSearch
		/// enables it again when results come back.
		/// </summary>
		private void NoResults()
		{
			//  Add empty consecutive rows to the list so that the 'no results' item will appear under 
			//  the column headers and not clash with it.
			//  Then, add the 'no results' message and disable the listview control
			ListViewItem blankItem1 = new ListViewItem("");
			ListViewItem blankItem2 = new ListViewItem("");
			m_ItemListView.Items.Add(blankItem1);
			m_ItemListView.Items.Add(blankItem2);
			
			ListViewItem noItem = new ListViewItem("");
			noItem.SubItems.Add("There are no results to display");
			m_ItemListView.Items.Add(noItem);
			m_ItemListView.Enabled = false;
			m_SearchTxtBox.Focus();
			m_SearchTxtBox.SelectAll();
		}
		
		/// <summary>
		/// Builds the query text for WorkItemStore.Query. Keywords are already quote-escaped by
		/// ParseKeywords, so they are not escaped again here. For "login 42" in project P of type T
		/// the result is: SELECT [System.Id] FROM workitems Where ([System.TeamProject] = 'P' AND
		/// [System.WorkItemType] = 'T' AND ([System.Title] contains 'login' OR [System.Title]
		/// contains '42' OR [System.Id] = 42 ))
		/// </summary>
		private string BuildQuery(string searchWord, string strServer, string strProject, string strWIT)
		{
			//  Place the searchKeywords into a string array for comparison
			ArrayList keywords = ParseKeywords(searchWord);
			
			//  Escape single quotes in the project and work item type names
			string escapedProject = (strProject ?? "").Replace("'", "''");
			string escapedWIT = (strWIT ?? "").Replace("'", "''");
			
			//  Build the first part of the query statement
			string strQry = "SELECT [System.Id] FROM workitems Where ([System.TeamProject] = '" + escapedProject + "' AND [System.WorkItemType] = '" + escapedWIT + "' AND ([System.Title] contains '";
			
			//  Add keywords to the query statement
			for (int i = 0; i <= keywords.Count - 1; i++) {
				if (i == 0) {
					strQry += keywords[i].ToString() + "' ";
				} else {
					strQry += "OR [System.Title] contains '" + keywords[i].ToString() + "' ";
				}
			}
			
			//  If any of the keywords are integers, assume they are potential IDs
			int intNum = 0;
			for (int i = 0; i <= keywords.Count - 1; i++) {
				// The ID clause is added only when int.TryParse succeeds, so only a plain integer
				// is put into the query unquoted.
				if (int.TryParse(keywords[i].ToString(), out intNum)) {
					strQry += "OR [System.Id] = " + keywords[i].ToString() + " ";
				}
			}
			
			//  Add the closing part of the query statement
			strQry += "))";
			
			return strQry;
		}
		
		/// <summary>
		/// Splits on spaces; repeated spaces give no empty entries. For example, "a  b" gives "a"
		/// and "b". The caller trims the input first, so there is never a leading or trailing
		/// empty entry. The list always holds at least one entry.
		/// </summary>
		private ArrayList ParseKeywords(string searchWord)
		{
			//  Escape all single quotes so that the query wil work
			string escapedQuery = searchWord.Replace("'", "''");
			
			//  Parse the search expression into keywords for the temporary query to search for matches against work item titles
			ArrayList keywords = new ArrayList();
			int wordStart = 0;
			for (int i = 0; i <= escapedQuery.Length - 1; i++) {
				if (escapedQuery[i] == ' ') {
					if (i > wordStart) {
						keywords.Add(escapedQuery.Substring(wordStart, i - wordStart));
					}
					wordStart = i + 1;
				}
			}
			keywords.Add(escapedQuery.Substring(wordStart, (escapedQuery.Length - wordStart)));
			
			return keywords;
		}

		private void ItemListViewDoubleClick(object sender, EventArgs e)
		{
			
			//  If the selected item has been checked in, there should be no reason to build it into a query;
			//  so, check if it has been checked in
			if (WIConfig.ValidateWorkItem(m_ItemListView.SelectedItems[0].Text, m_ProjectCombo.Text)) {
				// The given name and comments count as they do for the Update button.
				WIConfig.mp_FileName = m_FileNameTxtBox.Text;
				WIConfig.mp_Comments = m_CommentsTxtBox.Text;
				m_UpdateButton.Enabled = true;
				WIConfig.WriteXML();
				WIConfig.mp_ItemId = m_ItemListView.SelectedItems[0].Text;
				
				DialogResult = System.Windows.Forms.DialogResult.OK;
				return;
				
			} else {
				m_SearchTxtBox.Focus();
				m_SearchTxtBox.SelectAll();
				DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
		}
		
		private void ItemListViewSelectedIndexChanged(object sender, EventArgs e)
		{
			//  If an item in the result set is selected, then enable the update button so that
			//  they can attach the file to the work item
			if (m_ItemListView.SelectedItems.Count == 0) {
				m_UpdateButton.Enabled = false;
			} else {
				m_UpdateButton.Enabled = true;
			}
		}
		
		private void ItemListViewLeave(object sender, EventArgs e)
		{
			//  Disable the update button if no attempt has been made to click on it (Mono makes it
			//  the active control before it has the focus)
			if (!m_UpdateButton.Focused & ActiveControl != m_UpdateButton) {
				m_UpdateButton.Enabled = false;
			}
		}
		
		private void ItemListViewClick(object sender, EventArgs e)
		{
			if (m_ItemListView.Focused & m_ItemListView.SelectedItems.Count > 0) {
				m_UpdateButton.Enabled = true;
			}
		}
		
		private void EditExistingKeyUp(object sender, KeyEventArgs e)
		{
			// Enter searches only while Update is disabled. Once an item is selected, Enter goes
			// to the AcceptButton, which is the Update button.
			if (e.KeyCode == Keys.Return & m_UpdateButton.Enabled == false) {
				DoSearch();
			}
		}
		
		/// <summary>
		/// Each click on a column sorts ascending the first time, then flips between ascending and
		/// descending on repeated clicks of the same column. ListViewItemComparer gets the column
		/// and the order just chosen.
		/// </summary>
		private void ItemListViewColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Determine the column selected
			if (e.Column != sortColumn) {
				// Set the sort column to the new sort column.
				sortColumn = e.Column;
				
				//  Set the sort order to ascending initially
				m_ItemListView.Sorting = SortOrder.Ascending;
				//  Else if item sorted is the same as last column sorted, then check the sort order
			} else if (m_ItemListView.Sorting == SortOrder.Ascending) {
				//  If currently ascending, set to descending
				m_ItemListView.Sorting = SortOrder.Descending;
			} else {
				//  If currently descending, set to ascending
				m_ItemListView.Sorting = SortOrder.Ascending;
			}
			
			// Sort the list items
			m_ItemListView.Sort();
			
			//  Use the IComparer class to handle the sorting
			m_ItemListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_ItemListView.Sorting);
		}
		
		private void FileNameTxtBoxClick(object sender, EventArgs e)
		{
			// "(Optional)" is a placeholder shown in the grey InactiveCaption colour. Clicking
			// clears it and switches to normal text colour.
			if (m_FileNameTxtBox.Text == "(Optional)") {
				m_FileNameTxtBox.Clear();
				m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
			}
		}
		
		private void CommentsTxtBoxClick(object sender, EventArgs e)
		{
			if (m_CommentsTxtBox.Text == "(Optional)") {
				m_CommentsTxtBox.Clear();
				m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
			}
		}
		
		private void FileNameTxtBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			//  Display a balloon tip to let the user know what characters cannot belong to a file name
			if (!WIConfig.ValidateFileName(e.KeyChar.ToString())) {
				// m_bTipActive keeps the balloon from being shown again on each further invalid
				// key. The key is still rejected, and the next valid key hides the tip and resets
				// the flag.
				if (!m_bTipActive) {
					m_ErrorTip.ToolTipIcon = ToolTipIcon.None;
					m_ErrorTip.IsBalloon = true;
					string strError = "A file name cannot contain any of the following characters:" + "\n" + "\t\\ / : * ? \" < > | ";
					m_ErrorTip.Show(strError, this, 153, 194);
					m_ErrorTip.Active = true;
					m_ErrorTip.Show(strError, this, 153, 194);
					m_bTipActive = true;
					e.Handled = true;
					
				} else {
					e.Handled = true;
				}
			} else {
				m_bTipActive = false;
				m_ErrorTip.Hide(this);
			}
		}
		
		private bool m_bTipActive;

		/// <summary>
		/// Restores the placeholder when the box is left empty, so an empty box and an untouched
		/// box look the same.
		/// </summary>
		private void FileNameTxtBoxLeave(object sender, EventArgs e)
		{
			//  Reset the default text to filename if the mouse loses focus and the user
			//  has not entered any text
			if (m_FileNameTxtBox.Text == "") {
				m_FileNameTxtBox.ForeColor = SystemColors.InactiveCaption;
				m_FileNameTxtBox.Text = "(Optional)";
			}
		}
		
		private void CommentsTxtBoxLeave(object sender, EventArgs e)
		{
			//  Reset the default text to comments if the mouse loses focus and the user
			//  has not entered any text
			if (m_CommentsTxtBox.Text == "") {
				m_CommentsTxtBox.ForeColor = SystemColors.InactiveCaption;
				m_CommentsTxtBox.Text = "(Optional)";
			}
		}
		
		private void FileNameTxtBoxTextChanged(object sender, EventArgs e)
		{
			// Any real text, including text set in code, switches the colour back to normal.
			if (m_FileNameTxtBox.Text != "(Optional)" & m_FileNameTxtBox.Text != "") {
				m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
			}
		}
		
		private void CommentsTxtBoxTextChanged(object sender, EventArgs e)
		{
			if (m_CommentsTxtBox.Text != "(Optional)" & m_CommentsTxtBox.Text != "") {
				m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
			}
		}
	}
}
