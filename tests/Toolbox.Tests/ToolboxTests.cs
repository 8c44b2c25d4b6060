/*
 * Tests the toolbox controls and the gamepad reader without hardware. The constructor makes
 * cross-thread control access throw for the length of each test, and Dispose puts the earlier
 * process-wide setting back. Draw renders a control into a bitmap so the tests can check its
 * colours and pointer position pixel by pixel, while Ui.Pump runs the message loop until a
 * condition holds or 10 s pass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGAP.CommonApplet.AppletToolBox;
using Xunit;
using static Pelrevan.Tests.Ui;

namespace Pelrevan.Tests
{
    public class ToolboxTests : IDisposable
    {
        /// <summary>
        /// Holds the process-wide flag as it was before the test, so that Dispose can restore it
        /// for tests that run later in the same process.
        /// </summary>
        private readonly bool m_checkCrossThreadCalls;

        /// <summary>
        /// Makes a control touched off its UI thread throw, as it does on .NET under a debugger.
        /// </summary>
        public ToolboxTests()
        {
            m_checkCrossThreadCalls = Control.CheckForIllegalCrossThreadCalls;
            Control.CheckForIllegalCrossThreadCalls = true;
        }

        public void Dispose()
        {
            Control.CheckForIllegalCrossThreadCalls = m_checkCrossThreadCalls;
        }

        /// <summary>
        /// Renders the control at its current size into a new bitmap, which the caller then owns.
        /// </summary>
        private static Bitmap Draw(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        [Fact]
        public void StateLedSetFromPollingThreadBlinksInItsColours()
        {
            using (StateLed led = new StateLed())
            {
                led.Size = new Size(28, 28);
                // Reading Handle creates the window on the test thread, so the call from Task.Run
                // below comes from another thread and would throw if it touched the control
                // directly.
                IntPtr handle = led.Handle;
                Task poll = Task.Run(() => led.SetLedState(Color.Red, Color.Black, Led.LedBlinkMode.OnOff, TimeSpan.FromMilliseconds(30), false, "Moving"));
                // Pumping while the task runs lets a call that the LED marshals onto this thread
                // complete instead of blocking. Wait then rethrows any exception the task raised.
                Pump(() => poll.IsCompleted);
                poll.Wait();

                HashSet<int> shown = new HashSet<int>();
                // HashSet.Add returns false for a colour already seen, so the pump stops only
                // after two distinct centre colours appear, or after 10 s. A third colour would
                // fail the assert below.
                Pump(() => shown.Add(Draw(led).GetPixel(14, 14).ToArgb()) && shown.Count == 2);
                Assert.Equal(new HashSet<int> { Color.Red.ToArgb(), Color.Black.ToArgb() }, shown);

                // With blinking off, the LED is expected to show lime, the second colour, at once
                // and without any pumping.
                led.SetLedState(Color.Red, Color.Lime, Led.LedBlinkMode.Off, TimeSpan.FromMilliseconds(30), true, "Ready");
                Assert.Equal(Color.Lime.ToArgb(), Draw(led).GetPixel(14, 14).ToArgb());
            }
        }

        [Fact]
        public void SlidePointerFollowsValueWithinRange()
        {
            using (Slide slide = new Slide())
            {
                slide.Size = new Size(301, 44);
                slide.PointerColor = Color.Red;
                slide.Range = new Range(0, 100);
                // Returns the mean x of all red pixels, which is the pointer's centre. With no red
                // pixels this is 0/0, which gives NaN.
                Func<double, double> pointerAt = value =>
                {
                    slide.Value = value;
                    Bitmap bitmap = Draw(slide);
                    double sum = 0;
                    int count = 0;
                    for (int x = 0; x < bitmap.Width; x++)
                        for (int y = 0; y < bitmap.Height; y++)
                            if (bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb())
                            {
                                sum += x;
                                count++;
                            }
                    return sum / count;
                };
                double left = pointerAt(0), right = pointerAt(100);
                // Checks that the pointer moves more than 200 of the 301 pixels between the two
                // ends of the range.
                Assert.True(right - left > 200);
                // With a range of 0..100, a value of 25 should place the pointer a quarter of the
                // way along, within one pixel either way.
                Assert.InRange(pointerAt(25), left + (right - left) / 4 - 1, left + (right - left) / 4 + 1);
                // Values outside the range are expected to pin the pointer at the nearest end.
                Assert.Equal(right, pointerAt(150));
                Assert.Equal(left, pointerAt(-5));
                slide.Range = new Range(-100, 100);
                // With a range of -100..100, the value 0 is the midpoint, so the pointer should
                // sit halfway between the two ends.
                Assert.InRange(pointerAt(0), (left + right) / 2 - 1, (left + right) / 2 + 1);
            }
        }

        [Fact]
        public void GamePadDecodesReportsFromDriverIntoState()
        {
            string file = Path.GetTempFileName();
            // Sticks, D-pad left + X, LB + Start; D-pad right; then sticks, D-pad released + X + Y, RB.
            File.WriteAllLines(file, new string[] { "00 10 20 30 40 16 21 00", "00 10 20 30 40 12 21 00", "00 80 7F 80 7F 98 02 00" });
            // The driver is expected to take its reports from the file named by this variable
            // instead of from a device.
            Environment.SetEnvironmentVariable("USBHIDDRIVER_REPORTS", file);
            List<IGamePad.stGamepadState> states = new List<IGamePad.stGamepadState>();
            ManualResetEvent received = new ManualResetEvent(false);
            IGamePad gamePad = new IGamePad();
            gamePad.GamepadStateChanged += state =>
            {
                states.Add(state);
                // The third state, one for each report line, releases the wait below.
                if (states.Count == 3)
                    received.Set();
            };
            Assert.True(gamePad.ConnectGamePad("vid_046d", "pid_c219"));
            gamePad.StartReading();
            Assert.True(received.WaitOne(5000));
            gamePad.StopReading();
            File.Delete(file);

            // The states arrive in the same order as the report lines.
            IGamePad.stGamepadState first = states[0], right = states[1], second = states[2];
            Assert.Equal(new[] { 0x10, 0x20, 0x30, 0x40 }, new[] { first.Joystick1.X, first.Joystick1.Y, first.Joystick2.X, first.Joystick2.Y });
            Assert.Equal(new[] { true, false, false, false }, new[] { first.Cross.Left, first.Cross.Right, first.Cross.Top, first.Cross.Bottom });
            Assert.Equal(new[] { false, true, false, false }, new[] { right.Cross.Left, right.Cross.Right, right.Cross.Top, right.Cross.Bottom });
            Assert.Equal(new[] { true, false, false, false, true, false, true, false }, new[] { first.X, first.Y, first.A, first.B, first.LB, first.RB, first.Start, first.Back });
            Assert.Equal(new[] { 0x80, 0x7F }, new[] { second.Joystick1.X, second.Joystick1.Y });
            Assert.False(second.Cross.Left);
            Assert.Equal(new[] { true, true, false, true, false }, new[] { second.X, second.Y, second.LB, second.RB, second.Start });
        }

        [Fact]
        public void GamePadBufferEventWithOnlyNullEntriesEmptiesTheQueue()
        {
            IGamePad gamePad = new IGamePad();
            // The buffer is static, so this null entry goes into the queue that the handler
            // drains.
            USBHIDDRIVER.USBInterface.m_usbBuffer.Add(null);
            // The driver's buffer event, as the driver raises it.
            typeof(IGamePad).GetMethod("myEventCacher", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(gamePad, new object[] { null, EventArgs.Empty });
            Assert.Empty(USBHIDDRIVER.USBInterface.m_usbBuffer);
        }
    }
}
