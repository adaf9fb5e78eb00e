/*
 * Checks CommandStatus and Connect from both add-in assemblies, picked through extern aliases,
 * against the same selections. Each theory runs once per add-in, so both implementations must give
 * the same results.
 */
extern alias AddIn;
extern alias AddIn2005;

using System;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Moq;
using Xunit;

namespace NUnitStarter.Tests
{
	/// <summary>
	/// CommandStatus and Connect, which each add-in has in its own file: NUnitStarter (_DTE) and NUnitStarter2005 (DTE2).
	/// </summary>
	public class CommandTests
	{
		/// <summary>
		/// The two CommandStatus types are unrelated, so each one is built and queried separately;
		/// the result is {IsAvailable, IsEnabled}.
		/// </summary>
		static bool[] Status(string addIn, SelectedItems selection)
		{
			if (addIn == "NUnitStarter")
			{
				AddIn::NUnitStarter.CommandStatus commandStatus = new AddIn::NUnitStarter.CommandStatus(selection);
				return new[] { commandStatus.IsAvailable(), commandStatus.IsEnabled() };
			}
			AddIn2005::NUnitStarter.CommandStatus commandStatus2005 = new AddIn2005::NUnitStarter.CommandStatus(selection);
			return new[] { commandStatus2005.IsAvailable(), commandStatus2005.IsEnabled() };
		}

		[Theory, InlineData("NUnitStarter"), InlineData("NUnitStarter2005")]
		public void CommandStatusFollowsSelection(string addIn)
		{
			Project project = Dte.Project("My Tests", "/tests").Object;
			Assert.Equal(new[] { true, true }, Status(addIn, Dte.Selection(Dte.SelectProject(project))));
			Assert.Equal(new[] { true, true }, Status(addIn, Dte.Selection(Dte.SelectSourceFile(project, "Calculator.Tests", "AdditionFixture"))));
			// A source file without a fixture still has a code model, so the commands are shown
			// but disabled.
			Assert.Equal(new[] { true, false }, Status(addIn, Dte.Selection(Dte.SelectSourceFile(project, null, null))));
			// A selection of two items hides both commands.
			Assert.Equal(new[] { false, false }, Status(addIn, Dte.Selection(Dte.SelectProject(project), Dte.SelectProject(project))));
			// A C++ project
			Project otherProject = Dte.Project("Native", "/native", "{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}").Object;
			Assert.Equal(new[] { false, false }, Status(addIn, Dte.Selection(Dte.SelectProject(otherProject))));
		}

		[Theory, InlineData("NUnitStarter"), InlineData("NUnitStarter2005")]
		public void ConnectLoadedForUISetupHidesBothCommands(string addIn)
		{
			// DefaultValue.Mock makes every DTE2 member chain return a mock, not null, while
			// OnConnection runs.
			Mock<DTE2> dte = new Mock<DTE2> { DefaultValue = DefaultValue.Mock };
			Mock<EnvDTE.AddIn> addInInstance = new Mock<EnvDTE.AddIn>();
			addInInstance.Setup(a => a.ProgID).Returns("NUnitStarter.Connect");
			IDTExtensibility2 connect = addIn == "NUnitStarter" ? (IDTExtensibility2) new AddIn::NUnitStarter.Connect() : new AddIn2005::NUnitStarter.Connect();
			Array custom = new object[0];

			connect.OnConnection(dte.Object, ext_ConnectMode.ext_cm_UISetup, addInInstance.Object, ref custom);
			foreach (string command in new[] { "StartNUnitTest", "DebugNUnitTest" })
			{
				// The status starts as Supported|Enabled, so a pass shows that QueryStatus
				// replaced it with Invisible.
				vsCommandStatus status = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
				object commandText = null;
				((IDTCommandTarget) connect).QueryStatus("NUnitStarter.Connect." + command, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref commandText);
				Assert.Equal(vsCommandStatus.vsCommandStatusInvisible, status);
			}
		}
	}
}
