/*
 * Holds one NUnit executable path together with two command-line format strings, one for a whole
 * project and one for a single item. It is serializable to XML through the parameterless
 * constructor and the three public properties. The runtime version the executable targets is
 * worked out lazily from the file and is never serialized.
 */
using System;

namespace NUnitStarter
{
    [Serializable]
    public class NUnitExecutable
    {
        /// <summary>
        /// One shared instance that NUnitLocator returns when no executable is found. Its Filename
        /// is null, so IsEmpty is true for it.
        /// </summary>
        static public readonly NUnitExecutable Empty = new NUnitExecutable();

        public NUnitExecutable() {}
        public NUnitExecutable(string executableFilename, string commandLineFormatProject, string commandLineFormatItem)
        {
            m_executableFilename = executableFilename;
            m_commandLineFormat4Project = commandLineFormatProject;
            m_commandLineFormat4Item = commandLineFormatItem;
        }

        [System.Xml.Serialization.XmlElement]
        public string Filename
        {
            get { return m_executableFilename; }
            set { m_executableFilename = value; }
        }

        [System.Xml.Serialization.XmlElement]
        public string CommandLineFormat4Project
        {
            get { return m_commandLineFormat4Project; }
            set { m_commandLineFormat4Project = value; }
        }

        [System.Xml.Serialization.XmlElement]
        public string CommandLineFormat4Item
        {
            get { return m_commandLineFormat4Item; }
            set { m_commandLineFormat4Item = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Version ExecutableRuntimeVersion
        {
            get
            {
                // The version is computed on first access and cached. Changing Filename later does
                // not clear the cache. If Util.GetFileRuntimeVersion returns null, it is called
                // again on the next access.
                if (m_executableRuntimeVersion == null)
                {
                    m_executableRuntimeVersion = Util.GetFileRuntimeVersion(m_executableFilename);
                }

                return m_executableRuntimeVersion;
            }
        }

        /// <summary>
        /// True for both a null and a zero-length filename.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsEmpty
        {
            get { return m_executableFilename == null || m_executableFilename.Length == 0; }
        }

        #region class fields

        private string m_executableFilename;
        private string m_commandLineFormat4Project;
        private string m_commandLineFormat4Item;
        private Version m_executableRuntimeVersion;

        #endregion class fields
    }
}
