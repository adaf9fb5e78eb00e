using System.IO;
using System.Xml.Serialization;

namespace NUnitStarter
{
	/// <summary>
	/// <para>Serializable CLR version specific settings</para>
	/// </summary>
	[System.Serializable]
	public class NUnitExecutables
	{
		/// <summary>Configured NUnit executable for running tests</summary>
		private NUnitExecutable m_nUnitRunTestExecutable;

		/// <summary>Configured NUnit executable for debugging tests</summary>
		private NUnitExecutable m_nUnitDebugExecutable;


		/// <summary>
		/// <para>Default constructor.</para>
		/// <para>Required by serializer.</para>
		/// </summary>
		public NUnitExecutables()
		{}

		/// <summary>
		/// <para>Constructor.</para>
		/// <para>Initializes CLR version specific setting</para>
		/// </summary>
		/// <param name="nUnitRunTestExecutables">Configured NUnit executable for running tests</param>
		/// <param name="nUnitDebugTestExecutables">Configured NUnit executable for debugging tests</param>
		public NUnitExecutables(NUnitExecutable nUnitRunTestExecutables, NUnitExecutable nUnitDebugTestExecutables)
		{
			m_nUnitRunTestExecutable = nUnitRunTestExecutables;
			m_nUnitDebugExecutable = nUnitDebugTestExecutables;
		}

		/// <summary>Configured NUnit executable for running tests</summary>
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

		/// <summary>Configured NUnit executable for debugging tests</summary>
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
		/// <para>Checks if this settings are correctly configured. (NUnit executables exist)</para>
		/// </summary>
		[XmlIgnore]
		public bool Configured
		{
			// RunTest and DebugTest must both be non-null or this throws NullReferenceException.
			// NUnitExecutable.Empty marks an unused debug runner. File.Exists returns false for a
			// null or empty path, so an empty RunTest is never configured.
			get
			{
				// Debug executable is not required

				return (File.Exists(m_nUnitRunTestExecutable.Filename) &&
					(m_nUnitDebugExecutable.IsEmpty || File.Exists(m_nUnitDebugExecutable.Filename)));
			}
		}
	}
}
