using System;
using System.Xml.Serialization;

namespace NUnitStarter
{
	/// <summary>
	/// <para>Represents serializable configuration of addin.</para>
	/// </summary>
	[Serializable]
	public class Settings
	{
		/// <summary>NUnit executables for CLR 1.1</summary>
		private NUnitExecutables m_nUnit11Executables;

		/// <summary>NUnit executables for CLR 2.0</summary>
		private NUnitExecutables m_nUnit20Executables;


		/// <summary>
		/// <para>Gets CLR version specific settings</para>
		/// </summary>
		/// <returns>NUnit executables for current CLR version</returns>
		public NUnitExecutables GetExecutablesForCurrentCLR()
		{
			// Only the exact builds 1.1.4322 and 2.0.50727 match. The result is null when this
			// runtime's slot was never stored.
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

		/// <summary>
		/// <para>Sets NUnit executables for current CLR version</para>
		/// </summary>
		/// <param name="nUnitExecutables">NUnitExecutables to be stored</param>
		public void SetExecutablesForCurrentCLR(NUnitExecutables nUnitExecutables)
		{
			// Only the current runtime's slot is replaced. The other slot is kept, so saving does
			// not erase another runtime's configuration.
			switch (Environment.Version.ToString(3))
			{
				case Constants.CLR_1_1_String:
					NET11 = nUnitExecutables;
					break;
				case Constants.CLR_2_0_String:
					NET20 = nUnitExecutables;
					break;
				default:
					throw new ClrNotSupportedException(Environment.Version);
			}
		}

		/// <summary>NUnit executables for CLR 1.1</summary>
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

		/// <summary>NUnit executables for CLR 2.0</summary>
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
