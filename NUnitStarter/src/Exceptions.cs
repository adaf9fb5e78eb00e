using System;
using System.Windows.Forms;

namespace NUnitStarter
{
	#region NUnitNotInstalledException
	/// <summary>
	/// <para>Indicates that NUnit is missing</para>
	/// </summary>
	internal class NUnitNotInstalledException : System.SystemException
	{
		/// <summary>
		/// <para>Default constructor</para>
		/// </summary>
		public NUnitNotInstalledException() : base()
		{}
	}
	#endregion

	#region ProjectBuildFailedException
	/// <summary>
	/// <para>Indicates that project couldn't be built</para>
	/// </summary>
	internal class ProjectBuildFailedException : System.SystemException
	{
		/// <summary>Project name</summary>
		public readonly string ProjectName;

		/// <summary>
		/// <para>Constructor</para>
		/// <para>Initializes exception.</para>
		/// </summary>
		/// <param name="projectName">Name of the project that was not built</param>
		public ProjectBuildFailedException(string projectName) : base()
		{
			// The exception's message stays the default, so handlers must read ProjectName for the
			// failing project.
			ProjectName = projectName;
		}
	}
	#endregion

	#region NUnitVersionNotSupportedException
	/// <summary>
	/// <para>Indicates that NUnit version is not supported</para>
	/// </summary>
	internal class NUnitVersionNotSupportedException : System.SystemException
	{
		/// <summary>NUnit version detected on machine</summary>
		private readonly Version DetectedVersion;


		/// <summary>
		/// <para>Constructor</para>
		/// <para>Initializes exception.</para>
		/// </summary>
		/// <param name="version">NUnit version detected on machine</param>
		public NUnitVersionNotSupportedException(Version version) : base (string.Format(TextNUnitVersionNotSupported,
			NUnitLocator.NUnitVersionSupportedMin, NUnitLocator.NUnitVersionSupportedMax))
		{
			// The message lists NUnitLocator's supported range, minimum as {0} and maximum as {1}.
			// The detected version is kept only in this field.
			DetectedVersion = version;
		}


		/// <summary>Text NUnit version not supported</summary>
		private static readonly string TextNUnitVersionNotSupported = "This tool can run NUnit from ver. {0} to version {1}." + Environment.NewLine +
			"It may work but hasn't been tested with newer versions." + Environment.NewLine +
			"Please download and install appropriate version from www.nunit.org.";
	}
	#endregion

	#region ApplicationNotConfiguredException
	/// <summary>
	/// <para>Indicates that application is not configured and it should be</para>
	/// </summary>
	internal class ApplicationNotConfiguredException : System.SystemException
	{
		/// <summary>
		/// <para>Default constructor</para>
		/// </summary>
		public ApplicationNotConfiguredException() : base()
		{}
	}
	#endregion

	#region ClrNotSupportedException
	/// <summary>
	/// <para>Indicates that current CLR version is not supported</para>
	/// </summary>
	internal class ClrNotSupportedException : System.SystemException
	{
		/// <summary>Current CLR version</summary>
		private readonly Version m_version;


		/// <summary>
		/// <para>Constructor</para>
		/// <para>Initializes exception.</para>
		/// </summary>
		/// <param name="version">Current CLR version</param>
		public ClrNotSupportedException(Version version) : base(string.Format(TextClrNotSupported, version.ToString(2)))
		{
			// version must be non-null, or the base call throws before this line. ToString(2)
			// keeps major.minor, so 4.0.30319 reads "CLR ver. '4.0' is not supported by this
			// tool."
			m_version = version;
		}


		/// <summary>Text CLR not supported</summary>
		private static readonly string TextClrNotSupported = "CLR ver. '{0}' is not supported by this tool.";
	}
	#endregion
}
