/*
 * Installer hook that, on uninstall, offers to delete the settings file before the standard
 * uninstall runs. RunInstaller(true) lets installation tools discover and run it.
 */
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Windows.Forms;

namespace NUnitStarter
{
	[System.ComponentModel.RunInstaller(true)]
	public class SettingsInstaller : Installer
	{
		private System.ComponentModel.IContainer components = null;

		private static readonly string DeleteConfigurationFileQuestion, DeleteConfigurationFileCaption;

		public SettingsInstaller()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		static SettingsInstaller()
		{
			DeleteConfigurationFileQuestion = "Do you want to delete configuration file?";
			DeleteConfigurationFileCaption = "Delete configuration";
		}

		public override void Uninstall(IDictionary savedState)
		{
			// Runs before base.Uninstall, so an exception while deleting the file stops the
			// standard uninstall steps.
			DeleteSettingsFile();
			base.Uninstall (savedState);
		}

		private void DeleteSettingsFile()
		{
			// The installer's assemblypath parameter gives the installed assembly's path;
			// Settings.xml is looked for beside it, where Configuration reads and writes it.
			string fullFilePath = Context.Parameters["assemblypath"];
			string dir = Path.GetDirectoryName(fullFilePath);
			string filename = Path.Combine(dir, Configuration.Filename);
			// The && short-circuits, so the user is asked only when the file exists, and the file
			// is deleted only on Yes.
			if (File.Exists(filename) && MessageBox.Show(DeleteConfigurationFileQuestion, DeleteConfigurationFileCaption, 
				   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				File.Delete(filename);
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
