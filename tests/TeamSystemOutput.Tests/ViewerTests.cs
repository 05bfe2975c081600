/*
 * Tests the viewer that Output opens under the 2008 version. It checks the base directory and the
 * default width while the viewer is open, and the " *" mark for unsaved edits. It also covers the
 * save prompt on refresh and on close, and that the closing width is written to the settings.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void RefreshesAndAsksAboutUnsavedChangesOnClose()
        {
            using (Host host = new Host("9.0"))
            {
                host.WriteSettings(false);
                host.Start();
                string saved = Path.Combine(host.Server, "Demo", "Bug", "1.xml");
                host.Run(() => host.Output.Output(),
                    new Step("WorkItemViewer", f =>
                    {
                        // While the viewer is open, the base directory is the PrivateAssemblies
                        // folder under the install directory, compared with forward slashes.
                        Assert.Equal((host.InstallDir + "PrivateAssemblies\\").Replace('\\', '/'), System.AppDomain.CurrentDomain.BaseDirectory);
                        Assert.Equal(700, f.Width);
                        f.Find<TextBox>("Title").Text = "Crash";
                        f.Press("btnSave");
                        Assert.Equal("Bug 1", f.Text);
                        f.Find<TextBox>("Title").Text = "Crash twice";
                        // An edit after saving marks the caption as unsaved.
                        Assert.Equal("Bug 1 *", f.Text);
                        // Refreshing with unsaved edits asks first. Answering No discards them, so
                        // the title goes back to the saved "Crash".
                        f.Press("btnRefresh");
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "No")),
                    new Step("WorkItemViewer", f =>
                    {
                        Assert.Equal("Crash", f.Find<TextBox>("Title").Text);
                        Assert.Equal("Bug 1", f.Text);
                        f.Press("btnRefresh");
                        f.Find<TextBox>("Title").Text = "Crash again";
                        // Answering Cancel to the close prompt keeps the viewer open, which is why
                        // the next step finds it again.
                        f.Press("btnClose");
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "Cancel")),
                    new Step("WorkItemViewer", f =>
                    {
                        f.Width = 640;
                        f.Press("btnClose");
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "No")));
                Assert.Equal(new[] { "Do you want to save changes to Bug 1?" }, host.Messages);
                // The width at close, 640, is what gets stored.
                Assert.Contains("<TF_Width width=\"640\" />", host.Settings);
                Assert.Contains("<Title>Crash</Title>", File.ReadAllText(saved));
            }
        }
    }
}
