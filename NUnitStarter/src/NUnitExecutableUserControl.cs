/*
 * Edits one executable setting: a file path and two command-line format strings, one for a project
 * and one for an item, inside a titled group box. The child controls hold the only state. Reading
 * NUnitExecutable builds a new object from their current texts, and assigning one copies its three
 * values back into them. Title, DefaultFilename and Filter pass straight through to the group box
 * and the file path control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NUnitStarter
{
	internal class NUnitExecutableUserControl : UserControl
	{
		private GroupBox m_groupBox;
		private FilePathUserControl m_filePathUserControl;
		private GroupBox m_commandLinegroupBox;
		private Label label1;
		private Label label2;
		private TextBox m_textBoxCommandLineItem;
		private TextBox m_textBoxCommandLineProject;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public NUnitExecutableUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer properties

		/// <summary>
		/// The title exists only as the group box caption; these attributes let the designer show
		/// it under Appearance and write its value into generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[Category("Appearance")]
		public string Title
		{
			get { return m_groupBox.Text; }
			set { m_groupBox.Text = value; }
		}

		/// <summary>
		/// Hidden from the designer, because each get returns a new object and members the
		/// designer set on it would never reach the controls.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NUnitExecutable NUnitExecutable
		{
			get 
			{
				// path to the NUnit executable program
				string filename = m_filePathUserControl.Filename;

				// the command line strings
				string lineProject = m_textBoxCommandLineProject.Text;
				string lineItem = m_textBoxCommandLineItem.Text;

				// A fresh object built from the field texts at the moment of reading, so changing
				// it later leaves the controls untouched; assign it back through the setter to
				// store changes.
				return new NUnitExecutable(filename, lineProject, lineItem);
			}
			// Overwrites all three fields at once, replacing whatever the user had typed.
			set 
			{
				// copy the values to the user controls
				m_filePathUserControl.Filename = value.Filename;
				m_textBoxCommandLineProject.Text = value.CommandLineFormat4Project;
				m_textBoxCommandLineItem.Text = value.CommandLineFormat4Item;
			}
		}

		public string DefaultFilename
		{
			// The file path control owns this value and this control keeps no copy of it.
			get { return m_filePathUserControl.DefaultFilename; }
			set { m_filePathUserControl.DefaultFilename = value; }
		}

		public string Filter
		{
			get { return m_filePathUserControl.Filter; }
			set { m_filePathUserControl.Filter = value; }
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_filePathUserControl = new NUnitStarter.FilePathUserControl();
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
			this.m_groupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.m_groupBox.Controls.Add(this.m_filePathUserControl);
			this.m_groupBox.Controls.Add(this.m_commandLinegroupBox);
			this.m_groupBox.Location = new System.Drawing.Point(0, 0);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(414, 133);
			this.m_groupBox.TabIndex = 0;
			this.m_groupBox.TabStop = false;
			// 
			// m_filePathUserControl
			// 
			this.m_filePathUserControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_filePathUserControl.DefaultFilename = null;
			this.m_filePathUserControl.Filename = "";
			this.m_filePathUserControl.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
			this.m_filePathUserControl.LabelText = "E&xecutable:";
			this.m_filePathUserControl.Location = new System.Drawing.Point(9, 19);
			this.m_filePathUserControl.Name = "m_filePathUserControl";
			this.m_filePathUserControl.Size = new System.Drawing.Size(396, 22);
			this.m_filePathUserControl.TabIndex = 0;
			// 
			// m_commandLinegroupBox
			// 
			this.m_commandLinegroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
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
			// m_textBoxCommandLineItem
			// 
			this.m_textBoxCommandLineItem.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_textBoxCommandLineItem.Location = new System.Drawing.Point(72, 44);
			this.m_textBoxCommandLineItem.Name = "m_textBoxCommandLineItem";
			this.m_textBoxCommandLineItem.Size = new System.Drawing.Size(315, 20);
			this.m_textBoxCommandLineItem.TabIndex = 3;
			// 
			// m_textBoxCommandLineProject
			// 
			this.m_textBoxCommandLineProject.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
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
