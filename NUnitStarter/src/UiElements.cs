using System;
using System.Collections;
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;

namespace NUnitStarter
{
	/// <summary>
	/// <para>Manager for menu and toolbars.</para>
	/// <para>Puts add-in's commands on Solution Explorer's project and item context menus and removes them on Dispose.</para>
	/// </summary>
	internal class UiElements : IDisposable
	{
		/// <summary>Names of Solution Explorer's context menus for projects and items</summary>
		private static readonly string[] ContextMenuNames = { "Project", "Item" };

		/// <summary>Controls added to context menus</summary>
		private ArrayList m_controls = new ArrayList();


		/// <summary>
		/// <para>Constructor.</para>
		/// <para>Gets or adds add-in's commands and puts a control for each on the context menus.</para>
		/// </summary>
		/// <param name="applicationObject">DTE application object</param>
		/// <param name="addInInstance">Addin object corresponding to this instance</param>
		public UiElements(_DTE applicationObject, AddIn addInInstance)
		{
			Command runCommand = GetOrAddCommand(applicationObject.Commands, addInInstance, "StartNUnitTest", "Run Test");
			Command debugCommand = GetOrAddCommand(applicationObject.Commands, addInInstance, "DebugNUnitTest", "Debug Test");
			CommandBars commandBars = (CommandBars) applicationObject.CommandBars;

			foreach (string contextMenuName in ContextMenuNames)
			{
				CommandBar commandBar = commandBars[contextMenuName];
				m_controls.Add(runCommand.AddControl(commandBar, 1));
				m_controls.Add(debugCommand.AddControl(commandBar, 2));
			}
		}

		/// <summary>
		/// <para>Removes controls from context menus.</para>
		/// </summary>
		public void Dispose()
		{
			foreach (CommandBarControl control in m_controls)
			{
				control.Delete(Type.Missing);
			}
			m_controls.Clear();
		}

		/// <summary>
		/// <para>Gets add-in's named command; adds it when Visual Studio doesn't know it yet.</para>
		/// </summary>
		/// <param name="commands">Commands of Visual Studio</param>
		/// <param name="addInInstance">Addin object corresponding to this instance</param>
		/// <param name="name">Command name without ProgID</param>
		/// <param name="buttonText">Text shown in menu</param>
		/// <returns>Command</returns>
		private static Command GetOrAddCommand(Commands commands, AddIn addInInstance, string name, string buttonText)
		{
			try
			{
				return commands.Item(string.Format("{0}.{1}", addInInstance.ProgID, name), -1);
			}
			catch (ArgumentException)
			{
				// Commands.Item throws when there is no such command
				object[] contextGuids = new object[] {};
				return commands.AddNamedCommand(addInInstance, name, buttonText, buttonText, true, 0, ref contextGuids,
					(int) vsCommandStatus.vsCommandStatusSupported + (int) vsCommandStatus.vsCommandStatusEnabled);
			}
		}
	}
}
