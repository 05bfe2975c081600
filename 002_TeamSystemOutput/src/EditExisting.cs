/*
 * A dialog for choosing a team server, project and work item type, then finding one existing work
 * item by keyword or Id and recording it in WIConfig along with an attachment file name and
 * comments. WIConfig fills the cascading combos, and every selection change re-checks whether
 * searching is allowed. A search builds a work item query, runs it against WIConfig.mp_Store and
 * lists Id and Title rows, possibly selecting one. Selecting a row enables Update, whose click
 * handler copies the entries into WIConfig's static fields before the OK result closes the dialog.
 */
namespace TeamSystemOutput
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.TeamFoundation.WorkItemTracking.Client;

    /// <summary>
    /// Provides the user interface to let the user edit an existing work item
    /// </summary>
    public class EditExisting : Form
    {
        #region Private Fields

        /// <summary>
        /// True while the bad file name balloon is shown, so further rejected keys do not show it
        /// again; cleared by the next accepted key.
        /// </summary>
        private bool m_bTipActive;
        /// <summary>
        /// Column last sorted by a header click; -1 means none, so the first click on any column
        /// sorts ascending.
        /// </summary>
        private int sortColumn = -1;
        private ToolTip m_ErrorTip = new ToolTip();

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// Initializes a new instance of the EditExisting class
        /// </summary>
        public EditExisting()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so WIConfig reads its saved settings only once the
            // controls exist.
            WIConfig.ReadXML();
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Initializes the server list
        /// </summary>
        /// <param name="serverUris">the server uris to set in the list</param>
        /// <returns>true if server uris provided, false otherwise</returns>
        public bool ServerSetup(IList<string> serverUris)
        {
            // Returns WIConfig's answer after it fills the server combo; the form adds no logic of
            // its own.
            return WIConfig.PopulateServer(this.m_ServerCombo, serverUris);
        }

        #endregion Public Methods

        #region Control Events

        private void ServerComboSelectedIndexChanged(object sender, EventArgs e)
        {
            // Each combo handler passes the lower-level combos to WIConfig to refill, then
            // re-checks whether search can be enabled.
            WIConfig.PopulateProjects(this.m_WITCombo, this.m_ProjectCombo, this.m_ServerCombo);
            this.ToggleSearch();
        }

        private void ProjectComboSelectedIndexChanged(object sender, EventArgs e)
        {
            WIConfig.PopulateWorkItemTypes(this.m_ProjectCombo, this.m_WITCombo);
            this.ToggleSearch();
        }

        private void WitComboSelectedIndexChanged(object sender, EventArgs e)
        {
            WIConfig.HandleWorkItemTypes(this.m_WITCombo);
            this.ToggleSearch();
        }

        private void ToggleSearch()
        {
            // Search needs all three selections; both branches clear the list and search text, so
            // changing any combo discards earlier results.
            if (this.m_ServerCombo.SelectedItem != null &&
                this.m_ProjectCombo.SelectedItem != null &&
                this.m_WITCombo.SelectedItem != null)
            {
                this.EnableSearch();
                return;
            }

            this.DisableSearch();
        }

        private void EnableSearch()
        {
            this.m_SearchButton.Enabled = true;
            this.m_SearchTxtBox.Enabled = true;
            this.m_SearchTxtBox.Text = string.Empty;
            this.m_ItemListView.Items.Clear();
        }

        private void DisableSearch()
        {
            this.m_SearchTxtBox.Enabled = false;
            this.m_SearchButton.Enabled = false;
            this.m_ItemListView.Items.Clear();
            this.m_SearchTxtBox.Text = string.Empty;
        }

        private void UploadBtnClick(object sender, EventArgs e)
        {
            // File name and comments are stored and written before the Id is set; an untouched box
            // hands over its "(Optional)" placeholder text.
            WIConfig.mp_FileName = this.m_FileNameTxtBox.Text;
            WIConfig.mp_Comments = this.m_CommentsTxtBox.Text;
            WIConfig.WriteXML();
            // Relies on a selected row, which holds whenever Update is enabled; the button's OK
            // dialog result then closes the form.
            WIConfig.mp_ItemId = this.m_ItemListView.SelectedItems[0].Text;
        }

        private void SearchBtnClick(object sender, EventArgs e)
        {
            this.DoSearch();
        }

        private void DoSearch()
        {
            this.m_ItemListView.Items.Clear();
            // A blank or all-space search shows the placeholder rows without querying the store.
            string searchWord = this.m_SearchTxtBox.Text.Trim();
            if (searchWord == string.Empty)
            {
                this.NoResults();
                return;
            }

            // build and execute query
            string strQuery = this.BuildQuery(searchWord, this.m_ProjectCombo.Text, this.m_WITCombo.Text);
            // The store comes from WIConfig.mp_Store and must be set before any search is run.
            WorkItemCollection witCollection = WIConfig.mp_Store.Query(strQuery);

            // Keywords are parsed again here only to spot ones that equal a listed Id.
            ArrayList keywords = this.ParseKeywords(searchWord);
            bool bKeyworkd = false;
            int iScrollPosition = 0;
            ListViewItem matchItem = null;

            // add results to screen
            if (witCollection.Count > 0)
            {
                this.m_ItemListView.Enabled = true;
                foreach (WorkItem item in witCollection)
                {
                    ListViewItem listViewItem;
                    listViewItem = new ListViewItem(item.Id.ToString());
                    listViewItem.SubItems.Add(item.Title);
                    this.m_ItemListView.Items.Add(listViewItem);
                    foreach (object word in keywords)
                    {
                        // The match is textual: "042" parses as a number, so the query finds Id
                        // 42, but "42" differs from "042" and the row is selected only if it is
                        // the sole result.
                        if (item.Id.ToString() == word.ToString())
                        {
                            bKeyworkd = true;
                            matchItem = listViewItem;
                        }
                    }
                }
            }
            else
            {
                this.NoResults();
            }

            // A row is selected when a keyword equals a listed Id, or when exactly one item came
            // back. With several Id matches, the last matching row wins. An empty result skips
            // this, so the placeholder rows are never selected. A list sorted by a column puts
            // each row in its sorted place, so the row is taken from the item once all are in.
            if (bKeyworkd)
                iScrollPosition = matchItem.Index;
            if (bKeyworkd || witCollection.Count == 1)
            {
                this.m_ItemListView.Items[iScrollPosition].Selected = true;
                this.m_ItemListView.Items[iScrollPosition].Focused = true;
                this.m_ItemListView.Focus();
            }
        }

        private void NoResults()
        {
            // add feedback
            ListViewItem first = new ListViewItem(string.Empty);
            // Two blank rows put the message on the third row, in the Title column.
            ListViewItem second = new ListViewItem(string.Empty);
            this.m_ItemListView.Items.Add(first);
            this.m_ItemListView.Items.Add(second);
            ListViewItem third = new ListViewItem(string.Empty);
            third.SubItems.Add("There are no results to display");
            this.m_ItemListView.Items.Add(third);
            // Disabling the list keeps the placeholder rows from being selected, so Update stays
            // off.
            this.m_ItemListView.Enabled = false;
            this.m_SearchTxtBox.Focus();
            // Focus returns to the search box with its text selected, so typing replaces the old
            // search.
            this.m_SearchTxtBox.SelectAll();
        }

        private string BuildQuery(string searchWord, string strProject, string strWIT)
        {
            // Keywords arrive with single quotes already doubled; project and type are doubled
            // here, with null treated as empty.
            ArrayList strKeyWords = this.ParseKeywords(searchWord);

            // build a query
            string query = "SELECT [System.Id] FROM workitems " +
                 "Where ([System.TeamProject] = " +
                 "'" + (strProject ?? string.Empty).Replace("'", "''") + "' " +
                 "AND [System.WorkItemType] = " +
                 "'" + (strWIT ?? string.Empty).Replace("'", "''") + "' " +
                 "AND ([System.Title] contains " + "'";
            // ParseKeywords always returns at least one entry, so index 0 closes the quote opened
            // above. For "42 login" in project P and type Bug the result is: ...
            // [System.WorkItemType] = 'Bug' AND ([System.Title] contains '42' OR [System.Title]
            // contains 'login' OR [System.Id] = 42 )).
            for (int index = 0; index < strKeyWords.Count; index++)
            {
                if (index == 0)
                {
                    query += strKeyWords[index] + "' ";
                }
                else
                {
                    query += "OR [System.Title] contains " + "'" + strKeyWords[index] + "' ";
                }
            }

            foreach (object word in strKeyWords)
            {
                int num;
                // Numeric keywords also match by Id; these clauses sit inside the inner
                // parentheses, so project and type still limit them.
                if (int.TryParse(word.ToString(), out num))
                {
                    query += "OR [System.Id] = " + word + " ";
                }
            }

            // Closes the title/Id group and then the outer condition.
            query += "))";
            return query;
        }

        /// <summary>
        /// Splits on spaces and doubles single quotes. "it's  bad" gives "it''s", "bad": two
        /// spaces in a row give no empty keyword. Input with no spaces gives one keyword.
        /// </summary>
        private ArrayList ParseKeywords(string searchWord)
        {
            // double any single quotes
            string s1 = searchWord.Replace("'", "''");
            ArrayList keywords = new ArrayList();
            int startMarker = 0;
            for (int index = 0; index < s1.Length; index++)
            {
                if (s1[index] == ' ')
                {
                    if (index > startMarker)
                        keywords.Add(s1.Substring(startMarker, index - startMarker));
                    startMarker = index + 1;
                }
            }

            // The last token is added even when empty, as for an empty input or one ending in a
            // space; DoSearch trims first and returns early on empty.
            keywords.Add(s1.Substring(startMarker, s1.Length - startMarker));
            return keywords;
        }

        private void ItemListViewSelectedIndexChanged(object sender, EventArgs e)
        {
            // Update follows the selection; with MultiSelect off, at most one row can be selected.
            this.m_UpdateButton.Enabled = this.m_ItemListView.SelectedItems.Count != 0 ? true : false;
        }

        private void ItemListViewLeave(object sender, EventArgs e)
        {
            // Update stays enabled when focus moves to it, so a click on Update that takes focus
            // from the list still goes through. Mono makes it the active control before it has the
            // focus.
            if (!this.m_UpdateButton.Focused && this.ActiveControl != this.m_UpdateButton)
            {
                this.m_UpdateButton.Enabled = false;
            }
        }

        private void ItemListViewClick(object sender, EventArgs e)
        {
            // Clicking a row that is already selected does not change the selection, so this
            // restores Update after Leave turned it off.
            if (this.m_ItemListView.Focused && this.m_ItemListView.SelectedItems.Count > 0)
            {
                this.m_UpdateButton.Enabled = true;
            }
        }

        private void EditExistingKeyUp(object sender, KeyEventArgs e)
        {
            // Wired to the search box. Enter searches only while Update is off; otherwise it is
            // left to the form's accept button, which is Update.
            if (e.KeyCode == Keys.Return && !this.m_UpdateButton.Enabled)
            {
                this.DoSearch();
            }
        }

        private void ItemListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A new column starts ascending and the same column flips order: column 1, then column
            // 1 again, gives ascending then descending.
            if (e.Column != this.sortColumn)
            {
                this.sortColumn = e.Column;
                this.m_ItemListView.Sorting = SortOrder.Ascending;
            }
            else
            {
                this.m_ItemListView.Sorting = this.m_ItemListView.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }

            this.m_ItemListView.Sort();
            // The comparer takes the clicked column and the order chosen above.
            this.m_ItemListView.ListViewItemSorter = new ListViewItemComparer(e.Column, this.m_ItemListView.Sorting);
        }

        private void FileNameTxtBoxClick(object sender, EventArgs e)
        {
            // The gray "(Optional)" text is a placeholder; a click clears only that text, never
            // anything typed.
            if (this.m_FileNameTxtBox.Text == "(Optional)")
            {
                this.m_FileNameTxtBox.Clear();
                this.m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
            }
        }

        private void CommentsTxtBoxClick(object sender, EventArgs e)
        {
            if (this.m_CommentsTxtBox.Text == "(Optional)")
            {
                this.m_CommentsTxtBox.Clear();
                this.m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
            }
        }

        private void FileNameTxtBoxKeyPress(object sender, KeyPressEventArgs e)
        {
            // Each typed character is checked alone; a rejected one is always dropped through
            // Handled.
            if (!WIConfig.ValidateFileName(e.KeyChar.ToString()))
            {
                if (!this.m_bTipActive)
                {
                    this.m_ErrorTip.ToolTipIcon = ToolTipIcon.None;
                    this.m_ErrorTip.IsBalloon = true;
                    // The balloon is placed at 153,194 in the form's coordinates.
                    this.m_ErrorTip.Show("A file name cannot contain any of the following characters:\n\t\\ / : * ? \" < > | ", this, 153, 194);
                    this.m_ErrorTip.Active = true;
                    this.m_ErrorTip.Show("A file name cannot contain any of the following characters:\n\t\\ / : * ? \" < > | ", this, 153, 194);
                    this.m_bTipActive = true;
                    e.Handled = true;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else
            {
                // An accepted key hides the balloon and lets the next bad key show it again.
                this.m_bTipActive = false;
                this.m_ErrorTip.Hide(this);
            }
        }

        private void FileNameTxtBoxLeave(object sender, EventArgs e)
        {
            // Leaving the box empty puts back the gray placeholder.
            if (this.m_FileNameTxtBox.Text == string.Empty)
            {
                this.m_FileNameTxtBox.ForeColor = SystemColors.InactiveCaption;
                this.m_FileNameTxtBox.Text = "(Optional)";
            }
        }

        private void CommentsTxtBoxLeave(object sender, EventArgs e)
        {
            // Same placeholder rule as the file name box.
            if (this.m_CommentsTxtBox.Text == string.Empty)
            {
                this.m_CommentsTxtBox.ForeColor = SystemColors.InactiveCaption;
                this.m_CommentsTxtBox.Text = "(Optional)";
            }
        }

        private void FileNameTxtBoxTextChanged(object sender, EventArgs e)
        {
            // Only real text turns black; setting the placeholder also raises TextChanged but is
            // skipped here, so it stays gray.
            if (this.m_FileNameTxtBox.Text != "(Optional)" && this.m_FileNameTxtBox.Text != string.Empty)
            {
                this.m_FileNameTxtBox.ForeColor = SystemColors.WindowText;
            }
        }

        private void CommentsTxtBoxTextChanged(object sender, EventArgs e)
        {
            if (this.m_CommentsTxtBox.Text != "(Optional)" && this.m_CommentsTxtBox.Text != string.Empty)
            {
                this.m_CommentsTxtBox.ForeColor = SystemColors.WindowText;
            }
        }

        #endregion Control Events

        #region Control Generated Components

        /// <summary>
        /// Releases the unmanaged resources used by this class and optionally releases the managed resources
        /// </summary>
        /// <param name="disposing">
        /// True to release both managed and unmanaged resources; false to release only unmanaged resources
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on the disposing path; the base call then
            // releases the form itself.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditExisting));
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
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(257, 400);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 16;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_ItemLabel
            // 
            this.m_ItemLabel.AutoSize = true;
            this.m_ItemLabel.Location = new System.Drawing.Point(9, 77);
            this.m_ItemLabel.Name = "m_ItemLabel";
            this.m_ItemLabel.Size = new System.Drawing.Size(53, 13);
            this.m_ItemLabel.TabIndex = 5;
            this.m_ItemLabel.Text = "Item &type:";
            // 
            // m_WITCombo
            // 
            this.m_WITCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_WITCombo.FormattingEnabled = true;
            this.m_WITCombo.Location = new System.Drawing.Point(89, 74);
            this.m_WITCombo.Name = "m_WITCombo";
            this.m_WITCombo.Size = new System.Drawing.Size(215, 21);
            this.m_WITCombo.TabIndex = 6;
            this.m_WITCombo.SelectedIndexChanged += new System.EventHandler(this.WitComboSelectedIndexChanged);
            // 
            // m_ProjectLabel
            // 
            this.m_ProjectLabel.AutoSize = true;
            this.m_ProjectLabel.Location = new System.Drawing.Point(8, 50);
            this.m_ProjectLabel.Name = "m_ProjectLabel";
            this.m_ProjectLabel.Size = new System.Drawing.Size(72, 13);
            this.m_ProjectLabel.TabIndex = 3;
            this.m_ProjectLabel.Text = "Team &project:";
            // 
            // m_TeamServerLabel
            // 
            this.m_TeamServerLabel.AutoSize = true;
            this.m_TeamServerLabel.Location = new System.Drawing.Point(8, 23);
            this.m_TeamServerLabel.Name = "m_TeamServerLabel";
            this.m_TeamServerLabel.Size = new System.Drawing.Size(69, 13);
            this.m_TeamServerLabel.TabIndex = 1;
            this.m_TeamServerLabel.Text = "Team &server:";
            // 
            // m_ServerCombo
            // 
            this.m_ServerCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ServerCombo.FormattingEnabled = true;
            this.m_ServerCombo.Location = new System.Drawing.Point(89, 20);
            this.m_ServerCombo.Name = "m_ServerCombo";
            this.m_ServerCombo.Size = new System.Drawing.Size(215, 21);
            this.m_ServerCombo.TabIndex = 2;
            this.m_ServerCombo.SelectedIndexChanged += new System.EventHandler(this.ServerComboSelectedIndexChanged);
            // 
            // m_UpdateButton
            // 
            this.m_UpdateButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_UpdateButton.Enabled = false;
            this.m_UpdateButton.Location = new System.Drawing.Point(176, 400);
            this.m_UpdateButton.Name = "m_UpdateButton";
            this.m_UpdateButton.Size = new System.Drawing.Size(75, 23);
            this.m_UpdateButton.TabIndex = 15;
            this.m_UpdateButton.Text = "&Update";
            this.m_UpdateButton.UseVisualStyleBackColor = true;
            this.m_UpdateButton.Click += new System.EventHandler(this.UploadBtnClick);
            // 
            // m_SearchTxtBox
            // 
            this.m_SearchTxtBox.Location = new System.Drawing.Point(107, 22);
            this.m_SearchTxtBox.Name = "m_SearchTxtBox";
            this.m_SearchTxtBox.Size = new System.Drawing.Size(163, 20);
            this.m_SearchTxtBox.TabIndex = 12;
            this.m_SearchTxtBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EditExistingKeyUp);
            // 
            // m_ProjectCombo
            // 
            this.m_ProjectCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ProjectCombo.FormattingEnabled = true;
            this.m_ProjectCombo.Location = new System.Drawing.Point(89, 47);
            this.m_ProjectCombo.Name = "m_ProjectCombo";
            this.m_ProjectCombo.Size = new System.Drawing.Size(215, 21);
            this.m_ProjectCombo.TabIndex = 4;
            this.m_ProjectCombo.SelectedIndexChanged += new System.EventHandler(this.ProjectComboSelectedIndexChanged);
            // 
            // m_OutputGroupBox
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
            // m_WorkItemGroupBox
            // 
            this.m_WorkItemGroupBox.Controls.Add(this.m_SearchTxtBox);
            this.m_WorkItemGroupBox.Controls.Add(this.m_ItemListView);
            this.m_WorkItemGroupBox.Controls.Add(this.m_WorkItemLabel);
            this.m_WorkItemGroupBox.Controls.Add(this.m_SearchButton);
            this.m_WorkItemGroupBox.Location = new System.Drawing.Point(13, 212);
            this.m_WorkItemGroupBox.Name = "m_WorkItemGroupBox";
            this.m_WorkItemGroupBox.Size = new System.Drawing.Size(319, 182);
            this.m_WorkItemGroupBox.TabIndex = 1;
            this.m_WorkItemGroupBox.TabStop = false;
            this.m_WorkItemGroupBox.Text = "Work item search";
            // 
            // m_ItemListView
            // 
            this.m_ItemListView.AllowColumnReorder = true;
            this.m_ItemListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Id,
            this.ItemTitle});
            this.m_ItemListView.FullRowSelect = true;
            this.m_ItemListView.Location = new System.Drawing.Point(11, 56);
            this.m_ItemListView.MultiSelect = false;
            this.m_ItemListView.Name = "m_ItemListView";
            this.m_ItemListView.Size = new System.Drawing.Size(293, 117);
            this.m_ItemListView.TabIndex = 14;
            this.m_ItemListView.UseCompatibleStateImageBehavior = false;
            this.m_ItemListView.View = System.Windows.Forms.View.Details;
            this.m_ItemListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ItemListViewColumnClick);
            this.m_ItemListView.SelectedIndexChanged += new System.EventHandler(this.ItemListViewSelectedIndexChanged);
            this.m_ItemListView.Click += new System.EventHandler(this.ItemListViewClick);
            this.m_ItemListView.Leave += new System.EventHandler(this.ItemListViewLeave);
            // 
            // Id
            // 
            this.Id.Text = "Id";
            this.Id.Width = 50;
            // 
            // ItemTitle
            // 
            this.ItemTitle.Text = "Title";
            this.ItemTitle.Width = 239;
            // 
            // m_WorkItemLabel
            // 
            this.m_WorkItemLabel.AutoSize = true;
            this.m_WorkItemLabel.Location = new System.Drawing.Point(8, 25);
            this.m_WorkItemLabel.Name = "m_WorkItemLabel";
            this.m_WorkItemLabel.Size = new System.Drawing.Size(87, 13);
            this.m_WorkItemLabel.TabIndex = 11;
            this.m_WorkItemLabel.Text = "&ID or keyword(s):";
            // 
            // m_SearchButton
            // 
            this.m_SearchButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_SearchButton.BackgroundImage")));
            this.m_SearchButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.m_SearchButton.Location = new System.Drawing.Point(279, 19);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(25, 25);
            this.m_SearchButton.TabIndex = 13;
            this.m_SearchButton.UseVisualStyleBackColor = true;
            this.m_SearchButton.Click += new System.EventHandler(this.SearchBtnClick);
            // 
            // m_CommentsTxtBox
            // 
            this.m_CommentsTxtBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.m_CommentsTxtBox.Location = new System.Drawing.Point(89, 46);
            this.m_CommentsTxtBox.Name = "m_CommentsTxtBox";
            this.m_CommentsTxtBox.Size = new System.Drawing.Size(215, 20);
            this.m_CommentsTxtBox.TabIndex = 10;
            this.m_CommentsTxtBox.Text = "(Optional)";
            this.m_CommentsTxtBox.Click += new System.EventHandler(this.CommentsTxtBoxClick);
            this.m_CommentsTxtBox.TextChanged += new System.EventHandler(this.CommentsTxtBoxTextChanged);
            this.m_CommentsTxtBox.Leave += new System.EventHandler(this.CommentsTxtBoxLeave);
            // 
            // m_FileNameTxtBox
            // 
            this.m_FileNameTxtBox.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.m_FileNameTxtBox.Location = new System.Drawing.Point(89, 21);
            this.m_FileNameTxtBox.Name = "m_FileNameTxtBox";
            this.m_FileNameTxtBox.Size = new System.Drawing.Size(215, 20);
            this.m_FileNameTxtBox.TabIndex = 8;
            this.m_FileNameTxtBox.Text = "(Optional)";
            this.m_FileNameTxtBox.Click += new System.EventHandler(this.FileNameTxtBoxClick);
            this.m_FileNameTxtBox.TextChanged += new System.EventHandler(this.FileNameTxtBoxTextChanged);
            this.m_FileNameTxtBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FileNameTxtBoxKeyPress);
            this.m_FileNameTxtBox.Leave += new System.EventHandler(this.FileNameTxtBoxLeave);
            // 
            // m_CommentsLabel
            // 
            this.m_CommentsLabel.AutoSize = true;
            this.m_CommentsLabel.Location = new System.Drawing.Point(11, 49);
            this.m_CommentsLabel.Name = "m_CommentsLabel";
            this.m_CommentsLabel.Size = new System.Drawing.Size(59, 13);
            this.m_CommentsLabel.TabIndex = 9;
            this.m_CommentsLabel.Text = "&Comments:";
            // 
            // groupBox1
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
            // m_fileNameLabel
            // 
            this.m_fileNameLabel.AutoSize = true;
            this.m_fileNameLabel.Location = new System.Drawing.Point(11, 24);
            this.m_fileNameLabel.Name = "m_fileNameLabel";
            this.m_fileNameLabel.Size = new System.Drawing.Size(55, 13);
            this.m_fileNameLabel.TabIndex = 7;
            this.m_fileNameLabel.Text = "&File name:";
            // 
            // EditExisting
            // 
            this.AcceptButton = this.m_UpdateButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(344, 432);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_UpdateButton);
            this.Controls.Add(this.m_OutputGroupBox);
            this.Controls.Add(this.m_WorkItemGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditExisting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update Existing Item";
            this.TopMost = true;
            this.m_OutputGroupBox.ResumeLayout(false);
            this.m_OutputGroupBox.PerformLayout();
            this.m_WorkItemGroupBox.ResumeLayout(false);
            this.m_WorkItemGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion Control Generated Components

        #region Private Fields

        private IContainer components;
        private Button m_CancelButton;
        private Label m_ItemLabel;
        private ComboBox m_WITCombo;
        private Label m_ProjectLabel;
        private Label m_TeamServerLabel;
        private ComboBox m_ServerCombo;
        /// <summary>
        /// Starts disabled, is the form's AcceptButton and returns OK; it is enabled only while a
        /// list row is selected.
        /// </summary>
        private Button m_UpdateButton;
        private TextBox m_SearchTxtBox;
        private ComboBox m_ProjectCombo;
        private GroupBox m_OutputGroupBox;
        private GroupBox m_WorkItemGroupBox;
        private Label m_WorkItemLabel;
        private Button m_SearchButton;
        /// <summary>
        /// Holds search results as Id and Title rows, or the three placeholder rows when nothing is
        /// found.
        /// </summary>
        private ListView m_ItemListView;
        private ColumnHeader Id;
        private ColumnHeader ItemTitle;
        private TextBox m_CommentsTxtBox;
        private TextBox m_FileNameTxtBox;
        private Label m_CommentsLabel;
        private GroupBox groupBox1;
        private Label m_fileNameLabel;

        #endregion Private Fields
    }
}
