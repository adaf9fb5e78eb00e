/*
 * Groups two NUnitExecutableUserControl editors, one for running tests and one for debugging them,
 * and exposes both as a single NUnitExecutables value. Reading builds a new NUnitExecutables from
 * the two editors' current fields, and writing splits RunTest and DebugTest back into them. The
 * private properties only forward to the child editors.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace NUnitStarter
{
	internal class NUnitExecutablesUserControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox m_groupBox;
		private NUnitExecutableUserControl m_nUnitExecutableRunTestUserControl;
		private NUnitExecutableUserControl m_nUnitExecutableDebugTestUserControl;
		private System.ComponentModel.IContainer components;

		public NUnitExecutablesUserControl()
		{
			InitializeComponent();
			// Font-based autoscaling, with 6x13 as the font size the layout was designed at.
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NUnitExecutables NUnitExecutables
		{
			get
			{
				// RunTest goes first and DebugTest second in the constructor.
				return new NUnitExecutables(NUnitRunTestExecutable, NUnitDebugTestExecutable);
			}
			set
            {
                // A null assignment is ignored and leaves both editors unchanged.
                if (value != null)
                {
				    NUnitRunTestExecutable = value.RunTest;
				    NUnitDebugTestExecutable = value.DebugTest;
                }
            }
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
            this.m_groupBox.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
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
            this.m_nUnitExecutableDebugTestUserControl.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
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
            this.m_nUnitExecutableRunTestUserControl.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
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
