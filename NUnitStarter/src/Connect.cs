using System;
using EnvDTE;
using Extensibility;

namespace NUnitStarter
{
	/// <summary>
	/// <para>This class implements Visual Studio addin connection</para>
	/// </summary>
	public class Connect : IDTExtensibility2, IDTCommandTarget
	{
		/// <summary>
		/// <para>Constructor</para>
		/// </summary>
		public Connect()
		{
		}


		#region IDTExtensibility2 members
		/// <summary>
		/// <para>This method is called when the add-in is loaded manually or on startup</para>
		/// </summary>
		/// <remarks>
		/// Parameter "custom" is not used
		/// </remarks>
		/// <param name="application">Root object of the host application</param>
		/// <param name="connectMode">Describes how add-in is being loaded</param>
		/// <param name="addInInst">Object representing this add-in</param>
		/// <param name="custom">An array of parameters</param>
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			// These casts are outside the try, so a wrong host object throws straight to Visual
			// Studio.
			m_applicationObject = (_DTE) application;
			m_addInInstance = (AddIn) addInInst;

			try
			{
				switch (connectMode)
				{
					case ext_ConnectMode.ext_cm_UISetup:
						// Do nothing: at this stage we can't initialize commands and menus
						break;
					case ext_ConnectMode.ext_cm_Startup:
						// Initialization is done in OnStartupComplete
						break;
					case ext_ConnectMode.ext_cm_AfterStartup:
						// When the add-in is loaded after startup, OnStartupComplete is not
						// raised, so initialization must happen here.
						Initialize();
						break;
				}
			}
			catch(Exception ex)
			{
				ExceptionMessageBox.Show(ex);
			}
		}
		
		/// <summary>
		/// <para>This method is called when the add-in is unloaded</para>
		/// </summary>
		/// <remarks>
		/// Parameter "custom" is not used
		/// </remarks>
		/// <param name="disconnectMode">Describes why the add-in is being unloaded</param>
		/// <param name="custom">An array of parameters</param>
		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
		{
			try
			{
				switch (disconnectMode)
				{
					case ext_DisconnectMode.ext_dm_HostShutdown:
					case ext_DisconnectMode.ext_dm_UserClosed:
						// Either object may be null if Initialize failed before creating it. UI
						// elements are disposed before the executor.
						if (m_uiElements != null) m_uiElements.Dispose();
						if (m_nUnitExecutor != null) m_nUnitExecutor.Dispose();
						// Visual Studio will dispose add-in as usual
						break;
				}
			}
			catch(Exception ex)
			{
				ExceptionMessageBox.Show(ex);
			}
		}


		/// <summary>
		/// <para>Called when the add-ins collection has changed</para>
		/// </summary>
		/// <remarks>
		/// Parameter "custom" is not used
		/// </remarks>
		/// <param name="custom">An array of parameters</param>
		public void OnAddInsUpdate(ref Array custom)
		{}
		
		/// <summary>
		/// <para>Called when IDE shell initialization is complete</para>
		/// </summary>
		/// <remarks>
		/// Parameter "custom" is not used
		/// </remarks>
		/// <param name="custom">An array of parameters</param>
		public void OnStartupComplete(ref Array custom)
		{
			// This covers the ext_cm_Startup path. The two paths never both call Initialize for
			// one load.
			Initialize();
		}
		
		/// <summary>
		/// <para>Called when the IDE starts closing</para>
		/// </summary>
		/// <remarks>
		/// Parameter "custom" is not used
		/// </remarks>
		/// <param name="custom">An array of parameters</param>
		public void OnBeginShutdown(ref Array custom)
		{}
		#endregion


