/*
 * Holds shared product text, the two runtime version strings and the matching Version objects,
 * built once in the static constructor.
 */
using System;

namespace NUnitStarter
{
    public sealed class Constants
    {
        public const string ProductName = "NUnit Starter";
        public const string CLR_1_1_String = "1.1.4322";
        public const string CLR_2_0_String = "2.0.50727";
        public static readonly string TextInvalidOrMissingConfigurationFile;
        public static readonly Version CLR_1_1_Version;
        public static readonly Version CLR_2_0_Version;

	    /// <summary>
	    /// A private constructor prevents instances, so members are reached only statically.
	    /// </summary>
	    private Constants()
        {
        }

        static Constants()
        {
            // Three-part versions leave Revision at -1; compare them with Util.CompareVersions3,
            // which ignores Revision.
            CLR_1_1_Version = new Version(1, 1, 4322);
            CLR_2_0_Version = new Version(2, 0, 50727);
			TextInvalidOrMissingConfigurationFile = "Configuration file is missing or corrupt." + Environment.NewLine + 
				"Do you want to run automatic configuration?";
        }
    }
}
