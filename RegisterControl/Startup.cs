/*
 * Program entry point that passes the command-line arguments unchanged to
 * StartupRegisterForm.Main.
 */
using System;
using Zallavio.RapidSpell.Wpf;

namespace Zallavio.RapidSpell.Register_Control {
	public class Startup {

        /// <summary>
        /// Windows UI components need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args){          

            StartupRegisterForm.Main(args);

        }
		
	}
}
