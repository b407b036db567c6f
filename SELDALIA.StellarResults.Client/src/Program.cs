using System;
using System.Windows.Forms;

namespace SELDALIA.StellarResults.Client
{
	public static class Program
	{
		#region Properties
		/// <summary>
		/// Gets the main application form.
		/// </summary>
		public static MainForm MainApplicationForm;
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Visual styles and the text rendering default must be set before any window is
			// created; SetCompatibleTextRenderingDefault throws after that.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Kept in a static field so that other code can reach the main form.
			Program.MainApplicationForm = new MainForm();
			Application.Run(Program.MainApplicationForm);
		}
	}
}
