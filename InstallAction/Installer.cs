using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;
using Zallavio.SearchEngine.InstallTools;

namespace InstallAction
{
    /// <summary>
    /// RunInstaller(true) lets the setup custom action find this class. Install writes the chosen
    /// options into savedState, and the framework hands that same dictionary back to Commit and
    /// Uninstall.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Saved-state values are the raw parameter strings, so only exactly "1" counts as true. A
        /// missing key makes ToString throw.
        /// </summary>
        bool InstallTX15(IDictionary savedState)
        {
            return savedState["TX15"].ToString() == "1";
        }

        bool InstallTX151(IDictionary savedState)
        {
            return savedState["TX151"].ToString() == "1";
        }

        bool InstallTX14(IDictionary savedState)
        {
            return savedState["TX14"].ToString() == "1";
        }

        bool InstallTX13(IDictionary savedState)
        {
            return savedState["TX13"].ToString() == "1";
        }

        bool AddToolBox2003(IDictionary savedState)
        {
            return savedState["ADDTOOLBOX2003"].ToString() == "1";
        }

        bool AddToolBox2005(IDictionary savedState)
        {
            return savedState["ADDTOOLBOX2005"].ToString() == "1";
        }

        bool AddToolBox2008(IDictionary savedState)
        {
            return savedState["ADDTOOLBOX2008"].ToString() == "1";
        }

        /// <summary>
        /// The directory where the target application is
        /// installed.
        /// </summary>
        string TARGDIR(IDictionary savedState)
        {
            // This reads the folder stored by Install, with one trailing backslash trimmed as
            // described there.
            return savedState["PROGRAMFILES"].ToString();
        }

        /// <summary>
        /// The directory where the .NET1 binaries are installed.
        /// </summary>
        string Net1Binaries(IDictionary savedState)
        {
            return Path.Combine(
                savedState["PROGRAMFILES"].ToString(),
                ".NET1_DLLs");
        }

        /// <summary>
        /// The directory where the .NET2 binaries are installed.
        /// </summary>
        string Net2Binaries(IDictionary savedState)
        {
            return Path.Combine(
                savedState["PROGRAMFILES"].ToString(),
                ".NET3_DLLs");
        }

        string Net4Binaries(IDictionary savedState)
        {
            // Path.Combine adds a separator only when needed, e.g. "C:\App" gives
            // "C:\App\.NET4_DLLs", and "C:\App\" gives the same.
            return Path.Combine(
                savedState["PROGRAMFILES"].ToString(),
                ".NET4_DLLs");
        }
        /// <summary>
        /// The directory where the VS.NET2003 demos are installed.
        /// </summary>
        string Net2003Demos(IDictionary savedState)
        {
            return Path.Combine(
                savedState["PROGRAMFILES"].ToString(),
                "examples\\vs2003");
        }
        /// <summary>
        /// The directory where the VS.NET2005 demos are installed.
        /// </summary>
        string Net2005Demos(IDictionary savedState)
        {
            return Path.Combine(
                savedState["PROGRAMFILES"].ToString(),
                "examples\\vs2005");
        }

        /// <summary>
        /// The directory where the VS.NET2008 demos are installed.
        /// </summary>
        string Net2008Demos(IDictionary savedState)
        {
            return Path.Combine(
                savedState["PROGRAMFILES"].ToString(),
                "examples\\vs2008");
        }

