/*
 * Checks the Configurator's NUnit lookup in the registry, made by NUnitInstall, and the round trip
 * of its settings file. The tests share that file and the registry key, and the assembly disables
 * parallel test runs.
 */
extern alias Configurator;

using System;
using System.IO;
using Configurator::NUnitStarter;
using Xunit;

namespace NUnitStarter.Tests
{
	public class ConfiguratorTests : IDisposable
	{
		/// <summary>
		/// The settings file sits next to the Configurator assembly; the constructor and Dispose
		/// both delete it, so each test starts without one.
		/// </summary>
		readonly string m_settingsFile = Path.Combine(Path.GetDirectoryName(typeof(Configuration).Assembly.Location), Configuration.Filename);

		public ConfiguratorTests()
		{
			File.Delete(m_settingsFile);
		}

		public void Dispose()
		{
			File.Delete(m_settingsFile);
		}

		[Fact]
		public void AutomaticConfigurationFindsRegisteredNUnitForBothRuntimes()
		{
			using (NUnitInstall install = new NUnitInstall("2.5.2"))
			{
				NUnitExecutables net20 = new NUnitLocator(Constants.CLR_2_0_Version).NUnitExecutables;
				Assert.Equal(install.Bin("nunit.exe"), net20.RunTest.Filename);
				Assert.Equal("{0} /run", net20.RunTest.CommandLineFormat4Project);
				Assert.Equal("/fixture:{1} {0} /run", net20.RunTest.CommandLineFormat4Item);
				Assert.Equal(install.Bin("nunit-console.exe"), net20.DebugTest.Filename);
				Assert.Equal("{0}", net20.DebugTest.CommandLineFormat4Project);
				Assert.Equal("/fixture:{1} {0}", net20.DebugTest.CommandLineFormat4Item);
				Assert.True(net20.Configured);

				// Under CLR 1.1 the same install gives a run executable, but DebugTest is Empty,
				// and the settings still count as configured.
				NUnitExecutables net11 = new NUnitLocator(Constants.CLR_1_1_Version).NUnitExecutables;
				Assert.Equal(install.Bin("nunit.exe"), net11.RunTest.Filename);
				Assert.Same(NUnitExecutable.Empty, net11.DebugTest);
				Assert.True(net11.Configured);
			}
		}

		[Fact]
		public void MissingNUnitIsReportedAsNotInstalled()
		{
			Assert.Throws<NUnitNotInstalledException>(() => new NUnitLocator(Constants.CLR_2_0_Version));
			// An NUnit key with no version subkey is also reported as not installed.
			using (new NUnitInstall())
			{
				Assert.Throws<NUnitNotInstalledException>(() => new NUnitLocator(Constants.CLR_2_0_Version));
			}
		}

		[Fact]
		public void InstallOlderThanSupportedIsRejected()
		{
			using (new NUnitInstall("2.2"))
			{
				NUnitVersionNotSupportedException exception = Assert.Throws<NUnitVersionNotSupportedException>(() => new NUnitLocator(Constants.CLR_2_0_Version));
				Assert.Contains("from ver. 2.4 to version 2.5.2", exception.Message);
			}
		}

		[Fact]
		public void SavedSettingsReadBack()
		{
			Configuration configuration = new Configuration();
			configuration.Settings.NET20 = new NUnitExecutables(new NUnitExecutable("nunit.exe", "{0} /run", "/fixture:{1} {0} /run"), NUnitExecutable.Empty);
			configuration.SaveSettings();

			Configuration loaded = new Configuration();
			Assert.Equal(Configuration.ConfigurationState.OK, loaded.State);
			// Only NET20 was saved, so NET11 reads back as null, and the Empty debug executable
			// reads back as IsEmpty.
			Assert.Null(loaded.Settings.NET11);
			Assert.Equal("nunit.exe", loaded.Settings.NET20.RunTest.Filename);
			Assert.Equal("{0} /run", loaded.Settings.NET20.RunTest.CommandLineFormat4Project);
			Assert.Equal("/fixture:{1} {0} /run", loaded.Settings.NET20.RunTest.CommandLineFormat4Item);
			Assert.True(loaded.Settings.NET20.DebugTest.IsEmpty);
		}

		[Fact]
		public void MissingOrUnparsableSettingsFileIsReported()
		{
			Assert.Equal(Configuration.ConfigurationState.FileNotFound, new Configuration().State);
			// A cut-off XML file is reported as Corrupt, not as FileNotFound.
			File.WriteAllText(m_settingsFile, "<Settings><NET20>");
			Assert.Equal(Configuration.ConfigurationState.Corrupt, new Configuration().State);
		}
	}
}
