/*
 * Program entry point: Main calls Run, which shows a new TFormMain under the Windows Forms message
 * loop. The static constructor first forces the class constructors of System, Main, Registry and
 * Process.
 */
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.Units;
using Main;
using Main.Units;
using Quavorix.WindowsCE.Units;
using Commons.Units;


namespace ScheduleReset.Units {
    public sealed class ScheduleReset {
        /// <summary>
        /// Blocks in the message loop until the form closes.
        /// </summary>
        public static void Run() {
            global::System.Windows.Forms.Application.Run(new TFormMain());
        }

        /// <summary>
        /// Runs before Run is first called, so the dependent units are initialized before the form
        /// is created.
        /// </summary>
        static ScheduleReset() {
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Main.Units.Main).TypeHandle);
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Commons.Units.Registry).TypeHandle);
            TRuntimeHelpersHelper.RunClassConstructor(typeof(Commons.Units.Process).TypeHandle);
        }
    }

    public sealed class Program {
        [global::System.STAThread]
        public static void Main() {
            ScheduleReset.Run();
        }
    }
}
