/*
 * Text box that colours its text red whenever the text is not the path of an existing file.
 */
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

        protected override void OnTextChanged(System.EventArgs e)
        {
            // The base call comes first, so TextChanged handlers run before the colour changes;
            // File.Exists is false for empty text and for directories.
            base.OnTextChanged (e);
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
