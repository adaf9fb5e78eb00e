using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This form is used in manual configuration of the addin.</para>
	/// </summary>
	internal class ConfigurationForm : System.Windows.Forms.Form
	{
		/// <summary>Tab control for CLR settings</summary>
		private System.Windows.Forms.TabControl m_netTabControl;
		/// <summary>Tab page for CLR 1.1 settings</summary>
		private System.Windows.Forms.TabPage m_tabPageCLR11;
		/// <summary>Tab page for CLR 2.0 settings</summary>
		private System.Windows.Forms.TabPage m_tabPageCLR20;
		/// <summary>OK button</summary>
		private System.Windows.Forms.Button m_buttonOK;
		/// <summary>Cancel button</summary>
		private System.Windows.Forms.Button m_buttonCancel;

		/// <summary>Control for provisioning of CLR 1.1's NUnit executables</summary>
		private NUnitExecutablesUserControl m_nUnitExecutables11;
		/// <summary>Control for provisioning of CLR 2.0's NUnit executables</summary>
		private NUnitExecutablesUserControl m_nUnitExecutables20;

		/// <summary>Indicates that only tab page for current CLR will be shown</summary>
		private bool m_bShowForCurrentRuntimeOnly;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// <para>Constructor.</para>
		/// <para>Initializes form.</para>
		/// </summary>
		public ConfigurationForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// <para>Gets or sets addin settings.</para>
		/// </summary>
		public Settings Settings
		{
			get
			{
				// A new object is built from the controls on every read, so changing the returned
				// Settings does not update the form.
				Settings settings = new Settings();
				settings.NET11 = m_nUnitExecutables11.NUnitExecutables;
				settings.NET20 = m_nUnitExecutables20.NUnitExecutables;
				return settings;
			}
			set
			{
				// value must not be null. Each control receives its slot as is, including a null
				// slot.
				m_nUnitExecutables11.NUnitExecutables = value.NET11;
				m_nUnitExecutables20.NUnitExecutables = value.NET20;
			}
		}

		/// <summary>
		/// <para>Sets if only tab page for current CLR should be shown.</para>
		/// <para>If set to true then this method should be called before form is shown.</para>
		/// </summary>
		public bool ShowForCurrentRuntimeOnly
		{
			set
			{
				m_bShowForCurrentRuntimeOnly = value;
			}
		}

		/// <summary>
		/// <para>Checks if only tab page for current CLR should be shown.</para>
		/// </summary>
		/// <param name="e">Arguments</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			// This runs from OnLoad, after InitializeComponent has added both pages. The flag must
			// therefore be set before the form is shown.
			if (m_bShowForCurrentRuntimeOnly) ShowTabPageForCurrentRuntimeOnly();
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


		#region Windows Form Designer generated code
		/// <summary>
		/// <para>Initializes components.</para>
		/// </summary>
		private void InitializeComponent()
		{
			this.m_netTabControl = new System.Windows.Forms.TabControl();
			this.m_tabPageCLR11 = new System.Windows.Forms.TabPage();
			this.m_nUnitExecutables11 = new NUnitExecutablesUserControl();
			this.m_tabPageCLR20 = new System.Windows.Forms.TabPage();
			this.m_nUnitExecutables20 = new NUnitExecutablesUserControl();
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_buttonCancel = new System.Windows.Forms.Button();
			this.m_netTabControl.SuspendLayout();
			this.m_tabPageCLR11.SuspendLayout();
			this.m_tabPageCLR20.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_netTabControl
			// 
			this.m_netTabControl.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
			this.m_netTabControl.Controls.Add(this.m_tabPageCLR11);
			this.m_netTabControl.Controls.Add(this.m_tabPageCLR20);
			this.m_netTabControl.Location = new System.Drawing.Point(12, 12);
			this.m_netTabControl.Name = "m_netTabControl";
			this.m_netTabControl.SelectedIndex = 0;
			this.m_netTabControl.Size = new System.Drawing.Size(484, 349);
			this.m_netTabControl.TabIndex = 0;
			// 
			// m_tabPageCLR11
			// 
			this.m_tabPageCLR11.Controls.Add(this.m_nUnitExecutables11);
			this.m_tabPageCLR11.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageCLR11.Name = "m_tabPageCLR11";
			this.m_tabPageCLR11.Size = new System.Drawing.Size(476, 323);
			this.m_tabPageCLR11.TabIndex = 0;
			this.m_tabPageCLR11.Text = "CLR 1.1";
			// 
			// m_nUnitExecutables11
			// 
			this.m_nUnitExecutables11.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
			this.m_nUnitExecutables11.Location = new System.Drawing.Point(6, 6);
			this.m_nUnitExecutables11.Name = "m_nUnitExecutables11";
			this.m_nUnitExecutables11.Size = new System.Drawing.Size(464, 308);
			this.m_nUnitExecutables11.TabIndex = 0;
			// 
			// m_tabPageCLR20
			// 
			this.m_tabPageCLR20.Controls.Add(this.m_nUnitExecutables20);
			this.m_tabPageCLR20.Location = new System.Drawing.Point(4, 22);
			this.m_tabPageCLR20.Name = "m_tabPageCLR20";
			this.m_tabPageCLR20.Size = new System.Drawing.Size(476, 323);
			this.m_tabPageCLR20.TabIndex = 1;
			this.m_tabPageCLR20.Text = "CLR 2.0";
			// 
			// m_nUnitExecutables20
			// 
			this.m_nUnitExecutables20.Anchor = (AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top;
			this.m_nUnitExecutables20.Location = new System.Drawing.Point(6, 6);
			this.m_nUnitExecutables20.Name = "m_nUnitExecutables20";
			this.m_nUnitExecutables20.Size = new System.Drawing.Size(464, 308);
			this.m_nUnitExecutables20.TabIndex = 1;
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point(340, 374);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
			this.m_buttonOK.TabIndex = 1;
			this.m_buttonOK.Text = "&Save";
			// 
			// m_buttonCancel
			// 
			this.m_buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_buttonCancel.Location = new System.Drawing.Point(421, 374);
			this.m_buttonCancel.Name = "m_buttonCancel";
			this.m_buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.m_buttonCancel.TabIndex = 2;
			this.m_buttonCancel.Text = "Cancel";
			// 
			// ConfigurationForm
			// 
			this.AcceptButton = this.m_buttonOK;
			this.ClientSize = new System.Drawing.Size(508, 409);
			this.Controls.Add(this.m_buttonCancel);
			this.Controls.Add(this.m_buttonOK);
			this.Controls.Add(this.m_netTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigurationForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NUnit Starter Configuration";
			this.m_netTabControl.ResumeLayout(false);
			this.m_tabPageCLR11.ResumeLayout(false);
			this.m_tabPageCLR20.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// <para>Shows tab page for current CLR and hides others.</para>
		/// </summary>
		private void ShowTabPageForCurrentRuntimeOnly()
		{
			TabPage tabPageForCurrentCLR;

			// ToString(3) keeps major.minor.build, so 2.0.50727.42 becomes "2.0.50727" and matches
			// CLR_2_0_String. Any other runtime throws here, and the form then fails to load.
			switch (Environment.Version.ToString(3))
			{
				case Constants.CLR_1_1_String:
					tabPageForCurrentCLR = m_tabPageCLR11;
					break;
				case Constants.CLR_2_0_String:
					tabPageForCurrentCLR = m_tabPageCLR20;
					break;
				default:
					throw new ClrNotSupportedException(Environment.Version);
			}

			// The pages are copied first because removing from TabPages while enumerating it would
			// change the collection being iterated.
			ArrayList hiddenTabPages = new ArrayList(m_netTabControl.TabPages);
			hiddenTabPages.Remove(tabPageForCurrentCLR);

			foreach (TabPage tabPage in hiddenTabPages)
			{
				// The other pages are removed, not disposed. Their controls remain, so the
				// Settings getter still reads both runtimes' values.
				m_netTabControl.TabPages.Remove(tabPage);
			}
		}
	}
}
