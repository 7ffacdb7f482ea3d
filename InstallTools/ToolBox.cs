using System.Reflection;
using Microsoft.Win32;

namespace Zallavio.SearchEngine.InstallTools
{
    /// <summary>
    /// Adds an assembly's controls to a Visual Studio toolbox through its ToolboxControlsInstaller
    /// key, which Visual Studio reads when it next starts.
    /// </summary>
    public class ToolBox
    {
        /// <summary>
        /// Registers the assembly at dllPath for the toolbox of Visual Studio vsVersion, in a tab
        /// named after the assembly. A missing file throws.
        /// </summary>
        public void InstallControls(string dllPath, string vsVersion)
        {
            AssemblyName assemblyName = AssemblyName.GetAssemblyName(dllPath);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ControlsKey(assemblyName, vsVersion)))
            {
                key.SetValue("", assemblyName.Name);
                key.SetValue("Codebase", dllPath);
            }
        }

        /// <summary>
        /// Removes the registration that InstallControls wrote.
        /// </summary>
        public void UninstallControls(string dllPath, string vsVersion)
        {
            Registry.LocalMachine.DeleteSubKeyTree(ControlsKey(AssemblyName.GetAssemblyName(dllPath), vsVersion));
        }

        static string ControlsKey(AssemblyName assemblyName, string vsVersion)
        {
            return @"SOFTWARE\Microsoft\VisualStudio\" + vsVersion + @"\ToolboxControlsInstaller\" + assemblyName.FullName;
        }
    }
}
