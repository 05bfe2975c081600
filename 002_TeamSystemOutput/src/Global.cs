/*
 * Holds shared static state and helpers: a cached work item store picked by DomainName, a lookup
 * of one fixed project in that store, and UI helpers for viewer titles, info bars and the cursor.
 * Reading Store may reconnect, and DfProject and other callers go through it. CheckConnected reads
 * only the cached field, so it reports "Not connected" until Store has been read with a non-empty
 * DomainName or has been set. SetInfoError and GetStartedStopWatch both build on SetInfoText.
 */
#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using Microsoft.Win32;

#endregion

// global data

namespace TeamSystemOutput
{
    internal class Global
    {
        public const string DfProjectName = "blah";
        public const string DefaultConnString = "blahserver";
        /// <summary>
        /// Store trims this in place on every read; while it is empty, Store returns whatever is
        /// already cached.
        /// </summary>
        public static string DomainName = string.Empty;

        private static WorkItemStore m_store;   // connection toTFS service

        public static WorkItemStore Store
        {
            get
            {
                DomainName = DomainName.Trim();
                if (DomainName.Length > 0)
                {
                    // A new store is opened only when none is cached or the cached server name
                    // differs from DomainName; reading Store twice with the same name reuses the
                    // first store.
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

        public static Project DfProject
        {
            get
            {
                if (Store == null)
                    return null;

                return Store.Projects[DfProjectName];
            }
        }

        public static bool CheckConnected()
        {
            // Reads the field directly, so this check never opens a connection itself.
            if (m_store == null)
                MessageBox.Show("Not connected", "Connection check", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            return (m_store != null);
        }

        // handle dirty marker for details page depending on dirty flags
        public static void UpdateDirty(IViewer viewer)
        {
            // For example, Title "Bug 12" with IsDirty true gives "Bug 12 *".
            string title = viewer.Title + (viewer.IsDirty ? " *" : string.Empty);
            viewer.Text = title;

            SetInfoText(viewer.InfoBar, string.Empty);
        }

        public static void SetInfoText(WorkItemInformationBar infobar, string text)
        {
            infobar.Text = (text ?? string.Empty).Trim();
            infobar.Icon = InformationBar.IconType.NoIcon;

            // Pending window messages are processed here, before the bar is shown or hidden.
            Application.DoEvents();

            // Whitespace-only text counts as empty and hides the bar.
            if (text == null || text.Trim().Length == 0)
                infobar.Hide();
            else
            {
                infobar.Height = infobar.PreferredSize.Height - 4;
                infobar.Show();
            }
        }

        /// <summary>
        /// The icon must be set after SetInfoText, because SetInfoText resets it to NoIcon.
        /// </summary>
        public static void SetInfoError(WorkItemInformationBar infobar, string text)
        {
            SetInfoText(infobar, text);
            infobar.Icon = InformationBar.IconType.Error;
        }

        public static Stopwatch GetStartedStopWatch()
        {
            return GetStartedStopWatch(null);
        }

        public static Stopwatch GetStartedStopWatch(IViewer viewer)
        {
            var sw = new Stopwatch();

            // With a null viewer, the stopwatch starts without any info bar text.
            if (viewer != null)
                SetInfoText(viewer.InfoBar, "Updating...");

            sw.Start();
            return sw;
        }

        internal class WaitCursor : IDisposable
        {
            private Cursor oldCursor;

            public WaitCursor()
                : this(Cursors.WaitCursor)
            {
            }

            public WaitCursor(Cursor cursor)
            {
                // Dispose restores this cursor once, then clears it so that later Dispose calls do
                // nothing.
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
