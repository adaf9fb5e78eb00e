/*
 * Exception whose message names a runtime version this tool does not support.
 */
using System;

namespace NUnitStarter
{
	internal class ClrNotSupportedException : SystemException
	{
		private readonly Version m_version;
		private static readonly string TextClrNotSupported;

		/// <summary>
		/// ToString(2) keeps only the major and minor parts, so version 1.1.4322 reads as '1.1' in
		/// the message.
		/// </summary>
		public ClrNotSupportedException(Version version) : base(string.Format(TextClrNotSupported, version.ToString(2)))
        {
			m_version = version;
        }

		/// <summary>
		/// Runs before the first instance is built, so the format string is set before the instance
		/// constructor's base call formats it.
		/// </summary>
		static ClrNotSupportedException()
		{
			TextClrNotSupported = "CLR ver. '{0}' is not supported by this tool.";
		}
	}
}
