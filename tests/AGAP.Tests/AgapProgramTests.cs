/*
 * Drives the CONEX-AGAP main form end to end against a StandIn controller on a port, with one test
 * per feature: startup and shutdown through Main, position polling, the Initialize button,
 * end-of-run limits, memorized positions and configuration save, status layout, diagnostics, jog
 * threads, About and the failure paths. Each test calls Start, which deletes the applet's profile
 * in the Config folder two levels above the assembly and shows a new frmMain whose instrument key
 * is the StandIn's port. Controls are reached by name through Find, and U gives the MainControl of
 * the U axis, whose Device serves both axes. Dispose closes the form before the StandIn goes away.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.Common.Logging;
using Pelrevan.Common.XmlViewer;
using Xunit;
using static Pelrevan.Tests.Ui;

namespace Pelrevan.Tests
{
    /// <summary>
    /// The CONEX-AGAP program as Program starts it (instrument key and caption handed to
    /// StartApplet, then shown), against the controller stand-in.
    /// </summary>
    public class AgapProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so each test gets its own StandIn and no
        /// controller state carries over.
        /// </summary>
        private readonly StandIn m_standIn = new StandIn("agap");
        /// <summary>
        /// Stays null in the Main test, which shows its form through RunMain, so Dispose checks it.
        /// </summary>
        private frmMain m_form;

        public void Dispose()
        {
            if (m_form != null)
            {
                m_form.Close();
                m_form.Dispose();
            }
            m_standIn.Dispose();
        }

        /// <summary>
        /// The per-applet copy of the shipped configuration, made again on each start.
        /// </summary>
        private static string Profile
        {
            // The two GetDirectoryName calls climb from the assembly file to the folder above its
            // own: an assembly at /app/bin/a.dll gives /app/Config/Configuration_CONEX-AGAP.xml.
            get { return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(frmMain).Assembly.Location)), "Config", "Configuration_CONEX-AGAP.xml"); }
        }

        private void Start(string key)
        {
            // File.Delete does nothing when the file is absent, so every test starts without a
            // profile saved by an earlier one.
            File.Delete(Profile);
            m_form = new frmMain();
            // Names and values are paired by position, so InstrumentKey takes the port and Caption
            // the window text.
            m_form.StartApplet(new[] { "InstrumentKey", "Caption" }, new[] { key, "CONEX-AGAP" });
            m_form.Show();
            // Runs the pending window messages once, so the shown form has handled its first
            // events before the test looks at it.
            Application.DoEvents();
        }

        private T Find<T>(string name, Control parent = null) where T : Control
        {
            // Searches all nested controls and takes the first match, and an absent name throws on
            // [0]; a name found on several axis controls therefore needs the parent that holds the
            // right one.
            return (T)(parent ?? m_form).Controls.Find(name, true)[0];
        }

        private MainControl U
        {
            get { return Find<MainControl>("m_mainU"); }
        }

        /// <summary>
        /// Moves both axes and waits until the controller reports them there.
        /// </summary>
        private DeviceInterface MoveTo(double u, double v)
        {
            DeviceInterface device = U.Device;
            // The move is sent only once the device reports ready.
            Assert.True(Pump(() => device.IsReady()));
            device.U.MoveAbsolute(u);
            device.V.MoveAbsolute(v);
            // The doubles are compared exactly, so the reported positions must equal the values
            // sent, here 0.25 and -0.5.
            Assert.True(Pump(() => device.U.CurrentPosition == u && device.V.CurrentPosition == v));
            return device;
        }

        [Fact]
        public void MainHandsKeyAndCaptionToTheFormRunsItAndShutsTheLogDown()
        {
            // Main is given its arguments as name=value pairs, not as the two arrays that Start
            // passes.
            string[] args = { "InstrumentKey=" + m_standIn.Port, "Caption=CONEX-AGAP" };
            // READY in the status bar marks the point where start-up has finished and the form can
            // be checked.
            Form form = RunMain(typeof(frmMain), args, f => f.Controls.Find("labelStatusBar", true)[0].Text == "READY");
            Assert.Equal("CONEX-AGAP", form.Text);
            string log = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(frmMain).Assembly.Location)), "Logs", "CONEX-AGAP.log");
            // TrimEnd drops trailing line breaks, so the closing marker has to be the last text in
            // the log.
            Assert.EndsWith("[Log CONEX-AGAP closed]]></LogMessage>", File.ReadAllText(log).TrimEnd());
        }

        [Fact]
        public void StartPollsBothAxesIntoMainTabsAndMirrors()
        {
            Start(m_standIn.Port);
            Assert.Same(Find<TabPage>("tabPageMainX"), Find<TabControl>("tabControl").SelectedTab);
            MoveTo(0.25, -0.5);
            // The U axis fills its own position box and both X boxes; the V axis fills both Y
            // boxes.
            string[] boxes = { "textBoxPosition", "textBoxPositionX", "textBoxPositionX_Joystick", "textBoxPositionY", "textBoxPositionY_Joystick" };
            // F6 gives six decimals in the current culture, e.g. 0.25 becomes 0.250000.
            string u = 0.25.ToString("F6"), v = (-0.5).ToString("F6");
            string[] expected = { u, u, u, v, v };
            // Only textBoxPosition is searched inside U, because each MainControl has one; the X
            // and Y boxes occur once in the form.
            Assert.True(Pump(() => boxes.Select(b => Find<TextBox>(b, b == "textBoxPosition" ? U : null).Text).SequenceEqual(expected)));
            // The V axis control shows -0.5 in its own position box.
            Assert.Equal(v, Find<TextBox>("textBoxPosition", Find<MainControl>("m_mainV")).Text);
        }

        [Fact]
        public void InitializeButtonDisablesEnablesAndStopsAMove()
        {
            Start(m_standIn.Port);
            Button button = Find<Button>("buttonInitialize", U);
            // The caption alternates: a click on Disable makes it Enable, and a click on Enable
            // makes it Disable again.
            foreach (string text in new[] { "Disable", "Enable" })
            {
                Assert.True(Pump(() => button.Text == text));
                button.PerformClick();
            }
            Assert.True(Pump(() => button.Text == "Disable"));
            // The move goes to the device directly, not through the form, so the button has to
            // pick it up from polling.
            U.Device.U.MoveAbsolute(0.7);
            Assert.True(Pump(() => button.Text == "Stop"));
            button.PerformClick();
            Assert.True(Pump(() => U.Device.IsReady() && button.Text == "Disable"));
            // The range shows the move had begun and was cut off short of its 0.7 target.
            Assert.InRange(U.Device.U.CurrentPosition, 0.01, 0.65);
        }

        [Fact]
        public void LimitBoxesTakeOnlyNumbersAndSetWritesBothLimits()
        {
            Start(m_standIn.Port);
            // A letter is refused by setting Handled, while a minus sign passes since limits can
            // be negative.
            KeyPressEventArgs letter = new KeyPressEventArgs('a'), minus = new KeyPressEventArgs('-');
            Raise(Find<TextBox>("textBoxMinRun", U), "OnKeyPress", letter);
            Raise(Find<TextBox>("textBoxMaxRun", U), "OnKeyPress", minus);
            // The same argument objects were handed to Raise, so their Handled flags can be read
            // here.
            Assert.Equal(new[] { true, false }, new[] { letter.Handled, minus.Handled });

            // "-" is no number: not sent, kept, reported; the other box is still written and polling goes on.
            Assert.True(Pump(() => U.Device.IsReady()));
            Find<TextBox>("textBoxMinRun", U).Text = "-";
            // The number is written in the culture the test runs in, so its decimal separator
            // matches that culture.
            Find<TextBox>("textBoxMaxRun", U).Text = 0.6.ToString(CultureInfo.CurrentCulture);
            Find<Button>("buttonSetValues", U).PerformClick();
            Assert.Equal("-", Find<TextBox>("textBoxMinRun", U).Text);
            Assert.Contains(Find<ListBox>("listBoxStatus").Items.Cast<string>(), s => s.EndsWith("Error setting the minimum end of run."));
            U.Device.U.MoveAbsolute(0.25);
            // A new position arriving after the failed set shows that polling still runs.
            Assert.True(Pump(() => Find<TextBox>("textBoxPosition", U).Text == 0.25.ToString("F6") && U.Device.IsReady()));
            // A valid minimum this time, while the maximum box still holds 0.6.
            Find<TextBox>("textBoxMinRun", U).Text = (-0.5).ToString(CultureInfo.CurrentCulture);
            Find<Button>("buttonSetValues", U).PerformClick();
            // Current limits are shown with four decimals, e.g. -0.5000 and 0.6000.
            Assert.Equal(new[] { (-0.5).ToString("F4"), 0.6.ToString("F4") },
                new[] { Find<TextBox>("textBoxCurrMinLimit", U).Text, Find<TextBox>("textBoxCurrMaxLimit", U).Text });
            Assert.Equal(new[] { -0.5, 0.6 }, new[] { U.Device.U.GetLeftEndOfRun(), U.Device.U.GetRightEndOfRun() });
        }

        [Fact]
        public void WithAReferencePositionLimitsSetReadBackAsTypedAndAnAbsoluteMoveEndsAtItsTarget()
        {
            Start(m_standIn.Port);
            AxisInterface axis = U.Device.U;
            Assert.True(Pump(() => U.Device.IsReady()));
            axis.ReferencePosition = 0.25;
            Find<TextBox>("textBoxMinRun", U).Text = (-0.5).ToString(CultureInfo.CurrentCulture);
            Find<TextBox>("textBoxMaxRun", U).Text = 0.5.ToString(CultureInfo.CurrentCulture);
            Find<Button>("buttonSetValues", U).PerformClick();
            // The limits read back equal the typed values and are not shifted by the 0.25
            // reference position.
            Assert.Equal(new[] { -0.5, 0.5 }, new[] { axis.GetLeftEndOfRun(), axis.GetRightEndOfRun() });
            axis.MoveAbsolute(0.25);
            // The move to 0.25, the reference position itself, must end exactly there.
            Assert.True(Pump(() => axis.CurrentPosition == 0.25 && U.Device.IsReady()));
        }

        [Fact]
        public void MemorizedPositionIsListedOnEveryTabAndConfigurationSaveAppliesAndKeepsSettings()
        {
            Start(m_standIn.Port);
            DeviceInterface device = MoveTo(0.25, -0.5);
            Find<Button>("buttonMemorizeCurrentPosition", U).PerformClick();
            // memorizePositionListBox4 sits on another tab; its single item shows that one click
            // on memorize reaches that list too.
            Assert.Single(Find<ComboBox>("comboBoxPositions", Find<MemorizePositionListBox>("memorizePositionListBox4")).Items.Cast<object>());

            XmlGrid grid = Find<Panel>("panelSetUp").Controls.OfType<XmlGrid>().Single();
            // The grid's XML is edited in place, and the save button then applies what the grid
            // holds.
            grid.XmlGridDocument.RootNode.XmlNode["InstrumentInformation"]["NbDigits"].InnerText = "3";
            grid.XmlGridDocument.RootNode.XmlNode["LoggingConfiguration"]["Level"].InnerText = "Warning";
            Find<TabControl>("tabControl").SelectedTab = Find<TabPage>("tabPageSetUp");
            Find<Button>("buttonSetupSave").PerformClick();
            // Saving applies the new logging level to the running log at once.
            Assert.Equal(Log.LOG_LEVEL_WARNING, m_form.ConexLog.LoggingLevel);
            device.U.MoveAbsolute(0.3);
            // With NbDigits at 3 the X box shows three decimals, e.g. 0.300.
            Assert.True(Pump(() => Find<TextBox>("textBoxPositionX").Text == 0.3.ToString("F3")));
            string saved = File.ReadAllText(Profile);
            Assert.Contains("<NbDigits>3</NbDigits>", saved);
            // The memorized position is stored as P1 with its U and V values joined by "; ".
            Assert.Contains("Positions=\"P1=0.25; -0.5\"", saved);
        }

        [Fact]
        public void HidingStatusBoxOrBarKeepsTheTabsAndShowingRestoresTheLayout()
        {
            Start(m_standIn.Port);
            Control tabs = Find<TabControl>("tabControl"), box = Find<ListBox>("listBoxStatus"), bar = Find<Label>("labelStatusBar");
            // Bounds of the tabs, the status box and the status bar, in that order, so start[0],
            // start[1] and start[2] match them.
            Func<Rectangle[]> layout = () => new[] { tabs.Bounds, box.Bounds, bar.Bounds };
            Rectangle[] start = layout();
            ToolStripItemCollection items = m_form.ContextMenuStrip.Items;
            items["MenuItemHideStatusBox"].PerformClick();
            Assert.Equal(start[0], tabs.Bounds);
            // Hiding the box moves the bar up by the box height: a bar at top 500 under a box 80
            // high goes to 420.
            Assert.Equal(start[2].Top - start[1].Height, bar.Top);
            items["MenuItemHideStatusBox"].PerformClick();
            Assert.Equal(start, layout());
            items["MenuItemHideStatusBar"].PerformClick();
            // Hiding the bar leaves the tabs and the box where they were.
            Assert.Equal(new[] { start[0], start[1] }, new[] { tabs.Bounds, box.Bounds });
            items["MenuItemHideStatusBar"].PerformClick();
            Assert.Equal(start, layout());
        }

        [Fact]
        public void DiagnosticsSendsRecallsHistoryAndRunsTheCommandFile()
        {
            Start(m_standIn.Port);
            Find<TabControl>("tabControl").SelectedTab = Find<TabPage>("tabPageDiagnostics");
            TextBox command = Find<TextBox>("textBoxCommand");
            command.Text = "1SLU?";
            Find<Button>("buttonSend").PerformClick();
            ListBox history = Find<ListBox>("listBoxCommandHistory");
            history.SelectedIndex = 0;
            // With the first entry selected, the click copies that entry back into the command
            // box.
            Raise(history, "OnClick", EventArgs.Empty);
            Assert.Equal("1SLU?", command.Text);

            string script = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(typeof(frmMain).Assembly.Location)), "Scripts1", "Example.txt");
            // ReadCommandFile is private, so it is invoked by reflection with the script path and
            // the device to send to.
            typeof(frmMain).GetMethod("ReadCommandFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m_form, new object[] { script, U.Device });
            string response = Find<RichTextBox>("richTextBoxResponse").Text;
            // Each reply line is written with a "<<" prefix.
            foreach (string line in new[] { "<<1SLU-0.75", "<<1VE CONEX-AGAP 1.0.0", "<<1TS000032", "<<1TPV0" })
            {
                Assert.Contains(line, response);
            }
        }

        [Fact]
        public void StoppedJogModeEndsItsThreadAndAStartWithinATickLeavesOnlyTheNewOne()
        {
            Start(m_standIn.Port);
            // The private m_threadJogging field holds the current jog thread; reading it after
            // each StartJogMode gives the thread that call created.
            FieldInfo field = typeof(frmMain).GetField("m_threadJogging", BindingFlags.Instance | BindingFlags.NonPublic);
            m_form.StartJogMode();
            Thread first = (Thread)field.GetValue(m_form);
            m_form.StopJogMode();
            // StopJogMode leaves the thread to end by itself, so the test waits for it.
            Assert.True(Pump(() => !first.IsAlive));
            m_form.StartJogMode();
            Thread second = (Thread)field.GetValue(m_form);
            // Lets the second thread run briefly before a stop followed at once by a new start.
            Thread.Sleep(50);
            m_form.StopJogMode();
            m_form.StartJogMode();
            // The older thread must still end even though a new start came straight after its
            // stop.
            Assert.True(Pump(() => !second.IsAlive));
            Thread third = (Thread)field.GetValue(m_form);
            Assert.True(third.IsAlive);
            m_form.StopJogMode();
            Assert.True(Pump(() => !third.IsAlive));
        }

        [Fact]
        public void AboutListsProgramAndController()
        {
            Start(m_standIn.Port);
            // Each row is built as name=value from the item text and its first subitem.
            string[] rows = Find<ListView>("listViewAbout").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
            Assert.Contains("Assembly=CONEX-AGAP", rows);
            Assert.Contains("Controller version=CONEX-AGAP 1.0.0", rows);
            Assert.Contains("Instrument key=" + m_standIn.Port, rows);
            Assert.StartsWith("CONEX-AGAP applet", Find<TextBox>("textBoxAboutHeader").Text);
        }

        [Fact]
        public void WrongPortShowsTheFailureAndLeavesConfigurationOpen()
        {
            Start("/tmp/conex-no-such-port");
            Assert.Equal("Device registration failed.", Find<Label>("labelStatusBar").Text);
            // After a failed registration the setup tab is left selected and Initialize stays
            // disabled.
            Assert.Same(Find<TabPage>("tabPageSetUp"), Find<TabControl>("tabControl").SelectedTab);
            Assert.False(Find<Button>("buttonInitialize", U).Enabled);
        }

        [Fact]
        public void SilentPortShowsTheFailureAndIsClosed()
        {
            // StandIn("silent") is disposed at the end of the using block, after the form has
            // given up on it.
            using (StandIn silent = new StandIn("silent"))
            {
                Start(silent.Port);
                Assert.Contains(Find<ListBox>("listBoxStatus").Items.Cast<string>(), s => s.EndsWith(silent.Port + ") Communication initialization failed."));
                // The form has closed the port after the failed initialization.
                Assert.False(silent.IsOpenHere);
            }
        }

        [Fact]
        public void LostControllerStopsCommunicationAndTheProgramStaysUp()
        {
            Start(m_standIn.Port);
            Assert.True(Pump(() => U.Device.IsReady()));
            // Disposing the StandIn mid-run removes the controller while the form is polling it.
            m_standIn.Dispose();
            Assert.True(Pump(() => U.Device.IsCommunicationStopped));
            Assert.True(Pump(() => Find<ListBox>("listBoxStatus").Items.Cast<string>().Any(s => s.EndsWith("Communication is stopped."))));
            Assert.True(m_form.Visible);
        }
    }
}
