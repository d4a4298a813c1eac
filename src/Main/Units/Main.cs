/*
 * Declares CoreDll imports for the system power state, sound playback and timed application start,
 * and wires up unit start-up order. The static constructor runs the class constructors of System,
 * ClassHelpers, Process and Registry in that order, then calls Initialize.
 */
using System;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.Units;
using Commons.Units;
using Quavorix.WindowsCE.Units;

namespace Main.Units {
    public sealed class Main {
        [System.Runtime.InteropServices.DllImport("CoreDll.DLL", EntryPoint = "SetSystemPowerState")]
        internal static extern LongBool SetSystemPowerState(string State, uint StateFlags, uint Options);

        [System.Runtime.InteropServices.DllImport("CoreDll.DLL", EntryPoint = "PlaySoundW")]
        internal static extern LongBool PlaySound(string Name, IntPtr Module, uint Flags);

        [System.Runtime.InteropServices.DllImport("CoreDll.DLL", EntryPoint = "CeRunAppAtTime")]
        internal static extern LongBool CeRunAppAtTime(string zAppName, byte[] Time);

        /// <summary>
        /// Forcing these class constructors first ensures that the units this one depends on are
        /// set up before Initialize runs.
        /// </summary>
        static Main() {
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            TRuntimeHelpersHelper.RunClassConstructor(typeof(ClassHelpers).TypeHandle);
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Commons.Units.Process).TypeHandle);
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Commons.Units.Registry).TypeHandle);
            Initialize();
        }
        public static void Initialize() {
        }

        private class MainTypes {
            private TFormMain TFormMain;
        }
    }
}
