using System;
using System.IO;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NUnitStarter.Tests
{
	/// <summary>
	/// Registers NUnit installs under HKEY_CURRENT_USER, each with a bin folder holding plain
	/// nunit.exe and nunit-console.exe files, and removes the keys and files again.
	/// </summary>
	sealed class NUnitInstall : IDisposable
	{
		public const string NUnitKey = @"Software\nunit.org\NUnit";
		public readonly string InstallDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

		public NUnitInstall(params string[] versions)
		{
			Directory.CreateDirectory(Path.Combine(InstallDir, "bin"));
			File.WriteAllText(Bin("nunit.exe"), "");
			File.WriteAllText(Bin("nunit-console.exe"), "");
			Registry.CurrentUser.CreateSubKey(NUnitKey).Close();
			foreach (string version in versions)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(NUnitKey + @"\" + version))
				{
					key.SetValue("InstallDir", InstallDir);
				}
			}
		}

		public string Bin(string filename)
		{
			return Path.Combine(InstallDir, "bin", filename);
		}

		public void Dispose()
		{
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\nunit.org", false);
			Directory.Delete(InstallDir, true);
		}
	}
}
