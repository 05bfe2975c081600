/*
 * Tests the Options dialog on 9.0 and 11.0. Pressing OK with an empty project or type list keeps
 * the same dialog open with the list marked, and OK with everything chosen writes server, project,
 * type and prompt to Settings.XML. A second test picks servers that are unresolvable, missing or
 * without projects, and checks that the project list empties each time, with error message boxes
 * for the first two.
 */
using System;
using System.Drawing;
using System.IO;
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
                        // 9.0 opens the dialog through menu item 2 and 11.0 through the host's
                        // options call; both steps expect a form named Options.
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
                        // With no Settings.XML yet, the prompt box starts checked.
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
                            // The project is chosen only on 9.0, yet Demo is saved in both cases
                            // below.
                            f.Choose("m_ProjectCombo", "Demo");
                        }
                        f.Choose("m_WITCombo", "Task");
                        // Unchecking the box is saved as TF_Prompt False.
                        f.Find<CheckBox>("m_ShowPromptCheckBox").Checked = false;
                        f.Press("m_OkButton");
                    }));
                Assert.Contains("<TF_Server name=\"" + host.ServerUri + "\" />", host.Settings);
                Assert.Contains("<TF_Project name=\"Demo\" />", host.Settings);
                Assert.Contains("<TF_WorkItemType name=\"Task\" />", host.Settings);
                Assert.Contains("<TF_Prompt name=\"False\" />", host.Settings);
            }
        }

        /// <summary>
        /// A server that can't be had (an address that is not one, or gone) lists no projects,
        /// not those of the server chosen before; so does one without projects.
        /// </summary>
        [Theory]
        [InlineData("9.0")]
        [InlineData("11.0")]
        public void ListsNoProjectsForAServerThatCannotBeReachedOrHasNone(string version)
        {
            using (Host host = new Host(version))
            {
                // The .invalid top-level domain is reserved and never resolves.
                string invalid = "http://tfs.invalid:8080/tfs";
                // A file URI of a folder that is never created.
                string gone = new Uri(Path.Combine(host.Root, "gone")).AbsoluteUri;
                // A folder that exists but holds no project folders.
                string empty = new Uri(Directory.CreateDirectory(Path.Combine(host.Root, "empty")).FullName).AbsoluteUri;
                Host.AddServer(version, invalid, "invalid");
                Host.AddServer(version, gone, "gone");
                Host.AddServer(version, empty, "empty");
                host.WriteSettings(true);
                host.Start();
                host.Run(() => host.Output.SelectOutputMenuItem("2"),
                    new Step("Options", f =>
                    {
                        // The project list first holds Demo from the saved server.
                        Assert.Equal(new[] { "Demo" }, f.Items("m_ProjectCombo"));
                        // Choosing the unresolvable server shows two message boxes in turn.
                        f.Choose("m_ServerCombo", invalid);
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "OK")),
                    new Step("MessageBox", f => Ui.Answer(f, "OK")),
                    new Step("Options", f =>
                    {
                        // Demo from the server chosen before is gone, not kept.
                        Assert.Empty(f.Items("m_ProjectCombo"));
                        // The missing folder shows one message box.
                        f.Choose("m_ServerCombo", gone);
                    }),
                    new Step("MessageBox", f => Ui.Answer(f, "OK")),
                    new Step("Options", f =>
                    {
                        Assert.Empty(f.Items("m_ProjectCombo"));
                        f.Choose("m_ServerCombo", empty);
                        // A reachable server without projects shows no message box and leaves the
                        // list empty.
                        Assert.Empty(f.Items("m_ProjectCombo"));
                        f.Press("m_CancelButton");
                    }));
                // Messages holds each distinct message box text seen during Run, so this one must
                // have appeared at least once.
                Assert.Contains("Please select a valid Team Foundation Server in Team Explorer", host.Messages);
            }
        }
    }
}
