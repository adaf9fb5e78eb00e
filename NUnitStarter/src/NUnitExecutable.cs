using System.Xml.Serialization;

namespace NUnitStarter
{
	/// <summary>
	/// <para>Information about particular NUnit executable.</para>
	/// <para>This information is CLR version independant. Use NUnitExecutables class to get CLR version dependant info.</para>
	/// </summary>
	[System.Serializable]
	public class NUnitExecutable
	{
		/// <summary>Filename to NUnit executable</summary>
		private string m_executableFilename = null;

		/// <summary>Pattern for building command line from full path to project (DLL or EXE file) that holds selected items</summary>
		private string m_commandLineFormat4Project = null;

		/// <summary>Pattern for building command line from project pattern (CommandLineFormat4Project) and fully qualified name of selected test</summary>
		private string m_commandLineFormat4Item = null;

		/// <summary>CLR version used for building NUnit executable</summary>
		private System.Version m_executableRuntimeVersion = null;


		/// <summary>Default constructor. Required by serializer</summary>
		public NUnitExecutable() {}

		
		/// <summary>
		/// <para>Constructor</para>
		/// <para>Initializes NUnit executables information.</para>
		/// </summary>
		/// <param name="executableFilename">Filename to NUnit executable</param>
		/// <param name="commandLineFormatProject">Pattern for building command line from full path to project (DLL or EXE file) that holds selected items</param>
		/// <param name="commandLineFormatItem">
		/// <para>Pattern for building command line from project pattern and fully qualified name of selected test.</para>
		/// <para>This feauture is not supported anymore.</para>
		/// </param>
		public NUnitExecutable(string executableFilename, string commandLineFormatProject, string commandLineFormatItem) 
		{
			// The values are stored unchecked. An empty or missing filename is detected only
			// later, by IsEmpty or File.Exists.
			m_executableFilename = executableFilename;
			m_commandLineFormat4Project = commandLineFormatProject;
			m_commandLineFormat4Item = commandLineFormatItem;
		}


		/// <summary>Filename to NUnit executable</summary>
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

		/// <summary>
		/// <para>Pattern for building command line from full path to project (DLL or EXE file) that holds selected items.</para>
		/// <para>When null default format is used.</para>
		/// </summary>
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

		/// <summary>
		/// <para>Pattern for building command line from project pattern (CommandLineFormat4Project) and fully qualified name of selected test.</para>
		/// <para>This feauture is not supported anymore.</para>
		/// </summary>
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
		/// <para>CLR version used for building NUnit executable.</para>
		/// </summary>
		[XmlIgnore]
		public System.Version ExecutableRuntimeVersion
		{
			get
			{
				// The version is computed on first read and then cached. The cache is not cleared
				// when Filename changes, and after deserialization it is recomputed because it is
				// XmlIgnore.
				if (m_executableRuntimeVersion == null)
				{
					// Only a non-null result is cached. A null result is recomputed on every read.
					m_executableRuntimeVersion = Util.GetFileRuntimeVersion(m_executableFilename);
				}

				return m_executableRuntimeVersion;
			}
		}

		/// <summary>
		/// <para>Returns true if this NUnit executable is not corrently configured.</para>
		/// </summary>
		[XmlIgnore]
		public bool IsEmpty
		{
			get
			{
				// Null and "" both count as empty. A path of spaces does not.
				return (m_executableFilename == null || m_executableFilename.Length == 0);
			}
		}


		/// <summary>Instance of NUnitExecutable referencing to nothing</summary>
		public static readonly NUnitExecutable Empty = new NUnitExecutable();
	}
}
