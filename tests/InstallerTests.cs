/*
 * Runs InstallAction.Installer's Install and Commit on one dictionary, as SetupHost does, against
 * a temporary install folder, then reads the real HKLM keys back. The tests write and delete the
 * same machine-wide keys, so they run one at a time.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Microsoft.Win32;
using Xunit;
using Zallavio.RapidSpell.Wpf;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives InstallAction.Installer as the setup does, on a temporary install folder that holds
    /// only the .NET4 build of the controls.
    /// </summary>
    public class InstallerTests
    {
        internal const string Net4Folders = @"SOFTWARE\Microsoft\.NETFramework\v4.0.30319\AssemblyFoldersEx\Zallavio4.RapidSpell.WPF";

        internal const string Toolbox10 = @"SOFTWARE\Microsoft\VisualStudio\10.0\ToolboxControlsInstaller\";

        /// <summary>
        /// The toolbox key ends in the assembly's full name. InstallFolder copies this same file,
        /// so the names match.
        /// </summary>
        internal static readonly string Zallavio4 = typeof(RapidSpellAsYouType).Assembly.FullName;

        /// <summary>
        /// Makes an install folder with Zallavio4.RapidSpell.WPF.dll in .NET4_DLLs.
        /// </summary>
        internal static string InstallFolder()
        {
            // A random name under the temp folder gives each call its own folder.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, ".NET4_DLLs"));
            File.Copy(typeof(RapidSpellAsYouType).Assembly.Location, Path.Combine(folder, ".NET4_DLLs", "Zallavio4.RapidSpell.WPF.dll"));
            return folder;
        }

        internal static string Value(string key, string name = null)
        {
            using (RegistryKey found = Registry.LocalMachine.OpenSubKey(key))
            {
                // A missing key gives null instead of throwing. A null name reads the key's
                // default value, which Register and InstallControls write under an empty name.
                return found == null ? null : (string)found.GetValue(name);
            }
        }

        static Hashtable Install(InstallAction.Installer installer, string programFiles, params string[] parameters)
        {
            installer.Context = new InstallContext(null, parameters);
            // PROGRAMFILES is set after the command-line parameters, so it overrides any value
            // passed among them.
            installer.Context.Parameters["PROGRAMFILES"] = programFiles;
            Hashtable savedState = new Hashtable();
            installer.Install(savedState);
            installer.Commit(savedState);
            return savedState;
        }

        static Hashtable Install(InstallAction.Installer installer, string programFiles)
        {
            // The parameter set every test installs with unless it passes its own.
            return Install(installer, programFiles, "ADDTOOLBOX2003=0", "ADDTOOLBOX2005=1", "ADDTOOLBOX2008=1", "TX151=1", "TX15=0", "TX14=0");
        }

        [Fact]
        public void InstallRegistersFoldersAndToolbox()
        {
            string folder = InstallFolder();
            Install(new InstallAction.Installer(), folder);

            // The test expects the .NET3 folder to be registered even though InstallFolder never
            // creates it.
            Assert.Equal(Path.Combine(folder, ".NET3_DLLs"),
                Value(@"SOFTWARE\Microsoft\.NETFramework\v2.0.50727\AssemblyFoldersEx\Zallavio3.RapidSpell.WPF"));
            Assert.Equal(Path.Combine(folder, ".NET4_DLLs"),
                Value(Net4Folders));
            Assert.Equal(Path.Combine(folder, ".NET4_DLLs", "Zallavio4.RapidSpell.WPF.dll"), Value(Toolbox10 + Zallavio4, "Codebase"));
        }

        [Fact]
        public void UninstallRemovesToolbox()
        {
            InstallAction.Installer installer = new InstallAction.Installer();
            Hashtable savedState = Install(installer, InstallFolder());
            Assert.NotNull(Value(Toolbox10 + Zallavio4));

            installer.Uninstall(savedState);

            Assert.Null(Value(Toolbox10 + Zallavio4));
            // Uninstall is expected to remove the AssemblyFoldersEx key as well.
            Assert.Null(Value(Net4Folders));
        }

        [Fact]
        public void InstallKeepsOneOfTwoTrailingBackslashes()
        {
            // This is a verbatim string, so the path ends in two backslashes. The saved state is
            // expected to hold it with one.
            Hashtable savedState = Install(new InstallAction.Installer(), @"C:\App\\");

            Assert.Equal(@"C:\App\", savedState["PROGRAMFILES"]);
        }

        [Fact]
        public void InstallFailsOnMissingParameter()
        {
            // Only ADDTOOLBOX2003 is given, leaving out the rest of the default set, and the test
            // expects Install to throw NullReferenceException.
            Assert.Throws<NullReferenceException>(() => Install(new InstallAction.Installer(), "/tmp", "ADDTOOLBOX2003=0"));
        }
    }
}
