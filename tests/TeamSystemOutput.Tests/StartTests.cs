/*
 * Checks what starting the host does. With no Team Explorer version given, the three menu actions
 * only bring up a notice. With versions given, the control matching the newest version is loaded
 * and given the preferences path.
 */
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Nothing is loaded then, and the menu actions do nothing.
        /// </summary>
        [Fact]
        public void SaysSoWhenNoTeamExplorerIsInstalled()
        {
            using (Host host = new Host())
            {
                host.Run(() =>
                    {
                        host.Start();
                        host.Output.SelectOutputMenuItem("0");
                        host.Output.Output();
                        host.Output.ShowPackageOptionsUI();
                    },
                    new Step("MessageBox", f => Ui.Answer(f, "OK")));
                // The array has a single element, so Start and all three menu actions together
                // record exactly one message, not one each.
                Assert.Equal(new[] { "You do not have Team System installed on your system." }, host.Messages);
            }
        }

        /// <summary>
        /// The newest listed version picks the control: "11.0" with "9.0" loads the 2012 control,
        /// while "9.0" with "8.0", or "8.0" alone, loads the 2008 one.
        /// </summary>
        [Theory]
        [InlineData("TeamSystemControl2012", "11.0", "9.0")]
        [InlineData("TeamSystemControl2008", "9.0", "8.0")]
        [InlineData("TeamSystemControl2008", "8.0")]
        public void LoadsTheControlOfTheNewestTeamExplorerAndHandsItThePreferencesFolder(string control, params string[] versions)
        {
            using (Host host = new Host(versions))
            {
                host.Start();
                Assert.Equal("TeamSystemOutput." + control, host.Control.GetType().FullName);
                Assert.Equal(control, host.Control.GetType().Assembly.GetName().Name);
                Assert.Equal(host.Prefs, host.Call("get_SettingsXmlPath"));
            }
        }
    }
}
