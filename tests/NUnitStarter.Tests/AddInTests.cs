/*
 * Runs the add-in's shared run, debug, build and context-menu code against Moq mocks of Visual
 * Studio's automation objects made by Dte. Each test gets its own temporary directory with a "My
 * Tests" project folder. Run and debug start shell scripts written by Runner, which report their
 * arguments and process id in files that WaitForFile polls for.
 */
extern alias AddIn2005;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AddIn2005::NUnitStarter;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using Moq;
using Xunit;

namespace NUnitStarter.Tests
{
	/// <summary>
	/// The add-in's parts that both add-ins compile from one file, through NUnitStarter2005's assembly.
	/// </summary>
	public class AddInTests : IDisposable
	{
		/// <summary>
		/// xUnit creates one instance per test, so each test gets its own random directory and
		/// tests do not share runner files; Dispose deletes it recursively.
		/// </summary>
		readonly string m_dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		readonly string m_projectDir;

		public AddInTests()
		{
			// The space in the folder name checks that the output assembly path reaches the runner
			// as one argument.
			m_projectDir = Path.Combine(m_dir, "My Tests");
			Directory.CreateDirectory(m_projectDir);
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		/// <summary>
		/// A runner script that records its arguments, each in brackets, and COMPLUS_Version in
		/// {name}.out, then its pid in {name}.pid, and stays a while.
		/// </summary>
		string Runner(string name)
		{
			string filename = Path.Combine(m_dir, name);
			File.Delete(filename + ".out");
			// Output is written to a .tmp file and then renamed, so WaitForFile, which reads as
			// soon as the file exists, does not see a half-written file; $$ is the shell's own
			// pid, and sleep 2 keeps the process alive so the debug test can find it among running
			// processes.
			File.WriteAllText(filename, "#!/bin/sh\n" +
				"printf '[%s]' \"$@\" > \"$0.tmp\"\necho \" $COMPLUS_Version\" >> \"$0.tmp\"\nmv \"$0.tmp\" \"$0.out\"\n" +
				"echo $$ > \"$0.pid.tmp\"\nmv \"$0.pid.tmp\" \"$0.pid\"\nsleep 2\n");
			// The script has to be executable before it is started, so chmod must finish first.
			System.Diagnostics.Process.Start("chmod", "+x \"" + filename + "\"").WaitForExit();
			return filename;
		}

		static string WaitForFile(string filename)
		{
			// Polls up to 100 times at 100 ms, about 10 seconds; if the file is still missing,
			// ReadAllText throws. Trim drops the newline that echo writes.
			for (int i = 0; i < 100 && !File.Exists(filename); i++)
			{
				System.Threading.Thread.Sleep(100);
			}
			return File.ReadAllText(filename).Trim();
		}

		string RunTest(SelectedItem selectedItem)
		{
			string runner = Runner("nunit.exe");
			// Only the run executable is set and debug is Empty; {0} becomes the quoted assembly
			// path and {1} the fixture's full name.
			NUnitExecutables executables = new NUnitExecutables(new NUnitExecutable(runner, "{0} /run", "/fixture:{1} {0} /run"), NUnitExecutable.Empty);
			using (NUnitExecutor executor = new NUnitExecutor(executables))
			{
				executor.RunTest(selectedItem);
				return WaitForFile(runner + ".out");
			}
		}

		[Fact]
		public void RunTestStartsRunnerOnProjectOrFixture()
		{
			Project project = Dte.Project("My Tests", m_projectDir).Object;
			// "<dir>/My Tests/" combined with "bin/Debug/" and "My Tests.dll" from Dte.Project
			// gives this path, and the runner receives it without the quotes.
			string assembly = m_projectDir + "/bin/Debug/My Tests.dll";
			// A script counts as CLR 2.0, older than the host's runtime, which the runner is forced onto.
			string complusVersion = string.Format("v{0}.{1}.{2}", Environment.Version.Major, Environment.Version.Minor, Environment.Version.Build);

			// SolutionBuild(0) reports no failed projects, so Build does not throw; a selected
			// project has no code model, so the project format is used.
			Assert.Equal("[" + assembly + "][/run] " + complusVersion, RunTest(Dte.SelectProject(project, Dte.SolutionBuild(0).Object)));
			// The search enters the namespace, skips the unattributed Helper class and finds
			// AdditionFixture, so the item format puts /fixture: first.
			Assert.Equal("[/fixture:Calculator.Tests.AdditionFixture][" + assembly + "][/run] " + complusVersion,
				RunTest(Dte.SelectSourceFile(project, "Calculator.Tests", "AdditionFixture", Dte.SolutionBuild(0).Object)));
		}

		[Fact]
		public void DebugTestAttachesToStartedRunner()
		{
			string runner = Runner("nunit-console.exe");
			List<int> attached = new List<int>();
			Mock<Processes> localProcesses = new Mock<Processes>();
			// Because Returns takes a lambda, each enumeration takes a fresh snapshot of running
			// processes, which includes the runner once it has started.
			localProcesses.Setup(p => p.GetEnumerator()).Returns(() => System.Diagnostics.Process.GetProcesses().Select(process =>
			{
				int id = process.Id;
				Mock<EnvDTE.Process> debuggee = new Mock<EnvDTE.Process>();
				debuggee.Setup(d => d.ProcessID).Returns(id);
				debuggee.Setup(d => d.Attach()).Callback(() => attached.Add(id));
				return debuggee.Object;
			}).ToList().GetEnumerator());
			Mock<_DTE> dte = new Mock<_DTE>();
			dte.Setup(d => d.Debugger.LocalProcesses).Returns(localProcesses.Object);
			NUnitExecutables executables = new NUnitExecutables(NUnitExecutable.Empty, new NUnitExecutable(runner, "{0}", "/fixture:{1} {0}"));

			using (NUnitExecutor executor = new NUnitExecutor(executables))
			{
				executor.DebugTest(dte.Object, Dte.SelectProject(Dte.Project("My Tests", m_projectDir).Object, Dte.SolutionBuild(0).Object));
				// Exactly one Attach is expected, to the pid the script wrote.
				Assert.Equal(new[] { int.Parse(WaitForFile(runner + ".pid")) }, attached);
			}
		}

		[Fact]
		public void FailedBuildNamesProject()
		{
			// LastBuildInfo is 1, not 0, so Build throws; this mock's ProjectItem is null, so the
			// name comes from its Project.
			SelectedItem selectedItem = Dte.SelectProject(Dte.Project("My Tests", m_projectDir).Object, Dte.SolutionBuild(1).Object);
			ProjectBuildFailedException exception = Assert.Throws<ProjectBuildFailedException>(() => new SelectedItemInfo(selectedItem).Build());
			Assert.Equal("My Tests", exception.ProjectName);
		}

		[Fact]
		public void UiElementsPutsBothCommandsOnBothContextMenusAndDisposeDeletesThem()
		{
			Mock<AddIn> addIn = new Mock<AddIn>();
			addIn.Setup(a => a.ProgID).Returns("NUnitStarter.Connect");
			Mock<Commands> commands = new Mock<Commands>();
			// Every lookup throws ArgumentException, so GetOrAddCommand adds both commands through
			// AddNamedCommand.
			commands.Setup(c => c.Item(It.IsAny<object>(), -1)).Throws(new ArgumentException());
			Mock<CommandBars> commandBars = new Mock<CommandBars>();
			List<Mock<CommandBarControl>> controls = new List<Mock<CommandBarControl>>();
			List<string> added = new List<string>();
			foreach (string menu in new[] { "Project", "Item" })
			{
				commandBars.Setup(b => b[menu]).Returns(new Mock<CommandBar>().Object);
			}
			foreach (string name in new[] { "StartNUnitTest", "DebugNUnitTest" })
			{
				Mock<Command> command = new Mock<Command>();
				command.Setup(c => c.AddControl(It.IsAny<object>(), It.IsAny<int>())).Returns((object bar, int position) =>
				{
					// The bar is matched by reference against the indexer's set-up results.
					added.Add(name + " on " + (bar == commandBars.Object["Project"] ? "Project" : bar == commandBars.Object["Item"] ? "Item" : "?"));
					Mock<CommandBarControl> control = new Mock<CommandBarControl>();
					controls.Add(control);
					return control.Object;
				});
				commands.Setup(c => c.AddNamedCommand(addIn.Object, name, It.IsAny<string>(), It.IsAny<string>(), true, It.IsAny<int>(), ref It.Ref<object[]>.IsAny, It.IsAny<int>()))
					.Returns(command.Object);
			}
			Mock<_DTE> dte = new Mock<_DTE>();
			dte.Setup(d => d.Commands).Returns(commands.Object);
			dte.Setup(d => d.CommandBars).Returns(commandBars.Object);

			UiElements uiElements = new UiElements(dte.Object, addIn.Object);
			// Two commands on two menus give four entries; sorting makes the check independent of
			// the order in which they are added.
			Assert.Equal(new[] { "DebugNUnitTest on Item", "DebugNUnitTest on Project", "StartNUnitTest on Item", "StartNUnitTest on Project" }, added.OrderBy(a => a));
			uiElements.Dispose();
			foreach (Mock<CommandBarControl> control in controls)
			{
				control.Verify(c => c.Delete(It.IsAny<object>()), Times.Once());
			}
		}
	}
}
