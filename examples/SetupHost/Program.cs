// Stand-in for Windows Installer and InstallUtil, which run the setup's custom action: it passes
// the setup's KEY=VALUE parameters to InstallAction.Installer, calls Install then Commit with one
// dictionary and saves it beside InstallAction.dll, as InstallUtil's .InstallState file does;
// with /u it reads that dictionary back and calls Uninstall.
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SetupHost
{
    /// <summary>
    /// Runs the custom action as the setup does.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            InstallAction.Installer installer = new InstallAction.Installer();
            installer.Context = new InstallContext(null, args);
            string stateFile = Path.ChangeExtension(typeof(InstallAction.Installer).Assembly.Location, ".InstallState");
            BinaryFormatter formatter = new BinaryFormatter();
            if (Array.IndexOf(args, "/u") >= 0)
            {
                using (FileStream stream = File.OpenRead(stateFile))
                {
                    installer.Uninstall((IDictionary)formatter.Deserialize(stream));
                }
                return;
            }
            Hashtable savedState = new Hashtable();
            installer.Install(savedState);
            installer.Commit(savedState);
            using (FileStream stream = File.Create(stateFile))
            {
                formatter.Serialize(stream, savedState);
            }
        }
    }
}
