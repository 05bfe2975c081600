/*
 * Keeps process-wide state and helpers for a work item tool: a Team Foundation WorkItemStore that
 * is created again whenever DomainName names a different server, and info bar, stopwatch and wait
 * cursor helpers used by the viewer forms. DfProject reads through the Store getter, so it can
 * open a connection. CheckConnected reads only the cached store, so it never connects.
 * SetInfoError relies on SetInfoText resetting the icon first.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace TeamSystemOutput
{
    internal class Global
    {
        /// <summary>
        /// Server name for Store; it is trimmed on every Store read, and while it is empty the
        /// cached store is returned unchanged, possibly null.
        /// </summary>
        public static string DomainName = string.Empty;
        public const string DfProjectName = "blah";
        public const string DefaultConnString = "blahserver";        

        private static WorkItemStore m_store = null;        
        public static WorkItemStore Store
        {
            // A new store is made when none is cached or the cached server's name differs from
            // DomainName; e.g. " srv " is trimmed to "srv" and compared. A store given through the
            // setter is replaced on the next read if DomainName names another server.
            get
            {
                DomainName = DomainName.Trim();
                if (DomainName.Length > 0)
                {
                    if (m_store == null || m_store.TeamFoundationServer.Name != DomainName)
                    {
                        m_store = new WorkItemStore(DomainName);
                        int count = m_store.Projects.Count;
                    }
                }
                return m_store;
            }
            set { m_store = value; }
        }
        /// <summary>
        /// Null when no store can be had; otherwise the project is looked up by the constant name.
        /// </summary>
        public static Project DfProject
        {
            get
            {
                if (Store == null)
                    return null;
                else
                    return Store.Projects[DfProjectName];
            }
        }

        public static bool CheckConnected()
        {
            if (m_store == null)
            {
                MessageBox.Show("Not connected", "Connection check", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return m_store != null;
        }
        /// <summary>
        /// The caption becomes the title plus " *" while dirty, e.g. "Bug 42 *". The info bar is
        /// cleared and hidden at the same time.
        /// </summary>
        public static void UpdateDirty(IViewer viewer)
        {
            string text = viewer.Title + (viewer.IsDirty ? " *" : string.Empty);
            viewer.Text = text;
            SetInfoText(viewer.InfoBar, string.Empty);
        }
        public static void SetInfoText(WorkItemInformationBar infobar, string text)
        {
            // A null text counts as empty.
            infobar.Text = (text ?? string.Empty).Trim();
            infobar.Icon = Microsoft.TeamFoundation.Client.InformationBar.IconType.None;
            // Pending messages are processed so the bar is repainted before the caller goes on to
            // slow work such as a save.
            Application.DoEvents();
            if (text == null || text.Trim().Length == 0)
            {
                infobar.Hide();
            }
            else
            {
                infobar.Height = infobar.PreferredSize.Height - 4;
                infobar.Show();
            }
        }
        /// <summary>
        /// The Error icon is set after the text because SetInfoText resets the icon to None, so
        /// the error icon stays visible.
        /// </summary>
        public static void SetInfoError(WorkItemInformationBar infobar, string text)
        {
            SetInfoText(infobar, text);
            infobar.Icon = Microsoft.TeamFoundation.Client.InformationBar.IconType.Error;
        }

        public static Stopwatch GetStartedStopWatch()
        {
            return GetStartedStopWatch(null);
        }
        /// <summary>
        /// "Updating..." is shown only when a viewer is given; the returned stopwatch is already
        /// running.
        /// </summary>
        public static Stopwatch GetStartedStopWatch(IViewer viewer)
        {
            Stopwatch sw = new Stopwatch();
            if (viewer != null)
            {
                SetInfoText(viewer.InfoBar, "Updating...");
            }
            sw.Start();
            return sw;
        }

        /// <summary>
        /// Swaps Cursor.Current for the given cursor and puts the old one back on Dispose;
        /// oldCursor is cleared, so a second Dispose does nothing. Meant for a using block.
        /// </summary>
        internal class WaitCursor : IDisposable
        {
            private Cursor oldCursor;
            public WaitCursor() : this(Cursors.WaitCursor)
            {
            }
            public WaitCursor(Cursor cursor)
            {
                oldCursor = Cursor.Current;
                Cursor.Current = cursor;
            }
            public void Dispose()
            {
                if (oldCursor != null)
                {
                    Cursor.Current = oldCursor;
                    oldCursor = null;
                }
            }
        }

    }
}
