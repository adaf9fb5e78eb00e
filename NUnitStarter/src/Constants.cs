using System;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This class contains common constants used througout project.</para>
	/// </summary>
	public sealed class Constants
	{
		/// <summary>Product name as visible in UI</summary>
		public const string ProductName = "NUnit Starter";


		/// <summary>CLR 1.1 version string</summary>
		public const string CLR_1_1_String = "1.1.4322";
		/// <summary>CLR 2.0 version string</summary>
		public const string CLR_2_0_String = "2.0.50727";


		/// <summary>Text invalid or missing configuration file</summary>
		public static readonly string TextInvalidOrMissingConfigurationFile = 
			"Configuration file is missing or corrupt." + Environment.NewLine +
			"Do you want to run automatic configuration?";

		/// <summary>CLR 1.1 version</summary>
		public static readonly Version CLR_1_1_Version = new Version(1, 1, 4322);
		/// <summary>CLR 2.0 version</summary>
		public static readonly Version CLR_2_0_Version = new Version(2, 0, 50727);


		/// <summary>
		/// <para>Constructor is hidden because this is static class</para>
		/// </summary>
		private Constants() {}
	}
}
