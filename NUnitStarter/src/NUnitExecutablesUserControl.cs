/*
 * Groups two of those editors, one for running and one for debugging a test, under a single group
 * box. The public NUnitExecutables property bundles both editors' current values into a new
 * NUnitExecutables on each read. On write it hands the RunTest part to the upper editor and the
 * DebugTest part to the lower one.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NUnitStarter
{
	/// <summary>
	/// Summary description for NUnitExecutablesUserControl.
	/// </summary>
	internal class NUnitExecutablesUserControl : UserControl
	{
		private GroupBox m_groupBox;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Upper editor, placed at y 22 with tab index 2; the debug editor sits below it at y 166
		/// with tab index 3.
		/// </summary>
		private NUnitExecutableUserControl m_nUnitExecutableRunTestUserControl;
		private NUnitExecutableUserControl m_nUnitExecutableDebugTestUserControl;

		public NUnitExecutablesUserControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		private NUnitExecutable NUnitRunTestExecutable
		{
			get { return m_nUnitExecutableRunTestUserControl.NUnitExecutable; }
			set { m_nUnitExecutableRunTestUserControl.NUnitExecutable = value; }
		}

		private NUnitExecutable NUnitDebugTestExecutable
		{
			get { return m_nUnitExecutableDebugTestUserControl.NUnitExecutable; }
			set { m_nUnitExecutableDebugTestUserControl.NUnitExecutable = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NUnitExecutables NUnitExecutables
		{
			// Each read creates new objects from the field texts, so callers must assign the
			// result back to store any change.
			get { return new NUnitExecutables(NUnitRunTestExecutable, NUnitDebugTestExecutable); }
			set 
			{
				// Assigning null is ignored, and both editors keep what they currently show.
				if (value != null)
				{
					NUnitRunTestExecutable = value.RunTest;
					NUnitDebugTestExecutable = value.DebugTest;
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_groupBox = new System.Windows.Forms.GroupBox();
			this.m_nUnitExecutableDebugTestUserControl = new NUnitExecutableUserControl();
			this.m_nUnitExecutableRunTestUserControl = new NUnitExecutableUserControl();
			this.m_groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox
			// 
			this.m_groupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_groupBox.Controls.Add(this.m_nUnitExecutableDebugTestUserControl);
			this.m_groupBox.Controls.Add(this.m_nUnitExecutableRunTestUserControl);
			this.m_groupBox.Location = new System.Drawing.Point(0, 0);
			this.m_groupBox.Name = "m_groupBox";
			this.m_groupBox.Size = new System.Drawing.Size(461, 305);
			this.m_groupBox.TabIndex = 0;
			this.m_groupBox.TabStop = false;
			this.m_groupBox.Text = "NUnit executables";
			// 
			// nUnitExecutableDebugTestUserControl
			// 
			this.m_nUnitExecutableDebugTestUserControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_nUnitExecutableDebugTestUserControl.DefaultFilename = null;
			this.m_nUnitExecutableDebugTestUserControl.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
			this.m_nUnitExecutableDebugTestUserControl.Location = new System.Drawing.Point(9, 166);
			this.m_nUnitExecutableDebugTestUserControl.Name = "m_nUnitExecutableDebugTestUserControl";
			this.m_nUnitExecutableDebugTestUserControl.NUnitExecutable.CommandLineFormat4Item = "";
			this.m_nUnitExecutableDebugTestUserControl.NUnitExecutable.CommandLineFormat4Project = "";
			this.m_nUnitExecutableDebugTestUserControl.NUnitExecutable.Filename = "";
			this.m_nUnitExecutableDebugTestUserControl.Size = new System.Drawing.Size(443, 130);
			this.m_nUnitExecutableDebugTestUserControl.TabIndex = 3;
			this.m_nUnitExecutableDebugTestUserControl.Title = "&Debug Test";
			// 
			// nUnitExecutableRunTestUserControl
			// 
			this.m_nUnitExecutableRunTestUserControl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.m_nUnitExecutableRunTestUserControl.DefaultFilename = null;
			this.m_nUnitExecutableRunTestUserControl.Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*";
			this.m_nUnitExecutableRunTestUserControl.Location = new System.Drawing.Point(9, 22);
			this.m_nUnitExecutableRunTestUserControl.Name = "m_nUnitExecutableRunTestUserControl";
			this.m_nUnitExecutableRunTestUserControl.NUnitExecutable.CommandLineFormat4Item = "";
			this.m_nUnitExecutableRunTestUserControl.NUnitExecutable.CommandLineFormat4Project = "";
			this.m_nUnitExecutableRunTestUserControl.NUnitExecutable.Filename = "";
			this.m_nUnitExecutableRunTestUserControl.Size = new System.Drawing.Size(443, 130);
			this.m_nUnitExecutableRunTestUserControl.TabIndex = 2;
			this.m_nUnitExecutableRunTestUserControl.Title = "&Run Test";
			// 
			// NUnitExecutablesUserControl
			// 
			this.Controls.Add(this.m_groupBox);
			this.Name = "NUnitExecutablesUserControl";
			this.Size = new System.Drawing.Size(461, 305);
			this.m_groupBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
