// Stand-in for the Team Foundation work item tracking client. The server is a folder: its
// subfolders are the team projects, a project's subfolders its work item types. A saved work item
// is <id>.xml in its type's folder, and the files of its attachments are kept in the folder <id>
// beside it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Common;

namespace Microsoft.TeamFoundation.WorkItemTracking.Client
{
    public class ClientException : Exception
    {
        public ClientException(string message) : base(message)
        {
        }
    }

    public class WorkItemEventArgs : EventArgs
    {
        public WorkItemEventArgs(Field field)
        {
            Field = field;
        }

        public Field Field { get; private set; }
    }

    public delegate void WorkItemFieldChangeEventHandler(object sender, WorkItemEventArgs e);

    public class WorkItemStore
    {
        /// <summary>
        /// Opens the store of the server at this address.
        /// </summary>
        public WorkItemStore(string url) : this(TeamFoundationServerFactory.GetServer(url))
        {
        }

        internal WorkItemStore(TeamFoundationServer server)
        {
            TeamFoundationServer = server;
        }

        public TeamFoundationServer TeamFoundationServer { get; private set; }

        public ProjectCollection Projects
        {
            get
            {
                TeamFoundationServer.Authenticate();
                return new ProjectCollection(Subfolders(TeamFoundationServer.Folder).Select(d => new Project(this, d)).ToList());
            }
        }

        public WorkItem GetWorkItem(int id)
        {
            WorkItem item = AllItems().FirstOrDefault(wi => wi.Id == id);
            if (item == null)
            {
                // This throws the base ClientException, while the Team Foundation client throws
                // its subclass DeniedOrNotExistException for a missing or unreadable item.
                throw new ClientException("TF26193: The work item " + id + " does not exist, or you do not have permission to read it.");
            }
            return item;
        }

        public WorkItemCollection Query(string wiql)
        {
            WiqlCondition condition = new WiqlCondition(wiql);
            // Every item on the server is loaded and tested, and the matches come back in Id
            // order, so the query's SELECT list and any sort play no part.
            return new WorkItemCollection(AllItems().Where(wi => condition.Matches(wi.FieldValue)).ToList());
        }

        /// <summary>
        /// The subfolders, which are the server's projects or a project's types, in name order.
        /// </summary>
        internal static IEnumerable<string> Subfolders(string folder)
        {
            return Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal);
        }

        internal int NextId()
        {
            // The next Id is the highest Id on the server plus one, or 1 on an empty server. The
            // stub chooses the Id itself at save time, whereas a Team Foundation server assigns
            // it.
            return AllItems().Select(wi => wi.Id).DefaultIfEmpty(0).Max() + 1;
        }

