/*
 * Starts the application by configuring Windows Forms and running Form1 as the main window on a
 * single-threaded apartment thread.
 */
using System.Runtime.CompilerServices;

namespace Launcher
{
	internal static class Startup
	{
		[global::System.STAThread]
		private static void Main()
		{
			// With this false, touching controls from other threads raises no exception.
			global::System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
			global::System.Windows.Forms.Application.EnableVisualStyles();
			global::System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
			global::System.Windows.Forms.Application.Run(new global::NSFtoMBOX.Form1());
		}
	}
}
