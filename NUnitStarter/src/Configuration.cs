using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This class is responsible for serialization and deserialization of settings from persistent storage.</para>
	/// </summary>
	internal class Configuration
	{
		/// <summary>
		/// <para>Settings file name.</para>
		/// </summary>
		public const string Filename = "Settings.xml";


		/// <summary>Current settings</summary>
		private Settings m_settings;

		/// <summary>Tells what was the current state of configuration when it was loaded from persistent storage</summary>
		private ConfigurationState m_configurationState;


		/// <summary>
		/// <para>Constructor.</para>
		/// <para>Initializes new instance of this class and loads configuration from persistent storage.</para>
		/// </summary>
		public Configuration()
		{
			// Only a missing file and XML that cannot be deserialized are absorbed, and State
			// reports which. Other I/O errors, such as a missing directory or denied access,
			// propagate out of the constructor.
			m_settings = LoadSettings();
		}

		/// <summary>
		/// <para>Saves settings to persistent storage.</para>
		/// <para>After that state of configuration becomes ConfigurationState.OK.</para>
		/// </summary>
		public void SaveSettings()
		{
			// FileMode.Create truncates an existing file, so a shorter document leaves no old
			// trailing content.
			using (FileStream fs = new FileStream(FullFilename, FileMode.Create))
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(Settings));
				// The single empty namespace suppresses the xsi and xsd declarations the
				// serializer adds to the root element by default.
				xmlSerializer.Serialize(fs, m_settings, new XmlSerializerNamespaces(new XmlQualifiedName[]{XmlQualifiedName.Empty}));
				// State changes only after serialization succeeds. A failed write leaves the
				// previous state.
				m_configurationState = ConfigurationState.OK;
			}
		}

		/// <summary>
		/// <para>Gets or sets current settings.</para>
		/// </summary>
		public Settings Settings
		{
			get
			{
				return m_settings;
			}
			set
			{
				m_settings = value;
			}
		}

		/// <summary>
		/// <para>Gets state of configuration when it was loaded from persistend storage.</para>
		/// </summary>
		public ConfigurationState State
		{
			get
			{
				return m_configurationState;
			}
		}


		#region Private members
		/// <summary>
		/// <para>Loads addin settings from XML file.</para>
		/// <para>If file is missing or corrupt new empty settings object is returned.</para>
		/// </summary>
		/// <returns>Addin's settings</returns>
		private Settings LoadSettings()
		{
			try
			{
				// OK is set first, and each catch overwrites it.
				m_configurationState = ConfigurationState.OK;
				using (FileStream fileStream = new FileStream(FullFilename, FileMode.Open))
				{
					XmlReaderSettings readerSettings = new XmlReaderSettings();
					// With no resolver, external DTDs and entities in the file are not fetched.
					readerSettings.XmlResolver = null;
					using (XmlReader xmlReader = XmlReader.Create(fileStream, readerSettings))
					{
						XmlSerializer xmlSerializer = new XmlSerializer(typeof(Settings));
						return (Settings) xmlSerializer.Deserialize(xmlReader);
					}
				}
			}
			catch (FileNotFoundException)
			{
				m_configurationState = ConfigurationState.FileNotFound;
			}
			catch (InvalidOperationException)
			{
				// XmlSerializer reports malformed or mismatched XML as InvalidOperationException,
				// so such a file lands here.
				m_configurationState = ConfigurationState.Corrupt;
			}

			// The fresh Settings has null NET11 and NET20, so callers must handle a null slot.
			return new Settings();
		}

		/// <summary>
		/// <para>Gets full path to settings file</para>
		/// </summary>
		private string FullFilename
		{
			get
			{
				// The file lives beside the executing assembly, so saving needs write access to
				// that directory.
				string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				return Path.Combine(directory, Filename);
			}
		}
		#endregion


		#region ConfigurationState enum
		/// <summary>
		/// <para>Defines state of configuration.</para>
		/// </summary>
		public enum ConfigurationState
		{
			/// <summary>OK</summary>
			OK,
			/// <summary>FileNotFound</summary>
			FileNotFound,
			/// <summary>Corrupt</summary>
			Corrupt,
		}
		#endregion
	}
}
