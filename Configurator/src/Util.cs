/*
 * Static file helpers: recursive file search, reading the runtime version an assembly was built
 * for, and comparing versions on their first three parts.
 */
using System;
using System.IO;
using System.Reflection;

namespace NUnitStarter
{
	internal sealed class Util
	{
		private Util()
		{
		}

		public static string[] GetFilenames(string path, string searchPattern)
		{
			// Searches every subdirectory, not just the top folder.
			const SearchOption searchOption = SearchOption.AllDirectories;
			return Directory.GetFiles(path, searchPattern, searchOption);
		}

		public static Version GetFileRuntimeVersion(string filename)
		{
			Assembly assembly = null;
			string clrVersionString = null;
			Version version;
			try
			{
				assembly = Assembly.ReflectionOnlyLoadFrom(filename);
				string imageRuntimeVersion = assembly.ImageRuntimeVersion;
				// For example, ImageRuntimeVersion "v2.0.50727" trims to "2.0.50727" and parses as
				// 2.0.50727.
				clrVersionString = imageRuntimeVersion.TrimStart(new char[] { 'v' });
				version = new Version(clrVersionString);
			}
			catch (BadImageFormatException)
			{
				// A file that cannot be read as a managed assembly is treated as built for CLR
				// 2.0.
				version = Constants.CLR_2_0_Version;
			}
			return version;
		}

		/// <summary>
		/// Returns the difference of the first differing part among Major, Minor and Build,
		/// ignoring Revision; 2.0.50727 against 1.1.4322 gives 1. An unset Build counts as -1.
		/// </summary>
		public static int CompareVersions3(Version v1, Version v2)
		{
			if (v1.Major != v2.Major)
			{
				return v1.Major - v2.Major;
			}
			if (v1.Minor != v2.Minor)
			{
				return v1.Minor - v2.Minor;
			}
			if (v1.Build != v2.Build)
			{
				return v1.Build - v2.Build;
			}

			return 0; 
		}
	}
}
