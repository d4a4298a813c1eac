/*
 * Wraps CoreDll calls to start, wait for, end and close external processes, and to simulate
 * keyboard keys. TProcess holds the process handle: Start fills it, either through CreateProcess
 * or through ShellExecuteEx. WaitForExit and Kill then act on that handle, and Dispose closes it.
 * Start must therefore come before the other calls. The static Process class first forces the
 * System unit's class constructor, then calls its own Initialize. SendKeyboardKey turns a
 * TKeyState into one or two keybd_event calls.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Commons.Units {
	public sealed class Process {
		private class ProcessTypes {
			private TProcessWindowStyle TProcessWindowStyle;

			private TProcessStartInfo TProcessStartInfo;

			private TProcess TProcess;
		}

		[DllImport("CoreDll.DLL", EntryPoint = "SetForegroundWindow")]
		internal static extern LongBool SetForegroundWindow(IntPtr hWnd);

		[DllImport("CoreDll.DLL", EntryPoint = "FindWindowW")]
		internal static extern IntPtr FindWindow(string ClassName, string WindowName);

		[DllImport("CoreDll.DLL", EntryPoint = "keybd_event")]
		internal static extern void keybd_event(byte Vk, byte Scan, uint Flags, uint ExtraInfo);

		[DllImport("CoreDll.DLL", EntryPoint = "CloseHandle")]
		internal static extern int CloseHandle(IntPtr Object);

		[DllImport("CoreDll.DLL", EntryPoint = "WaitForSingleObject")]
		internal static extern int WaitForSingleObject(IntPtr Handle, int Milliseconds);

		[DllImport("CoreDll.DLL", EntryPoint = "CreateProcess")]
		internal static extern LongBool CreateProcess(
			string ImageName,
			string CmdLine, IntPtr Process, IntPtr Thread, int InheritHandles, int Create, IntPtr Environment,
			IntPtr CurDir, IntPtr StartInfo, out TProcess.TProcessInfo PI);

		[DllImport("CoreDll.DLL", EntryPoint = "ShellExecuteEx")]
		internal static extern LongBool ShellExecuteEx([In] ref TShellExec_Info Info);

		[DllImport("CoreDll.DLL", EntryPoint = "OpenProcess")]
		internal static extern IntPtr OpenProcess(uint Access, bool Inherit, int IDProcess);

		[DllImport("CoreDll.DLL", EntryPoint = "TerminateProcess")]
		internal static extern LongBool TerminateProcess(IntPtr Process, int ExitCode);

		/// <summary>
		/// Sends a key-down event for the Down bit and a key-up event (flag 2) for the Up bit.
		/// Silent adds 4 to the flags of each event. Example: State Press with Silent gives two
		/// calls, first with flags 4, then with flags 6.
		/// </summary>
		internal static void SendKeyboardKey(byte VirtualKey, bool Silent, [DefaultParameterValue(TKeyState.Press)] TKeyState State) {
			uint keyboard_event_Flags = 0u;
			if (Silent) {
				keyboard_event_Flags = 4u;
			}
			// Press carries both bits, so both blocks run, down before up.
			if ((State & TKeyState.Down) != 0) {
				keybd_event(VirtualKey, 0, keyboard_event_Flags, 0u);
			}
			if ((State & TKeyState.Up) != 0) {
				keybd_event(VirtualKey, 0, 2u | keyboard_event_Flags, 0u);
			}
		}

		/// <summary>
		/// Runs the System unit's class constructor before Initialize, so that unit is set up
		/// first.
		/// </summary>
		static Process() {
			TRuntimeHelpersHelper.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			Initialize();
		}
		public static void Initialize() {
		}
	}
}

namespace Commons {
	/// <summary>
	/// Press equals 3, the two bits combined, which is why SendKeyboardKey tests each bit
	/// separately.
	/// </summary>
	[Flags]
	internal enum TKeyState : byte {
		Down = 0x1,
		Up = 0x2,
		Press = Down | Up
	}

	/// <summary>
	/// Start casts these values straight into nShow, so their numbers (0 to 3) are what the shell
	/// receives, and reordering them changes the window shown.
	/// </summary>
	public enum TProcessWindowStyle : byte {
		Hidden = 0,
		Normal,
		Minimized,
		Maximized,
	}

	/// <summary>
	/// Start reads these fields. WindowStyle only takes effect on the shell path.
	/// </summary>
	public class TProcessStartInfo {
		public bool UseShellExecute;

		public string FileName;

		public string Arguments;

		public TProcessWindowStyle WindowStyle;
	}

	/// <summary>
	/// ShellExecuteEx's structure. The strings are kept as pointers, so the structure stays
	/// blittable and the process handle that the call writes comes back.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct TShellExec_Info {
		public int cbSize;
		public uint fMask;
		public IntPtr hwnd;
		public IntPtr lpVerb;
		public IntPtr lpFile;
		public IntPtr lpParameters;
		public IntPtr lpDirectory;
		public int nShow;
		public IntPtr hInstApp;
		public IntPtr lpIDList;
		public IntPtr lpClass;
		public IntPtr hkeyClass;
		public uint dwHotKey;
		public IntPtr hIcon;
		/// <summary>
		/// ShellExecuteEx writes the new process handle here because fMask asks for it.
		/// </summary>
		public IntPtr hProcess;
	}

	/// <summary>
	/// Starts a program, waits for it and kills it through the CoreDll process calls.
	/// </summary>
	public class TProcess : IDisposable {
		/// <summary>
		/// Asks ShellExecuteEx to return the process handle in hProcess so it can be stored in
		/// FHandle.
		/// </summary>
		private const uint SEE_MASK_NOCLOSEPROCESS = 0x00000040;
		/// <summary>
		/// WaitForSingleObject returns this value when the handle is signalled. A timeout or a
		/// failure yields another value, making WaitForExit false.
		/// </summary>
		private const int WAIT_OBJECT_0 = 0;

		[StructLayout(LayoutKind.Sequential)]
		public struct TProcessInfo {
			public IntPtr hProcess;
			public IntPtr hThread;
			public int dwProcessID;
			public int dwThreadID;
		}

		public TProcessStartInfo StartInfo = new TProcessStartInfo();

		/// <summary>
		/// Zero until Start succeeds. Either start path sets it, and Dispose closes it and resets
		/// it to zero.
		/// </summary>
		private IntPtr FHandle;

		/// <summary>
		/// Runs StartInfo: FileName as the image and Arguments as the command line, or through the
		/// shell when UseShellExecute is set. False when the system call fails.
		/// </summary>
		public bool Start() {
			if (!this.StartInfo.UseShellExecute) {
				TProcess.TProcessInfo PI;
				// A zero return means failure. Of the returned info, only hProcess is kept.
				if (Commons.Units.Process.CreateProcess(this.StartInfo.FileName, this.StartInfo.Arguments, IntPtr.Zero, IntPtr.Zero,
					0, 0, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, out PI) == 0)
					return false;
				this.FHandle = PI.hProcess;
				return true;
			}
			TShellExec_Info Info = new TShellExec_Info();
			Info.cbSize = Marshal.SizeOf(typeof(TShellExec_Info));
			Info.fMask = SEE_MASK_NOCLOSEPROCESS;
			// The strings are copied into unmanaged memory because the structure holds pointers.
			// The finally block frees them whether the call fails, succeeds or throws.
			Info.lpFile = Marshal.StringToHGlobalAuto(this.StartInfo.FileName);
			Info.lpParameters = Marshal.StringToHGlobalAuto(this.StartInfo.Arguments);
			Info.nShow = (int)this.StartInfo.WindowStyle;
			try {
				if (Commons.Units.Process.ShellExecuteEx(ref Info) == 0)
					return false;
				this.FHandle = Info.hProcess;
				return true;
			}
			finally {
				Marshal.FreeHGlobal(Info.lpFile);
				Marshal.FreeHGlobal(Info.lpParameters);
			}
		}

		/// <summary>
		/// True when the process ended within Milliseconds.
		/// </summary>
		public bool WaitForExit(int Milliseconds) {
			// Milliseconds goes through unchanged; for example, 5000 waits up to five seconds for
			// the process to end.
			return Commons.Units.Process.WaitForSingleObject(this.FHandle, Milliseconds) == WAIT_OBJECT_0;
		}

		public void Kill() {
			// Exit code 0 is passed, and the call's result is not checked.
			Commons.Units.Process.TerminateProcess(this.FHandle, 0);
		}

		public void Free() {
			TObjectHelper.Free(this);
		}

		public void Dispose() {
			// Resetting FHandle to zero makes a second Dispose skip CloseHandle.
			if (this.FHandle != IntPtr.Zero)
				Commons.Units.Process.CloseHandle(this.FHandle);
			this.FHandle = IntPtr.Zero;
		}
	}
}
