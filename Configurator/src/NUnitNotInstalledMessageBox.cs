/*
 * Modal dialog that reports NUnit as missing, shows the system error icon and offers a clickable
 * site link. Its constructor is private, so the static Show method is the only entry point: it
 * builds the form, shows it modally and disposes of it once it closes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NUnitStarter
{
	internal class NUnitNotInstalledMessageBox : System.Windows.Forms.Form
	{
		/// <summary>
		/// Draws the system error icon at its top-left corner instead of an image; its explicit
		/// ISupportInitialize methods make the designer's BeginInit and EndInit calls do nothing.
		/// </summary>
		private class ErrorIconBox : PictureBox, ISupportInitialize
		{
			public ErrorIconBox()
			{
			}

			protected override void OnPaint(PaintEventArgs pe)
			{
				pe.Graphics.DrawIcon(SystemIcons.Error, 0, 0);
			}

			void ISupportInitialize.BeginInit()
			{
			}

			void ISupportInitialize.EndInit()
			{
			}
		}

		private Button m_buttonOK;
		private ErrorIconBox m_pictureBoxIcon;
		private Label m_label1;
		private LinkLabel m_linkLabel;
		private Label m_label2;
		private Panel m_panel;
		private Panel panel1;
		private System.ComponentModel.IContainer components;

		private NUnitNotInstalledMessageBox()
		{
			InitializeComponent();
			m_buttonOK.UseVisualStyleBackColor = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected override void OnLoad(EventArgs e)
		{
			// Widens the form to the auto-sized second label's right edge plus a 24-pixel margin;
			// with the designer layout, 64 + 319 = 383, which gives 407.
			this.Size = new Size(m_label2.Right + 24, Height);
			base.OnLoad(e);
		}
		private void m_linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The link text itself is handed to the shell, which opens it with the default
			// handler.
			Process.Start(m_linkLabel.Text);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_buttonOK = new System.Windows.Forms.Button();
			this.m_pictureBoxIcon = new ErrorIconBox();
			this.m_label1 = new System.Windows.Forms.Label();
			this.m_linkLabel = new System.Windows.Forms.LinkLabel();
			this.m_label2 = new System.Windows.Forms.Label();
			this.m_panel = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIcon)).BeginInit();
			this.m_panel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonOK
			// 
			this.m_buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
			this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_buttonOK.Location = new System.Drawing.Point(308, 12);
			this.m_buttonOK.Name = "m_buttonOK";
			this.m_buttonOK.Size = new System.Drawing.Size(84, 25);
			this.m_buttonOK.TabIndex = 0;
			this.m_buttonOK.Text = "OK";
			// 
			// pictureBoxIcon
			// 
			this.m_pictureBoxIcon.Location = new System.Drawing.Point(24, 24);
			this.m_pictureBoxIcon.Name = "m_pictureBoxIcon";
			this.m_pictureBoxIcon.Size = new System.Drawing.Size(32, 32);
			this.m_pictureBoxIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.m_pictureBoxIcon.TabIndex = 1;
			this.m_pictureBoxIcon.TabStop = false;
			// 
			// m_label1
			// 
			this.m_label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_label1.Location = new System.Drawing.Point(64, 20);
			this.m_label1.Name = "m_label1";
			this.m_label1.Size = new System.Drawing.Size(324, 32);
			this.m_label1.TabIndex = 2;
			this.m_label1.Text = "NUnit required to use this add-in is not installed or no compatible version found." +
				"";
			// 
			// m_linkLabel
			// 
			this.m_linkLabel.AutoSize = true;
			this.m_linkLabel.Location = new System.Drawing.Point(186, 68);
			this.m_linkLabel.Name = "m_linkLabel";
			this.m_linkLabel.Size = new System.Drawing.Size(75, 13);
			this.m_linkLabel.TabIndex = 3;
			this.m_linkLabel.TabStop = true;
			this.m_linkLabel.Text = "www.nunit.org";
			this.m_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_linkLabel_LinkClicked);
			// 
			// m_label2
			// 
			this.m_label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.m_label2.AutoSize = true;
			this.m_label2.Location = new System.Drawing.Point(64, 50);
			this.m_label2.Name = "m_label2";
			this.m_label2.Size = new System.Drawing.Size(319, 13);
			this.m_label2.TabIndex = 4;
			this.m_label2.Text = "Please download and install the latest or a compatible version from";
			// 
			// m_panel
			// 
			this.m_panel.BackColor = System.Drawing.SystemColors.Window;
			this.m_panel.Controls.Add(this.m_label1);
			this.m_panel.Controls.Add(this.m_label2);
			this.m_panel.Controls.Add(this.m_pictureBoxIcon);
			this.m_panel.Controls.Add(this.m_linkLabel);
			this.m_panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_panel.Location = new System.Drawing.Point(0, 0);
			this.m_panel.Name = "m_panel";
			this.m_panel.Size = new System.Drawing.Size(402, 145);
			this.m_panel.TabIndex = 7;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_buttonOK);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 96);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(402, 49);
			this.panel1.TabIndex = 6;
			// 
			// NUnitNotInstalledMessageBox
			// 
			this.AcceptButton = this.m_buttonOK;
			this.ClientSize = new System.Drawing.Size(402, 145);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_panel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NUnitNotInstalledMessageBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "NUnit Starter";
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBoxIcon)).EndInit();
			this.m_panel.ResumeLayout(false);
			this.m_panel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public static DialogResult Show()
		{
			using (NUnitNotInstalledMessageBox nUnitNotInstalledMessageBox = new NUnitNotInstalledMessageBox())
			{
				// Returns OK when the OK button closes the dialog, because that button's
				// DialogResult is OK.
				return nUnitNotInstalledMessageBox.ShowDialog();
			}
		}
	}
}