        public override void Install(IDictionary savedState)
        {
            // Context.Parameters returns null for a parameter the setup did not pass, so ToString
            // throws here and the install fails.
            string dir = Context.Parameters["PROGRAMFILES"].ToString();

            // The pattern is a verbatim string, so it matches two trailing backslashes, and only
            // the last one is dropped: "C:\App\\" becomes "C:\App\", while "C:\App\" is left
            // unchanged.
            if(dir.EndsWith(@"\\"))
            {
                dir = dir.Substring(0, dir.Length -1);
            }

            // Hashtable.Add throws on a duplicate key. Every key read by the accessors below must
            // be added in this method, or the later read throws.
            savedState.Add("PROGRAMFILES", dir);

            savedState.Add("ADDTOOLBOX2003",
                Context.Parameters["ADDTOOLBOX2003"].ToString());

            savedState.Add("ADDTOOLBOX2005",
                Context.Parameters["ADDTOOLBOX2005"].ToString());

            savedState.Add("ADDTOOLBOX2008",
                Context.Parameters["ADDTOOLBOX2008"].ToString());

            savedState.Add("TX151",
                Context.Parameters["TX151"].ToString());

            savedState.Add("TX15",
                Context.Parameters["TX15"].ToString());

            savedState.Add("TX14",
                Context.Parameters["TX14"].ToString());

            // This is called after all keys are stored, so the state it passes on is complete.
            base.Install(savedState);
        }


