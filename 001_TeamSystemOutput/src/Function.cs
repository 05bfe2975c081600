namespace TeamSystemOutput
{
    /// <summary>
	/// Team System Output interface
    /// </summary>
    public interface IViewer
    {
        /// <summary>
        /// This is true while the viewed item has changes that have not been saved.
        /// </summary>
        bool IsDirty { get; }
        string Title { get; }
        string DocId { get; }
        string Text { get; set; }
        Microsoft.TeamFoundation.WorkItemTracking.Controls.WorkItemInformationBar InfoBar { get; }
	}

	/// <summary>
	/// Team System Output interface
	/// </summary>
	public interface IActions
	{
		/// <summary>
		/// This saves the current item.
		/// </summary>
		void SaveAction();
		void RefreshAction();
	}
}
