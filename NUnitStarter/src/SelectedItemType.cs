using EnvDTE;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This class tells what kind of item is selected in Solution Explorer.</para>
	/// </summary>
	internal class SelectedItemType
	{
		/// <summary>Project kind of C# projects</summary>
		private const string CSharpProjectKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
		/// <summary>Project kind of VB projects</summary>
		private const string VBProjectKind = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
		/// <summary>Project kind of J# projects</summary>
		private const string JSharpProjectKind = "{E6FDF86B-F3D1-11D4-8576-0002A516ECE8}";


		/// <summary>
		/// <para>Constructor is hidden because this is static class</para>
		/// </summary>
		private SelectedItemType() {}


		/// <summary>
		/// <para>Gets type of selected item.</para>
		/// </summary>
		/// <param name="selectedItem">Item selected in Solution Explorer</param>
		/// <returns>DotNetProject for a C#, VB or J# project or for its item that is not a source file,
		/// DotNetSourceFile for a source file of such a project, Other for anything else</returns>
		public static DotNetItemType GetItemType(SelectedItem selectedItem)
		{
			ProjectItem projectItem = selectedItem.ProjectItem;
			Project project = (projectItem != null ? projectItem.ContainingProject : selectedItem.Project);

			if (project == null || !IsDotNetProject(project))
			{
				return DotNetItemType.Other;
			}
			// Only source files have a code model
			if (projectItem != null && projectItem.FileCodeModel != null)
			{
				return DotNetItemType.DotNetSourceFile;
			}
			return DotNetItemType.DotNetProject;
		}

		/// <summary>
		/// <para>Checks if project is C#, VB or J# project.</para>
		/// </summary>
		private static bool IsDotNetProject(Project project)
		{
			string kind = project.Kind.ToUpper();
			return (kind == CSharpProjectKind || kind == VBProjectKind || kind == JSharpProjectKind);
		}


		#region DotNetItemType enum
		/// <summary>
		/// <para>Defines type of selected item.</para>
		/// </summary>
		public enum DotNetItemType
		{
			/// <summary>.NET project or its item that is not a source file</summary>
			DotNetProject,
			/// <summary>Source file of .NET project</summary>
			DotNetSourceFile,
			/// <summary>Anything else</summary>
			Other,
		}
		#endregion
	}
}