        void AddNET2Toolbox(string dllPath, IDictionary savedState)
        {

            // Each toolbox version is tried separately, so a failure for "8.0" (VS2005) still lets
            // "9.0" (VS2008) be attempted. Unlike Commit, failures here are shown to the user.
            try
            {
                if (AddToolBox2005(savedState))
                {
                    ToolBox rTool = new ToolBox();
                    rTool.InstallControls(dllPath, "8.0");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("We weren't able to install the controls to your VS2005 toolbox, but you can do so manually by right clicking on the toolbox and choosing the choose items option.  The actual error was; " + ex.Message);
            }
                
            try
            {
                if (AddToolBox2008(savedState))
                {
                    ToolBox rTool = new ToolBox();
                    rTool.InstallControls(dllPath, "9.0");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("We weren't able to install the controls to your VS2008 toolbox, but you can do so manually by right clicking on the toolbox and choosing the choose items option.  The actual error was; " + ex.Message);
            }

        }

        /// <summary>
        /// "7.1" is the version the message below ties to VS2003.
        /// </summary>
        void AddNET1Toolbox(string dllPath, IDictionary savedState)
        {
            try
            {
                if (AddToolBox2003(savedState))
                {
                    ToolBox rTool = new ToolBox();
                    rTool.InstallControls(dllPath, "7.1");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("We weren't able to install the controls to your VS2003 toolbox, but you can do so manually by right clicking on the toolbox and choosing the choose items option.  The actual error was; " + ex.Message);
            }
        }

        public override void Commit(IDictionary savedState)
        {

            // Folder registration runs before any toolbox work. If it throws, this catch skips all
            // three toolbox attempts and Commit still reaches base.Commit.
            try
            {

                AssemblyFoldersRegister.Register("Zallavio3.RapidSpell.WPF",
                        Net2Binaries(savedState), NETVersions.v2);

                AssemblyFoldersRegister.Register("Zallavio4.RapidSpell.WPF",
                Net4Binaries(savedState), NETVersions.v4);

                try
                {
                    ToolBox rebusTool = new ToolBox();
                    // Each toolbox call has its own try, so one failing version does not stop the
                    // others. The assembly in the .NET3 folder goes to "9.0" and "10.0", and the
                    // .NET4 one only to "10.0".
                    rebusTool.InstallControls(Path.Combine(Net2Binaries(savedState), "Zallavio3.RapidSpell.WPF.dll"), "9.0");
                }
                catch (Exception)
                {
                    //failed, but don't bother telling user as will say the same toolbox items are installed for .NET2.0 and .NET4.0 anyway
                }

                try
                {
                    ToolBox rebusTool = new ToolBox();
                    rebusTool.InstallControls(Path.Combine(Net2Binaries(savedState), "Zallavio3.RapidSpell.WPF.dll"), "10.0");
                }
                catch (Exception)
                {
                    //failed, but don't bother telling user as will say the same toolbox items are installed for .NET2.0 and .NET4.0 anyway
                }

                try
                {
                    ToolBox rebusTool = new ToolBox();
                    rebusTool.InstallControls(Path.Combine(Net4Binaries(savedState), "Zallavio4.RapidSpell.WPF.dll"), "10.0");
                }
                catch (Exception)
                {
                    //failed, but don't bother telling user as will say the same toolbox items are installed for .NET2.0 and .NET4.0 anyway
                }
            }
            catch (Exception)
            { 
                //Currently silently failing on computers with limited access rights.
            }

            // This is reached whether or not any registration or toolbox step succeeded.
            base.Commit(savedState);
        }

        void RemoveNET2Toolbox(string dllPath, IDictionary savedState)
        {
            // This mirrors AddNET2Toolbox with the same flags and version strings, so only
            // toolboxes that were added are removed.
            try
            {
                if (AddToolBox2005(savedState))
                {
                    ToolBox rTool = new ToolBox();
                    rTool.UninstallControls(dllPath, "8.0");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("We weren't able to uninstall the controls from your VS2005 toolbox, but you can do so manually by right clicking on the toolbox and choosing the choose items option.  The actual error was; " + ex.Message);
            }

            try
            {
                if (AddToolBox2008(savedState))
                {
                    ToolBox rTool = new ToolBox();
                    rTool.UninstallControls(dllPath, "9.0");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("We weren't able to uninstall the controls from your VS2008 toolbox, but you can do so manually by right clicking on the toolbox and choosing the choose items option.  The actual error was; " + ex.Message);
            }
            
        }

        void RemoveNET1Toolbox(string dllPath, IDictionary savedState)
        {
            try
            {
                if (AddToolBox2003(savedState))
                {
                    ToolBox rTool = new ToolBox();
                    rTool.UninstallControls(dllPath, "7.1");

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("We weren't able to uninstall the controls from your VS2003 toolbox, but you can do so manually by right clicking on the toolbox and choosing the choose items option.  The actual error was; " + ex.Message);
            }
        }

        public override void Uninstall(IDictionary savedState)
        {

            // The folder registrations and these three calls match Commit's names, paths and
            // version strings one for one. Changing either list without the other leaves
            // registrations behind. The ADDTOOLBOX flags are not consulted here.
            try
            {
                AssemblyFoldersRegister.Unregister("Zallavio3.RapidSpell.WPF", NETVersions.v2);
                AssemblyFoldersRegister.Unregister("Zallavio4.RapidSpell.WPF", NETVersions.v4);
            }
            catch (Exception)
            {
                //Currently silently failing on computers with limited access rights.
            }

            try{ 
            ToolBox rebusTool = new ToolBox();
            rebusTool.UninstallControls(Path.Combine(Net2Binaries(savedState), "Zallavio3.RapidSpell.WPF.dll"), "9.0");
            }
            catch (Exception)
            {
                //failed, but don't bother telling user as will say the same toolbox items are installed for .NET2.0 and .NET4.0 anyway
            }

            try{
            ToolBox rebusTool = new ToolBox();
            rebusTool.UninstallControls(Path.Combine(Net2Binaries(savedState), "Zallavio3.RapidSpell.WPF.dll"), "10.0");
            }
            catch (Exception)
            {
                //failed, but don't bother telling user as will say the same toolbox items are installed for .NET2.0 and .NET4.0 anyway
            }

            try{
            ToolBox rebusTool = new ToolBox();
            rebusTool.UninstallControls(Path.Combine(Net4Binaries(savedState), "Zallavio4.RapidSpell.WPF.dll"), "10.0");
            }
            catch (Exception)
            {
                //failed, but don't bother telling user as will say the same toolbox items are installed for .NET2.0 and .NET4.0 anyway
            }

            // This runs even if every toolbox removal failed, so uninstall never stops on toolbox
            // errors.
            base.Uninstall(savedState);

        }
   
        public Installer()
        {
            // This call is required by the Designer.
            InitializeComponent();

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion



    }
}
