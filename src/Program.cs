/*
 * Runs the main window's message loop until that window closes.
 */
using System;
using System.Windows.Forms;

namespace GeoImgLoader
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
