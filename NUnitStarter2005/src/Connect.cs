using System;
using System.Resources;
using System.Runtime.InteropServices;
using System.Configuration.Install;
using System.Windows.Forms;
using Extensibility;
using EnvDTE;
using EnvDTE80;

namespace NUnitStarter
{
	/// <summary>
	///		The object for implementing an Add-in.
	/// </summary>
	public class Connect : IDTExtensibility2, IDTCommandTarget
	{
		/// <summary>
		/// Stays null until Initialize succeeds. QueryStatus hides both commands while it is null.
		/// </summary>
		DTE2 m_applicationObject;
		AddIn m_addInInstance;
		UiElements m_uiElements;
		NUnitExecutor m_nUnitExecutor;

		static readonly string TextNUnitExeNotFound;
		static readonly string TextInvalidConfiguration;
		static readonly string TextApplicationNotConfigured;
		static readonly string TextConfigurationSaved;

		/// <summary>
		///		Implements the constructor for the Add-in object.
		/// </summary>
		public Connect()
		{
		}

		/// <summary>
		/// Message texts for the configuration dialogs shown by this class.
		/// </summary>
		static Connect()
		{
			TextNUnitExeNotFound =
				"Invalid path(s) to one of or to both NUnit executables." + Environment.NewLine +
					"Please configure both paths or press Cancel to quit.";
			TextInvalidConfiguration =
				"Current configuration is not valid." + Environment.NewLine +
					"Do you want to run automatic configuration?";
			TextApplicationNotConfigured =
				"Addin is not configured correctly and cannot be used.";
			TextConfigurationSaved =
				"Configuration successfully saved." + Environment.NewLine +
					"To change configuration just run Configurator executable.";
		}

		/// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
		/// <param term='application'>Root object of the host application.</param>
		/// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
		/// <param term='addInInst'>Object representing this Add-in.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			m_applicationObject = (DTE2)application;
			m_addInInstance = (AddIn)addInInst;

			try
			{
				// Only the AfterStartup and Startup modes are handled here. OnStartupComplete
				// initializes the add-in in the Startup case.
				switch (connectMode)
				{
					case ext_ConnectMode.ext_cm_UISetup:
						break;
					// The host has already finished starting, so the add-in initializes now.
					case ext_ConnectMode.ext_cm_AfterStartup:
						Initialize();
						break;
					case ext_ConnectMode.ext_cm_Startup:
						// OnConnection is also called when user is going to enable the addin. 
						// In this case the addin should initialize itself now. 
						// But we don't know for sure connect mode, because in VS2003 it is ext_cm_Startup always. 
						// So, we'll rather wait for OnStartupComplete. Such behaviour will lead to the fact 
						// that addin won't do anything if user enables it "On Demand"
						break;
				}
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(ex);
			}
		}

		/// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
		/// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
		{
			try
			{
				switch (disconnectMode)
				{
					case ext_DisconnectMode.ext_dm_UserClosed:
					case ext_DisconnectMode.ext_dm_HostShutdown:
						// Initialize may have failed before creating either object, so each one
						// can still be null here.
						if (m_uiElements != null)
						{
							m_uiElements.Dispose();
						}
						if (m_nUnitExecutor != null)
						{
							m_nUnitExecutor.Dispose();
						}
						break;
				}
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(ex);
			}
		}
		
		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification when the collection of Add-ins has changed.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />		
		public void OnAddInsUpdate(ref Array custom)
		{
		}

		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnStartupComplete(ref Array custom)
		{
			Initialize();
		}
		
		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
		/// <param term='custom'>Array of parameters that are host application specific.</param>
		/// <seealso class='IDTExtensibility2' />
		public void OnBeginShutdown(ref Array custom)
		{
		}

