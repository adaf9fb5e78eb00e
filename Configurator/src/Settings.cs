/*
 * Holds two serializable NUnitExecutables sets, one for CLR 1.1 and one for CLR 2.0, stored as the
 * NET11 and NET20 XML elements. The Get and Set helpers pick one of the two from the running
 * runtime's major.minor.build version.
 */
using System;

namespace NUnitStarter
{
    [Serializable]
    public class Settings
    {
        /// <summary>
        /// Any runtime other than the two constants throws ClrNotSupportedException instead of
        /// returning null.
        /// </summary>
        public NUnitExecutables GetExecutablesForCurrentCLR()
        {
            switch (Environment.Version.ToString(3))
            {
                case Constants.CLR_1_1_String: return NET11;
                case Constants.CLR_2_0_String: return NET20;
                default:                       throw new ClrNotSupportedException(Environment.Version);
            }
        }
        /// <summary>
        /// For an unsupported runtime it throws before assigning, so neither property changes.
        /// </summary>
        public void SetExecutablesForCurrentCLR(NUnitExecutables nUnitExecutables)
        {
            switch (Environment.Version.ToString(3))
            {
                case Constants.CLR_1_1_String: NET11 = nUnitExecutables; break;
                case Constants.CLR_2_0_String: NET20 = nUnitExecutables; break;
                default:                       throw new ClrNotSupportedException(Environment.Version);
            }
        }

        [System.Xml.Serialization.XmlElement]
        public NUnitExecutables NET11
        {
            get { return m_nUnit11Executables; }
            set { m_nUnit11Executables = value; }
        }

        [System.Xml.Serialization.XmlElement]
        public NUnitExecutables NET20
        {
            get { return m_nUnit20Executables; }
            set { m_nUnit20Executables = value; }
        }

        #region class fields

        private NUnitExecutables m_nUnit11Executables;
        private NUnitExecutables m_nUnit20Executables;

        #endregion class fields
    }
}
