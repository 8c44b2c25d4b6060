using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.Common.Logging;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox.Controls;
using Xunit;
using static Pelrevan.Tests.Ui;
using AgapDevice = Pelrevan.CONEXAGAP.DeviceInterface;
using AgpDevice = Pelrevan.CONEXAGP.DeviceInterface;

namespace Pelrevan.Tests
{
    /// <summary>
    /// Memorized positions, incremental and cyclic motion, driven through the programs' own devices
    /// (CONEX-AGAP axes, CONEX-AGP device) against the controller stand-in.
    /// </summary>
    public class MotionControlsTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls; indexing the result throws when no control has that
            // name.
            return (T)parent.Controls.Find(name, true)[0];
        }

        private static void Show(Form form, params Control[] controls)
        {
            // Showing the form makes the controls visible, which Button.PerformClick needs before
            // it raises Click.
            form.Controls.AddRange(controls);
            form.Show();
        }

        private static string Text(double value)
        {
            // Uses the current culture, so the decimal separator matches what the text boxes are
            // parsed with.
            return value.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Opens the CONEX-AGP device and homes it (position 0, ready).
        /// </summary>
        private static AgpDevice OpenAgp(AppletForm form, StandIn standIn)
        {
            AgpDevice device = new AgpDevice("X");
            device.FormInterface = form;
            // Polls every 50 ms, so the position and ready state that the waits below read are
            // refreshed often.
            device.PollingInterval = 50;
            string error;
            Assert.True(device.InitializeApplet(standIn.Port, out error));
            // Polling starts before the home search so that IsReady reflects the state reached
            // after homing.
            device.StartPolling();
            device.HomeSearch();
            Assert.True(Pump(() => device.IsReady()));
            return device;
        }

        [Fact]
        public void MemorizedPositionsRoundTripThroughConfigurationStringAndKeepBufferDepth()
        {
            MemorizedPositionManager manager = new MemorizedPositionManager(2);
            // A buffer depth of two: adding a third position drops the oldest.
            manager.MaxMemorizePosition = 2;
            int changed = 0;
            manager.Changed += () => changed++;
            manager.AddPosition(new Dictionary<int, double> { { 0, 0.125 }, { 1, -0.5 } });
            MemorizedPositionManager.MemorizePosition second = manager.AddPosition(new Dictionary<int, double> { { 0, 1.5 }, { 1, 2 } });
            // Names count up from P1, and PointStr joins the axis values with "; ".
            Assert.Equal(new[] { "P2", "1.5; 2" }, new[] { second.Name, second.PointStr });

            MemorizedPositionManager loaded = new MemorizedPositionManager(2);
            loaded.MaxMemorizePosition = 2;
            loaded.Changed += () => changed += 10;
            // The loaded manager's Changed adds 10 per call; the count stays at 2 here, both from
            // the two adds on the first manager.
            loaded.ConfigurationString = manager.ConfigurationString;
            Assert.Equal(2, changed);
            // With depth 2 this drops P1, and the new entry is named P3, continuing after the
            // loaded P2. Changed then goes from 2 to 12.
            loaded.AddPosition(new Dictionary<int, double> { { 0, 3 }, { 1, 4 } });
            Assert.Equal("P2=1.5; 2|P3=3; 4", loaded.ConfigurationString);
            Assert.Equal(12, changed);
        }

        [Fact]
        public void IncrementalStepsMoveTheAxisByTheStep()
        {
            using (StandIn standIn = new StandIn("agp"))
            using (AppletForm form = new AppletForm())
            {
                AgpDevice device = OpenAgp(form, standIn);
                IncrementalMotionGroupControl control = new IncrementalMotionGroupControl();
                Show(form, control);
                control.Device = device;
                Find<TextBox>(control, "textBoxStep").Text = Text(0.25);

                // From home at 0, one negative step of 0.25 gives -0.25; two positive steps then
                // give -0.25 + 0.5 = 0.25.
                Find<Button>(control, "buttonNegativeStep").PerformClick();
                Assert.True(Pump(() => device.CurrentPosition == -0.25));
                Find<Button>(control, "buttonPositiveStep").PerformClick();
                Find<Button>(control, "buttonPositiveStep").PerformClick();
                Assert.True(Pump(() => device.CurrentPosition == 0.25));
                device.StopApplet();
            }
        }

        [Fact]
        public void CyclicRunOfTwoCyclesGoesBackAndForthAndEndsAtSecondTarget()
        {
            using (StandIn standIn = new StandIn("agap"))
            using (AppletForm form = new AppletForm())
            {
                AgapDevice device = form.OpenAgap(standIn);
                List<double> positions = new List<double>();
                // The list is locked because the handler adds to it while the test later reads it.
                device.U.PositionChanged += (axis, position, format) => { lock (positions) { positions.Add(position); } };
                CyclicMotionGroupControl control = new CyclicMotionGroupControl();
                Show(form, control);
                control.Device = device.U;
                Find<TextBox>(control, "textBoxTarget1").Text = Text(0.1);
                Find<TextBox>(control, "textBoxTarget2").Text = Text(0.3);
                Find<TextBox>(control, "textBoxNbCycles").Text = "2";

                Button start = Find<Button>(control, "buttonStartCycle");
                start.PerformClick();
                // The start button stays disabled while the cycle runs.
                Assert.False(start.Enabled);
                // Re-enabling marks the run's end, with the axis at the second target after two
                // cycles.
                Assert.True(Pump(() => start.Enabled && device.U.CurrentPosition == 0.3));
                Assert.Equal(new[] { "2", Text(0.3) }, new[] { Find<TextBox>(control, "textBoxCurrentLoop").Text, Find<TextBox>(control, "textBoxCurrentTarget").Text });
                lock (positions)
                {
                    // 0.1, 0.3, back to 0.1, then 0.3 again
                    int firstTop = positions.IndexOf(0.3);
                    // 0.3 must be reached after the first 0.1, and 0.1 must come again after that,
                    // showing a return between cycles.
                    Assert.True(firstTop > positions.IndexOf(0.1) && positions.LastIndexOf(0.1) > firstTop);
                }
                device.StopApplet();
            }
        }

    }
}
