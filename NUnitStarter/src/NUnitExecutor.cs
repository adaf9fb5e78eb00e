using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using EnvDTE;

namespace NUnitStarter
{
	/// <summary>
	/// Class used to launch NUnit paramterized by NUnit defaults that are determined 
	/// by the user interface dialog. The executor builds the project or solution 
	/// specific elements in response to the test selected and then launches NUnit with
	/// this information.
	/// </summary>
	internal class NUnitExecutor : IDisposable
	{
		#region Constructors and destructors

		public NUnitExecutor(NUnitExecutables nUnitExecutables)
		{
			m_nunitRunTestExecutable = nUnitExecutables.RunTest;
			m_nunitDebugTestExecutable = nUnitExecutables.DebugTest;
		}

		/// <summary>
		/// Static so that the message texts are set once, before any instance uses them.
		/// </summary>
		static NUnitExecutor()
		{
		    TextFailedToBuild =
                "Failed to build project '{0}' or one of its dependancies." +
                Environment.NewLine + "Do you want to run the test anyway?";
			TextFailedToAttachToProcess =
                "Failed to attach debugger to the process.";
		    TextFailedToStartProcess = "Failed to start the process: '{0}'";
		    TextUnableToLocateProcessId = "Unable to locate process with id: {0}";
		    TextFailedToSetEnvironment = "Failed to set '{0}' environment variable.";
		}

		~NUnitExecutor()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		/// <summary>
		/// A running runner is closed and its Process object disposed only on an explicit Dispose;
		/// the finalizer touches no other managed object.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_disposed)
			{
				if (disposing)
				{
					CloseNUnit();
				}
				m_disposed = true;
			}
		}

		#endregion

		/// <summary>
		/// Gets the value indicating whether the test cound be debugged
		/// by debugging the associated process launched with NUnit and
		/// attaching a debugger.
		/// </summary>
		public bool CanDebugTest 
		{
			// Debugging is offered only when a debug runner executable is configured.
			get { return !m_nunitDebugTestExecutable.IsEmpty; }
		}

		public void RunTest(SelectedItem selectedItem)
		{
			// This must come before StartProcess, because the child process inherits the
			// environment at launch.
			SetComplusVersionEnvironmentVariable(m_nunitRunTestExecutable);
			StartProcess(selectedItem, m_nunitRunTestExecutable);
		}

		public void DebugTest(_DTE applicationObject, SelectedItem selectedItem)
		{
			SetComplusVersionEnvironmentVariable(m_nunitDebugTestExecutable);
			Trace.WriteLine(string.Format("*** Starting process: {0}", DateTime.Now.ToLongTimeString()));
			System.Diagnostics.Process process = StartProcess(selectedItem, m_nunitDebugTestExecutable);
			process.WaitForInputIdle();		// wait until the main window is displayed

			Trace.WriteLine(string.Format("*** Attaching to process id={0}: {1}", process.Id, DateTime.Now.ToLongTimeString()));
			// This throws if the debugger does not list the new process id yet.
			EnvDTE.Process procToAttachTo = GetProcessById(applicationObject, process.Id);
			procToAttachTo.Attach();
			Trace.WriteLine(string.Format("*** Attached to process id={0}: {1}", process.Id, DateTime.Now.ToLongTimeString()));
		}

		private System.Diagnostics.Process StartProcess(SelectedItem selectedItem, NUnitExecutable nUnitExecutable)
		{
			// build project(s) and create the command line arguments
			string commandLineArguments = Prepare(selectedItem, nUnitExecutable);
			// Any earlier runner was already closed and cleared by Prepare.
			m_nunitProcess = new System.Diagnostics.Process();
			m_nunitProcess.StartInfo = new ProcessStartInfo(nUnitExecutable.Filename, commandLineArguments);
			// Without this, Exited is never raised.
			m_nunitProcess.EnableRaisingEvents = true;
			m_nunitProcess.Exited += new EventHandler(m_nunitProcess_Exited);
			m_nunitProcess.Start();

			// return process
			return m_nunitProcess;
		}