        private IEnumerable<WorkItem> AllItems()
        {
            List<WorkItem> items = new List<WorkItem>();
            foreach (Project project in Projects)
            {
                foreach (WorkItemType type in project.WorkItemTypes)
                {
                    foreach (string file in Directory.GetFiles(type.Folder, "*.xml"))
                    {
                        int id;
                        if (int.TryParse(Path.GetFileNameWithoutExtension(file), out id))
                        {
                            items.Add(new WorkItem(type, id, XElement.Load(file)));
                        }
                    }
                }
            }
            return items.OrderBy(wi => wi.Id);
        }
    }

    public class Project
    {
        internal Project(WorkItemStore store, string folder)
        {
            Store = store;
            Folder = folder;
            Name = Path.GetFileName(folder);
        }

        public string Name { get; private set; }

        public WorkItemStore Store { get; private set; }

        internal string Folder { get; private set; }

        public WorkItemTypeCollection WorkItemTypes
        {
            get
            {
                return new WorkItemTypeCollection(WorkItemStore.Subfolders(Folder).Select(d => new WorkItemType(this, d)).ToList());
            }
        }
    }

    public class ProjectCollection : ReadOnlyCollection<Project>
    {
        internal ProjectCollection(IList<Project> projects) : base(projects)
        {
        }

        public Project this[string name]
        {
            get
            {
                Project project = this.FirstOrDefault(p => p.Name == name);
                if (project == null)
                {
                    throw new ArgumentException("There is no team project " + name + ".");
                }
                return project;
            }
        }
    }

    public class WorkItemType
    {
        internal WorkItemType(Project project, string folder)
        {
            Project = project;
            Folder = folder;
            Name = Path.GetFileName(folder);
        }

        public string Name { get; private set; }

        public Project Project { get; private set; }

        internal string Folder { get; private set; }
    }

    public class WorkItemTypeCollection : ReadOnlyCollection<WorkItemType>
    {
        internal WorkItemTypeCollection(IList<WorkItemType> types) : base(types)
        {
        }
    }

    public class WorkItemCollection : ReadOnlyCollection<WorkItem>
    {
        internal WorkItemCollection(IList<WorkItem> items) : base(items)
        {
        }
    }

    public class Field
    {
        private WorkItem m_item;

        internal Field(WorkItem item, string name)
        {
            m_item = item;
            Name = name;
        }

        public string Name { get; private set; }

        public object Value
        {
            get { return m_item.FieldValue(Name); }
            // Each Field writes the title whatever its Name, because SetField keeps only one
            // value, whereas a Team Foundation field sets only itself.
            set { m_item.SetField(this, Convert.ToString(value)); }
        }

        public bool IsValid
        {
            // A field counts as valid here only when it is not blank, not by its type's field
            // rules as in Team Foundation.
            get { return !string.IsNullOrWhiteSpace(m_item.FieldValue(Name)); }
        }
    }

    public class FieldCollection : ReadOnlyCollection<Field>
    {
        internal FieldCollection(IList<Field> fields) : base(fields)
        {
        }
    }

    public class Attachment
    {
        public Attachment(string path, string comment)
        {
            Path = path;
            Comment = comment;
            Name = System.IO.Path.GetFileName(path);
        }

        public string Name { get; private set; }

        public string Comment { get; private set; }

        /// <summary>
        /// The file the attachment was made from, or its copy on the server once saved.
        /// </summary>
        internal string Path { get; set; }
    }

    public class AttachmentCollection : IEnumerable<Attachment>
    {
        private WorkItem m_item;
        internal List<Attachment> m_list = new List<Attachment>();

        internal AttachmentCollection(WorkItem item)
        {
            m_item = item;
        }

        public int Count
        {
            get { return m_list.Count; }
        }

        public Attachment this[int index]
        {
            get { return m_list[index]; }
        }

        public int Add(Attachment attachment)
        {
            m_list.Add(attachment);
            m_item.MarkDirty();
            return m_list.Count - 1;
        }

        public void Remove(Attachment attachment)
        {
            if (m_list.Remove(attachment))
            {
                m_item.MarkDirty();
            }
        }

        public IEnumerator<Attachment> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class WorkItem
    {
        private string m_title = "";
        private string m_savedTitle = "";
        private List<Attachment> m_savedAttachments = new List<Attachment>();
        private bool m_dirty = true;

        /// <summary>
        /// A new item of this type, not yet on the server.
        /// </summary>
        public WorkItem(WorkItemType type)
        {
            Type = type;
            // Fields holds only Title, unlike a Team Foundation work item, whose Fields lists
            // every field of its type. FieldValue still answers the four System names.
            Fields = new FieldCollection(new List<Field> { new Field(this, "Title") });
            Attachments = new AttachmentCollection(this);
        }

        internal WorkItem(WorkItemType type, int id, XElement saved) : this(type)
        {
            Id = id;
            m_savedTitle = (string)saved.Element("Title") ?? "";
            foreach (XElement a in saved.Elements("Attachment"))
            {
                m_savedAttachments.Add(new Attachment(System.IO.Path.Combine(AttachmentFolder, (string)a.Attribute("name")), (string)a.Attribute("comment")));
            }
            Reset();
        }

        public event WorkItemFieldChangeEventHandler FieldChanged;

        public int Id { get; private set; }

        public WorkItemType Type { get; private set; }

        public string AreaPath
        {
            // The area path is always the project name, whereas a Team Foundation item's area path
            // can name a node below the project.
            get { return Type.Project.Name; }
        }

        public string Title
        {
            get { return m_title; }
            set { Fields[0].Value = value; }
        }

        public FieldCollection Fields { get; private set; }

        public AttachmentCollection Attachments { get; private set; }

        public bool IsDirty
        {
            get { return m_dirty; }
        }

        private string AttachmentFolder
        {
            get { return System.IO.Path.Combine(Type.Folder, Id.ToString()); }
        }

        /// <summary>
        /// Writes the item to the server, a new one under the next free Id; the files of attachments
        /// added since the last save are copied in, those of removed ones dropped.
        /// </summary>
        public void Save()
        {
            foreach (Field field in Fields)
            {
                if (!field.IsValid)
                {
                    throw new ClientException("TF20012: Field \"" + field.Name + "\" cannot be empty.");
                }
            }
            if (Id == 0)
            {
                Id = Type.Project.Store.NextId();
            }
            Directory.CreateDirectory(AttachmentFolder);
            foreach (Attachment removed in m_savedAttachments.Except(Attachments))
            {
                File.Delete(removed.Path);
            }
            foreach (Attachment added in Attachments.Except(m_savedAttachments))
            {
                string copy = System.IO.Path.Combine(AttachmentFolder, added.Name);
                File.Copy(added.Path, copy, true);
                added.Path = copy;
            }
            new XElement("WorkItem",
                new XElement("Title", m_title),
                Attachments.Select(a => new XElement("Attachment", new XAttribute("name", a.Name), new XAttribute("comment", a.Comment ?? ""))))
                .Save(System.IO.Path.Combine(Type.Folder, Id + ".xml"));
            m_savedTitle = m_title;
            m_savedAttachments = Attachments.ToList();
            m_dirty = false;
            // The server sets the item's Id and revision on a save, which changes those fields.
            RaiseFieldChanged(new Field(this, "System.Id"));
        }

        /// <summary>
        /// Returns the item to its last saved state.
        /// </summary>
        public void Reset()
        {
            m_title = m_savedTitle;
            Attachments.m_list = new List<Attachment>(m_savedAttachments);
            m_dirty = Id == 0;
        }

        internal string FieldValue(string name)
        {
            switch (name)
            {
                case "Title":
                case "System.Title":
                    return m_title;
                case "System.Id":
                    return Id.ToString();
                case "System.TeamProject":
                    return Type.Project.Name;
                case "System.WorkItemType":
                    return Type.Name;
                default:
                    throw new ClientException("TF51005: The field " + name + " does not exist.");
            }
        }

        internal void SetField(Field field, string value)
        {
            if (m_title == value)
            {
                return;
            }
            m_title = value ?? "";
            m_dirty = true;
            RaiseFieldChanged(field);
        }

        private void RaiseFieldChanged(Field field)
        {
            if (FieldChanged != null)
            {
                FieldChanged(this, new WorkItemEventArgs(field));
            }
        }

        internal void MarkDirty()
        {
            m_dirty = true;
        }
    }
}
