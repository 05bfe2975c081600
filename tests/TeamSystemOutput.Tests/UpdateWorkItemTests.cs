/*
 * Tests the flow behind menu item "1", under the 2008 and 2012 versions. The tests file work items
 * on the host's server and open the EditExisting form. There they search, sort and pick an item,
 * then update it in the WorkItemViewer. Answering the save prompt decides whether the new capture
 * attachment stays in the item's folder and XML file. Each Step pairs a form name with what the
 * test does in that form.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Microsoft.TeamFoundation.WorkItemTracking.Controls;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class UpdateWorkItemTests
    {
        /// <summary>
        /// Joins each row's cells with spaces, so row one reads "1 Login fails". The no-results row
        /// has an empty first cell and so starts with a space.
        /// </summary>
        static string[] Rows(Form f)
        {
            return f.Find<ListView>("m_ItemListView").Items.Cast<ListViewItem>()
                .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        static void Search(Form f, string words)
        {
            f.Find<TextBox>("m_SearchTxtBox").Text = words;
            f.Press("m_SearchButton");
        }

        [Theory]
        [InlineData("9.0")]
        [InlineData("11.0")]
        public void SearchesAttachesAndRemovesTheCaptureWhenClosedWithNo(string version)
        {
            using (Host host = new Host(version))
            {
                host.File("Bug", "Login fails");
                host.File("Bug", "It's slow on login");
                host.File("Task", "Login page");
                // Project "Demo" and type "Bug" come preselected from these settings, as the first
                // checks in EditExisting show; the Task item never matches the Bug searches.
                host.WriteSettings(true, "Demo", "Bug");
                host.Start();
                string folder = Path.Combine(host.Server, "Demo", "Bug", "1");
                host.Run(() => host.Output.SelectOutputMenuItem("1"),
                    new Step("EditExisting", f =>
                    {
                        Assert.Equal("Demo", f.Find<ComboBox>("m_ProjectCombo").Text);
                        Assert.Equal("Bug", f.Find<ComboBox>("m_WITCombo").Text);
                        ListView list = f.Find<ListView>("m_ItemListView");

                        // An ID in the query selects that row, while the words still match both
                        // login bugs.
                        Search(f, "1 login");
                        Assert.Equal(new[] { "1 Login fails", "2 It's slow on login" }, Rows(f));
                        Assert.Equal("1", list.SelectedItems[0].Text);
                        // The match ignores case, and the single row left is selected.
                        Search(f, "it's");
                        Assert.Equal(new[] { "2 It's slow on login" }, Rows(f));
                        Assert.Equal("2", list.SelectedItems[0].Text);

                        // Several rows and no ID in the query leave nothing selected.
                        Search(f, "login");
                        Assert.Empty(list.SelectedItems);
                        // Clicking the title column sorts by title ascending, so "It's" comes
                        // before "Login". A second click, further down, reverses the order.
                        list.Raise("OnColumnClick", new ColumnClickEventArgs(1));
                        Assert.Equal(new[] { "2 It's slow on login", "1 Login fails" }, Rows(f));
                        // Sorted rows: the ID searched for is the one selected; two IDs make one query.
                        Search(f, "1 login");
                        Assert.Equal("1", list.SelectedItems[0].Text);
                        Search(f, "1 2");
                        Assert.Equal(new[] { "2 It's slow on login", "1 Login fails" }, Rows(f));
                        list.Raise("OnColumnClick", new ColumnClickEventArgs(1));
                        Assert.Equal(new[] { "1 Login fails", "2 It's slow on login" }, Rows(f));

                        Search(f, "nothing");
                        // A search with no match still shows one row, holding this text.
                        Assert.Contains(" There are no results to display", Rows(f));
                        Search(f, "1");
                        Assert.Equal("1", list.SelectedItems[0].Text);
                        // Item 1 is selected here, so Update opens it in the viewer.
                        f.Press("m_UpdateButton");
                    }),
                    new Step("WorkItemViewer", f =>
                    {
                        // The work item is read from the viewer's m_wifc field. Attachment index 1
                        // is the new capture, added after the item's existing file.
                        WorkItem item = ((WorkItemFormControl)Host.Field(f, "m_wifc")).Item;
                        Assert.Equal("Bug 1", f.Text);
                        Assert.Equal("SNAG2.png", item.Attachments[1].Name);
                        Assert.True(File.Exists(Path.Combine(folder, "SNAG2.png")));
                        f.Press("btnClose");
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "No")));
                // Answering No removed the capture from both the item's folder and 1.xml.
                Assert.False(File.Exists(Path.Combine(folder, "SNAG2.png")));
                Assert.DoesNotContain("SNAG2", File.ReadAllText(Path.Combine(host.Server, "Demo", "Bug", "1.xml")));
                Assert.Contains("Do you want to save changes to Bug 1?", host.Messages);
            }
        }

        [Theory]
        [InlineData("9.0")]
        [InlineData("11.0")]
        public void CancelAttachesNothing(string version)
        {
            using (Host host = new Host(version))
            {
                host.File("Bug", "Login fails");
                host.Start();
                // "none" is set first, so the check below shows that Cancel leaves AttachmentPath
                // untouched.
                host.Call("set_AttachmentPath", "none");
                host.Run(() => host.Output.SelectOutputMenuItem("1"),
                    new Step("EditExisting", f => f.Press("m_CancelButton")));
                Assert.Equal("none", host.Call("get_AttachmentPath"));
                // The folder still holds only the item's one existing file; no capture was added.
                Assert.Single(Directory.GetFiles(Path.Combine(host.Server, "Demo", "Bug", "1")));
            }
        }

        [Fact]
        public void DoubleClickOnAnItemUpdatesItIn2008()
        {
            using (Host host = new Host("9.0"))
            {
                host.File("Bug", "Login fails");
                host.Start();
                host.Run(() => host.Output.SelectOutputMenuItem("1"),
                    new Step("EditExisting", f =>
                    {
                        // No settings were written in this test, so the project and type are
                        // chosen by hand. The file name typed here becomes the attachment
                        // login.png.
                        f.Choose("m_ProjectCombo", "Demo");
                        f.Choose("m_WITCombo", "Bug");
                        f.Find<TextBox>("m_FileNameTxtBox").Text = "login";
                        Search(f, "1");
                        // Double-clicking the selected row opens the viewer, just as Update does.
                        f.Find<ListView>("m_ItemListView").Raise("OnDoubleClick", System.EventArgs.Empty);
                    }),
                    new Step("WorkItemViewer", f =>
                    {
                        f.Find<TextBox>("Title").Text = "Login fails twice";
                        f.Press("btnClose");
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "Yes")));
                Assert.Contains("login.png", File.ReadAllText(Path.Combine(host.Server, "Demo", "Bug", "1.xml")));
                Assert.Contains("<Title>Login fails twice</Title>", File.ReadAllText(Path.Combine(host.Server, "Demo", "Bug", "1.xml")));
            }
        }
    }
}
