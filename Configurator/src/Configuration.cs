/*
 * Loads a Settings object from an XML file beside the running assembly when constructed, and
 * writes it back to the same file on request. Loading records in State whether the file was
 * missing, could not be read as Settings XML, or loaded fine, and falls back to a new Settings on
 * either failure. Saving recreates the file and sets State to OK, so State reflects the outcome of
 * the last load or save.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace NUnitStarter
{
	internal class Configuration
	{
		public const string Filename = "Settings.xml";

		private Settings m_settings;
		private ConfigurationState m_configurationState;

        public Configuration()
		{
			m_settings = LoadSettings();
        }

		public void SaveSettings()
		{
			// FileMode.Create overwrites any existing file rather than appending to it.
			using (FileStream fileStream = new FileStream(FullFilename, FileMode.Create))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof (Settings));
				// Passing a single empty qualified name suppresses the default xsi and xsd
				// namespace declarations on the root element.
				xmlSerializer.Serialize(fileStream, m_settings, 
					new System.Xml.Serialization.XmlSerializerNamespaces(new System.Xml.XmlQualifiedName[] { System.Xml.XmlQualifiedName.Empty }));
				m_configurationState = ConfigurationState.OK;
			}
		}

        public Settings Settings
        {
			get { return m_settings; }
			set { m_settings = value; }
        }

		public ConfigurationState State => m_configurationState;

		private Settings LoadSettings()
		{
			try
			{
				// Set first so that a successful load leaves State as OK; the catch blocks
				// overwrite it on failure.
				m_configurationState = ConfigurationState.OK;
				using (FileStream fileStream = new FileStream(FullFilename, FileMode.Open))
				{
					XmlSerializer xmlSerializer=new XmlSerializer(typeof(Settings));	      
					return (Settings) xmlSerializer.Deserialize(fileStream);
				}
			}
			catch (FileNotFoundException)
			{
				m_configurationState = ConfigurationState.FileNotFound;
			}
			catch (InvalidOperationException)
			{
				// XmlSerializer reports malformed or mismatched XML as InvalidOperationException.
				m_configurationState = ConfigurationState.Corrupt;
			}
			return new Settings();
		}

		private string FullFilename
		{
			get
			{
				// For an assembly at dir\App.dll this yields dir\Settings.xml.
				string path = Assembly.GetExecutingAssembly().Location;
				string dir = Path.GetDirectoryName(path);
				return Path.Combine(dir, Filename);
			}
		}
		public enum ConfigurationState
		{
			OK, 
			FileNotFound, 
			Corrupt
		}
	}
}
