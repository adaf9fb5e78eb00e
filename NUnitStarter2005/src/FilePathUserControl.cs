/*
 * A reusable row with a label, a path text box and a Browse button that edit a single file path.
 * Filename, LabelText and Filter pass straight through to the child controls. The button opens an
 * OpenFileDialog in the folder of the current path, pre-filled with DefaultFilename. It writes the
 * chosen file back into the text box.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

namespace NUnitStarter
{
	class FilePathUserControl : UserControl
	{
		Label m_label;
		FileTextBox m_textBox;
		Button m_button;
		OpenFileDialog m_openFileDialog;
		string m_defaultFilename;
		IContainer components;

		public FilePathUserControl()
		{
			InitializeComponent();
			// These are set after InitializeComponent so they override what it assigned.
			m_button.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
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

		void m_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// An empty or malformed path makes GetDirectoryName throw. The catch then leaves
				// InitialDirectory unchanged.
				string directory = Path.GetDirectoryName(m_textBox.Text);
				m_openFileDialog.InitialDirectory = directory;
			}
			catch (Exception)
			{
			}
			// The proposed file name is always DefaultFilename, not the name currently in the text
			// box.
			m_openFileDialog.FileName = m_defaultFilename;
			if (m_openFileDialog.ShowDialog() == DialogResult.OK)
			{
				m_textBox.Text = m_openFileDialog.FileName;
			}
		}

		void InitializeComponent()
		{
			m_label = new Label();
			m_textBox = new FileTextBox();
			m_button = new Button();
			m_openFileDialog = new OpenFileDialog();
			SuspendLayout();
			// 
			// m_label
			// 
			m_label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			m_label.AutoSize = true;
			m_label.Location = new System.Drawing.Point(3, 4);
			m_label.Name = "m_label";
			m_label.Size = new System.Drawing.Size(63, 13);
			m_label.TabIndex = 0;
			m_label.Text = "E&xecutable:";
			// 
			// m_textBox
			// 
			m_textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_textBox.Location = new System.Drawing.Point(72, 1);
			m_textBox.Name = "m_textBox";
			m_textBox.Size = new System.Drawing.Size(208, 20);
			m_textBox.TabIndex = 1;
			// 
			// m_button
			// 
			m_button.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			m_button.Location = new System.Drawing.Point(286, 0);
			m_button.Name = "m_button";
			m_button.Size = new System.Drawing.Size(75, 22);
			m_button.TabIndex = 2;
			m_button.Text = "&Browse...";
			m_button.Click += new EventHandler(m_button_Click);
			// 
			// m_openFileDialog
			// 
			m_openFileDialog.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
			// 
			// FilePathUserControl
			// 
			Controls.Add(m_button);
			Controls.Add(m_textBox);
			Controls.Add(m_label);
			Name = "FilePathUserControl";
			Size = new System.Drawing.Size(361, 22);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
