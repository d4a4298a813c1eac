using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;

namespace Commons.Units {
	/// <summary>
	/// Static holder for CoreDll imports and key and process helpers. The static constructor always
	/// runs the Delphi System unit's class constructor before Initialize.
	/// </summary>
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
		/// Sends one virtual key via keybd_event. Press sends both down and up, in that order.
		/// </summary>
		internal static void SendKeyboardKey(byte VirtualKey, bool Silent, [DefaultParameterValue(TKeyState.Press)] TKeyState State) {
			uint keyboard_event_Flags = 0u;
			if (Silent) {
				// Flag value 4 is added to both the down and the up event when Silent is set.
				keyboard_event_Flags = 4u;
			}
			if ((State & TKeyState.Down) != 0) {
				keybd_event(VirtualKey, 0, keyboard_event_Flags, 0u);
			}
			if ((State & TKeyState.Up) != 0) {
				// Flag 2 marks the key-up event and is combined with the silent flag.
				keybd_event(VirtualKey, 0, 2u | keyboard_event_Flags, 0u);
			}
		}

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
	/// Flags enum, so Press equals Down | Up, which is 3.
	/// </summary>
	[Flags]
	internal enum TKeyState : byte {
		Down = 0x1,
		Up = 0x2,
		Press = Down | Up
	}

	public enum TProcessWindowStyle : byte {
		Hidden = 0,
		Normal,
		Minimized,
		Maximized,
	}
}
