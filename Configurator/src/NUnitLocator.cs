/*
 * Builds an NUnitExecutables pair (run and debug) for a target CLR version from the NUnit
 * installations recorded under HKEY_CURRENT_USER. The constructor does all the work: NUnitList
 * reads the registry into a list sorted newest first, RemoveUnsupportedVersions trims it to the
 * supported range, and each run mode then scans the versions in order and takes the first matching
 * executable. Debug mode accepts only an executable whose runtime matches the target CLR, and
 * under CLR 2.0 it looks for the console runner. NUnitNotInstalledException or
 * NUnitVersionNotSupportedException is thrown when nothing usable remains.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace NUnitStarter
{
    internal class NUnitLocator
    {
        private enum ToTest { Item, Project }
        private enum RunMode { Test, Debug }
        private enum NUnitMode { GUI, Console }

        /// <summary>
        /// The supported range runs from 2.4 to 2.5.2, and all range checks go through
        /// Util.CompareVersions3.
        /// </summary>
        static NUnitLocator()
        {
            NUnitVersionSupportedMax = new Version("2.5.2");
            NUnitVersionSupportedMin = new Version("2.4");
            TextNewerNUnitFound = "Newer version of NUnit has been found that has not been tested and might not work with this tool." + Environment.NewLine + "Do you want to use this newer version anyway?";
        }

        public NUnitLocator()
            : this(Environment.Version)
        {
        }
        public NUnitLocator(Version clrVersion)
        {
            m_clrVersion = clrVersion;
            m_nUnitList = new NUnitList();

            // NUnitList throws on its own when the NUnit key is missing. This check covers the
            // case where the key exists but has no version subkeys.
            if (m_nUnitList.Count == 0)
            {
                throw new NUnitNotInstalledException();
            }

            RemoveUnsupportedVersions();
            NUnitExecutables = CreateNUnitExecutables();
        }

        public readonly NUnitExecutables NUnitExecutables;

        private static readonly string TextNewerNUnitFound;
        public static readonly Version NUnitVersionSupportedMin;
        public static readonly Version NUnitVersionSupportedMax;

        /// <summary>
        /// Drops versions older than the supported minimum, and those newer than the maximum
        /// unless the user chooses to use them. Throws when no installed version is left.
        /// </summary>
        private void RemoveUnsupportedVersions()
        {
            // Index 0 holds the newest version because of the reverse comparer. Thanks to the &&
            // short-circuit, the Yes/No prompt appears only when that newest version is above the
            // maximum. Program can create two locators, so the user may be asked twice.
            Version newestVersion = (Version)m_nUnitList.GetKey(0);
            bool useNewerVersions = Util.CompareVersions3(newestVersion, NUnitVersionSupportedMax) > 0 &&
                MessageBox.Show(TextNewerNUnitFound, Constants.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

            // The loop runs backwards so RemoveAt does not shift entries not yet visited. For
            // example, with 2.5.5, 2.5.2 and 2.2 installed and the prompt declined, 2.2 is dropped
            // as too old, 2.5.5 is dropped as too new, and 2.5.2 remains.
            for (int i = m_nUnitList.Count - 1; i >= 0; i--)
            {
                Version version = (Version)m_nUnitList.GetKey(i);
                if (Util.CompareVersions3(version, NUnitVersionSupportedMin) < 0 ||
                    (!useNewerVersions && Util.CompareVersions3(version, NUnitVersionSupportedMax) > 0))
                {
                    m_nUnitList.RemoveAt(i);
                }
            }

            // The exception reports the newest installed version, which was captured before any
            // removal.
            if (m_nUnitList.Count == 0)
            {
                throw new NUnitVersionNotSupportedException(newestVersion);
            }
        }

        private NUnitExecutables CreateNUnitExecutables()
        {
            NUnitExecutable nunitRunTestExecutable = CreateNUnitExecutable(RunMode.Test);
            NUnitExecutable nunitDebugExecutable = CreateNUnitExecutable(RunMode.Debug);

            return new NUnitExecutables(nunitRunTestExecutable, nunitDebugExecutable);
        }
        /// <summary>
        /// Returns the shared Empty instance when no remaining version has a compatible executable.
        /// Format strings are produced only for an executable that was found.
        /// </summary>
        private NUnitExecutable CreateNUnitExecutable(RunMode runMode)
        {
            string nunitExecutable = GetNUnitExecutable(runMode);
            if (nunitExecutable == null)
            {
                return NUnitExecutable.Empty;
            }

            // Both formats depend only on the target (project or item) and the run mode, because
            // Provide does not use clrVersion.
            string commandLineFormat4Project = CommandLineFormatProvider.Provide(m_clrVersion, ToTest.Project, runMode);
            string commandLineFormat4Item    = CommandLineFormatProvider.Provide(m_clrVersion, ToTest.Item,    runMode);

            return new NUnitExecutable(nunitExecutable, commandLineFormat4Project, commandLineFormat4Item);
        }

        private string GetNUnitExecutable(RunMode runMode)
        {
            // SortedList enumerates in key order, so the newest version that has a compatible
            // executable wins.
            foreach (DictionaryEntry de in m_nUnitList)
            {
                string binPath = (string)de.Value;
                string nunit = GetCompatibleExecutable(binPath, runMode);
                if (nunit != null)
                {
                    return nunit;
                }
            }

            return null;
        }
        private string GetCompatibleExecutable(string binPath, RunMode runMode)
        {
            NUnitMode nunitMode = GetNUnitMode(runMode);
            string executableName = GetExecutableName(nunitMode);

            // Candidates are checked in the order Util.GetFilenames returns them, and the first
            // compatible one is used.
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
        private string GetExecutableName(NUnitMode nunitMode)
        {
            switch (nunitMode)
            {
                case NUnitMode.GUI:     return "nunit.exe";
                case NUnitMode.Console: return "nunit-console.exe";
                default:                return null;
            }
        }
        /// <summary>
        /// Only CLR 2.0 in Debug mode uses the console runner. CLR 2.0 in Test mode breaks out of
        /// the switch and reaches the final GUI return, and CLR 1.1 and unknown versions get GUI
        /// directly.
        /// </summary>
        private NUnitMode GetNUnitMode(RunMode runMode)
        {
            switch (m_clrVersion.ToString(3))
            {
                case Constants.CLR_1_1_String: return NUnitMode.GUI;
                case Constants.CLR_2_0_String: if (runMode == RunMode.Debug) return NUnitMode.Console; break;
                default:                       return NUnitMode.GUI;
            }

            return NUnitMode.GUI;
        }
        private bool IsExecutableCompatible(string filename, RunMode runMode)
        {
            Version runtimeVersion = Util.GetFileRuntimeVersion(filename);

            // Test mode accepts any candidate, although its runtime version is still read. Debug
            // mode accepts only a file whose runtime version compares equal to the target CLR
            // under Util.CompareVersions3.
            return (runMode != RunMode.Debug || Util.CompareVersions3(runtimeVersion, m_clrVersion) == 0);
        }

        private Version m_clrVersion;
        private NUnitList m_nUnitList;

        /// <summary>
        /// A SortedList keyed by Version, using a reverse comparer so that index 0 and the first
        /// enumerated entry are the highest version, with each value being that version's bin
        /// folder.
        /// </summary>
        private class NUnitList : SortedList
        {
            public NUnitList()
                : base(new VersionReverseComparer())
            {
                ReadRegistry();
            }

            private void ReadRegistry()
            {
                const string SUBKEY_NUNIT       = "Software\\nunit.org\\NUnit";
                const string VALUENAME_BIN_PATH = "InstallDir";

                using (RegistryKey regkey_nunit = Registry.CurrentUser.OpenSubKey(SUBKEY_NUNIT))
                {
                    if (regkey_nunit == null)
                    {
                        throw new NUnitNotInstalledException();
                    }

                    string[] subKeyNames = regkey_nunit.GetSubKeyNames();
                    foreach (string subKeyName in subKeyNames)
                    {
                        // A subkey name that is not a version string makes the Version constructor
                        // throw. A missing InstallDir value makes Path.Combine throw. Either way,
                        // the whole lookup stops.
                        Version version = new Version(subKeyName);
                        string binPath;
                        using (RegistryKey regkey_nunitX = regkey_nunit.OpenSubKey(subKeyName))
                        {
                            binPath = (string)regkey_nunitX.GetValue(VALUENAME_BIN_PATH);
                        }
                        // The bin folder sits under InstallDir; for example, InstallDir X gives
                        // X\bin.
                        binPath = Path.Combine(binPath, "bin");
                        Add(version, binPath);
                    }
                }
            }

            private class VersionReverseComparer : IComparer
            {
                int IComparer.Compare(object v1, object v2)
                {
                    return Compare((Version)v1, (Version)v2);
                }
                public int Compare(Version v1, Version v2)
                {
                    // Negating CompareTo reverses the order; for example, comparing 2.5 with 2.4
                    // gives a negative result, so 2.5 sorts first.
                    return -v1.CompareTo(v2);
                }
            }
        }
        private class CommandLineFormatProvider
        {
            public static string Provide(Version clrVersion, ToTest toTest, RunMode runMode)
            {
                // Debug formats omit the /run switch that Test formats append. Placeholder {1}
                // appears only in the item formats.
                if (runMode == RunMode.Debug)
                {
                    switch (toTest)
                    {
                        case ToTest.Item:    return "/fixture:{1} {0}";
                        case ToTest.Project: return "{0}";
                    }
                }
                else
                {
                    switch (toTest)
                    {
                        case ToTest.Item:    return "/fixture:{1} {0} /run";
                        case ToTest.Project: return "{0} /run";
                    }
                }

                // Reached only for a ToTest value outside Item and Project.
                return string.Empty;
            }
        }
    }
}
