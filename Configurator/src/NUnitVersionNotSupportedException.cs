/*
 * Exception whose message states the supported NUnit version range, taken from NUnitLocator; the
 * detected version is kept in a private field and does not appear in the message.
 */
using System;

namespace NUnitStarter
{
	internal class NUnitVersionNotSupportedException : SystemException
	{
        private readonly Version DetectedVersion;

		/// <summary>
		/// Placeholders {0} and {1} receive the minimum and maximum supported versions.
		/// </summary>
		private static readonly string TextNUnitVersionNotSupported = 
			"This tool can run NUnit from ver. {0} to version {1}." + Environment.NewLine
			+ "It may work but hasn't been tested with newer versions." + Environment.NewLine
			+ "Please download and install appropriate version from www.nunit.org.";

		public NUnitVersionNotSupportedException(Version version)
			: base(string.Format(TextNUnitVersionNotSupported, NUnitLocator.NUnitVersionSupportedMin, NUnitLocator.NUnitVersionSupportedMax))
        {
			DetectedVersion = version;
        }
	}
}
