/*
 * Drives the program's one screen through TFormMain as built, and checks the settings it writes in
 * the registry. Private members are reached by reflection: fields are read by name, the protected
 * OnClick is raised, and TimerReset_Tick and DoRunScript are called directly, so no test waits on
 * a real timer or mouse. Every test shares one registry key, which is why the assembly turns off
 * parallel runs and each test deletes the key before and after it runs. Shell scripts are written
 * to a temp folder and made executable or not, which decides whether a script can start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Main;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScheduleReset.Tests
{
    /// <summary>
    /// The jobs of the one screen, through TFormMain as the program builds it, reading what each
    /// job saved in the settings (Software\ScheduleReset under HKEY_CURRENT_USER).
    /// </summary>
    public class TFormMainTests : IDisposable
    {
        private const string Key = "Software\\ScheduleReset";
        /// <summary>
        /// These members are non-public instance members of TFormMain and Control. GetField and
        /// GetMethod return null unless both flags are given.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// The folder is shared by all tests and is never emptied. Scripts with the same name are
        /// simply overwritten.
        /// </summary>
        private readonly string Dir = Path.Combine(Path.GetTempPath(), "ScheduleReset.Tests");

        public TFormMainTests()
        {
            // Passing false makes a missing key no error, so the first run on a clean machine also
            // starts with no saved settings.
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            Directory.CreateDirectory(Dir);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
        }

        private static void Store(string Name, object Value)
        {
            // CreateSubKey opens the key or makes it. The strings given here are what TFormMain
            // must parse on start.
            using (RegistryKey K = Registry.CurrentUser.CreateSubKey(Key))
                K.SetValue(Name, Value);
        }

        private static string Stored(string Name)
        {
            // Convert.ToString turns a missing value into an empty string, so a missing value and
            // an empty one read the same. The key itself must exist, or OpenSubKey gives null.
            using (RegistryKey K = Registry.CurrentUser.OpenSubKey(Key))
                return Convert.ToString(K.GetValue(Name));
        }

        private static T Field<T>(TFormMain F, string Name)
        {
            // A wrong name makes GetField return null, and the call then fails on that null.
            return (T)typeof(TFormMain).GetField(Name, Private).GetValue(F);
        }

        private static void Click(Control C)
        {
            // Calling OnClick runs the Click handlers of any control, including the form itself.
            typeof(Control).GetMethod("OnClick", Private).Invoke(C, new object[] { EventArgs.Empty });
        }

        private static void Tick(TFormMain F, int Times)
        {
            // The handler runs on this thread with a null sender, whether or not TimerReset is
            // enabled. Each call counts as one tick.
            for (int i = 0; i < Times; i++)
                typeof(TFormMain).GetMethod("TimerReset_Tick", Private).Invoke(F, new object[] { null, EventArgs.Empty });
        }

        private static string Text(TFormMain F, string Name)
        {
            return Field<Control>(F, Name).Text;
        }

        private static DateTime Now()
        {
            DateTime N = DateTime.Now;
            // Drops the milliseconds, so 10:15:42.731 becomes 10:15:42. The booking then loses
            // nothing when it is saved as ToString text.
            return new DateTime(N.Year, N.Month, N.Day, N.Hour, N.Minute, N.Second);
        }

        private string Script(string Name, string Body, bool Executable)
        {
            string Path = System.IO.Path.Combine(Dir, Name);
            File.WriteAllText(Path, "#!/bin/sh\n" + Body + "\n");
            // The test waits for chmod to finish, so the mode is set before TFormMain runs the
            // file. With -x the file cannot be started directly.
            Process.Start("chmod", (Executable ? "+x " : "-x ") + Path).WaitForExit();
            return Path;
        }

        [Fact]
        public void StartShowsTheSavedSettings()
        {
            Store("SoftResetTime", "7:45");
            Store("Sound", "0");
            Store("ScriptTimeout", "90");
            TFormMain F = new TFormMain();
            // The saved "7:45" is split into combo indexes 7 and 45.
            Assert.Equal(7, Field<ComboBox>(F, "ComboHour").SelectedIndex);
            Assert.Equal(45, Field<ComboBox>(F, "ComboMinute").SelectedIndex);
            Assert.False(Field<CheckBox>(F, "CheckSound").Checked);
            Assert.Equal("90", Field<ComboBox>(F, "ComboScriptTimeout").SelectedItem);
            Assert.Equal("To scheduled a Reset set the time and click the Activate button", Text(F, "LabelNextReset"));
            // With no SoftResetDateTime saved there is nothing to remove.
            Assert.False(Field<Button>(F, "BtnRemove").Enabled);
            Assert.Contains("Control.Name", Quavorix.WindowsCE.ControlHelper.get_Name(F));
            F.Dispose();
        }

        [Fact]
        public void CancelSavesTheOptionsForTheNextStart()
        {
            string Path = Script("ok.sh", "exit 0", true);
            Store("ScriptPath", Path);
            TFormMain F = new TFormMain();
            F.Show();
            Click(Field<CheckBox>(F, "CheckSound"));
            Click(Field<CheckBox>(F, "CheckRunScript"));
            Field<ComboBox>(F, "ComboScriptTimeout").SelectedItem = "120";
            Click(Field<Button>(F, "BtnExit"));
            Assert.True(F.IsDisposed);
            Assert.Equal("0", Stored("Sound"));
            Assert.Equal("1", Stored("RunScript"));
            Assert.Equal("120", Stored("ScriptTimeout"));
            Assert.Equal(Path, Stored("ScriptPath"));
            // Exit saves the options but books no reset.
            Assert.Null(Registry.CurrentUser.OpenSubKey(Key).GetValue("SoftResetDateTime"));
            F = new TFormMain();
            Assert.False(Field<CheckBox>(F, "CheckSound").Checked);
            Assert.True(Field<CheckBox>(F, "CheckRunScript").Checked);
            Assert.Equal("120", Field<ComboBox>(F, "ComboScriptTimeout").SelectedItem);
            F.Dispose();
        }

        [Fact]
        public void PickingATimeUnderTwoMinutesAwayBooksTomorrow()
        {
            // Picks a time one minute ahead. At 14:30:20 that is 14:31, and the form books 14:31
            // tomorrow, not today.
            DateTime Soon = DateTime.Now.AddMinutes(1);
            TFormMain F = new TFormMain();
            Field<ComboBox>(F, "ComboHour").SelectedIndex = Soon.Hour;
            Field<ComboBox>(F, "ComboMinute").SelectedIndex = Soon.Minute;
            DateTime Expected = DateTime.Today.AddDays(1).AddHours(Soon.Hour).AddMinutes(Soon.Minute);
            Assert.Equal("\r\nScheduled reset: " + Expected, Text(F, "LabelNextReset"));
            Assert.True(Field<Button>(F, "BtnActivate").Enabled);
            F.Dispose();
        }

        [Fact]
        public void ActivateBooksTheResetAndTheNextStartCountsDown()
        {
            // Twelve hours from now keeps the time far from the two-minute edge. At 15:xx this
            // gives hour 3.
            int Hour = (DateTime.Now.Hour + 12) % 24;
            TFormMain F = new TFormMain();
            F.Show();
            Field<ComboBox>(F, "ComboHour").SelectedIndex = Hour;
            Field<ComboBox>(F, "ComboMinute").SelectedIndex = 30;
            // ScheduleDate is read before the click, because Activate disposes the form.
            DateTime Booked = Field<DateTime>(F, "ScheduleDate");
            Click(Field<Button>(F, "BtnActivate"));
            Assert.True(F.IsDisposed);
            // The hour is saved without a leading zero, for example "3:30".
            Assert.Equal(Hour + ":30", Stored("SoftResetTime"));
            Assert.Equal(Booked.ToString(), Stored("SoftResetDateTime"));
            Assert.Equal("0", Stored("ScriptError"));
            F = new TFormMain();
            Assert.Equal("\r\nScheduled reset: " + Booked, Text(F, "LabelNextReset"));
            Assert.True(Field<Button>(F, "BtnRemove").Enabled);
            Assert.True(Field<Timer>(F, "TimerReset").Enabled);
            F.Dispose();
        }

        [Fact]
        public void RemoveClearsTheBooking()
        {
            Store("SoftResetDateTime", DateTime.Now.AddHours(1).ToString());
            TFormMain F = new TFormMain();
            F.Show();
            Click(Field<Button>(F, "BtnRemove"));
            Assert.True(F.IsDisposed);
            Assert.Equal("", Stored("SoftResetDateTime"));
            F = new TFormMain();
            Assert.False(Field<Timer>(F, "TimerReset").Enabled);
            Assert.False(Field<Button>(F, "BtnRemove").Enabled);
            F.Dispose();
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(-24 * 60 + 1, 2)]
        [InlineData(-2 * 24 * 60 - 60, 3)]
        public void CountdownBooksTheNextDayAndResets(int LateMinutes, int Days)
        {
            DateTime Booking = Now().AddMinutes(LateMinutes);
            Store("SoftResetDateTime", Booking.ToString());
            Store("ScriptError", "1");
            TFormMain F = new TFormMain();
            // On the first tick the countdown shows 20 seconds, and a saved ScriptError of "1" is
            // reported as a timeout.
            Tick(F, 1);
            Assert.Equal("Resetting in 20 sec", Text(F, "LabelReset"));
            Assert.Equal("Timeout on last Script execution", Text(F, "LabelScriptProblem"));
            // That makes 20 ticks in all, which ends the countdown. The form books the next day,
            // clears ScriptError and closes.
            Tick(F, 19);
            Assert.True(F.IsDisposed);
            Assert.False(Field<Timer>(F, "TimerReset").Enabled);
            Assert.Equal(Booking.AddDays(Days).ToString(), Stored("SoftResetDateTime"));
            Assert.Equal("0", Stored("ScriptError"));
        }

        [Fact]
        public void AClickStopsTheCountdown()
        {
            Store("SoftResetDateTime", DateTime.Now.AddHours(1).ToString());
            TFormMain F = new TFormMain();
            F.Show();
            Assert.True(Field<Label>(F, "LabelStop").Visible);
            // A click on the form itself, not on a button, stops the countdown.
            Click(F);
            Assert.False(Field<Timer>(F, "TimerReset").Enabled);
            Assert.False(Field<Label>(F, "LabelStop").Visible);
            F.Dispose();
        }

        [Fact]
        public void RunScriptSavesItsErrorForTheNextCountdown()
        {
            // With RunScript on, the script that cannot start is run when the countdown ends. It
            // saves ScriptError "2", which the next start reports as an error.
            Store("ScriptPath", Script("broken.sh", "exit 0", false));
            Store("RunScript", "1");
            Store("SoftResetDateTime", Now().ToString());
            Tick(new TFormMain(), 20);
            Assert.Equal("2", Stored("ScriptError"));
            TFormMain F = new TFormMain();
            Tick(F, 1);
            Assert.Equal("Error on last Script execution", Text(F, "LabelScriptProblem"));
            F.Dispose();
        }

        private object[] RunScript(TimeSpan Timeout)
        {
            TFormMain F = new TFormMain();
            // Invoke writes the method's ref or out results back into this array. After the call,
            // Args[0] is true when the script could not start, Args[1] is true when it timed out,
            // and Args[2] holds the time it took instead of the timeout.
            object[] Args = { false, false, Timeout };
            typeof(TFormMain).GetMethod("DoRunScript", Private).Invoke(F, Args);
            F.Dispose();
            return Args;
        }

        [Fact]
        public void TestScriptReportsTheTimeItTook()
        {
            Store("ScriptPath", Script("ok.sh", "sleep 1", true));
            object[] Result = RunScript(TimeSpan.FromSeconds(10));
            Assert.False((bool)Result[0]);
            Assert.False((bool)Result[1]);
            // sleep 1 takes at least one second. The five-second upper bound leaves room for the
            // time a process takes to start.
            Assert.InRange(((TimeSpan)Result[2]).TotalSeconds, 1, 5);
        }

        [Fact]
        public void TestScriptKillsAScriptHostThatOutlastsTheTimeout()
        {
            string Pid = Path.Combine(Dir, "pid");
            // exec makes sleep keep the PID the script wrote. So the check on /proc shows whether
            // the host process itself was killed.
            Store("ScriptPath", Script("slow.sh", "echo $$ > " + Pid + "\nexec sleep 30", false));
            Store("ScriptAppPath", "/bin/sh");
            // The script's path goes into {0} with quotes. /bin/sh runs the file even though it is
            // not executable.
            Store("ScriptAppArgs", "\"{0}\"");
            object[] Result = RunScript(TimeSpan.FromSeconds(1));
            Assert.False((bool)Result[0]);
            Assert.True((bool)Result[1]);
            Assert.False(Directory.Exists("/proc/" + File.ReadAllText(Pid).Trim()));
        }

        [Fact]
        public void TestScriptReportsAScriptThatCannotStart()
        {
            // With no host program set, the file is started directly and fails, because it is not
            // executable.
            Store("ScriptPath", Script("broken.sh", "exit 0", false));
            object[] Result = RunScript(TimeSpan.FromSeconds(10));
            Assert.True((bool)Result[0]);
        }

        [Fact]
        public void TheWakeTimeIsSixteenBytesOfLittleEndianFields()
        {
            byte[] Time = TSystemTime.ByteArrayFromDateTime(new DateTime(2000, 12, 31, 23, 58, 59, 500));
            // The fields are 2-byte little-endian words in the order year, month, day of week,
            // day, hour, minute, second and milliseconds. 2000 is 0x07D0, written D0 07. The test
            // expects the milliseconds word to be zero even though 500 ms is given.
            Assert.Equal(new byte[] { 0xD0, 7, 12, 0, 0, 0, 31, 0, 23, 0, 58, 0, 59, 0, 0, 0 }, Time);
        }
    }
}
