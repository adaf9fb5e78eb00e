using System;
using System.IO;
using System.Xml.Serialization;

namespace NUnitStarter
{
	/// <summary>
	/// NUnitExecutables stores configuration data for NUnit Starer add-in.
	/// Data includes path and command line format for two NUnit executables
	/// that must be supported by the running CLR.
	/// </summary>
	[Serializable]
	public class NUnitExecutables
	{
		NUnitExecutable m_nUnitRunTestExecutable;
		NUnitExecutable m_nUnitDebugExecutable;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor.
		/// </summary>
		public NUnitExecutables()
		{
		}

		public NUnitExecutables(NUnitExecutable nUnitRunTestExecutables, NUnitExecutable nUnitDebugTestExecutables)
		{
			m_nUnitRunTestExecutable = nUnitRunTestExecutables;
			m_nUnitDebugExecutable = nUnitDebugTestExecutables;
		}

		[XmlElement]
		public NUnitExecutable RunTest
		{
			get
			{
				return m_nUnitRunTestExecutable;
			}
			set
			{
				m_nUnitRunTestExecutable = value;
			}
		}

		[XmlElement]
		public NUnitExecutable DebugTest
		{
			get
			{
				return m_nUnitDebugExecutable;
			}
			set
			{
				m_nUnitDebugExecutable = value;
			}
		}

		/// <summary>
		/// Not serialized; it is checked again on every read. The run executable must exist. The
		/// debug executable may be empty, but if a path is set it must exist.
		/// </summary>
		[XmlIgnore]
		public bool Configured
		{
			get
			{
				return File.Exists(m_nUnitRunTestExecutable.Filename) &&
					(m_nUnitDebugExecutable.IsEmpty || File.Exists(m_nUnitDebugExecutable.Filename));
			}
		}
	}


	/// <summary>
	/// NUnitExecutable contains path to NUnit executable and command line
	/// format to start this executable. It also stores runtime version of
	/// the file to which Filename property points.
	/// </summary>
	[Serializable]
	public class NUnitExecutable
	{
		/// <summary>
		/// Stands for a missing executable. IsEmpty is true for it because Filename is null.
		/// </summary>
		public static readonly NUnitExecutable Empty = new NUnitExecutable();

		string m_executableFilename;
		string m_commandLineFormat4Project;
		string m_commandLineFormat4Item;
		Version m_executableRuntimeVersion;

		/// <summary>
		/// Needed by XmlSerializer and by Empty.
		/// </summary>
		public NUnitExecutable()
		{
		}

		public NUnitExecutable(string executableFilename, string commandLineFormatProject, string commandLineFormatItem)
		{
			m_executableFilename = executableFilename;
			m_commandLineFormat4Project = commandLineFormatProject;
			m_commandLineFormat4Item = commandLineFormatItem;
		}

		[XmlElement]
		public string Filename
		{
			get
			{
				return m_executableFilename;
			}
			set
			{
				m_executableFilename = value;
			}
		}

		[XmlElement]
		public string CommandLineFormat4Project
		{
			get
			{
				return m_commandLineFormat4Project;
			}
			set
			{
				m_commandLineFormat4Project = value;
			}
		}

		[XmlElement]
		public string CommandLineFormat4Item
		{
			get
			{
				return m_commandLineFormat4Item;
			}
			set
			{
				m_commandLineFormat4Item = value;
			}
		}

		/// <summary>
		/// Read from the file on first access and then cached. Setting Filename later does not
		/// clear the cached value.
		/// </summary>
		[XmlIgnore]
		public Version ExecutableRuntimeVersion
		{
			get
			{
				if (m_executableRuntimeVersion == null)
				{
					m_executableRuntimeVersion = Util.GetFileRuntimeVersion(m_executableFilename);
				}
				return m_executableRuntimeVersion;
			}
		}

		[XmlIgnore]
		public bool IsEmpty
		{
			get
			{
				// Both null and "" count as empty.
				return m_executableFilename == null || m_executableFilename.Length == 0;
			}
		}
	}
}
