using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.Win32;
using SNAGITLib;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TeamSystemOutput.Tests
{
    /// <summary>
    /// The capture host's side for one test: Team Explorer's registry keys, a server folder with
    /// the project Demo (types Bug and Task), a preferences folder, and COutput started as the
    /// host starts it. The modal forms are driven from Application.Idle by the steps given to Run.
    /// </summary>
    public class Host : IDisposable
    {
        static readonly string[] Versions = { "8.0", "9.0", "11.0" };
        static readonly string OriginalBase = AppDomain.CurrentDomain.BaseDirectory;

        public readonly string Root = Path.Combine(Path.GetTempPath(), "tso-" + Guid.NewGuid().ToString("N"));
        public string Server { get { return Path.Combine(Root, "tfs"); } }
        public string ServerUri { get { return new Uri(Server).AbsoluteUri; } }
        public string Prefs { get { return Path.Combine(Root, "prefs"); } }
        public string InstallDir { get { return Path.Combine(Root, "te") + Path.DirectorySeparatorChar; } }
        public COutput Output;
        public readonly List<string> Messages = new List<string>();

        public Host(params string[] versions)
        {
            ClearRegistry();
            Directory.CreateDirectory(Path.Combine(Server, "Demo", "Bug"));
            Directory.CreateDirectory(Path.Combine(Server, "Demo", "Task"));
            foreach (string version in versions)
            {
                string studio = "Software\\Microsoft\\VisualStudio\\" + version;
                Registry.LocalMachine.CreateSubKey(studio).SetValue("InstallDir", InstallDir);
                Registry.LocalMachine.CreateSubKey(studio + "\\InstalledProducts\\Team Explorer");
                AddServer(version, ServerUri, "tfs");
            }
        }

        /// <summary>
        /// Registers a server with Team Explorer of that version, as the collection of that name
        /// for 11.0.
        /// </summary>
        public static void AddServer(string version, string uri, string collection)
        {
            string studio = "Software\\Microsoft\\VisualStudio\\" + version;
            if (version == "11.0")
            {
                Registry.CurrentUser.CreateSubKey(studio + "\\TeamFoundation\\Instances\\localhost\\Collections\\" + collection).SetValue("Uri", uri);
            }
            else
            {
                Registry.CurrentUser.CreateSubKey(studio + "\\TeamFoundation\\Servers").SetValue(uri, uri);
            }
        }

        public static void ClearRegistry()
        {
            foreach (string version in Versions)
            {
                Registry.LocalMachine.DeleteSubKeyTree("Software\\Microsoft\\VisualStudio\\" + version, false);
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Microsoft\\VisualStudio\\" + version, false);
            }
        }

        /// <summary>
        /// Creates COutput and hands it the capture and the folders, as the capture host does.
        /// </summary>
        public void Start()
        {
            Output = new COutput();
            Output.InitializeComponent(new CaptureHost(new Bitmap(8, 8), snagImageFileType.snagImageFileTypePng), null, componentInitializeType.componentInitializeNormal);
            string package = OriginalBase.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Output.SetComponentCategoryPreferences(new CapturePreferences("TeamSystemOutput", package, Prefs, "Software\\TeamSystemOutput"));
        }

        public object Control { get { return Field(Output, "m_teamSystemObject"); } }

        /// <summary>
        /// A static setting of WIConfig in the control COutput loaded.
        /// </summary>
        PropertyInfo ConfigProperty(string name)
        {
            return Control.GetType().Assembly.GetType("TeamSystemOutput.WIConfig").GetProperty(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public object Config(string name)
        {
            return ConfigProperty(name).GetValue(null, null);
        }

        public void SetConfig(string name, object value)
        {
            ConfigProperty(name).SetValue(null, value, null);
        }

        public object Call(string method, params object[] args)
        {
            return Control.GetType().InvokeMember(method, BindingFlags.InvokeMethod, null, Control, args);
        }

        public void WriteSettings(bool prompt, string project = "Demo", string type = "Bug", string server = null)
        {
            Directory.CreateDirectory(Prefs);
            System.IO.File.WriteAllText(Path.Combine(Prefs, "Settings.XML"), "<output_config><TF_Server name=\"" + (server ?? ServerUri)
                + "\" /><TF_Project name=\"" + project + "\" /><TF_WorkItemType name=\"" + type + "\" /><TF_Prompt name=\""
                + prompt + "\" /><TF_Width width=\"700\" /><TF_Height height=\"500\" /></output_config>");
        }

        /// <summary>
        /// Files a work item on the server, with one attachment, as another user would have.
        /// </summary>
        public void File(string type, string title)
        {
            WorkItemStore store = new WorkItemStore(ServerUri);
            string capture = Path.Combine(Root, "earlier.png");
            System.IO.File.WriteAllText(capture, "earlier");
            WorkItem item = new WorkItem(store.Projects["Demo"].WorkItemTypes.First(t => t.Name == type));
            item.Title = title;
            item.Attachments.Add(new Attachment(capture, "earlier"));
            item.Save();
        }

        public string Settings
        {
            get { return System.IO.File.ReadAllText(Path.Combine(Prefs, "Settings.XML")); }
        }

        /// <summary>
        /// Runs the call on a UI thread; each step acts on the open form of that name (a message
        /// box is "MessageBox", its text recorded in Messages) once it is shown. Fails when a step
        /// was not reached.
        /// </summary>
        public void Run(Action call, params Step[] steps)
        {
            Exception failure = null;
            Queue<Step> queue = new Queue<Step>(steps);
            bool waiting = false;
            System.Diagnostics.Stopwatch done = System.Diagnostics.Stopwatch.StartNew();
            Control pump = null;
            Thread thread = new Thread(() =>
            {
                EventHandler idle = (s, e) =>
                {
                    // After a step the loops go on first, so that an answered message box ends.
                    if (waiting)
                    {
                        return;
                    }
                    Form form = Forms().LastOrDefault(f => f.Visible);
                    if (queue.Count > 0)
                    {
                        done.Restart();
                    }
                    else if (form != null && done.ElapsedMilliseconds > 3000)
                    {
                        failure = failure ?? new Exception(Name(form) + " was left open");
                        form.Hide();
                    }
                    if (form == null || queue.Count == 0 || Name(form) != queue.Peek().Form || InMessageBox(queue.Peek()))
                    {
                        return;
                    }
                    Step step = queue.Dequeue();
                    waiting = true;
                    pump.BeginInvoke((MethodInvoker)(() => waiting = false));
                    try
                    {
                        step.Act(form);
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        queue.Clear();
                    }
                };
                pump = new Control();
                pump.CreateControl();
                Application.Idle += idle;
                try
                {
                    call();
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                }
                Application.Idle -= idle;
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(20000))
            {
                throw new TimeoutException("The forms did not close; steps left: " + string.Join(", ", queue.Select(s => s.Form)) + "; open: " + string.Join(", ", Forms().Select(f => Name(f))) + "; messages: " + string.Join(" | ", Messages));
            }
            if (failure != null)
            {
                throw new Exception("A step failed", failure);
            }
            Assert.True(queue.Count == 0, "Steps not reached: " + string.Join(", ", queue.Select(s => s.Form)));
        }

        /// <summary>
        /// True while an answered message box has not yet returned, for a step on another form.
        /// </summary>
        static bool InMessageBox(Step step)
        {
            return step.Form != "MessageBox" && new System.Diagnostics.StackTrace().GetFrames().Any(f => f.GetMethod().DeclaringType == typeof(MessageBox));
        }

        static IEnumerable<Form> Forms()
        {
            return Application.OpenForms.Cast<Form>().ToList();
        }

        string Name(Form form)
        {
            if (form.GetType().Name == "MessageBoxForm")
            {
                string text = (string)Field(form, "msgbox_text");
                if (!Messages.Contains(text))
                {
                    Messages.Add(text);
                }
                return "MessageBox";
            }
            return form.Name;
        }

        public static object Field(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                {
                    return f.GetValue(obj);
                }
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        public void Dispose()
        {
            ClearRegistry();
            // The viewer moves the process's assembly probing; later tests load from here again.
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain, null);
            setup.ApplicationBase = OriginalBase;
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// One step of a person at the forms: what is done on the form of that name.
    /// </summary>
    public class Step
    {
        public string Form;
        public Action<Form> Act;

        public Step(string form, Action<Form> act)
        {
            Form = form;
            Act = act;
        }
    }

    public static class Ui
    {
        public static T Find<T>(this Control parent, string name) where T : Control
        {
            Control[] found = parent.Controls.Find(name, true);
            Assert.True(found.Length > 0, "No control " + name + " on " + parent.Name);
            return (T)found[0];
        }

        public static void Press(this Control parent, string button)
        {
            Button b = parent.Find<Button>(button);
            Assert.True(b.Enabled, button + " is disabled");
            b.PerformClick();
        }

        public static void Choose(this Control parent, string combo, string item)
        {
            ComboBox box = parent.Find<ComboBox>(combo);
            int index = box.FindStringExact(item);
            Assert.True(index >= 0, item + " is not in " + combo);
            box.SelectedIndex = index;
        }

        public static string[] Items(this Control parent, string combo)
        {
            return parent.Find<ComboBox>(combo).Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        /// <summary>
        /// Clicks the message box's button with this text.
        /// </summary>
        public static void Answer(Form box, string button)
        {
            box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        /// <summary>
        /// Raises a protected event method (OnKeyPress, OnDoubleClick, OnColumnClick) as a person's
        /// input would.
        /// </summary>
        public static void Raise(this Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }
    }
}
