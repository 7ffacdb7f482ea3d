using Microsoft.Win32;

namespace Zallavio.SearchEngine.InstallTools
{
    /// <summary>
    /// Registers a folder under AssemblyFoldersEx, which is how Visual Studio's Add Reference
    /// dialog finds the assemblies in it.
    /// </summary>
    public static class AssemblyFoldersRegister
    {
        /// <summary>
        /// Writes HKLM\SOFTWARE\Microsoft\.NETFramework\&lt;runtime&gt;\AssemblyFoldersEx\name with
        /// the folder as its default value.
        /// </summary>
        public static void Register(string name, string folder, NETVersions version)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(FoldersKey(name, version)))
            {
                key.SetValue("", folder);
            }
        }

        /// <summary>
        /// Removes the key that Register wrote, if it is there.
        /// </summary>
        public static void Unregister(string name, NETVersions version)
        {
            Registry.LocalMachine.DeleteSubKeyTree(FoldersKey(name, version), false);
        }

        static string FoldersKey(string name, NETVersions version)
        {
            string runtime = version == NETVersions.v2 ? "v2.0.50727" : "v4.0.30319";
            return @"SOFTWARE\Microsoft\.NETFramework\" + runtime + @"\AssemblyFoldersEx\" + name;
        }
    }
}
