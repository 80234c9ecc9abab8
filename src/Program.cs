using System;
using System.Windows.Forms;
using LanguageEditor.Configuration;

namespace LanguageEditor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
			// The languages and the folder chosen in MainForm are there again at the next start.
			ApplicationSettings.Default.Save();
		}
	}
}
