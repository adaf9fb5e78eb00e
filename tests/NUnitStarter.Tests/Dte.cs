/*
 * Builds Moq mocks of a project, a build, selected items and a source file's code model. Tests
 * pass them to SelectedItemInfo, SelectedItemType, CommandStatus and the executor. Unset members
 * return null.
 */
using System.Collections;
using EnvDTE;
using Moq;

namespace NUnitStarter.Tests
{
	/// <summary>
	/// Visual Studio's automation objects for a selection in Solution Explorer, as Moq mocks.
	/// </summary>
	static class Dte
	{
		/// <summary>
		/// Same kind string that SelectedItemType accepts, so these mocks count as .NET projects.
		/// </summary>
		public const string CSharpProjectKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";

		/// <summary>
		/// A project whose output assembly is ProjectDir/bin/Debug/Name.dll, built by the returned
		/// SolutionBuild with the given number of failed projects.
		/// </summary>
		public static Mock<Project> Project(string name, string projectDir, string kind = CSharpProjectKind)
		{
			Mock<Project> project = new Mock<Project>();
			project.Setup(p => p.Name).Returns(name);
			project.Setup(p => p.UniqueName).Returns(name + ".csproj");
			project.Setup(p => p.Kind).Returns(kind);
			// The trailing slashes make the path combine to "<dir>/bin/Debug/<name>.dll".
			project.Setup(p => p.Properties.Item("FullPath").Value).Returns(projectDir + "/");
			project.Setup(p => p.Properties.Item("OutputFileName").Value).Returns(name + ".dll");
			project.Setup(p => p.ConfigurationManager.ActiveConfiguration.Properties.Item("OutputPath").Value).Returns("bin/Debug/");
			return project;
		}

		/// <summary>
		/// Build throws unless LastBuildInfo is 0.
		/// </summary>
		public static Mock<SolutionBuild> SolutionBuild(int failedProjects)
		{
			Mock<SolutionBuild> solutionBuild = new Mock<SolutionBuild>();
			solutionBuild.Setup(b => b.ActiveConfiguration.Name).Returns("Debug");
			solutionBuild.Setup(b => b.LastBuildInfo).Returns(failedProjects);
			return solutionBuild;
		}

		/// <summary>
		/// ProjectItem stays null, so callers fall back to Project; a null SolutionBuild is enough
		/// for tests that never build.
		/// </summary>
		public static SelectedItem SelectProject(Project project, SolutionBuild solutionBuild = null)
		{
			Mock<SelectedItem> item = new Mock<SelectedItem>();
			item.Setup(i => i.Project).Returns(project);
			item.Setup(i => i.DTE.Solution.SolutionBuild).Returns(solutionBuild);
			return item.Object;
		}

		/// <summary>
		/// A source file of the project; with a fixture name it holds, in a namespace, a plain class
		/// and then that class with the TestFixture attribute.
		/// </summary>
		public static SelectedItem SelectSourceFile(Project project, string fixtureNamespace, string fixtureClass, SolutionBuild solutionBuild = null)
		{
			// With no class name the namespace is empty: the file still has a code model but no
			// fixture. Otherwise Helper comes first, so the search must skip a class without the
			// attribute.
			CodeElements members = fixtureClass == null ? Elements() : Elements(Class("Helper"), Class(fixtureNamespace + "." + fixtureClass, "TestFixture"));
			Mock<CodeNamespace> codeNamespace = new Mock<CodeNamespace>();
			// FindTestFixture reads Kind through CodeElement and then casts to CodeNamespace, so
			// one mock must implement both.
			codeNamespace.As<CodeElement>().Setup(e => e.Kind).Returns(vsCMElement.vsCMElementNamespace);
			codeNamespace.Setup(n => n.Members).Returns(members);

			Mock<ProjectItem> projectItem = new Mock<ProjectItem>();
			projectItem.Setup(i => i.ContainingProject).Returns(project);
			projectItem.Setup(i => i.FileCodeModel.CodeElements).Returns(Elements(codeNamespace.Object));
			Mock<SelectedItem> item = new Mock<SelectedItem>();
			item.Setup(i => i.ProjectItem).Returns(projectItem.Object);
			item.Setup(i => i.DTE.Solution.SolutionBuild).Returns(solutionBuild);
			return item.Object;
		}

		public static SelectedItems Selection(params SelectedItem[] selectedItems)
		{
			Mock<SelectedItems> items = new Mock<SelectedItems>();
			items.Setup(s => s.Count).Returns(selectedItems.Length);
			for (int i = 0; i < selectedItems.Length; i++)
			{
				// Copying i gives each lambda its own index; indexes run from 1 to Count.
				int index = i + 1;
				items.Setup(s => s.Item(index)).Returns(selectedItems[i]);
			}
			return items.Object;
		}

		static object Class(string fullName, params string[] attributeNames)
		{
			object[] attributes = new object[attributeNames.Length];
			for (int i = 0; i < attributes.Length; i++)
			{
				Mock<CodeAttribute> attribute = new Mock<CodeAttribute>();
				attribute.Setup(a => a.Name).Returns(attributeNames[i]);
				attributes[i] = attribute.Object;
			}
			Mock<CodeClass> codeClass = new Mock<CodeClass>();
			codeClass.As<CodeElement>().Setup(e => e.Kind).Returns(vsCMElement.vsCMElementClass);
			codeClass.Setup(c => c.FullName).Returns(fullName);
			// Only attribute Name is set, so matching depends on the "TestFixture" name check.
			codeClass.Setup(c => c.Attributes).Returns(Elements(attributes));
			return codeClass.Object;
		}

		static CodeElements Elements(params object[] elements)
		{
			Mock<CodeElements> codeElements = new Mock<CodeElements>();
			// The lambda returns a new enumerator on each call, so the same elements can be walked
			// again, as ContainsTestFixture and CreateCommandLineArguments each do.
			codeElements.Setup(e => e.GetEnumerator()).Returns(() => ((IEnumerable) elements).GetEnumerator());
			return codeElements.Object;
		}
	}
}
