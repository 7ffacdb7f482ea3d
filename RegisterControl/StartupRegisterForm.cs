/*
 * Lets a user redo the Visual Studio registrations by hand. The folder box starts from the first
 * argument or the program's own folder. Each Register click derives the .NET3_DLLs and .NET4_DLLs
 * subfolders and runs five registrations through Register, so one failure is listed and the rest
 * still run.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Zallavio.SearchEngine.InstallTools;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Registers the installed controls with Visual Studio as the setup's Commit step does, for
    /// computers where that step silently failed, such as those with limited access rights.
    /// </summary>
    public class StartupRegisterForm : Form
    {
        private TextBox folderTextBox;
        private Button registerButton;
        private TextBox resultTextBox;

        /// <summary>
        /// Shows the form for the install folder args[0], else the program's own folder.
        /// </summary>
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new StartupRegisterForm(args.Length > 0 ? args[0] : Application.StartupPath));
        }

        public StartupRegisterForm(string folder)
        {
            // This must run first, because the text boxes don't exist until InitializeComponent
            // creates them.
            InitializeComponent();
            folderTextBox.Text = folder;
        }

        /// <summary>
        /// Names let code find controls in Controls by name. Docked controls are laid out starting
        /// from the last one added, so this reverse order stacks the label, folder box and button
        /// from the top, and the result box fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            folderTextBox = new TextBox { Name = "folderTextBox", Dock = DockStyle.Top };
            registerButton = new Button { Name = "registerButton", Text = "Register", Dock = DockStyle.Top };
            resultTextBox = new TextBox { Name = "resultTextBox", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
            registerButton.Click += registerButton_Click;
            Controls.Add(resultTextBox);
            Controls.Add(registerButton);
            Controls.Add(folderTextBox);
            Controls.Add(new Label { Text = "Folder the controls are installed in:", Dock = DockStyle.Top });
            Text = "Register RapidSpell WPF with Visual Studio";
            Width = 640;
            Height = 360;
        }

        /// <summary>
        /// Tries each of Commit's registrations on its own and lists what was registered or failed.
        /// </summary>
        private void registerButton_Click(object sender, EventArgs e)
        {
            resultTextBox.Clear();
            string folder = folderTextBox.Text;
            // An empty or blank folder stops here before any registry write, so earlier
            // registrations stay as they are.
            if (string.IsNullOrWhiteSpace(folder))
            {
                resultTextBox.AppendText("Please enter the folder the controls are installed in.");
                return;
            }
            string net3 = Path.Combine(folder, ".NET3_DLLs");
            string net4 = Path.Combine(folder, ".NET4_DLLs");
            ToolBox toolBox = new ToolBox();
            // The AssemblyFoldersEx steps write the path without checking that it exists. The
            // toolbox steps read the DLL's assembly name first, so a missing DLL fails only its
            // own step.
            Register(net3 + " for Add Reference", () => AssemblyFoldersRegister.Register("Zallavio3.RapidSpell.WPF", net3, NETVersions.v2));
            Register(net4 + " for Add Reference", () => AssemblyFoldersRegister.Register("Zallavio4.RapidSpell.WPF", net4, NETVersions.v4));
            Register("Zallavio3.RapidSpell.WPF.dll in the Visual Studio 9.0 toolbox", () => toolBox.InstallControls(Path.Combine(net3, "Zallavio3.RapidSpell.WPF.dll"), "9.0"));
            Register("Zallavio3.RapidSpell.WPF.dll in the Visual Studio 10.0 toolbox", () => toolBox.InstallControls(Path.Combine(net3, "Zallavio3.RapidSpell.WPF.dll"), "10.0"));
            Register("Zallavio4.RapidSpell.WPF.dll in the Visual Studio 10.0 toolbox", () => toolBox.InstallControls(Path.Combine(net4, "Zallavio4.RapidSpell.WPF.dll"), "10.0"));
        }

        /// <summary>
        /// Catches every exception and puts its message on the failed line, so the handler still
        /// reaches the remaining steps.
        /// </summary>
        private void Register(string what, Action step)
        {
            try
            {
                step();
                resultTextBox.AppendText("Registered " + what + Environment.NewLine);
            }
            catch (Exception ex)
            {
                resultTextBox.AppendText("Failed to register " + what + ": " + ex.Message + Environment.NewLine);
            }
        }
    }
}
