/*
 * Clicks the form's Register button on a folder holding only the .NET4 DLL, then clicks again with
 * an empty folder.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using Zallavio.RapidSpell.Wpf;

namespace Tests
{
    public class StartupRegisterFormTests
    {
        [Fact]
        public void RegisterWritesKeysListsFailuresAndRefusesEmptyFolder()
        {
            string folder = InstallerTests.InstallFolder();
            using (StartupRegisterForm form = new StartupRegisterForm(folder))
            {
                // PerformClick raises Click only on a button that can be selected, which requires
                // the form to be shown.
                form.Show();
                ((Button)form.Controls["registerButton"]).PerformClick();

                Assert.Equal(Path.Combine(folder, ".NET4_DLLs"), InstallerTests.Value(InstallerTests.Net4Folders));
                Assert.Equal(Path.Combine(folder, ".NET4_DLLs", "Zallavio4.RapidSpell.WPF.dll"),
                    InstallerTests.Value(InstallerTests.Toolbox10 + InstallerTests.Zallavio4, "Codebase"));
                // No .NET3_DLLs folder exists, so reading that DLL's assembly name throws and the
                // 9.0 toolbox step is listed as failed.
                Assert.Contains("Failed to register Zallavio3.RapidSpell.WPF.dll in the Visual Studio 9.0 toolbox", form.Controls["resultTextBox"].Text);

                form.Controls["folderTextBox"].Text = "";
                ((Button)form.Controls["registerButton"]).PerformClick();

                // The key still holds the first click's folder, so the empty folder stopped before
                // any write. The box was cleared, so the prompt is its start.
                Assert.Equal(Path.Combine(folder, ".NET4_DLLs"), InstallerTests.Value(InstallerTests.Net4Folders));
                Assert.StartsWith("Please enter", form.Controls["resultTextBox"].Text);
            }
        }
    }
}
