/*
 * Drives the CONEX-AGP main form, which runs X and Y on two separate controllers, against two
 * StandIn controllers. Start turns the log on and passes the caption and both instrument keys, the
 * first key taking X and the second Y. Main gets the MainControl of an axis, and Home clicks its
 * Initialize button and waits until the home search ends at 0. The profile lives in a per-user
 * Config folder and is named after the X key. It is kept across Start calls and deleted only in
 * Dispose, so a test can close the form and start it again on the same settings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGP;
using Pelrevan.Common.XmlViewer;
using Xunit;
using static Pelrevan.Tests.Ui;

namespace Pelrevan.Tests
{
    /// <summary>
    /// The CONEX-AGP program as Program starts it (log on, then caption and the two instrument
    /// keys), against two controller stand-ins: the first key drives X, the second Y.
    /// </summary>
    public class AgpProgramTests : IDisposable
    {
        /// <summary>
        /// A per-user folder under the Personal special folder; the profile, the Logs folder and
        /// diagnostics.log are looked for there.
        /// </summary>
        private static readonly string ConfigDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            "Pelrevan", "Piezo Motion Control", "Pelrevan CONEX-AGP Applet", "Config");
        private readonly StandIn m_x = new StandIn("agp");
        private readonly StandIn m_y = new StandIn("agp");
        private frmMain m_form;
        /// <summary>
        /// Kept so Dispose can delete the profile of the key that the last Start used.
        /// </summary>
        private string m_xKey;

        public void Dispose()
        {
            if (m_form != null)
            {
                m_form.Close();
                m_form.Dispose();
                // Deleted after Close, because closing the form writes the profile, as the restart
                // test shows.
                File.Delete(Profile(m_xKey));
            }
            m_x.Dispose();
            m_y.Dispose();
        }

        /// <summary>
        /// The per-instrument profile of a first key.
        /// </summary>
        private static string Profile(string key)
        {
            // Slashes in a port path become underscores, so the key /tmp/a gives
            // Configuration__tmp_a.xml.
            return Path.Combine(ConfigDir, "Configuration_" + key.Replace('/', '_') + ".xml");
        }

        private void Start(string xKey, string yKey)
        {
            // The profile is not deleted here, so positions and settings saved by a closed form
            // are there for the next Start.
            m_xKey = xKey;
            m_form = new frmMain();
            m_form.EnableLog(true);
            // InstrumentKey is named twice; keys pair with names by position, so xKey goes to X
            // and yKey to Y.
            m_form.StartApplet(new[] { "Caption", "InstrumentKey", "InstrumentKey" }, new[] { "CONEX-AGP", xKey, yKey });
            m_form.Show();
            Application.DoEvents();
        }

        private T Find<T>(string name, Control parent = null) where T : Control
        {
            return (T)(parent ?? m_form).Controls.Find(name, true)[0];
        }

        private void Click(string tab, string button, Control parent = null)
        {
            // The tab is selected before its button is clicked.
            Find<TabControl>("tabControl").SelectedTab = Find<TabPage>(tab);
            Find<Button>(button, parent).PerformClick();
        }

        private MainControl Main(string axis)
        {
            return Find<MainControl>("m_main" + axis);
        }

        /// <summary>
        /// Clicks Initialize on the axis tab and waits for the end of the home search.
        /// </summary>
        private MainControl Home(string axis)
        {
            MainControl main = Main(axis);
            // Initialize is looked up inside the axis control, because each MainControl has its
            // own.
            Click("tabPageMain" + axis, "buttonInitialize", main);
            // The home search is over once the device is ready and at exactly 0.
            Assert.True(Pump(() => main.Device.IsReady() && main.Device.CurrentPosition == 0));
            return main;
        }

        [Fact]
        public void StartLeavesBothNotReferencedInitializeHomesThemAndFilesAreWritten()
        {
            // Set a second early, so a write time rounded down to whole seconds still compares as
            // later.
            DateTime started = DateTime.Now.AddSeconds(-1);
            Start(m_x.Port, m_y.Port);
            foreach (string axis in new[] { "X", "Y" })
            {
                // Before homing, each axis is not referenced and reports 3.2.
                Assert.True(Pump(() => Main(axis).Device.IsNotReferenced() && Main(axis).Device.CurrentPosition == 3.2));
                Assert.Equal("Initialize", Find<Button>("buttonInitialize", Main(axis)).Text);
                Home(axis);
                // F6 turns the homed position into 0.000000.
                Assert.True(Pump(() => Find<TextBox>("textBoxPosition", Main(axis)).Text == 0.ToString("F6")));
            }
            // The Y device carries the second key.
            Assert.Equal(m_y.Port, Main("Y").Device.InstrumentKey);
            Assert.True(File.Exists(Profile(m_x.Port)));
            Assert.True(File.GetLastWriteTime(Path.Combine(ConfigDir, "diagnostics.log")) > started);
        }

        [Fact]
        public void MainLogsTheStartOfBothControllersAndShutsTheLogDown()
        {
            // Here Main takes the two ports as bare arguments, and the condition waits for any
            // status text.
            Form form = RunMain(typeof(frmMain), new[] { m_x.Port, m_y.Port }, f => f.Controls.Find("labelStatusBar", true)[0].Text != string.Empty);
            // Dispose deletes the profile only when m_form is set, and RunMain does not set it, so
            // the profile is deleted here.
            File.Delete(Profile(m_x.Port));
            Assert.Equal("CONEX-AGP", form.Text);
            string log = File.ReadAllText(Path.Combine(ConfigDir, "Logs", "CONEX-AGP.log"));
            Assert.Contains("Communication initialized.", log);
            // TrimEnd drops trailing line breaks, so the closing marker has to end the log.
            Assert.EndsWith("[Log CONEX-AGP closed]]></LogMessage>", log.TrimEnd());
        }

        [Fact]
        public void InitializeButtonDisablesEnablesAndStopsACycle()
        {
            Start(m_x.Port, m_y.Port);
            MainControl x = Home("X");
            Button button = Find<Button>("buttonInitialize", x);
            foreach (string text in new[] { "Disable", "Enable" })
            {
                Assert.True(Pump(() => button.Text == text));
                button.PerformClick();
            }
            Assert.True(Pump(() => button.Text == "Disable"));
            // Targets 10 and 0 for 100 cycles; the checks below show it was stopped during its
            // first loop, before reaching 10.
            Find<TextBox>("textBoxTarget1", x).Text = "10";
            Find<TextBox>("textBoxTarget2", x).Text = "0";
            Find<TextBox>("textBoxNbCycles", x).Text = "100";
            Button start = Find<Button>("buttonStartCycle", x);
            start.PerformClick();
            Assert.True(Pump(() => button.Text == "Stop"));
            button.PerformClick();
            // After Stop the device is ready, the button reads Disable again and Start cycle is
            // enabled.
            Assert.True(Pump(() => x.Device.IsReady() && button.Text == "Disable" && start.Enabled));
            Assert.InRange(x.Device.CurrentPosition, 0.1, 9);
            Assert.Equal("1", Find<TextBox>("textBoxCurrentLoop", x).Text);
        }

        [Fact]
        public void LimitBoxesTakeOnlyNumbersAndSetWritesBothLimits()
        {
            Start(m_x.Port, m_y.Port);
            MainControl y = Home("Y");
            KeyPressEventArgs letter = new KeyPressEventArgs('a'), minus = new KeyPressEventArgs('-');
            Raise(Find<TextBox>("textBoxMaxRun", y), "OnKeyPress", letter);
            Raise(Find<TextBox>("textBoxMinRun", y), "OnKeyPress", minus);
            // A letter is refused and a minus sign passes, as on the U axis of CONEX-AGAP.
            Assert.Equal(new[] { true, false }, new[] { letter.Handled, minus.Handled });

            // "-" is no number: not sent, kept, reported; the other box is still written and polling goes on.
            Find<TextBox>("textBoxMinRun", y).Text = "-";
            // An integer reads the same in any culture, so this text needs no culture formatting.
            Find<TextBox>("textBoxMaxRun", y).Text = "3";
            Find<Button>("buttonSetValues", y).PerformClick();
            Assert.Equal("-", Find<TextBox>("textBoxMinRun", y).Text);
            Assert.Contains(Find<ListBox>("listBoxStatus").Items.Cast<string>(), s => s.EndsWith("Error setting the minimum end of run."));
            // A move after the failed set shows that polling still runs.
            y.Device.MoveAbsolute(1);
            Assert.True(Pump(() => Find<TextBox>("textBoxPosition", y).Text == 1.ToString("F6") && y.Device.IsReady()));
            Find<TextBox>("textBoxMinRun", y).Text = (-0.5).ToString(CultureInfo.CurrentCulture);
            Find<Button>("buttonSetValues", y).PerformClick();
            // Four decimals: 3 becomes 3.0000.
            Assert.Equal(new[] { (-0.5).ToString("F4"), 3.ToString("F4") },
                new[] { Find<TextBox>("textBoxCurrMinLimit", y).Text, Find<TextBox>("textBoxCurrMaxLimit", y).Text });
            Assert.Equal(new[] { -0.5, 3 }, new[] { y.Device.GetLeftEndOfRun(), y.Device.GetRightEndOfRun() });
        }

        [Fact]
        public void MemorizedPositionGoesBackAndConfigurationSaveAppliesSettingsAndKeepsItOverARestart()
        {
            Start(m_x.Port, m_y.Port);
            MainControl x = Home("X"), y = Home("Y");
            x.Device.MoveAbsolute(1);
            y.Device.MoveAbsolute(-1);
            // Both axes must reach 1 and -1 before the position is memorized from the X tab.
            Assert.True(Pump(() => x.Device.CurrentPosition == 1 && y.Device.CurrentPosition == -1));
            Click("tabPageMainX", "buttonMemorizeCurrentPosition", x);
            x.Device.MoveAbsolute(2);
            y.Device.MoveAbsolute(2);
            Assert.True(Pump(() => x.Device.CurrentPosition == 2 && y.Device.CurrentPosition == 2));
            // memorizePositionListBox3 shows the positions memorized from the X tab.
            MemorizePositionListBox list = Find<MemorizePositionListBox>("memorizePositionListBox3");
            // GoTo uses the selected entry, and index 0 is P1.
            list.SelectedIndex = 0;
            Find<Button>("buttonGoTo", list).PerformClick();
            // GoTo moves both axes back to the memorized pair.
            Assert.True(Pump(() => x.Device.CurrentPosition == 1 && y.Device.CurrentPosition == -1));

            XmlGrid grid = Find<Panel>("panelSetUp").Controls.OfType<XmlGrid>().Single();
            grid.XmlGridDocument.RootNode.XmlNode["InstrumentInformation"]["NbDigits"].InnerText = "3";
            Click("tabPageSetUp", "buttonSetupSave");
            // Save applies NbDigits 3, so the Y box shows -1 with three decimals, e.g. -1.000.
            Assert.True(Pump(() => Find<TextBox>("textBoxPosition", y).Text == (-1).ToString("F3")));
            // Saving the configuration keeps the one memorized position.
            Assert.Single(Find<ComboBox>("comboBoxPositions", list).Items.Cast<object>());
            // A single entry in the X key's profile holds both axes.
            Assert.Contains("Positions=\"P1=1; -1\"", File.ReadAllText(Profile(m_x.Port)));

            Click("tabPageMainX", "buttonMemorizeCurrentPosition", x);
            // The form is closed with P2 memorized, and after the new Start both entries are
            // listed.
            m_form.Close();
            // The same keys, so the profile saved under the X key is found again.
            Start(m_x.Port, m_y.Port);
            list = Find<MemorizePositionListBox>("memorizePositionListBox3");
            // Each entry is listed as its name with the X and Y values in parentheses.
            Assert.Equal(new[] { "P1 (1; -1)", "P2 (1; -1)" }, Find<ComboBox>("comboBoxPositions", list).Items.Cast<object>().Select(p => p.ToString()));
            Click("tabPageMainX", "buttonMemorizeCurrentPosition", Main("X"));
            m_form.Close();
            // P3 follows the two reloaded entries; its values are left unchecked, as the axes were
            // not homed after the restart.
            Assert.Contains("Positions=\"P1=1; -1|P2=1; -1|P3=", File.ReadAllText(Profile(m_x.Port)));
        }

        [Fact]
        public void TrackingAreaMovesBothAxes()
        {
            Start(m_x.Port, m_y.Port);
            // Both tracking action buttons are clicked before the area is used.
            foreach (string button in new[] { "buttonActionX_Tracking", "buttonActionY_Tracking" })
            {
                Click("tabPageTracking", button);
            }
            Assert.True(Pump(() => Main("X").Device.IsReady() && Main("Y").Device.IsReady()));
            Control area = Find<Control>("m_trackingControl");
            // A left click at (100, 100), then a move with no button to (150, 50), must take both
            // axes above 0.
            Raise(area, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
            Raise(area, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 150, 50, 0));
            Assert.True(Pump(() => Main("X").Device.CurrentPosition > 0 && Main("Y").Device.CurrentPosition > 0));
        }

        [Fact]
        public void DiagnosticsSendsToEachAxisRecallsHistoryAndRunsTheCommandFile()
        {
            Start(m_x.Port, m_y.Port);
            TextBox command = Find<TextBox>("textBoxCommand");
            command.Text = "1TP";
            Click("tabPageDiagnostics", "buttonSendX");
            command.Text = "1TS";
            // The diagnostics tab is already selected, so the Y button is clicked directly.
            Find<Button>("buttonSendY").PerformClick();
            ListBox history = Find<ListBox>("listBoxCommandHistory");
            // History entries are prefixed with the axis they went to.
            Assert.Equal(new[] { "X:1TP", "Y:1TS" }, history.Items.Cast<string>());
            history.SelectedIndex = 0;
            Raise(history, "OnClick", EventArgs.Empty);
            // Recalling an entry drops its axis prefix.
            Assert.Equal("1TP", command.Text);

            string script = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(frmMain).Assembly.Location)), "Scripts1", "Example.txt");
            // The script runs on the Y device, and each response line carries an axis letter
            // before "<<".
            typeof(frmMain).GetMethod("ReadCommandFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_form, new object[] { script, Main("Y").Device });
            string response = Find<RichTextBox>("richTextBoxResponse").Text;
            foreach (string line in new[] { "X<<1TP3.2", "Y<<1TS00000A", "Y<<1VE CONEX-AGP", "Y<<1TP3.2" })
            {
                Assert.Contains(line, response);
            }
        }

        [Fact]
        public void AboutListsProgramAndBothControllers()
        {
            Start(m_x.Port, m_y.Port);
            string[] rows = Find<ListView>("listViewAbout").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
            Assert.Contains("Assembly=CONEX-AGP", rows);
            // Rows name their axis, as in "Controller version Y" and "Instrument key X".
            Assert.Contains("Controller version Y=CONEX-AGP 1.0.0", rows);
            Assert.Contains("Instrument key X=" + m_x.Port, rows);
            Assert.StartsWith("CONEX-AGP applet", Find<TextBox>("textBoxAboutHeader").Text);
        }

        [Fact]
        public void WrongPortsShowTheFailureAndLeaveConfigurationOpen()
        {
            Start("/tmp/conex-no-such-port", "/tmp/conex-no-such-port-2");
            Assert.Equal("Device registration failed.", Find<Label>("labelStatusBar").Text);
            // With both registrations failed, only the Configuration and About tabs are left.
            Assert.Equal(new[] { "Configuration", "About" }, Find<TabControl>("tabControl").TabPages.Cast<TabPage>().Select(t => t.Text));
            Assert.Same(Find<TabPage>("tabPageSetUp"), Find<TabControl>("tabControl").SelectedTab);
        }

        [Fact]
        public void SilentPortShowsTheFailureAndIsClosed()
        {
            using (StandIn silent = new StandIn("silent"))
            {
                // Only X is silent; Y uses a working StandIn.
                Start(silent.Port, m_y.Port);
                Assert.Contains(Find<ListBox>("listBoxStatus").Items.Cast<string>(), s => s.EndsWith(silent.Port + ") Communication initialization failed."));
                Assert.False(silent.IsOpenHere);
            }
        }

        [Fact]
        public void LostControllerStopsItsAxisOnlyAndTheProgramStaysUp()
        {
            Start(m_x.Port, m_y.Port);
            // The Y axis reporting not referenced shows its link was up before its StandIn is
            // disposed.
            Assert.True(Pump(() => Main("Y").Device.IsNotReferenced()));
            m_y.Dispose();
            Assert.True(Pump(() => Main("Y").Device.IsCommunicationStopped));
            Assert.True(Pump(() => Find<ListBox>("listBoxStatus").Items.Cast<string>().Any(s => s.EndsWith("Communication is stopped."))));
            // Only Y stops: the form stays shown and the X device is still open.
            Assert.True(m_form.Visible && Main("X").Device.IsOpened);
        }
    }
}
