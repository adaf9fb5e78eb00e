namespace NUnitStarter
{
    partial class ConfigurationForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_netTabControl = new System.Windows.Forms.TabControl();
            this.m_tabPageCLR11 = new System.Windows.Forms.TabPage();
            this.m_nUnitExecutables11 = new NUnitStarter.NUnitExecutablesUserControl();
            this.m_tabPageCLR20 = new System.Windows.Forms.TabPage();
            this.m_nUnitExecutables20 = new NUnitStarter.NUnitExecutablesUserControl();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_netTabControl.SuspendLayout();
            this.m_tabPageCLR11.SuspendLayout();
            this.m_tabPageCLR20.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_netTabControl
            // 
            this.m_netTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.m_nUnitExecutables11.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.m_nUnitExecutables20.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nUnitExecutables20.Location = new System.Drawing.Point(6, 6);
            this.m_nUnitExecutables20.Name = "m_nUnitExecutables20";
            this.m_nUnitExecutables20.Size = new System.Drawing.Size(464, 308);
            this.m_nUnitExecutables20.TabIndex = 1;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point(340, 374);
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size(75, 23);
            this.m_buttonOK.TabIndex = 1;
            this.m_buttonOK.Text = "&Save";
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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

        private System.Windows.Forms.TabControl m_netTabControl;
        private System.Windows.Forms.TabPage m_tabPageCLR11;
        private System.Windows.Forms.TabPage m_tabPageCLR20;
        private System.Windows.Forms.Button m_buttonOK;
        private System.Windows.Forms.Button m_buttonCancel;
        private NUnitExecutablesUserControl m_nUnitExecutables11;
        private NUnitExecutablesUserControl m_nUnitExecutables20;
    }
}
