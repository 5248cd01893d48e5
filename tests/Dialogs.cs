using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalvoLin.Tests
{
	// Closes the next modal window with OK, keeping its caption and a message box's message.
	internal class Dialogs
	{
		public string Caption;
		public string Message;

		public Dialogs()
		{
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (sender, e) =>
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form.Modal)
					{
						Caption = form.Text;
						Message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
						form.DialogResult = DialogResult.OK;
						timer.Stop();
						break;
					}
				}
			};
			timer.Start();
		}
	}
}
