/*
 * Finds installed NUnit versions and builds an NUnitExecutables for a given CLR version.
 * Everything happens in the constructor. NUnitList reads the install folders from the current
 * user's registry, sorted newest first. RemoveUnsupportedVersions filters them to the supported
 * range, asking the user before keeping newer versions. CreateNUnitExecutables then picks a run
 * executable and a debug executable. Missing or unusable installs end in
 * NUnitNotInstalledException or NUnitVersionNotSupportedException.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NUnitStarter
{
	class NUnitLocator
	{
		/// <summary>
		/// This is set once by the constructor. The debug entry may be NUnitExecutable.Empty.
		/// </summary>
		public readonly NUnitExecutables NUnitExecutables;

		enum NUnitMode
		{
			GUI,
			Console
		}

		enum RunMode
		{
			Test,
			Debug
		}

		enum ToTest
		{
			Item,
			Project
		}

		static readonly string TextNewerNUnitFound;
		public static readonly Version NUnitVersionSupportedMin;
		public static readonly Version NUnitVersionSupportedMax;

		Version m_clrVersion;
		NUnitList m_nUnitList;

		static NUnitLocator()
		{
			// The range is checked with Util.CompareVersions3, so 2.5.2.x counts as equal to the
			// maximum.
			NUnitVersionSupportedMin = new Version("2.4");
			NUnitVersionSupportedMax = new Version("2.5.2");

			TextNewerNUnitFound =
				"Newer version of NUnit has been found that has not been tested and might not work with this tool." + Environment.NewLine +
					"Do you want to use this newer version anyway?";
		}

		/// <summary>
		/// Targets the runtime this add-in is running on.
		/// </summary>
		public NUnitLocator() : this(Environment.Version)
		{
		}

		public NUnitLocator(Version clrVersion)
		{
			m_clrVersion = clrVersion;
			m_nUnitList = new NUnitList();
			// The registry key can exist but have no version subkeys. That case is also treated as
			// not installed.
			if (m_nUnitList.Count == 0)
			{
				throw new NUnitNotInstalledException();
			}
			RemoveUnsupportedVersions();
			this.NUnitExecutables = CreateNUnitExecutables();
		}

		/// <summary>
		/// Drops versions older than the supported minimum, and those newer than the maximum
		/// unless the user chooses to use them. Throws when no installed version is left.
		/// </summary>
		void RemoveUnsupportedVersions()
		{
			// The reverse comparer puts the newest version at index 0.
			Version newestVersion = (Version) m_nUnitList.GetKey(0);
			// The question is asked only when something newer than the maximum is installed. With
			// && short-circuiting, no dialog appears otherwise.
			bool useNewerVersions = Util.CompareVersions3(newestVersion, NUnitVersionSupportedMax) > 0 &&
				MessageBox.Show(TextNewerNUnitFound, Constants.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
			// Walking backwards keeps RemoveAt from shifting entries not yet visited. Example:
			// 2.2, 2.4.8 and 2.5.5 installed, user answers No. Then 2.5.5 and 2.2 are removed and
			// 2.4.8 remains.
			for (int i = m_nUnitList.Count - 1; i >= 0; i--)
			{
				Version version = (Version) m_nUnitList.GetKey(i);
				if (Util.CompareVersions3(version, NUnitVersionSupportedMin) < 0 ||
					(!useNewerVersions && Util.CompareVersions3(version, NUnitVersionSupportedMax) > 0))
				{
					m_nUnitList.RemoveAt(i);
				}
			}
			if (m_nUnitList.Count == 0)
			{
				// Reports the newest version found, not the ones that were removed.
				throw new NUnitVersionNotSupportedException(newestVersion);
			}
		}

		NUnitExecutables CreateNUnitExecutables()
		{
			NUnitExecutable runTestNUnitExecutable = CreateNUnitExecutable(RunMode.Test);
			NUnitExecutable debugNUnitExecutable = CreateNUnitExecutable(RunMode.Debug);
			return new NUnitExecutables(runTestNUnitExecutable, debugNUnitExecutable);
		}

		NUnitExecutable CreateNUnitExecutable(RunMode runMode)
		{
			string executableFilename = GetNUnitExecutable(runMode);
			if (executableFilename == null)
			{
				// With no compatible file, Empty is returned. Its IsEmpty is true, so
				// NUnitExecutables.Configured still accepts a missing debug executable.
				return NUnitExecutable.Empty;
			}

			string toProject = CommandLineFormatProvider.Provide(m_clrVersion, ToTest.Project, runMode);
			string toItem = CommandLineFormatProvider.Provide(m_clrVersion, ToTest.Item, runMode);
			return new NUnitExecutable(executableFilename, toProject, toItem);
		}

		string GetNUnitExecutable(RunMode runMode)
		{
			// Iteration is newest first, so the first compatible file in the newest install wins.
			foreach (DictionaryEntry entry in m_nUnitList)
			{
				string binPath = (string) entry.Value;
				string executable = GetCompatibleExecutable(binPath, runMode);
				if (executable != null)
				{
					return executable;
				}
			}
			return null;
		}

		string GetCompatibleExecutable(string binPath, RunMode runMode)
		{
			NUnitMode nUnitMode = GetNUnitMode(runMode);
			string executableName = GetExecutableName(nUnitMode);
			string[] filenames = Util.GetFilenames(binPath, executableName);
			foreach (string filename in filenames)
			{
				if (IsExecutableCompatible(filename, runMode))
				{
					return filename;
				}
			}
			return null;
		}

		string GetExecutableName(NUnitMode nunitMode)
		{
			switch (nunitMode)
			{
				case NUnitMode.GUI:
					return "nunit.exe";
				case NUnitMode.Console:
					return "nunit-console.exe";
				default:
					return null;
			}
		}

		NUnitMode GetNUnitMode(RunMode runMode)
		{
			// ToString(3) keeps major.minor.build. That text is matched against the Constants
			// runtime strings.
			switch (m_clrVersion.ToString(3))
			{
				case Constants.CLR_1_1_String:
					return NUnitMode.GUI;
				case Constants.CLR_2_0_String:
					// On the 2.0 runtime, running uses the GUI runner and debugging uses the
					// console runner. All other runtimes use the GUI.
					return runMode == RunMode.Test? NUnitMode.GUI : NUnitMode.Console;
				default:
					return NUnitMode.GUI;
			}
		}

		bool IsExecutableCompatible(string filename, RunMode runMode)
		{
			Version version = Util.GetFileRuntimeVersion(filename);
			// Any file suits a test run. A debug executable must target the same runtime as
			// m_clrVersion, compared on three components.
			return runMode != RunMode.Debug || Util.CompareVersions3(version, m_clrVersion) == 0;
		}

		class NUnitList : SortedList
		{
			public NUnitList() : base(new VersionReverseComparer())
			{
				ReadRegistry();
			}

			void ReadRegistry()
			{
				using (
					RegistryKey key =
						Registry.CurrentUser.OpenSubKey(@"Software\nunit.org\NUnit"))
				{
					if (key == null)
					{
						throw new NUnitNotInstalledException();
					}
					string[] versions = key.GetSubKeyNames();
					foreach (string strVersion in versions)
					{
						// A subkey name that is not a version string makes the Version constructor
						// throw.
						Version version = new Version(strVersion);
						string installDir;
						using (RegistryKey currentVersionKey = key.OpenSubKey(strVersion))
						{
							installDir = (string) currentVersionKey.GetValue("InstallDir");
						}
						installDir = Path.Combine(installDir, "bin");
						// Each key maps to that version's bin folder. SortedList.Add throws if two
						// subkeys parse to the same Version.
						Add(version, installDir);
					}
				}
			}

			class VersionReverseComparer : IComparer
			{
				int IComparer.Compare(object v1, object v2)
				{
					return Compare((Version) v1, (Version) v2);
				}

				public int Compare(Version v1, Version v2)
				{
					// Negating CompareTo sorts descending. For example, 2.5 against 2.4 gives -1,
					// so 2.5 comes first.
					return -v1.CompareTo(v2);
				}
			}
		}

		class CommandLineFormatProvider
		{
			public static string Provide(Version clrVersion, ToTest toTest, RunMode runMode)
			{
				// Debug formats omit /run. Item formats add /fixture:{1} before {0}. The caller
				// supplies both arguments through string.Format.
				if (runMode == RunMode.Debug)
				{
					switch (toTest)
					{
						case ToTest.Item:
							return "/fixture:{1} {0}";
						case ToTest.Project:
							return "{0}";
						default:
							return string.Empty;
					}
				}
				switch (toTest)
				{
					case ToTest.Item:
						return "/fixture:{1} {0} /run";
					case ToTest.Project:
						return "{0} /run";
				}
				return string.Empty;
			}
		}
	}
}
