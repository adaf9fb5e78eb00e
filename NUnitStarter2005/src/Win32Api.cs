/*
 * Declares the kernel32 functions CreateProcess, SetEnvironmentVariable and ResumeThread, plus the
 * flag enums and structs they take. Sequential layout keeps struct fields in native order for
 * marshalling. The class is sealed and its constructor is private, so it only serves as a holder
 * for these static declarations.
 */
using System;
using System.Runtime.InteropServices;

namespace NUnitStarter
{
	/// <summary>
	/// Win32Api is a gateway to the native Win32 API functions.
	/// </summary>
	public sealed class Win32Api
	{
		/// <summary>
		/// It returns false on failure. With SetLastError=true, the error code can be read through
		/// Marshal.GetLastWin32Error. On success, the caller owns the process and thread handles in
		/// lpProcessInformation and must close them.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError=true)]
		internal static extern bool CreateProcess(
			string lpApplicationName,
			string lpCommandLine,
			IntPtr lpProcessAttributes,
			IntPtr lpThreadAttributes,
			bool bInheritHandles,
			CreationFlags dwCreationFlags,
			IntPtr lpEnvironment,
			string lpszCurrentDir,
			ref StartupInfo lpStartupInfo,
			out ProcessInformation lpProcessInformation);


		/// <summary>
		/// This changes the environment of the current process, which child processes created
		/// afterwards inherit by default.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError=true)]
		internal static extern bool SetEnvironmentVariable(string lpName, string lpValue);


		/// <summary>
		/// It returns the thread's previous suspend count, or 0xFFFFFFFF on failure. A thread
		/// created with CREATE_SUSPENDED starts running once the count reaches zero.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError=true)]
		internal static extern uint ResumeThread(IntPtr hThread);


		/// <summary>
		/// The private constructor blocks instantiation.
		/// </summary>
		Win32Api()
		{
		}


		/// <summary>
		/// The values match the Win32 CREATE_* constants and can be combined with |, for example
		/// DEBUG_PROCESS | CREATE_SUSPENDED gives 0x5.
		/// </summary>
		[Flags]
		internal enum CreationFlags : int
		{
			NONE = 0,
			DEBUG_PROCESS = 0x00000001,
			DEBUG_ONLY_THIS_PROCESS = 0x00000002,
			CREATE_SUSPENDED = 0x00000004,
			DETACHED_PROCESS = 0x00000008,
			CREATE_NEW_CONSOLE = 0x00000010,
			CREATE_NEW_PROCESS_GROUP = 0x00000200,
			CREATE_UNICODE_ENVIRONMENT = 0x00000400,
			CREATE_SEPARATE_WOW_VDM = 0x00000800,
			CREATE_SHARED_WOW_VDM = 0x00001000,
			CREATE_PROTECTED_PROCESS = 0x00040000,
			EXTENDED_STARTUPINFO_PRESENT = 0x00080000,
			CREATE_BREAKAWAY_FROM_JOB = 0x01000000,
			CREATE_PRESERVE_CODE_AUTHZ_LEVEL = 0x02000000,
			CREATE_DEFAULT_ERROR_MODE = 0x04000000,
			CREATE_NO_WINDOW = 0x08000000,
		}


		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		internal struct ProcessInformation
		{
			/// <summary>
			/// These handles are filled in by CreateProcess.
			/// </summary>
			public IntPtr ProcessHandle;
			public IntPtr ThreadHandle;
			public int ProcessId;
			public int ThreadId;
		}


		internal enum ShowWindow : short
		{
			Hide = 0,
			Normal = 1,
			ShowMinimized = 2,
			Maximize = 3,
			ShowNoActivate = 4,
			Show = 5,
			Minimize = 6,
			ShowMinNoactive = 7,
			ShowNa = 8,
			Restore = 9,
			ShowDefault = 10,
			ForceMinimize = 11,
			/// <summary>
			/// Max equals ForceMinimize, so the enum holds two names for 11.
			/// </summary>
			Max = 11
		}


		/// <summary>
		/// Each STARTF bit tells CreateProcess to read matching StartupInfo fields. For example,
		/// wShowWindow is used only when UseShowWindow is set.
		/// </summary>
		[Flags]
		internal enum StartF : uint
		{
			UseShowWindow = 0x00000001,
			UseSize = 0x00000002,
			UsePosition = 0x00000004,
			UseCountChars = 0x00000008,
			UseFillAttribute = 0x00000010,
			RunFullScreen = 0x00000020,
			ForceOnFeedback = 0x00000040,
			ForceOffFeedback = 0x00000080,
			UseStdHandles = 0x00000100
		}


		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		internal struct StartupInfo
		{
			/// <summary>
			/// This must be set to Marshal.SizeOf(typeof(StartupInfo)) before calling
			/// CreateProcess.
			/// </summary>
			public int cb;
			public string lpReserved;
			public string lpDesktop;
			public string lpTitle;
			public int dwX;
			public int dwY;
			public int dwXSize;
			public int dwYSize;
			public int dwXCountChars;
			public int dwYCountChars;
			public int dwFillAttribute;
			public StartF dwFlags;
			public ShowWindow wShowWindow;
			public short cbReserved2;
			public IntPtr lpReserved2;
			public IntPtr hStdInput;
			public IntPtr hStdOutput;
			public IntPtr hStdError;
		}
	}
}