		/// <summary>Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated</summary>
		/// <param term='commandName'>The name of the command to determine state for.</param>
		/// <param term='neededText'>Text that is needed for the command.</param>
		/// <param term='status'>The state of the command in the user interface.</param>
		/// <param term='commandText'>Text requested by the neededText parameter.</param>
		/// <seealso class='Exec' />
		public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
		{
			// Only status requests that ask for no text are answered. Other requests leave status
			// unchanged.
			if (neededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
			{
				if (commandName == StartNUnitTestCommandName ||
					commandName == DebugNUnitTestCommandName)
				{
					// Debugging also needs an executor that reports CanDebugTest.
					bool isAvailable =
						m_nUnitExecutor != null &&
							(commandName != DebugNUnitTestCommandName || m_nUnitExecutor.CanDebugTest);

					// While the debugger is running or in break mode, the commands stay visible
					// but are disabled.
					bool isDebugModeActive = 
						m_applicationObject.Debugger.CurrentMode != dbgDebugMode.dbgDesignMode;
					bool isEnabled = isAvailable && !isDebugModeActive; 

					if (isAvailable)
					{
						CommandStatus commandStatus = new CommandStatus(m_applicationObject.SelectedItems);
						isAvailable &= commandStatus.IsAvailable();
						isEnabled &= commandStatus.IsEnabled();
					}

					// Visibility and enabled state are combined into one flags value. An
					// unavailable command is made invisible, and a disabled one is marked
					// unsupported.
					status = (isAvailable ? vsCommandStatus.vsCommandStatusSupported : vsCommandStatus.vsCommandStatusInvisible) |
						(isEnabled ? vsCommandStatus.vsCommandStatusEnabled : vsCommandStatus.vsCommandStatusUnsupported);
				}
			}
		}

		/// <summary>Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.</summary>
		/// <param term='commandName'>The name of the command to execute.</param>
		/// <param term='executeOption'>Describes how the command should be run.</param>
		/// <param term='varIn'>Parameters passed from the caller to the command handler.</param>
		/// <param term='varOut'>Parameters passed from the command handler to the caller.</param>
		/// <param term='handled'>Informs the caller if the command was handled or not.</param>
		/// <seealso class='Exec' />
		public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
		{
			handled = false;
			// Only the default execute option is handled. For any other option, handled stays
			// false.
			if (executeOption == vsCommandExecOption.vsCommandExecOptionDoDefault)
			{
				try
				{
					if (commandName == StartNUnitTestCommandName)
					{
						// Uses the first selected item. QueryStatus makes the commands available
						// only when exactly one item is selected.
						m_nUnitExecutor.RunTest(m_applicationObject.SelectedItems.Item(1));
					}
					else if (commandName == DebugNUnitTestCommandName)
					{
						m_nUnitExecutor.DebugTest(m_applicationObject, m_applicationObject.SelectedItems.Item(1));
					}
				}
				catch (ProjectBuildFailedException)
				{
				}
				catch (Exception ex)
				{
					ExceptionMessageBox.Show(ex);
				}
				// Handled is set to true even when the command failed and its exception was shown.
				handled = true;
				return;
			}
		}

		string StartNUnitTestCommandName
		{
			get
			{
				// The full command name is the add-in ProgID plus the short name. For example,
				// ProgID "A.Connect" gives "A.Connect.StartNUnitTest".
				return string.Format("{0}.{1}", m_addInInstance.ProgID, "StartNUnitTest");
			}
		}

		string DebugNUnitTestCommandName
		{
			get
			{
				return string.Format("{0}.{1}", m_addInInstance.ProgID, "DebugNUnitTest");
			}
		}

		/// <summary>
		/// The executor is created before the UI elements. If configuration throws, neither the
		/// executor nor the UI elements are created, and the add-in shows a message instead of
		/// failing.
		/// </summary>
		void Initialize()
		{
			try
			{
				CreateExecutor();
				m_uiElements = new UiElements(m_applicationObject, m_addInInstance);
			}
			catch (NUnitNotInstalledException)
			{
				NUnitNotInstalledMessageBox.Show();
			}
			catch (ApplicationNotConfiguredException)
			{
				MessageBox.Show(TextApplicationNotConfigured, Constants.ProductName,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (Exception ex)
			{
				ExceptionMessageBox.Show(ex);
			}
		}

		void CreateExecutor()
		{
			NUnitExecutables nUnitExecutables = GetNUnitExecutables();
			m_nUnitExecutor = new NUnitExecutor(nUnitExecutables);
		}

		/// <summary>
		/// Order: saved settings first, then optional automatic detection, then manual setup. Any
		/// result is saved before it is returned.
		/// </summary>
		NUnitExecutables GetNUnitExecutables()
		{
			Configuration cfg = new Configuration();
			NUnitExecutables nUnitExecutables = cfg.Settings.GetExecutablesForCurrentCLR();

			// Null means the settings hold no entry for the running CLR.
			if (nUnitExecutables == null || !nUnitExecutables.Configured)
			{
				// The question's wording depends on whether the configuration file itself was
				// missing or unreadable.
				if (AskForAutomaticConfiguration(cfg.State != Configuration.ConfigurationState.OK))
				{
					// Throws NUnitNotInstalledException when NUnit is not in the registry. That
					// exception reaches Initialize.
					NUnitLocator nUnitLocator = new NUnitLocator();
					nUnitExecutables = nUnitLocator.NUnitExecutables;
					cfg.Settings.SetExecutablesForCurrentCLR(nUnitExecutables);
				}
				// If detection was declined or found nothing usable, manual setup follows.
				if (nUnitExecutables == null || !nUnitExecutables.Configured)
				{
					nUnitExecutables = DoManualConfiguration(cfg.Settings);
				}
				cfg.Settings.SetExecutablesForCurrentCLR(nUnitExecutables);
				cfg.SaveSettings();
				MessageBox.Show(TextConfigurationSaved, Constants.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return nUnitExecutables;
		}

		bool AskForAutomaticConfiguration(bool missingOrCorruptConfigFile)
		{
			string text = missingOrCorruptConfigFile?
				Constants.TextInvalidOrMissingConfigurationFile :
				TextInvalidConfiguration;
			return MessageBox.Show(text,
				Constants.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
		}

		/// <summary>
		/// Shows the form until both paths pass Configured. Cancel in the form or in the warning
		/// throws ApplicationNotConfiguredException, so nothing is saved.
		/// </summary>
		NUnitExecutables DoManualConfiguration(Settings settings)
		{
			NUnitExecutables nUnitExecutables = null;
			using (ConfigurationForm form = new ConfigurationForm())
			{
				form.ShowInTaskbar = false;
				form.ShowForCurrentRuntimeOnly = true;
				form.Settings = settings;

				while (nUnitExecutables == null || !nUnitExecutables.Configured)
				{
					if (form.ShowDialog() == DialogResult.Cancel)
					{
						throw new ApplicationNotConfiguredException();
					}
					nUnitExecutables = form.Settings.GetExecutablesForCurrentCLR();
					if (!nUnitExecutables.Configured)
					{
						if (MessageBox.Show(TextNUnitExeNotFound, Constants.ProductName,
							MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
						{
							throw new ApplicationNotConfiguredException();
						}
					}
				}
			}
			return nUnitExecutables;
		}
	}
}
