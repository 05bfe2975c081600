// Stand-in for the Team Foundation Server client API, which no registry serves here. The server
// is a folder on this machine, addressed by its file: URI; see WorkItemTracking.cs.
using System;
using System.IO;
using Microsoft.TeamFoundation.WorkItemTracking.Client;

namespace Microsoft.TeamFoundation.Client
{
    /// <summary>
    /// The sign-in: a plain stand-in, since a folder on this machine needs none.
    /// </summary>
    public interface ICredentialsProvider
    {
    }

    /// <summary>
    /// The sign-in that would prompt; it never prompts here.
    /// </summary>
    public class UICredentialsProvider : ICredentialsProvider
    {
    }

    public static class TeamFoundationServerFactory
    {
        public static TeamFoundationServer GetServer(string url)
        {
            return GetServer(url, null);
        }

        public static TeamFoundationServer GetServer(string url, ICredentialsProvider provider)
        {
            return new TeamFoundationServer(url);
        }
    }

    public class TeamFoundationServer
    {
        private WorkItemStore m_store;

        internal TeamFoundationServer(string url)
        {
            Uri uri = new Uri(url);
            if (!uri.IsFile)
            {
                throw new ArgumentException("TF30063: " + url + " is not the file: address of a server folder.");
            }
            Name = url;
            Folder = uri.LocalPath;
        }

        /// <summary>
        /// The address exactly as given.
        /// </summary>
        public string Name { get; private set; }

        internal string Folder { get; private set; }

        public void Authenticate()
        {
            if (!Directory.Exists(Folder))
            {
                throw new DirectoryNotFoundException("TF31002: Unable to connect to the server " + Name + ".");
            }
        }

        public object GetService(Type serviceType)
        {
            if (serviceType != typeof(WorkItemStore))
            {
                return null;
            }
            if (m_store == null)
            {
                m_store = new WorkItemStore(this);
            }
            return m_store;
        }
    }

    public class InformationBar
    {
        public enum IconType
        {
            None = 0,
            NoIcon = 0,
            Error = 1
        }
    }
}
