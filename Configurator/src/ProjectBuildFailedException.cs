/*
 * Exception that carries a project name in a public field and uses the default message.
 */
using System;

namespace NUnitStarter
{
	internal class ProjectBuildFailedException : SystemException
	{
		public readonly string ProjectName;

        public ProjectBuildFailedException(string projectName)
            : base()
        {
			ProjectName = projectName;
        }
	}
}