		#region IDTCommandTarget members
		/// <summary>
		/// <para>Determines status of command based on user selection.</para>
		/// </summary>
		/// <param name="commandName">Unique command identifier</param>
		/// <param name="neededText">Command status</param>
		/// <param name="status">Bit mask of status constants</param>
		/// <param name="commandText">Text of command status</param>
		public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText,
			ref vsCommandStatus status, ref object commandText)
		{
			// Only plain status queries are answered. Requests for name or status text leave
			// status unchanged.
			if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
			{
				if (commandName == StartNUnitTestCommandName || commandName == DebugNUnitTestCommandName)
				{
					// A missing executor means configuration failed, so both commands are hidden.
					// The debug command also needs CanDebugTest.
					bool supports = (m_nUnitExecutor != null) &&
						(commandName != DebugNUnitTestCommandName || m_nUnitExecutor.CanDebugTest);
					// Any mode other than design (running or break) disables the commands but
					// keeps them visible, so tests cannot be started during a debug session.
					bool debugActive = m_applicationObject.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode;
					bool enabled = supports && !debugActive;

					if (supports)
					{
						// The selection is inspected only when supported. CommandStatus reads
						// Item(1) only after checking the count.
						CommandStatus commandStatus = new CommandStatus (m_applicationObject.SelectedItems);
						supports &= commandStatus.IsAvailable();
						enabled &= commandStatus.IsEnabled();
					}

					// For example, with one test file selected while debugging, the result is
					// Supported without Enabled, so the command is shown greyed out.
					status = (supports ? vsCommandStatus.vsCommandStatusSupported : vsCommandStatus.vsCommandStatusInvisible) |
						(enabled ? vsCommandStatus.vsCommandStatusEnabled : vsCommandStatus.vsCommandStatusUnsupported);
				}
			}
		}

		/// <summary>
		/// <para>This method is called after user clicks one of the add-in's menu items.</para>
		/// </summary>
		/// <param name="commandName">Unique command identifier</param>
		/// <param name="executeOption">Indicates if method execution is finished</param>
		/// <param name="varIn">Input parameter</param>
		/// <param name="varOut">Output parameter</param>
		/// <param name="handled">Indicates if we are done handling (don't forward to next command target)</param>
		public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled) 
		{
			// Stays false for any option other than DoDefault, so those requests are passed on to
			// the next command target.
			handled = false;

			if (executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault)
			{
				try
				{
					if (commandName == StartNUnitTestCommandName)
					{
						// Item(1) and a non-null executor rely on QueryStatus having enabled the
						// command only for a single selection after successful configuration.
						m_nUnitExecutor.RunTest(m_applicationObject.SelectedItems.Item(1));
					}
					else if (commandName == DebugNUnitTestCommandName)
					{
						m_nUnitExecutor.DebugTest(m_applicationObject, m_applicationObject.SelectedItems.Item(1));
					}
				}
				catch (ProjectBuildFailedException)
				{
					// User notified, just do nothing
				}
				catch (Exception ex)
				{
					ExceptionMessageBox.Show(ex);
				}
				// This is set even after an error, so the command is never forwarded once this
				// add-in has tried it.
				handled = true;
				return;
			}
		}
		#endregion


		/// <summary>
		/// <para>Gets "run" test command name</para>
		/// </summary>
		private string StartNUnitTestCommandName
		{
			get
			{
				// For example, ProgID "A.Connect" gives "A.Connect.StartNUnitTest". QueryStatus
				// and Exec compare this exact string.
				return string.Format("{0}.{1}", m_addInInstance.ProgID, "StartNUnitTest");
			}
		}

		/// <summary>
		/// <para>Gets "debug" test command name</para>
		/// </summary>
		private string DebugNUnitTestCommandName
		{
			get
			{
				return string.Format("{0}.{1}", m_addInInstance.ProgID, "DebugNUnitTest");
			}
		}


		/// <summary>
		/// <para>This method can be called when user interface elements should be created</para>
		/// </summary>
		private void Initialize()
		{
			try
			{
				// This must run before any form is created for the dialogs to get themed controls.
				System.Windows.Forms.Application.EnableVisualStyles();

				// The executor is created before the menus. If configuration throws, no menus are
				// created and m_nUnitExecutor stays null, which hides both commands.
				CreateExecutor();
				m_uiElements = new UiElements (m_applicationObject, m_addInInstance);
			}
			catch (NUnitNotInstalledException)
			{
				NUnitNotInstalledMessageBox.Show();
			}
			catch (ApplicationNotConfiguredException)
			{
				System.Windows.Forms.MessageBox.Show(TextApplicationNotConfigured, Constants.ProductName,
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(ex);
			}
		}


		/// <summary>
		/// <para>Creates command handling object and stores it in m_nUnitExecutor.</para>
		/// </summary>
		private void CreateExecutor()
		{
			NUnitExecutables nUnitExecutables = GetNUnitExecutables();
			m_nUnitExecutor = new NUnitExecutor(nUnitExecutables);
		}

		/// <summary>
		/// <para>Gets NUnit executable information from persistent storage.</para>
		/// <para>If this information is not available initiates automatic or manual configuration.</para>
		/// </summary>
		/// <returns>NUnit executables information</returns>
		private NUnitExecutables GetNUnitExecutables()
		{
			Configuration configuration = new Configuration();
			// The result is null when the file is missing or the slot was never written. An
			// unsupported runtime throws ClrNotSupportedException, which Initialize reports.
			NUnitExecutables nUnitExecutables = configuration.Settings.GetExecutablesForCurrentCLR();

			if (nUnitExecutables == null || !nUnitExecutables.Configured)
			{
				// The question's wording depends on whether the file loaded. Answering No goes
				// straight to manual configuration.
				if (AskForAutomaticConfiguration(configuration.State != Configuration.ConfigurationState.OK))
				{
					NUnitLocator nUnitLocator = new NUnitLocator();
					nUnitExecutables = nUnitLocator.NUnitExecutables;
					// The located paths are stored before any manual step, so the dialog opens
					// prefilled with them even when they are incomplete.
					configuration.Settings.SetExecutablesForCurrentCLR(nUnitExecutables);
				}

				if (nUnitExecutables == null || !nUnitExecutables.Configured)
				{
					// Automatic configuration was not made or was refused during manual configuration
					nUnitExecutables = DoManualConfiguration(configuration.Settings);
				}

				// This is reached only with a configured result, because DoManualConfiguration
				// throws on every cancel and nothing is saved then.
				configuration.Settings.SetExecutablesForCurrentCLR(nUnitExecutables);
				configuration.SaveSettings();
				System.Windows.Forms.MessageBox.Show(TextConfigurationSaved, Constants.ProductName,
					System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}

			return nUnitExecutables;
		}

		/// <summary>
		/// <para>Asks user if he wants to run automatic configuration.</para>
		/// </summary>
		/// <param name="missingOrCorruptConfigFile">True if configuration file is missing or corrupt</param>
		/// <returns>True if user wants to run automatic configuration</returns>
		private bool AskForAutomaticConfiguration(bool missingOrCorruptConfigFile)
		{
			string message = (missingOrCorruptConfigFile ? Constants.TextInvalidOrMissingConfigurationFile : TextInvalidConfiguration);
			return (System.Windows.Forms.MessageBox.Show(message, Constants.ProductName,
				System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes);
		}

		/// <summary>
		/// <para>Runs manual configuration.</para>
		/// </summary>
		/// <param name="settings">Current settings</param>
		/// <returns>New NUnit executables</returns>
		private NUnitExecutables DoManualConfiguration(Settings settings)
		{
			NUnitExecutables nUnitExecutables = null;
			using (ConfigurationForm configurationForm = new ConfigurationForm())
			{
				configurationForm.ShowInTaskbar = false;
				// This must be set before ShowDialog because the form reads it in OnLoad.
				configurationForm.ShowForCurrentRuntimeOnly = true;
				configurationForm.Settings = settings;

				// The loop repeats until the paths are valid. Every Cancel throws
				// ApplicationNotConfiguredException, which Initialize reports.
				while (nUnitExecutables == null || !nUnitExecutables.Configured)
				{
					// The same form is reused on each pass. A closed modal form is hidden, not
					// disposed, so the typed paths stay in place.
					if (configurationForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					{
						throw new ApplicationNotConfiguredException();
					}
				
					// The getter rebuilds Settings from the controls, so the values reflect the latest
					// edits.
					nUnitExecutables = configurationForm.Settings.GetExecutablesForCurrentCLR();

					if (!nUnitExecutables.Configured)
					{
						// OK reopens the dialog, and Cancel gives up on configuration.
						if (System.Windows.Forms.MessageBox.Show(TextNUnitExeNotFound, Constants.ProductName,
							System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Cancel)
						{
							throw new ApplicationNotConfiguredException();
						}
					}
				}
			}
			
			return nUnitExecutables;
		}


		/// <summary>DTE application object</summary>
		private _DTE m_applicationObject;

		/// <summary>Addin object corresponding to this instance</summary>
		private AddIn m_addInInstance;

		/// <summary>Manager for menu and toolbars</summary>
		private UiElements m_uiElements;

		/// <summary>Provides services for running and debuging selected tests</summary>
		private NUnitExecutor m_nUnitExecutor;


		/// <summary>Text NUnit executable not found</summary>
		private static readonly string TextNUnitExeNotFound =
			"Invalid path(s) to one of or to both NUnit executables." + Environment.NewLine +
			"Please configure both paths or press Cancel to quit.";

		/// <summary>Text invalid configuration</summary>
		private static readonly string TextInvalidConfiguration =
			"Current configuration is not valid." + Environment.NewLine +
			"Do you want to run automatic configuration?";

		/// <summary>Text application not configured</summary>
		private static readonly string TextApplicationNotConfigured = @"Addin is not configured correctly and cannot be used.";

		/// <summary>Text configuration saved</summary>
		private static readonly string TextConfigurationSaved =
			"Configuration successfully saved." + Environment.NewLine +
			"To change configuration just run Configurator executable.";
	}
}
