using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace NUnitStarter
{
	/// <summary>
	/// <para>User control for editing file path</para>
	/// </summary>
	internal class FilePathUserControl : System.Windows.Forms.UserControl
	{
		/// <summary>Label showing what is the purpose of this control</summary>
		private System.Windows.Forms.Label m_label;
		/// <summary>Text box holding file path</summary>
		private FileTextBox m_textBox;
		/// <summary>Button for triggering browse dialog</summary>
		private System.Windows.Forms.Button m_button;
		/// <summary>Common dialog for selecting file path</summary>
		private System.Windows.Forms.OpenFileDialog m_openFileDialog;

		/// <summary>Name of file</summary>
		private string m_defaultFilename;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// <para>Constructor.</para>
		/// <para>Initializes this user control.</para>
		/// </summary>
		public FilePathUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// <para>Gets or sets filename shown in this control.</para>
        /// </summary>
        public string Filename
        {
            get
            {
                return m_textBox.Text;
            }
            set
            {
                // TextBox turns a null value into "", so a null Filename reads back as an empty
                // string.
                m_textBox.Text = value;
            }
        }

        /// <summary>
        /// <para>Gets or sets text displayed by label associated with this edit control.</para>
        /// </summary>
        public string LabelText
        {
            get
            {
                return m_label.Text;
            }
            set
            {
                m_label.Text = value;
            }
        }

        /// <summary>
        /// <para>Gets or sets default filname when browse dialog is shown.</para>
        /// </summary>
        public string DefaultFilename
        {
            get
            {
                return m_defaultFilename;
            }
            set
            {
                m_defaultFilename = value;
            }
        }

        /// <summary>
        /// <para>Gets or sets filter displayed by browse dialog.</para>
        /// </summary>
        public string Filter
        {
            get
            {
                return m_openFileDialog.Filter;
            }
            set
            {
                // Filter must be "description|pattern" pairs separated by '|'. A malformed string
                // makes the dialog throw ArgumentException.
                m_openFileDialog.Filter = value;
            }
        }

		/// <summary>
		/// <para>Handles the "Click" event for "Browse..." button.</para>
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">Used to get clicked button.</param>
        private void m_button_Click(object sender, System.EventArgs e)
        {
			try
			{
				// GetDirectoryName throws on paths with invalid characters. Any failure keeps the
				// previous InitialDirectory, and browsing still opens.
				string path = Path.GetDirectoryName(m_textBox.Text);
				m_openFileDialog.InitialDirectory = path;
			}
			catch (Exception)
			{
				// Don't care if something went wrong...
			}
			// The dialog's file name is reset to the default each time, not to the typed text.
			// Only the directory comes from the text box.
			m_openFileDialog.FileName = m_defaultFilename;
            if ( m_openFileDialog.ShowDialog() == DialogResult.OK )
            {
                // The text changes only on OK, so cancelling keeps whatever the user typed.
                m_textBox.Text = m_openFileDialog.FileName;
            }
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_label = new System.Windows.Forms.Label();
			this.m_textBox = new NUnitStarter.FileTextBox();
			this.m_button = new System.Windows.Forms.Button();
			this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.m_label.AutoSize = true;
			this.m_label.Location = new System.Drawing.Point(3, 4);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(63, 13);
			this.m_label.TabIndex = 0;
			this.m_label.Text = "E&xecutable:";
			// 
			// m_textBox
			// 
			this.m_textBox.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.m_textBox.Location = new System.Drawing.Point(72, 1);
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.Size = new System.Drawing.Size(208, 20);
			this.m_textBox.TabIndex = 1;
			// 
			// m_button
			// 
			this.m_button.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_button.Location = new System.Drawing.Point(286, 0);
			this.m_button.Name = "m_button";
			this.m_button.Size = new System.Drawing.Size(75, 22);
			this.m_button.TabIndex = 2;
			this.m_button.Text = "&Browse...";
			this.m_button.Click += new System.EventHandler(this.m_button_Click);
			// 
			// m_openFileDialog
			// 
			this.m_openFileDialog.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
			//
            // FilePathUserControl
			// 
			this.Controls.Add(this.m_button);
			this.Controls.Add(this.m_textBox);
			this.Controls.Add(this.m_label);
			this.Name = "FilePathUserControl";
			this.Size = new System.Drawing.Size(361, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
