/*
 * Tests COutput's menu. It checks the XML reported for the capture host's menu, and that selecting
 * an item reloads Settings.XML into WIConfig's static settings, replacing earlier values and
 * dropping a live server object when the file is unreadable or missing.
 */
using System.IO;
using Microsoft.TeamFoundation.Client;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class MenuTests
    {
        [Fact]
        public void ListsTheFourItems()
        {
            using (Host host = new Host("9.0"))
            {
                host.Start();
                // Four items with ids 0 to 3, each but the last followed by a separator; only the
                // first names an icon.
                Assert.Equal("<menu> <menuitem label=\"New Work Item\" id=\"0\" icon=\"OutputTeamSystem.ico\" /><menuseparator /> "
                    + "<menuitem label=\"Update Work Item\" id=\"1\" /><menuseparator /> <menuitem label=\"Options\" id=\"2\" />"
                    + "<menuseparator /> <menuitem label=\"Help\" id=\"3\" /></menu>", host.Output.GetOutputMenuData());
            }
        }

        /// <summary>
        /// Each menu action first rereads Settings.XML: the saved choices, or with the file missing
        /// or unreadable always ask and nothing chosen, the live server objects dropped.
        /// </summary>
        [Theory]
        [InlineData("9.0")]
        [InlineData("11.0")]
        public void RereadsTheSettingsBeforeEachAction(string version)
        {
            using (Host host = new Host(version))
            {
                host.Start();
                host.WriteSettings(false, "Demo", "Task");
                // Id 4 matches none of the four items, and the call is made outside Run, so only
                // the settings reload that comes before the action is checked.
                host.Output.SelectOutputMenuItem("4");
                Assert.False((bool)host.Config("mp_PromptAlways"));
                Assert.Equal(host.ServerUri, host.Config("mp_strServer"));
                Assert.Equal("Task", host.Config("mp_strWorkItemType"));
                Assert.Equal("500", host.Config("mp_Height"));

                host.SetConfig("mp_TFS", TeamFoundationServerFactory.GetServer(host.ServerUri));
                // An unclosed root and a prompt value that is not a boolean make the file
                // unreadable, so defaults replace everything, including the server object set just
                // above.
                File.WriteAllText(Path.Combine(host.Prefs, "Settings.XML"), "<output_config><TF_Prompt name=\"maybe\" />");
                host.Output.SelectOutputMenuItem("4");
                Assert.True((bool)host.Config("mp_PromptAlways"));
                Assert.Equal("", host.Config("mp_strServer"));
                Assert.Null(host.Config("mp_TFS"));

                // Valid settings are loaded first so that the missing-file case below is seen to
                // clear them rather than keep them.
                host.WriteSettings(false);
                host.Output.SelectOutputMenuItem("4");
                File.Delete(Path.Combine(host.Prefs, "Settings.XML"));
                host.Output.SelectOutputMenuItem("4");
                Assert.True((bool)host.Config("mp_PromptAlways"));
                Assert.Equal("", host.Config("mp_strProject"));
            }
        }
    }
}
