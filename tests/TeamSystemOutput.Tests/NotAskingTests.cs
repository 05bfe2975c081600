/*
 * Checks that Output with TF_Prompt False skips the dialog and opens the work item viewer straight
 * from the saved project and type. The capture is named SNAG1.png, and its default comment is
 * spelled differently on 9.0 and 11.0. It also checks that no viewer opens when the saved project
 * or type no longer exists.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class NotAskingTests
    {
        [Theory]
        [InlineData("9.0", "Screenshot created with SnagIt.")]
        [InlineData("11.0", "Screenshot created with Snagit.")]
        public void OutputUsesTheSavedChoicesAndTheDefaultComment(string version, string comment)
        {
            using (Host host = new Host(version))
            {
                // Settings are written before Start so the first action already reads them.
                host.WriteSettings(false, "Demo", "Task");
                host.Start();
                string package = System.AppDomain.CurrentDomain.BaseDirectory;
                host.Run(() => host.Output.Output(),
                    new Step("WorkItemViewer", f =>
                    {
                        if (version == "11.0")
                        {
                            // No Team Explorer 8.0 or 9.0 install folder: the base directory stays.
                            Assert.Equal(package, System.AppDomain.CurrentDomain.BaseDirectory);
                        }
                        WorkItem item = ((WorkItemFormControl)Host.Field(f, "m_wifc")).Item;
                        Assert.Equal("Task <new> *", f.Text);
                        Assert.Equal("SNAG1.png", item.Attachments[0].Name);
                        Assert.Equal(comment, item.Attachments[0].Comment);
                        f.Find<TextBox>("Title").Text = "From the saved choices";
                        // Closing with an unsaved title brings a message box; Yes saves the item,
                        // after which the viewer shows Task 1 and is closed.
                        f.Press("btnClose");
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "Yes")),
                    new Step("WorkItemViewer", f =>
                    {
                        Assert.Equal("Task 1", f.Text);
                        f.Press("btnClose");
                    }));
                Assert.True(File.Exists(Path.Combine(host.Server, "Demo", "Task", "1", "SNAG1.png")));

                // A saved project or type that is gone: no viewer opens, and the earlier one is not used.
                host.WriteSettings(false, "Gone", "Task");
                // Run with no steps fails if any form stays visible for more than three seconds,
                // so these calls must open nothing.
                host.Run(() => host.Output.Output());
                host.WriteSettings(false, "Demo", "Gone");
                host.Run(() => host.Output.Output());
            }
        }
    }
}
