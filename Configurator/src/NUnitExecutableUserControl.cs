/*
 * Editor for one NUnitExecutable: a file path picker plus two text boxes for the project and item
 * command-line formats, inside a titled group box. The NUnitExecutable property converts between
 * that object and the three fields: reading builds a new object from the current text, and writing
 * copies the object's three values into the fields. DefaultFilename and Filter forward to the
 * embedded path picker.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace NUnitStarter
{
	internal class NUnitExecutableUserControl : UserControl
	{
		private System.Windows.Forms.GroupBox m_groupBox;
		private FilePathUserControl m_filePathUserControl;
		private System.Windows.Forms.GroupBox m_commandLinegroupBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox m_textBoxCommandLineItem;
		private System.Windows.Forms.TextBox m_textBoxCommandLineProject;
		private System.ComponentModel.IContainer components;

		public NUnitExecutableUserControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Shown in the designer and serialized into designer code; the parent control sets it to
		/// label each instance.
		/// </summary>
		[Browsable(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public string Title
		{
			get { return m_groupBox.Text; }
			set { m_groupBox.Text = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NUnitExecutable NUnitExecutable
		{
			// Each read returns a fresh object, so changes made to it do not reach the fields
			// until it is assigned back.
			get
			{
				string commandLineProject = m_textBoxCommandLineProject.Text;
				string commandLineItem = m_textBoxCommandLineItem.Text;
				// Argument order is filename, then project format, then item format.
				return new NUnitExecutable(m_filePathUserControl.Filename, commandLineProject, commandLineItem);
			}
			set
			{
				// Each field is overwritten, so the editor shows exactly the assigned object's
				// values.
				m_filePathUserControl.Filename = value.Filename;
				m_textBoxCommandLineProject.Text = value.CommandLineFormat4Project;
				m_textBoxCommandLineItem.Text = value.CommandLineFormat4Item;
			}

		}

		/// <summary>
		/// Passed straight to the embedded FilePathUserControl; this control stores neither value
		/// itself.
		/// </summary>
		public string DefaultFilename
		{
			get { return m_filePathUserControl.DefaultFilename; }
			set { m_filePathUserControl.DefaultFilename = value; }
		}

		public string Filter
		{
			get { return m_filePathUserControl.Filter; }
			set { m_filePathUserControl.Filter = value; }
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_filePathUserControl = new FilePathUserControl();
			this.m_commandLinegroupBox = new System.Windows.Forms.GroupBox();
			this.m_textBoxCommandLineItem = new System.Windows.Forms.TextBox();
			this.m_textBoxCommandLineProject = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_groupBox.SuspendLayout();
			this.m_commandLinegroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.m_groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_groupBox.Controls.Add(this.m_filePathUserControl);
			this.m_groupBox.Controls.Add(this.m_commandLinegroupBox);
			this.m_groupBox.Location = new System.Drawing.Point(0, 0);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(414, 133);
			this.m_groupBox.TabIndex = 0;
			this.m_groupBox.TabStop = false;
			// 
			// filePathUserControl
			// 
			this.m_filePathUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_filePathUserControl.DefaultFilename = null;
			this.m_filePathUserControl.Filename = "";
			this.m_filePathUserControl.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
			this.m_filePathUserControl.LabelText = "E&xecutable:";
			this.m_filePathUserControl.Location = new System.Drawing.Point(9, 19);
			this.m_filePathUserControl.Name = "m_filePathUserControl";
			this.m_filePathUserControl.Size = new System.Drawing.Size(396, 22);
			this.m_filePathUserControl.TabIndex = 0;
			// 
			// commandLinegroupBox
			// 
			this.m_commandLinegroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_commandLinegroupBox.Controls.Add(this.m_textBoxCommandLineItem);
			this.m_commandLinegroupBox.Controls.Add(this.m_textBoxCommandLineProject);
			this.m_commandLinegroupBox.Controls.Add(this.label2);
			this.m_commandLinegroupBox.Controls.Add(this.label1);
			this.m_commandLinegroupBox.Location = new System.Drawing.Point(9, 47);
			this.m_commandLinegroupBox.Name = "m_commandLinegroupBox";
			this.m_commandLinegroupBox.Size = new System.Drawing.Size(396, 77);
			this.m_commandLinegroupBox.TabIndex = 1;
			this.m_commandLinegroupBox.TabStop = false;
			this.m_commandLinegroupBox.Text = "Command Line Format";
			// 
			// textBoxCommandLineItem
			// 
			this.m_textBoxCommandLineItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxCommandLineItem.Location = new System.Drawing.Point(72, 44);
			this.m_textBoxCommandLineItem.Name = "m_textBoxCommandLineItem";
			this.m_textBoxCommandLineItem.Size = new System.Drawing.Size(315, 20);
			this.m_textBoxCommandLineItem.TabIndex = 3;
			// 
			// textBoxCommandLineProject
			// 
			this.m_textBoxCommandLineProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.m_textBoxCommandLineProject.Location = new System.Drawing.Point(72, 18);
			this.m_textBoxCommandLineProject.Name = "m_textBoxCommandLineProject";
			this.m_textBoxCommandLineProject.Size = new System.Drawing.Size(315, 20);
			this.m_textBoxCommandLineProject.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(9, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(30, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Item:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(43, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Project:";
			// 
			// NUnitExecutableUserControl
			// 
			this.Controls.Add(this.m_groupBox);
			this.Name = "NUnitExecutableUserControl";
			this.Size = new System.Drawing.Size(414, 133);
			this.m_groupBox.ResumeLayout(false);
			this.m_commandLinegroupBox.ResumeLayout(false);
			this.m_commandLinegroupBox.PerformLayout();
			this.ResumeLayout(false);

		}
        #endregion
	}
}