		private string Prepare(SelectedItem selectedItem, 
            NUnitExecutable nUnitExecutable)
		{
			// if the NUnit is already open close it
			CloseNUnit();

			// convert the selected item to an instance that supports building
			// the project and generating the command line arguments
			SelectedItemInfo selectedItemInfo = new SelectedItemInfo(selectedItem);

			// build the source code
			try
			{
				selectedItemInfo.Build();
			}
			catch (ProjectBuildFailedException exc)
			{
				// incase of failed to build query if the user wants to continue
				string msg = string.Format(TextFailedToBuild, exc.ProjectName);
				// Declining rethrows the exception, so no runner is started. Any previous runner
				// has already been closed by then.
				if (MessageBox.Show(msg, Constants.ProductName, MessageBoxButtons.YesNo, 
					MessageBoxIcon.Warning) != DialogResult.Yes)
				{
					throw;
				}
			}
		
			// create the arguments string
			return selectedItemInfo.CreateCommandLineArguments(nUnitExecutable);
		}

		/// <summary>
		/// Takes the runner out of the field first, so that the Exited handler leaves it alone,
		/// then closes and disposes it.
		/// </summary>
		private void CloseNUnit()
		{
			System.Diagnostics.Process nunitProcess = Interlocked.Exchange(ref m_nunitProcess, null);
			if (nunitProcess == null)
			{
				return;
			}
			if (!nunitProcess.HasExited)
			{
				nunitProcess.Exited -= new EventHandler(m_nunitProcess_Exited);
				// A runner without a main window, or one that shows a dialog instead of closing
				// in time, is left running rather than blocking the IDE.
				if (nunitProcess.CloseMainWindow())
				{
					nunitProcess.WaitForExit(CloseTimeout);
				}
			}
			nunitProcess.Dispose();
		}

		/// <summary>
		/// Handles a runner the user closed on a thread-pool thread; clearing the field makes the
		/// next run start a fresh process. Only the exited runner is cleared and disposed, and
		/// only while the field still holds it.
		/// </summary>
		private void m_nunitProcess_Exited(object sender, EventArgs e)
		{
			System.Diagnostics.Process nunitProcess = (System.Diagnostics.Process)sender;
			nunitProcess.Exited -= new EventHandler(m_nunitProcess_Exited);
			if (Interlocked.CompareExchange(ref m_nunitProcess, null, nunitProcess) == nunitProcess)
			{
				nunitProcess.Dispose();
			}
		}

		private EnvDTE.Process GetProcessById(_DTE applicationObject, int procId)
		{
			Processes processes = applicationObject.Debugger.LocalProcesses;

			foreach (EnvDTE.Process proc in processes)
			{
				if (proc.ProcessID == procId)
				{
					return proc;
				}
			}

			// if we reached here we have an error
			throw new Exception(string.Format(TextUnableToLocateProcessId, procId));
		}

		private void SetComplusVersionEnvironmentVariable(NUnitExecutable nunitExecutable)
		{
			// If the runner targets an older runtime than the host, comparing the first three
			// parts, the runner is forced onto the host runtime. For example, a host of 2.0.50727
			// gives "v2.0.50727". Otherwise the variable is set to an empty value.
			Version ver = nunitExecutable.ExecutableRuntimeVersion;
			Version envVer = Environment.Version;
			string compVer = string.Empty;
			if (Util.CompareVersions3(ver, envVer) < 0)
			{
				compVer = string.Format("v{0}.{1}.{2}", envVer.Major, envVer.Minor, envVer.Build);
			}
			// This is set on the current process so that the runner started next inherits it.
			if (!Win32Api.SetEnvironmentVariable(ComplusVersion, compVer))
			{
				throw new Exception(string.Format(TextFailedToSetEnvironment, ComplusVersion));
			}
		}

		#region private fields
		private const string ComplusVersion = "COMPLUS_Version";
		private const int CloseTimeout = 5000;							// ms a runner gets to close
		private readonly NUnitExecutable m_nunitRunTestExecutable;						// path to nunit
		private readonly NUnitExecutable m_nunitDebugTestExecutable;
        private bool m_disposed;				// determines if we have been disposed
        private System.Diagnostics.Process m_nunitProcess;
		private static readonly string TextFailedToBuild;
	    private static readonly string TextFailedToAttachToProcess;
		private static readonly string TextFailedToStartProcess;
	    private static readonly string TextUnableToLocateProcessId;
	    private static readonly string TextFailedToSetEnvironment;
		#endregion
	}
}
