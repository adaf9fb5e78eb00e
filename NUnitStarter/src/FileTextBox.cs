/*
 * Shows its text in red while it names no existing file, including empty text or a directory, and
 * in the normal window text colour otherwise.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NUnitStarter
{
	internal class FileTextBox : TextBox
	{
		public FileTextBox()
		{
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (File.Exists(Text))
			{
				ForeColor = SystemColors.WindowText;
			}
			else
			{
				ForeColor = Color.Red;
			}
		}
	}
}
