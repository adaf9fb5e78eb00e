/*
 * Parameterless SystemException subclass that carries only the default exception message.
 */
using System;

namespace NUnitStarter
{
	internal class ApplicationNotConfiguredException : SystemException
	{
        public ApplicationNotConfiguredException()
            : base()
        {
		}
	}
}
