using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace TeamSystemOutput.Tests
{
    public class OptionsTests
    {
        [Theory]
        [InlineData("9.0", true)]
        [InlineData("11.0", false)]
        public void SavesTheChoicesAndStaysOpenWhileAListIsEmpty(string version, bool fromMenu)
        {
            using (Host host = new Host(version))
            {
                host.Start();
                Form dialog = null;
                host.Run(() =>
                    {
                        if (fromMenu)
                        {
                            host.Output.SelectOutputMenuItem("2");
                        }
                        else
                        {
                            host.Output.ShowPackageOptionsUI();
                        }
                    },
                    new Step("Options", f =>
                    {
                        Assert.True(f.Find<CheckBox>("m_ShowPromptCheckBox").Checked);
                        dialog = f;
                        if (version == "9.0")
                        {
                            f.Press("m_OkButton");
                        }
                    }),
                    new Step("Options", f =>
                    {
                        // OK with a list left empty: the same dialog is still open, the list marked.
                        Assert.Same(dialog, f);
                        Assert.True(f.Visible);
                        if (version == "9.0")
                        {
                            Assert.Equal(Color.LightYellow, f.Find<ComboBox>("m_ProjectCombo").BackColor);
                            f.Choose("m_ProjectCombo", "Demo");
                        }
                        f.Choose("m_WITCombo", "Task");
                        f.Find<CheckBox>("m_ShowPromptCheckBox").Checked = false;
                        f.Press("m_OkButton");
                    }));
                Assert.Contains("<TF_Server name=\"" + host.ServerUri + "\" />", host.Settings);
                Assert.Contains("<TF_Project name=\"Demo\" />", host.Settings);
                Assert.Contains("<TF_WorkItemType name=\"Task\" />", host.Settings);
                Assert.Contains("<TF_Prompt name=\"False\" />", host.Settings);
            }
        }
    }
}
