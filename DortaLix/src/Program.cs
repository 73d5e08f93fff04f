using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace DortaLix
{
	/// <summary>
	/// Entry point. MainFrm does its own start-up in OnLoad; the command-line switches (-mt,
	/// -appdirdb, --remote-logger, --file-logger) are read there.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			log4net.Config.XmlConfigurator.Configure();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// Before any form exists: it sets the unhandled-exception mode.
			ErrorTrap.ErrorManager.Initialize();
			ErrorTrap.ErrorManager.RegisterCurrentApplication();

			var main = new MainFrm();
			TelveRel.Winforms.WindowManager.Initialize(main);
			Application.Run(main);

			// A backup restore or a connection change asks for a restart.
			if (Utiles.ModoReinicio)
			{
				Process.Start(Application.ExecutablePath, string.Join(" ", args.Select(a => "\"" + a + "\"")));
			}
		}
	}
}
