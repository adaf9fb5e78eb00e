namespace NUnitStarter
{
    partial class FilePathUserControl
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
            this.m_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // openFileDialog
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

        private System.Windows.Forms.Label m_label;
        private FileTextBox m_textBox;
        private System.Windows.Forms.Button m_button;
        private System.Windows.Forms.OpenFileDialog m_openFileDialog;
    }
}
