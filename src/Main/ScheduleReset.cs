/*
 * A Windows CE form that schedules a daily device reset, stored in a CurrentUser registry key that
 * LoadSettings reads and StoreSettings writes. The constructor loads settings and fills the time
 * combos. If a stored reset date falls in the current year or later, it starts a one-second
 * countdown. When the countdown ends, TimerReset_Tick registers the form's own executable through
 * TNotify.RunAppAtTime for the next day, optionally runs a script with a timeout, saves state and
 * requests a reset power state. The combos pick a time, Activate registers it and Remove clears
 * the registration. TimerHelper.Create, in the second namespace, hands back the timer it is given.
 */
namespace Main
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Quavorix.WindowsCE;
    using Commons;

    public class TFormMain : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The POWER_* values are passed to SetSystemPowerState and the SND_* values are combined
        /// as flags for PlaySound.
        /// </summary>
        private const uint POWER_STATE_ON = 0x00010000;
        private const uint POWER_STATE_RESET = 0x00800000;
        private const uint POWER_FORCE = 0x00001000;
        private const uint SND_ASYNC = 0x00000001;
        private const uint SND_NOWAIT = 0x00002000;
        private const uint SND_FILENAME = 0x00020000;

        /// <summary>
        /// Order matters: ScheduledApp must be set before LoadSettings, which derives the default
        /// ScriptPath from it, and LoadSettings must run before the controls are set from the
        /// loaded fields.
        /// </summary>
        public TFormMain()
            : base()
        {

            Main.Units.Main.SetSystemPowerState(null, POWER_STATE_ON, POWER_FORCE);
            InitializeComponent();
            ScheduledApp = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
            LabelReset.Font = new Font("Tahoma", 18F, FontStyle.Regular);
            LabelDots.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            LabelScriptProblem.Font = new Font("Tahoma", 10F, FontStyle.Bold);
            // Twenty ticks of 1000 ms, so the label counts down from 20 to 1 before the reset
            // branch runs.
            CountDown = 20;
            LoadSettings();
            // The script controls work only if the script file exists. Otherwise RunScript is
            // forced off, and any later StoreSettings call writes that false value back to the
            // registry.
            if (System.IO.File.Exists(ScriptPath))
            {
                CheckRunScript.Enabled = true;
                CheckRunScript.Checked = RunScript;
                BtnRunScript.Enabled = true;
            }
            else
            {
                RunScript = false;
                CheckRunScript.Checked = false;
                CheckRunScript.Enabled = false;
                BtnRunScript.Enabled = false;
            }
            CheckSound.Checked = Sound;
            // The items are "0 " to "23 " and "0 " to "59 ", so each SelectedIndex equals the hour
            // or minute itself; ComboTime_Click relies on that and never parses the item text.
            int i = 0;
            do
            {
                ComboHour.Items.Add(i.ToString() + " ");
                i++;
            } while (i != 24);
            i = 0;
            do
            {
                ComboMinute.Items.Add(i.ToString() + " ");
                i++;
            } while (i != 60);
            ComboHour.SelectedIndex = ScheduleTime.Hour;
            ComboMinute.SelectedIndex = ScheduleTime.Minute;
            // The stored timeout is looked up by its text. For example, 30 seconds gives "30",
            // found at index 2. A value not in the list, such as 45, gives -1 and falls back to
            // the first item.
            i = ComboScriptTimeout.Items.IndexOf(System.Convert.ToString(ScriptTimeout.TotalSeconds));
            if (i >= 0)
            {
                ComboScriptTimeout.SelectedIndex = i;
            }
            else
            {
                ComboScriptTimeout.SelectedIndex = 0;
            }
            // A year before the current one is the "no schedule" marker; Remove and LoadSettings
            // use 2004-01-01 for it. Any other date starts the countdown as soon as the form is
            // built.
            if (ScheduleDate.Year < System.DateTime.Now.Year)
            {
                BtnActivate.Enabled = false;
                BtnRemove.Enabled = false;
                LabelNextReset.Text = "To scheduled a Reset set the time and click the Activate button";
                LabelStop.Visible = false;
            }
            else
            {
                BtnActivate.Enabled = false;
                BtnRemove.Enabled = true;
                LabelNextReset.Text = "\r\nScheduled reset: " + ScheduleDate.ToString();
                LabelStop.Visible = true;
                TimerReset.Enabled = true;
            }
            // These handlers are attached only after the initial SelectedIndex assignments, so
            // loading does not run ComboTime_Click, which would overwrite ScheduleDate and enable
            // Activate.
            ComboHour.SelectedValueChanged += new System.EventHandler(ComboTime_Click);
            ComboMinute.SelectedValueChanged += new System.EventHandler(ComboTime_Click);
        }

        private string ScheduledApp;
        /// <summary>
        /// Only Hour and Minute are used; they are saved as SoftResetTime.
        /// </summary>
        private DateTime ScheduleTime;
        /// <summary>
        /// Either the full instant of the next reset or the old-year marker.
        /// </summary>
        private DateTime ScheduleDate;
        private string SoundFilePath;
        private string ScriptAppPath;
        private string ScriptAppArgs;
        private string ScriptPath;
        private TimeSpan ScriptTimeout;
        private bool Sound;
        private bool RunScript;
        /// <summary>
        /// 0 means no problem, 1 means the last script timed out, and 2 means it failed to start or
        /// threw. The value is persisted so the next countdown can report it.
        /// </summary>
        private int ScriptError;
        private int CountDown;

        /// <summary>
        /// TimerReset ticks every 1000 ms into TimerReset_Tick. ComboScriptTimeout routes both its
        /// SelectedValueChanged and Click events to the same handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            BtnExit = new System.Windows.Forms.Button();
            BtnActivate = new System.Windows.Forms.Button();
            BtnRemove = new System.Windows.Forms.Button();
            LabelReset = new System.Windows.Forms.Label();
            TimerReset = TimerHelper.Create(new System.Windows.Forms.Timer(), components);
            ComboHour = new System.Windows.Forms.ComboBox();
            ComboMinute = new System.Windows.Forms.ComboBox();
            Label1 = new System.Windows.Forms.Label();
            LabelNextReset = new System.Windows.Forms.Label();
            LabelDots = new System.Windows.Forms.Label();
            CheckSound = new System.Windows.Forms.CheckBox();
            LabelStop = new System.Windows.Forms.Label();
            CheckRunScript = new System.Windows.Forms.CheckBox();
            BtnRunScript = new System.Windows.Forms.Button();
            Label2 = new System.Windows.Forms.Label();
            ComboScriptTimeout = new System.Windows.Forms.ComboBox();
            LabelScriptProblem = new System.Windows.Forms.Label();
            ControlHelper.SuspendLayout(this);
            // 
            // BtnExit
            // 
            this.BtnExit.Location = new System.Drawing.Point(8, 240);
            ControlHelper.set_Name(this .BtnExit, "BtnExit");
            this.BtnExit.Size = new System.Drawing.Size(92, 44);
            ControlHelper.set_TabIndex(this .BtnExit, 12);
            this.BtnExit.Text = "Cancel";
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // BtnActivate
            // 
            this.BtnActivate.Location = new System.Drawing.Point(8, 144);
            ControlHelper.set_Name(this .BtnActivate, "BtnActivate");
            this.BtnActivate.Size = new System.Drawing.Size(92, 44);
            ControlHelper.set_TabIndex(this .BtnActivate, 15);
            this.BtnActivate.Text = "Activate";
            this.BtnActivate.Click += new System.EventHandler(this.BtnActivate_Click);

            // 
            // BtnRemove
            // 
            this.BtnRemove.Location = new System.Drawing.Point(8, 192);
            ControlHelper.set_Name(this .BtnRemove, "BtnRemove");
            this.BtnRemove.Size = new System.Drawing.Size(92, 44);
            ControlHelper.set_TabIndex(this .BtnRemove, 16);
            this.BtnRemove.Text = "Remove";
            this.BtnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
            // 
            // LabelReset
            // 
            this.LabelReset.ForeColor = System.Drawing.Color.Red;
            this.LabelReset.Location = new System.Drawing.Point(7, 4);
            ControlHelper.set_Name(this .LabelReset, "LabelReset");
            this.LabelReset.Size = new System.Drawing.Size(220, 29);
            ControlHelper.set_TabIndex(this .LabelReset, 17);
            // 
            // TimerReset
            // 
            this.TimerReset.Interval = 1000;
            this.TimerReset.Tick += new System.EventHandler(this.TimerReset_Tick);
            // 
            // ComboHour
            // 
            this.ComboHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboHour.Location = new System.Drawing.Point(8, 104);
            ControlHelper.set_Name(this .ComboHour, "ComboHour");
            this.ComboHour.Size = new System.Drawing.Size(44, 21);
            ControlHelper.set_TabIndex(this .ComboHour, 18);
            // 
            // ComboMinute
            // 
            this.ComboMinute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboMinute.Location = new System.Drawing.Point(56, 104);
            ControlHelper.set_Name(this .ComboMinute, "ComboMinute");
            this.ComboMinute.Size = new System.Drawing.Size(44, 21);
            ControlHelper.set_TabIndex(this .ComboMinute, 19);
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(8, 86);
            ControlHelper.set_Name(this .Label1, "Label1");
            this.Label1.Size = new System.Drawing.Size(100, 16);
            ControlHelper.set_TabIndex(this .Label1, 20);
            this.Label1.Text = "Reset time";
            // 
            // LabelNextReset
            // 
            this.LabelNextReset.Location = new System.Drawing.Point(8, 53);
            ControlHelper.set_Name(this .LabelNextReset, "LabelNextReset");
            this.LabelNextReset.Size = new System.Drawing.Size(220, 28);
            ControlHelper.set_TabIndex(this .LabelNextReset, 21);
            this.LabelNextReset.Text = "Scheduled reset:   ";
            // 
            // LabelDots
            // 
            this.LabelDots.Location = new System.Drawing.Point(50, 102);
            ControlHelper.set_Name(this .LabelDots, "LabelDots");
            this.LabelDots.Size = new System.Drawing.Size(12, 20);
            ControlHelper.set_TabIndex(this .LabelDots, 22);
            this.LabelDots.Text = ":";
            // 
            // CheckSound
            // 
            this.CheckSound.Location = new System.Drawing.Point(112, 84);
            ControlHelper.set_Name(this .CheckSound, "CheckSound");
            this.CheckSound.Size = new System.Drawing.Size(104, 19);
            ControlHelper.set_TabIndex(this .CheckSound, 23);
            this.CheckSound.Text = "Warning Sound";
            this.CheckSound.Click += new System.EventHandler(this.CheckSound_Click);
            // 
            // LabelStop
            // 
            this.LabelStop.ForeColor = System.Drawing.Color.Red;
            this.LabelStop.Location = new System.Drawing.Point(8, 33);
            ControlHelper.set_Name(this .LabelStop, "LabelStop");
            this.LabelStop.Size = new System.Drawing.Size(220, 16);
            ControlHelper.set_TabIndex(this .LabelStop, 24);
            this.LabelStop.Text = "Click anywhere to stop the countdown";
            // 
            // CheckRunScript
            // 
            this.CheckRunScript.Location = new System.Drawing.Point(112, 104);
            ControlHelper.set_Name(this .CheckRunScript, "CheckRunScript");
            this.CheckRunScript.Size = new System.Drawing.Size(104, 19);
            ControlHelper.set_TabIndex(this .CheckRunScript, 25);
            this.CheckRunScript.Text = "Run Script";
            this.CheckRunScript.Click += new System.EventHandler(this.CheckRunScript_Click);
            // 
            // BtnRunScript
            // 
            this.BtnRunScript.Location = new System.Drawing.Point(112, 144);
            ControlHelper.set_Name(this .BtnRunScript, "BtnRunScript");
            this.BtnRunScript.Size = new System.Drawing.Size(76, 44);
            ControlHelper.set_TabIndex(this .BtnRunScript, 26);
            this.BtnRunScript.Text = "Test Script";
            this.BtnRunScript.Click += new System.EventHandler(this.BtnRunScript_Click);
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(112, 198);
            ControlHelper.set_Name(this .Label2, "Label2");
            this.Label2.Size = new System.Drawing.Size(114, 16);
            ControlHelper.set_TabIndex(this .Label2, 28);
            this.Label2.Text = "Script timeout (sec)";
            // 
            // ComboScriptTimeout
            // 
            ComboBox_ObjectCollectionHelper.AddRange(this .ComboScriptTimeout.Items, new Object[] {
            "10", 
            "20", 
            "30", 
            "40", 
            "50", 
            "60", 
            "90", 
            "120", 
            "150", 
            "180"}
            );
            this.ComboScriptTimeout.Location = new System.Drawing.Point(112, 216);
            ControlHelper.set_Name(this .ComboScriptTimeout, "ComboScriptTimeout");
            this.ComboScriptTimeout.Size = new System.Drawing.Size(66, 21);
            ControlHelper.set_TabIndex(this .ComboScriptTimeout, 27);
            this.ComboScriptTimeout.SelectedValueChanged += new System.EventHandler(this.ComboScriptTimeout_Click);
            this.ComboScriptTimeout.Click += new System.EventHandler(this.ComboScriptTimeout_Click);
            // 
            // LabelScriptProblem
            // 
            this.LabelScriptProblem.ForeColor = System.Drawing.Color.Red;
            this.LabelScriptProblem.Location = new System.Drawing.Point(112, 242);
            ControlHelper.set_Name(this .LabelScriptProblem, "LabelScriptProblem");
            this.LabelScriptProblem.Size = new System.Drawing.Size(109, 44);
            ControlHelper.set_TabIndex(this .LabelScriptProblem, 29);
            // 
            // TFormMain
            // 
            FormHelper.set_AutoScaleBaseSize(this , new System.Drawing.Size(5, 13));
            this.ClientSize = new System.Drawing.Size(232, 290);
            ControlHelper.set_Name(this , "TFormMain");
            this.ControlBox = false;
            this.Controls.Add(this.LabelScriptProblem);

            this.Controls.Add(this.Label2);
            this.Controls.Add(this.ComboScriptTimeout);
            this.Controls.Add(this.BtnRunScript);
            this.Controls.Add(this.CheckRunScript);
            this.Controls.Add(this.CheckSound);
            this.Controls.Add(this.LabelNextReset);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.ComboMinute);
            this.Controls.Add(this.ComboHour);
            this.Controls.Add(this.LabelReset);
            this.Controls.Add(this.BtnRemove);
            this.Controls.Add(this.BtnActivate);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.LabelDots);
            this.Controls.Add(this.LabelStop);
            this.MinimizeBox = false;
            this.Text = "Schedule Reset";
            this.Click += new System.EventHandler(this.TFormMain_Click);
            ControlHelper.ResumeLayout(this, false);
        }

        /// <summary>
        /// Clears any existing registration by passing MinValue, ignoring failure, then registers
        /// ScheduleDate and saves all settings. The form is disabled so no input is handled in
        /// between. On failure the form re-enables and stays open.
        /// </summary>
        private void BtnActivate_Click(System.Object sender, System.EventArgs e)
        {
            this.Enabled = false;
            try
            {
                TNotify.RunAppAtTime(this.ScheduledApp, System.DateTime.MinValue);
            }
            catch (System.Exception)
            {
            }
            Application.DoEvents();
            try
            {
                TNotify.RunAppAtTime(this.ScheduledApp, this.ScheduleDate);
                this.StoreSettings(true);
            }
            catch (System.Exception)
            {
                this.LabelStop.Text = "Error: unable to activate";
                // The form stays open, so the user sees the error.
                this.LabelStop.Visible = true;
                this.Enabled = true;
                return;
            }
            Application.DoEvents();
            // Mono closes no disabled form.
            this.Enabled = true;
            this.Close();
        }

        /// <summary>
        /// Sets the old-year marker, so StoreSettings writes an empty SoftResetDateTime.
        /// ScheduleTime keeps the combo hour and minute, so the chosen time is still saved.
        /// </summary>
        private void BtnRemove_Click(System.Object sender, System.EventArgs e)
        {
            this.Enabled = false;
            this.ScheduleDate = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
            this.ScheduleTime = new System.DateTime(this.ScheduleDate.Year, this.ScheduleDate.Month, this.ScheduleDate.Day, this.ComboHour.SelectedIndex, this.ComboMinute.SelectedIndex, 0);
            try
            {
                TNotify.RunAppAtTime(this.ScheduledApp, System.DateTime.MinValue);
                this.StoreSettings(true);
            }
            catch (System.Exception)
            {
                this.LabelStop.Text = "Error: unable to remove";
                // The form stays open, so the user sees the error.
                this.LabelStop.Visible = true;
                this.Enabled = true;
                return;
            }
            Application.DoEvents();
            // Mono closes no disabled form.
            this.Enabled = true;
            this.Close();
        }

        /// <summary>
        /// Saves only preferences (Full is false). Any combo change not activated is discarded,
        /// because ScheduleDate, ScheduleTime and ScriptError are not written.
        /// </summary>
        private void BtnExit_Click(System.Object sender, System.EventArgs e)
        {
            this.Enabled = false;
            this.StoreSettings(false);
            // Mono closes no disabled form.
            this.Enabled = true;
            this.Close();
        }

        /// <summary>
        /// The label shows CountDown before the decrement, so the first tick reads 20. The warning
        /// sound plays at 20, and again at 19 when the last script had a problem.
        /// </summary>
        private void TimerReset_Tick(System.Object sender, System.EventArgs e)
        {
            this.LabelReset.Text = System.String.Format("Resetting in {0} sec", this.CountDown);
            if (this.Sound && this.CountDown == 20)
                Main.Units.Main.PlaySound(this.SoundFilePath, System.IntPtr.Zero, SND_FILENAME | SND_NOWAIT | SND_ASYNC);
            // 2 shows the error text and 1 shows the timeout text. The label is set once, on the
            // first tick.
            if (this.ScriptError != 0)
            {
                if (this.CountDown == 20)
                {
                    this.LabelScriptProblem.Visible = true;
                    if (this.ScriptError > 1)
                        this.LabelScriptProblem.Text = "Error on last Script execution";
                    else
                        this.LabelScriptProblem.Text = "Timeout on last Script execution";
                }
                else
                    if (this.CountDown == 19 && this.Sound)
                        Main.Units.Main.PlaySound(this.SoundFilePath, System.IntPtr.Zero, SND_FILENAME | SND_NOWAIT | SND_ASYNC);
            }
            else
                this.LabelScriptProblem.Visible = false;
            this.CountDown--;
            if (this.CountDown <= 0)
            {
                // The timer is stopped first, so no further tick runs during the DoEvents calls or
                // the script run below.
                this.TimerReset.Enabled = false;
                // Cleared so the stored value reflects only the script run that follows.
                this.ScriptError = 0;
                // The old-year marker is replaced by the current time, so the next reset lands one
                // day from now.
                if (this.ScheduleDate.Year < System.DateTime.Now.Year)
                    this.ScheduleDate = System.DateTime.Now;
                this.ScheduleDate = this.ScheduleDate.AddDays(1);
                // The first AddDays(1) moves from today's slot to tomorrow's. If the device was
                // off long enough that the result is still in the past or under two minutes away,
                // days are added until it is not. For example, a run that is two days late lands
                // one day ahead, not in the past.
                while (this.ScheduleDate < System.DateTime.Now || this.ScheduleDate - System.DateTime.Now < System.TimeSpan.FromMinutes(2))
                    this.ScheduleDate = this.ScheduleDate.AddDays(1);
                Application.DoEvents();
                try
                {
                    // Failure here is ignored, so the reset still happens even if the next run
                    // could not be registered.
                    TNotify.RunAppAtTime(this.ScheduledApp, this.ScheduleDate);
                }
                catch (System.Exception)
                {
                }
                Application.DoEvents();
                // The script runs after the next run is registered. Its outcome is stored so the
                // next countdown can display it.
                if (this.RunScript)
                {
                    System.TimeSpan timeout = this.ScriptTimeout;
                    bool error;
                    bool timedOut;
                    this.DoRunScript(out error, out timedOut, ref timeout);
                    if (error)
                        this.ScriptError = 2;
                    else
                        if (timedOut)
                            this.ScriptError = 1;
                }
                // Settings are saved before the reset request so the new date and the script
                // result are persisted.
                this.StoreSettings(true);
                Main.Units.Main.SetSystemPowerState(null, POWER_STATE_RESET, 0);
                this.Close();
            }
        }

        /// <summary>
        /// Clicking the form background only stops this countdown. The stored schedule and the
        /// registration stay as they are.
        /// </summary>
        private void TFormMain_Click(System.Object sender, System.EventArgs e)
        {
            this.TimerReset.Enabled = false;
            this.LabelStop.Visible = false;
            this.LabelReset.Text = "";
        }

        /// <summary>
        /// Builds today's date at the chosen hour and minute and moves it one day ahead if it is
        /// past or under two minutes away. For example, at 10:00 a choice of 9:30 or 10:01 gives
        /// tomorrow, while 10:05 stays today. This is the only place Activate is enabled.
        /// </summary>
        private void ComboTime_Click(System.Object sender, System.EventArgs e)
        {
            this.ScheduleDate = System.DateTime.Now;
            this.ScheduleTime = new System.DateTime(this.ScheduleDate.Year, this.ScheduleDate.Month, this.ScheduleDate.Day, this.ComboHour.SelectedIndex, this.ComboMinute.SelectedIndex, 0);
            this.ScheduleDate = new System.DateTime(this.ScheduleDate.Year, this.ScheduleDate.Month, this.ScheduleDate.Day, this.ScheduleTime.Hour, this.ScheduleTime.Minute, 0);
            if (this.ScheduleDate < System.DateTime.Now || this.ScheduleDate - System.DateTime.Now < System.TimeSpan.FromMinutes(2))
                this.ScheduleDate = this.ScheduleDate.AddDays(1);
            this.BtnActivate.Enabled = true;
            this.LabelNextReset.Text = "\r\nScheduled reset: " + this.ScheduleDate.ToString();
        }

        private void CheckSound_Click(System.Object sender, System.EventArgs e)
        {
            this.Sound = this.CheckSound.Checked;
        }

        private void CheckRunScript_Click(System.Object sender, System.EventArgs e)
        {
            this.RunScript = this.CheckRunScript.Checked;
        }

        /// <summary>
        /// Runs the script with the current timeout. The ref argument comes back as elapsed time,
        /// which the success message shows in seconds.
        /// </summary>
        private void BtnRunScript_Click(System.Object sender, System.EventArgs e)
        {
            this.Enabled = false;
            System.TimeSpan time = this.ScriptTimeout;
            bool error;
            bool timedOut;
            this.DoRunScript(out error, out timedOut, ref time);
            if (error)
                System.Windows.Forms.MessageBox.Show("Script execution error", this.Text);
            else
                if (timedOut)
                    System.Windows.Forms.MessageBox.Show("Script execution timeout", this.Text);
                else
                    System.Windows.Forms.MessageBox.Show(System.String.Format("Script completed in {0} sec", time.TotalSeconds), this.Text);
            this.Enabled = true;
        }

        /// <summary>
        /// The items are strings, so the selected text is parsed as seconds. With no selection the
        /// cast gives null and Convert.ToInt32 returns 0.
        /// </summary>
        private void ComboScriptTimeout_Click(System.Object sender, System.EventArgs e)
        {
            System.String st = this.ComboScriptTimeout.SelectedItem as System.String;
            this.ScriptTimeout = TimeSpan.FromSeconds(System.Convert.ToInt32(st));
        }

        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        private System.Windows.Forms.Button BtnExit;
        private System.Windows.Forms.Button BtnActivate;
        private System.Windows.Forms.Button BtnRemove;
        private System.Windows.Forms.Label LabelReset;
        private System.Windows.Forms.Timer TimerReset;

        private System.Windows.Forms.ComboBox ComboHour;
        private System.Windows.Forms.ComboBox ComboMinute;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label LabelNextReset;
        private System.Windows.Forms.Label LabelDots;
        private System.Windows.Forms.CheckBox CheckSound;
        private System.Windows.Forms.Label LabelStop;
        private System.Windows.Forms.CheckBox CheckRunScript;
        private System.Windows.Forms.Button BtnRunScript;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.ComboBox ComboScriptTimeout;
        private System.Windows.Forms.Label LabelScriptProblem;

        /// <summary>
        /// Each value falls back to the default given when absent. The key is freed before parsing,
        /// so the split and date conversions below use values already read.
        /// </summary>
        private void LoadSettings()
        {
            TRegistryKey Registry = TRegistry.CurrentUser().CreateSubKey("Software\\\\ScheduleReset", false);
            System.String[] sts;
            System.String std;
            try
            {
                this.SoundFilePath = System.Convert.ToString(Registry.GetValue("SoundFilePath", "\\Windows\\Voicbeep.wav"));
                this.Sound = System.Convert.ToUInt32(Registry.GetValue("Sound", 1u)) != 0;
                this.RunScript = System.Convert.ToUInt32(Registry.GetValue("RunScript", 0u)) != 0;
                this.ScriptPath = System.Convert.ToString(Registry.GetValue("ScriptPath", ""));
                this.ScriptAppPath = System.Convert.ToString(Registry.GetValue("ScriptAppPath", ""));
                this.ScriptAppArgs = System.Convert.ToString(Registry.GetValue("ScriptAppArgs", ""));
                this.ScriptTimeout = System.TimeSpan.FromSeconds(System.Convert.ToInt32(Registry.GetValue("ScriptTimeout", 30u)));
                this.ScriptError = (int)System.Convert.ToUInt32(Registry.GetValue("ScriptError", 0u));
                // Stored as "hour:minute" by StoreSettings, for example "7:5". The default "0:0"
                // gives midnight.
                sts = System.Convert.ToString(Registry.GetValue("SoftResetTime", "0:0")).Split(':');
                std = System.Convert.ToString(Registry.GetValue("SoftResetDateTime", ""));
            }
            finally
            {
                Registry.Free();
            }
            // With no stored path, the script is expected beside the executable with the .ns
            // extension.
            if (System.String.IsNullOrEmpty(this.ScriptPath))
                this.ScriptPath = System.IO.Path.ChangeExtension(this.ScheduledApp, ".ns");
            this.ScheduleTime = System.DateTime.Now;
            this.ScheduleTime = new System.DateTime(this.ScheduleTime.Year, this.ScheduleTime.Month, this.ScheduleTime.Day, System.Convert.ToInt32(sts[0]), System.Convert.ToInt32(sts[1]), 0);
            // StoreSettings writes the date with ToString, and it is read back with
            // Convert.ToDateTime; both use the current culture, so the round trip depends on it
            // staying the same.
            if (!System.String.IsNullOrEmpty(std))
                this.ScheduleDate = System.Convert.ToDateTime(std);
            else
                this.ScheduleDate = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
        }

        /// <summary>
        /// With Full false only preferences are written. With Full true the schedule and the script
        /// result are written too.
        /// </summary>
        private void StoreSettings(bool Full)
        {
            TRegistryKey Registry = TRegistry.CurrentUser().CreateSubKey("Software\\\\ScheduleReset", false);
            try
            {
                Registry.SetValue("ScriptPath", this.ScriptPath);
                Registry.SetValue("ScriptTimeout", System.Convert.ToUInt32(this.ScriptTimeout.TotalSeconds));
                Registry.SetValue("Sound", (uint)(this.Sound ? 1 : 0));
                Registry.SetValue("RunScript", (uint)(this.RunScript ? 1 : 0));
                if (Full)
                {
                    Registry.SetValue("ScriptError", (uint)this.ScriptError);
                    Registry.SetValue("SoftResetTime", System.String.Format("{0}:{1}", this.ScheduleTime.Hour, this.ScheduleTime.Minute));
                    // The old-year marker is saved as an empty string, which LoadSettings turns
                    // back into the marker.
                    if (this.ScheduleDate.Year < System.DateTime.Now.Year)
                        Registry.SetValue("SoftResetDateTime", "");
                    else
                        Registry.SetValue("SoftResetDateTime", this.ScheduleDate.ToString());
                }
            }
            finally
            {
                Registry.Free();
            }
        }

        /// <summary>
        /// ExecutionTime carries the timeout in and the elapsed wall-clock time out. Error is set
        /// when Start returns false or anything throws. Timeout is set when WaitForExit expires,
        /// after which Kill is attempted and its failure ignored.
        /// </summary>
        private void DoRunScript(out bool Error, out bool Timeout, ref System.TimeSpan ExecutionTime)
        {
            Timeout = false;
            TProcess ps = new TProcess();
            try
            {
                Commons.TProcessStartInfo psi = ps.StartInfo;
                // With a helper app, ScriptAppArgs is a format string whose {0} receives the
                // script path. For example, "/run {0}" with \a.ns gives "/run \a.ns". Otherwise
                // the script itself is opened through the shell, its path quoted.
                if (!System.String.IsNullOrEmpty(this.ScriptAppPath))
                {
                    psi.UseShellExecute = false;
                    psi.FileName = this.ScriptAppPath;
                    psi.Arguments = System.String.Format(this.ScriptAppArgs, this.ScriptPath);
                }
                else
                {
                    psi.UseShellExecute = true;
                    psi.FileName = "\"" + this.ScriptPath + "\"";
                    psi.Arguments = "";
                }
                psi.WindowStyle = Commons.TProcessWindowStyle.Normal;
                System.DateTime start = System.DateTime.Now;
                try
                {
                    Error = !ps.Start();
                    if (!Error)
                    {
                        Timeout = !ps.WaitForExit(System.Convert.ToInt32(ExecutionTime.TotalMilliseconds));
                        if (Timeout)
                        {
                            try
                            {
                                ps.Kill();
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    Error = true;
                }
                // Measured even after a failure or timeout, so the caller always gets a duration.
                ExecutionTime = System.DateTime.Now - start;
            }
            finally
            {
                ps.Free();
            }
        }
    }

}

namespace Quavorix.WindowsCE
{

    using System;
    using System.ComponentModel;

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    [System.CLSCompliantAttribute(false)]
    public class TimerHelper
    {
        /// <summary>
        /// Returns the timer it is given. InitializeComponent uses the result as TimerReset.
        /// </summary>
        public static System.Windows.Forms.Timer Create(System.Windows.Forms.Timer Self, System.ComponentModel.IContainer container)
        {
            return Self;
        }
    }

}
