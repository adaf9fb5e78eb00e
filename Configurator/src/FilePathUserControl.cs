/*
 * Combines a label, a file text box and a Browse button for choosing a file path. Filename reads
 * and writes the text box directly. Browse opens the file dialog and writes the chosen path back
 * only when the user confirms it. LabelText and Filter pass straight through to the label and the
 * dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace NUnitStarter
{
    internal partial class FilePathUserControl : System.Windows.Forms.UserControl
    {
        public FilePathUserControl()
        {
            InitializeComponent();

            m_button.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        public string Filename
        {
            get { return m_textBox.Text; }
            set { m_textBox.Text = value; }
        }

        public string LabelText
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        public string DefaultFilename
        {
            get { return m_defaultFilename; }
            set { m_defaultFilename = value; }
        }

        public string Filter
        {
            get { return m_openFileDialog.Filter; }
            set { m_openFileDialog.Filter = value; }
        }

        private void m_button_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty or malformed text can make GetDirectoryName throw. The empty catch then
                // leaves InitialDirectory unchanged, so the dialog still opens.
                string initialDir = Path.GetDirectoryName(m_textBox.Text);
                m_openFileDialog.InitialDirectory = initialDir;
            }
            catch (Exception)
            {            }

            // The dialog is preloaded with DefaultFilename, not the current text, on every click.
            // Cancelling leaves the text box as it was.
            m_openFileDialog.FileName = m_defaultFilename;
            if (m_openFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_textBox.Text = m_openFileDialog.FileName;
            }
        }

        private string m_defaultFilename;
    }
}
