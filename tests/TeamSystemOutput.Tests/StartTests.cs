using System.IO;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class StartTests
    {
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
