/*
 * Starts the Windows Forms message loop with frmMain as its main window.
 */
using System;
using System.Windows.Forms;

namespace GalvoLin
{
	internal static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.Run(new frmMain());
		}
	}
}
