/*
 * Drives menu item 0 on 9.0 and 11.0. The NewItem dialog lists the registered server and its
 * project, stays open while a list is empty, and on Create opens the work item viewer with the
 * capture attached. Saving in the viewer writes the item and its attachment into the server
 * folder, and the dialog's choices end up in Settings.XML.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class NewWorkItemTests
    {
        [Theory]
        [InlineData("9.0")]
        [InlineData("11.0")]
        public void AskingCreatesTheItemWithTheCaptureAttached(string version)
        {
            using (Host host = new Host(version))
            {
                host.Start();
                string bug = Path.Combine(host.Server, "Demo", "Task");
                Form dialog = null;
                host.Run(() => host.Output.SelectOutputMenuItem("0"),
                    new Step("NewItem", f =>
                    {
                        Assert.Equal(new[] { host.ServerUri }, f.Items("m_ServerCombo"));
                        Assert.Equal(new[] { "Demo" }, f.Items("m_ProjectCombo"));
                        Assert.Equal("(Optional)", f.Find<TextBox>("m_FileNameTxtBox").Text);
                        Assert.Equal("(Optional)", f.Find<TextBox>("m_CommentsTxtBox").Text);
                        dialog = f;
                        // Only 9.0 presses Create with no project or type chosen; on 11.0 the next
                        // step simply receives the same open dialog.
                        if (version == "9.0")
                        {
                            f.Press("m_CreateButton");
                        }
                    }),
                    new Step("NewItem", f =>
                    {
                        // Create with a list left empty: the same dialog is still open, the list marked.
                        Assert.Same(dialog, f);
                        Assert.True(f.Visible);
                        if (version == "9.0")
                        {
                            Assert.Equal(Color.LightYellow, f.Find<ComboBox>("m_ProjectCombo").BackColor);
                        }
                        f.Choose("m_ProjectCombo", "Demo");
                        f.Choose("m_WITCombo", "Task");
                        // A double quote typed into the file name is swallowed and turns on the
                        // dialog's tip flag.
                        KeyPressEventArgs quote = new KeyPressEventArgs('"');
                        f.Find<TextBox>("m_FileNameTxtBox").Raise("OnKeyPress", quote);
                        Assert.True(quote.Handled);
                        Assert.True((bool)Host.Field(f, "m_bTipActive"));
                        f.Find<TextBox>("m_FileNameTxtBox").Text = "shot";
                        f.Find<TextBox>("m_CommentsTxtBox").Text = "the crash";
                        // Checking this box is what leads to TF_Prompt False in Settings.XML
                        // below.
                        f.Find<CheckBox>("m_ShowPromptCheckBox").Checked = true;
                        f.Press("m_CreateButton");
                    }),
                    new Step("WorkItemViewer", f =>
                    {
                        WorkItem item = ((WorkItemFormControl)Host.Field(f, "m_wifc")).Item;
                        Assert.Equal("Task <new> *", f.Text);
                        // The attachment takes the typed file name plus the .png of the capture's
                        // PNG type, and carries the typed comment.
                        Assert.Equal("shot.png", item.Attachments[0].Name);
                        Assert.Equal("the crash", item.Attachments[0].Comment);
                        WorkItemInformationBar bar = (WorkItemInformationBar)f.GetType().GetProperty("InfoBar").GetValue(f, null);

                        // Saving without a title fails in the info bar, and nothing is written to
                        // the Task folder.
                        f.Press("btnSave");
                        Assert.Equal("Invalid value for field: Title", bar.Text);
                        Assert.Equal(InformationBar.IconType.Error, bar.Icon);
                        Assert.Empty(Directory.GetFiles(bug));

                        f.Find<TextBox>("Title").Text = "Crash on start";
                        f.Press("btnSave");
                        Assert.Equal("Work item saved.", bar.Text);
                        // Once saved, the item is number 1 and the caption drops both the <new>
                        // and the asterisk.
                        Assert.Equal("Task 1", f.Text);
                        f.Press("btnClose");
                    }));
                // The item lands as 1.xml in the Task folder with its attachment under a folder
                // named 1, and no shot.png is left in the temp folder.
                Assert.Contains("<Title>Crash on start</Title>", File.ReadAllText(Path.Combine(bug, "1.xml")));
                Assert.True(File.Exists(Path.Combine(bug, "1", "shot.png")));
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "shot.png")));
                Assert.Contains("<TF_WorkItemType name=\"Task\" />", host.Settings);
                Assert.Contains("<TF_Prompt name=\"False\" />", host.Settings);
            }
        }
    }
}
