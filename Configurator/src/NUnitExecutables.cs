/*
 * Pairs the executable used to run tests with the one used to debug them, and serializes both as
 * XML elements. Configured reports whether the pair points at files that exist on disk.
 */
using System;
using System.IO;

namespace NUnitStarter
{
    [Serializable]
    public class NUnitExecutables
    {
        public NUnitExecutables()
        {
        }
        public NUnitExecutables(NUnitExecutable nUnitRunTestExecutables, NUnitExecutable nUnitDebugTestExecutables)
        {
            m_nUnitRunTestExecutable = nUnitRunTestExecutables;
            m_nUnitDebugExecutable = nUnitDebugTestExecutables;
        }

        [System.Xml.Serialization.XmlElement]
        public NUnitExecutable RunTest
        {
            get { return m_nUnitRunTestExecutable; }
            set { m_nUnitRunTestExecutable = value; }
        }

        [System.Xml.Serialization.XmlElement]
        public NUnitExecutable DebugTest
        {
            get { return m_nUnitDebugExecutable; }
            set { m_nUnitDebugExecutable = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool Configured
        {
            // The run executable must exist, while the debug executable may be empty. For example,
            // an existing RunTest with DebugTest set to NUnitExecutable.Empty gives true. A null
            // RunTest or DebugTest throws NullReferenceException.
            get { return File.Exists(m_nUnitRunTestExecutable.Filename) && (m_nUnitDebugExecutable.IsEmpty || File.Exists(m_nUnitDebugExecutable.Filename)); }
        }

        private NUnitExecutable m_nUnitRunTestExecutable;
        private NUnitExecutable m_nUnitDebugExecutable;
    }
}
