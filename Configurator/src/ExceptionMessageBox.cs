/*
 * Shows an exception's message in an error dialog with a single OK button, captioned with the
 * product name, and returns the dialog result.
 */
using System;
using System.Windows.Forms;

namespace NUnitStarter
{
	internal class ExceptionMessageBox
	{
		private ExceptionMessageBox()
		{
		}

		public static DialogResult Show(Exception e)
		{
			return Show(e, Constants.ProductName);
		}

        private static DialogResult Show(Exception e, string caption)
		{
			return MessageBox.Show(e.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
