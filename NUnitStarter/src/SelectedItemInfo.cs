using System.IO;
using EnvDTE;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This class builds the project of selected item and creates NUnit command line for it.</para>
	/// </summary>
	internal class SelectedItemInfo
	{
		/// <summary>Full name of NUnit's test fixture attribute</summary>
		private const string TestFixtureAttributeFullName = "NUnit.Framework.TestFixtureAttribute";

		/// <summary>Item selected in Solution Explorer</summary>
		private SelectedItem m_selectedItem;

		/// <summary>Project that is selected or holds selected item</summary>
		private Project m_project;


		/// <summary>
		/// <para>Constructor.</para>
		/// </summary>
		/// <param name="selectedItem">Item selected in Solution Explorer</param>
		public SelectedItemInfo(SelectedItem selectedItem)
		{
			m_selectedItem = selectedItem;
			m_project = (selectedItem.ProjectItem != null ? selectedItem.ProjectItem.ContainingProject : selectedItem.Project);
		}

		/// <summary>
		/// <para>Builds project in active solution configuration.</para>
		/// </summary>
		/// <exception cref="ProjectBuildFailedException">Project or one of its dependencies failed to build</exception>
		public void Build()
		{
			SolutionBuild solutionBuild = m_selectedItem.DTE.Solution.SolutionBuild;
			solutionBuild.BuildProject(solutionBuild.ActiveConfiguration.Name, m_project.UniqueName, true);
			// LastBuildInfo is the number of projects that failed to build
			if (solutionBuild.LastBuildInfo != 0)
			{
				throw new ProjectBuildFailedException(m_project.Name);
			}
		}

		/// <summary>
		/// <para>Creates command line arguments for NUnit executable.</para>
		/// <para>{0} is the quoted full path to project's output assembly, {1} the full name of selected test fixture.</para>
		/// </summary>
		/// <param name="nUnitExecutable">NUnit executable to be started</param>
		/// <returns>Command line arguments</returns>
		public string CreateCommandLineArguments(NUnitExecutable nUnitExecutable)
		{
			string outputAssembly = "\"" + GetOutputAssemblyPath() + "\"";
			CodeClass testFixture = FindTestFixture(m_selectedItem);

			if (testFixture == null)
			{
				return string.Format(nUnitExecutable.CommandLineFormat4Project, outputAssembly);
			}
			return string.Format(nUnitExecutable.CommandLineFormat4Item, outputAssembly, testFixture.FullName);
		}

		/// <summary>
		/// <para>Checks if selected source file contains class with TestFixture attribute.</para>
		/// </summary>
		/// <param name="selectedItem">Item selected in Solution Explorer</param>
		/// <returns>True if test fixture was found</returns>
		public static bool ContainsTestFixture(SelectedItem selectedItem)
		{
			return (FindTestFixture(selectedItem) != null);
		}


		#region Private members
		/// <summary>
		/// <para>Gets full path to project's output assembly in active configuration.</para>
		/// </summary>
		private string GetOutputAssemblyPath()
		{
			string projectDirectory = (string) m_project.Properties.Item("FullPath").Value;
			string outputPath = (string) m_project.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value;
			string outputFileName = (string) m_project.Properties.Item("OutputFileName").Value;
			return Path.Combine(Path.Combine(projectDirectory, outputPath), outputFileName);
		}

		/// <summary>
		/// <para>Finds first test fixture in code model of selected item.</para>
		/// </summary>
		/// <returns>Test fixture class or null if selected item is not a source file or holds no test fixture</returns>
		private static CodeClass FindTestFixture(SelectedItem selectedItem)
		{
			ProjectItem projectItem = selectedItem.ProjectItem;
			if (projectItem == null || projectItem.FileCodeModel == null)
			{
				return null;
			}
			return FindTestFixture(projectItem.FileCodeModel.CodeElements);
		}

		/// <summary>
		/// <para>Finds first test fixture in code elements and in namespaces among them.</para>
		/// </summary>
		private static CodeClass FindTestFixture(CodeElements codeElements)
		{
			foreach (CodeElement codeElement in codeElements)
			{
				if (codeElement.Kind == vsCMElement.vsCMElementNamespace)
				{
					CodeClass testFixture = FindTestFixture(((CodeNamespace) codeElement).Members);
					if (testFixture != null)
					{
						return testFixture;
					}
				}
				else if (codeElement.Kind == vsCMElement.vsCMElementClass)
				{
					CodeClass codeClass = (CodeClass) codeElement;
					foreach (CodeAttribute codeAttribute in codeClass.Attributes)
					{
						if (codeAttribute.Name == "TestFixture" || codeAttribute.FullName == TestFixtureAttributeFullName)
						{
							return codeClass;
						}
					}
				}
			}
			return null;
		}
		#endregion
	}
}
