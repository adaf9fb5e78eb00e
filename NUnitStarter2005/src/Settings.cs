/*
 * Holds the NUnit executables configured for each runtime, with one slot for the 1.1 runtime and
 * one for 2.0. XML serialization writes them as the NET11 and NET20 elements. The Get and Set
 * helpers pick the slot by matching Environment.Version.ToString(3) against the Constants strings.
 * Any other runtime makes both throw ClrNotSupportedException.
 */
using System;
using System.Xml.Serialization;

namespace NUnitStarter
{
	/// <summary>
	/// Settings is a holder for an XML-serializable configuration data
	/// of the NUnitStarter tool.
	/// </summary>
	[Serializable]
	public class Settings
	{
		NUnitExecutables m_nUnit11Executables;
		NUnitExecutables m_nUnit20Executables;

		/// <summary>
		/// Returns null when the matching slot was never set. Connect checks for this before using
		/// it.
		/// </summary>
		public NUnitExecutables GetExecutablesForCurrentCLR()
		{
			switch (Environment.Version.ToString(3))
			{
				case Constants.CLR_1_1_String:
					return NET11;
				case Constants.CLR_2_0_String:
					return NET20;
				default:
					throw new ClrNotSupportedException(Environment.Version);
			}
		}

		public void SetExecutablesForCurrentCLR(NUnitExecutables nUnitExecutables)
		{
			switch (Environment.Version.ToString(3))
			{
				case Constants.CLR_1_1_String:
					NET11 = nUnitExecutables;
					return;
				case Constants.CLR_2_0_String:
					NET20 = nUnitExecutables;
					return;
				default:
					throw new ClrNotSupportedException(Environment.Version);
			}
		}

		[XmlElement]
		public NUnitExecutables NET11
		{
			get
			{
				return m_nUnit11Executables;
			}
			set
			{
				m_nUnit11Executables = value;
			}
		}

		[XmlElement]
		public NUnitExecutables NET20
		{
			get
			{
				return m_nUnit20Executables;
			}
			set
			{
				m_nUnit20Executables = value;
			}
		}
	}
}
