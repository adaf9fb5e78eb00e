using System;
using System.Collections;
using System.Configuration.Install;
using System.Reflection;

namespace NUnitStarter
{
	/// <summary>
	/// Does the installer host's part of an uninstall: loads the Configurator executable named on
	/// the command line and runs its SettingsInstaller with that path as "assemblypath".
	/// </summary>
	class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string assemblyPath = System.IO.Path.GetFullPath(args[0]);
			Assembly assembly = Assembly.LoadFrom(assemblyPath);
			Installer installer = (Installer) Activator.CreateInstance(assembly.GetType("NUnitStarter.SettingsInstaller", true));
			installer.Context = new InstallContext();
			installer.Context.Parameters["assemblypath"] = assemblyPath;
			installer.Uninstall(new Hashtable());
		}
	}
}
