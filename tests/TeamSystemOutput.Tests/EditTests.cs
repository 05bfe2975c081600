/*
 * Checks Edit on the loaded control for Team Explorer 9.0 and 11.0. With one work item on the
 * server holding one attachment, both the placeholder "(Optional)" and an empty file name give
 * SNAG2, while a given name comes back unchanged.
 */
using Microsoft.TeamFoundation.WorkItemTracking.Client;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class EditTests
    {
        [Theory]
        [InlineData("9.0")]
        [InlineData("11.0")]
        public void ProposesTheNextSnagNameUnlessOneIsGiven(string version)
        {
            using (Host host = new Host(version))
            {
                host.File("Bug", "Login fails");
                host.Start();
                host.SetConfig("mp_Store", new WorkItemStore(host.ServerUri));
                host.SetConfig("mp_ItemId", "1");
                host.SetConfig("mp_FileName", "(Optional)");
                Assert.Equal("SNAG2", host.Call("Edit"));
                host.SetConfig("mp_FileName", "");
                Assert.Equal("SNAG2", host.Call("Edit"));
                host.SetConfig("mp_FileName", "login");
                Assert.Equal("login", host.Call("Edit"));
            }
        }
    }
}
