using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.Common.Logging;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGP;
using Xunit;
using static Pelrevan.Tests.Ui;
using AgapDevice = Pelrevan.CONEXAGAP.DeviceInterface;

namespace Pelrevan.Tests
{
    /// <summary>
    /// Tracking and joystick areas driven by mouse events, moving the CONEX-AGAP axes of the
    /// controller stand-in.
    /// </summary>
    public class TrackingTests
    {
        /// <summary>
        /// Sends the mouse events the control would get from Windows Forms.
        /// </summary>
        private sealed class Area : TrackingControl
        {
            public void Do(MouseParameters action, int x, int y)
            {
                // The configured button is mapped to MouseButtons by name; the wheel delta is -120
                // for Wheeldown and 120 otherwise.
                MouseEventArgs e = new MouseEventArgs((MouseButtons)Enum.Parse(typeof(MouseButtons), action.MouseButton.ToString()), 1, x, y,
                    (action.MouseEvent == XSD.MouseParametersMouseEvent.Wheeldown) ? -120 : 120);
                switch (action.MouseEvent)
                {
                    case XSD.MouseParametersMouseEvent.Click: OnMouseClick(e); break;
                    case XSD.MouseParametersMouseEvent.DoubleClick: OnMouseDoubleClick(e); break;
                    case XSD.MouseParametersMouseEvent.Down: OnMouseDown(e); break;
                    case XSD.MouseParametersMouseEvent.Up: OnMouseUp(e); break;
                    // Every other event, that is the wheel ones, goes to OnMouseWheel.
                    default: OnMouseWheel(e); break;
                }
            }

            public void MoveTo(int x, int y)
            {
                // A plain move with no button pressed, as tracking sees between actions.
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            }
        }

        private sealed class Stick : JoystickControl
        {
            private void Left(Action<MouseEventArgs> handler, int x, int y)
            {
                // Each Stick gesture is a left-button event at the given point, passed to the
                // matching handler.
                handler(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }

            public void Press(int x, int y) { Left(OnMouseDown, x, y); }
            public void Drag(int x, int y) { Left(OnMouseMove, x, y); }
            public void Release(int x, int y) { Left(OnMouseUp, x, y); }
        }

        private static bool Near(double value, double expected)
        {
            // Positions are compared within 1e-6, since they come out of floating-point scaling.
            return Math.Abs(value - expected) < 1e-6;
        }

        /// <summary>
        /// The CONEX-AGAP shipped mouse configuration, as frmMain loads it; X on U, Y on V with its
        /// direction reversed, amplitudes 0.2 to 0.6 (X) and 0.2 to 1 (Y), sensibility 0.5 by 0.25.
        /// </summary>
        private static Area NewArea(AppletForm form, AgapDevice device, out MouseConfiguration mouse)
        {
            string dir = Path.GetDirectoryName(typeof(TrackingTests).Assembly.Location);
            // Walks up parent folders until the shipped CONEX-AGAP configuration is found.
            while (!File.Exists(Path.Combine(dir, "PelrevanCONEXAGAP", "Config", "Configuration.xml")))
                dir = Path.GetDirectoryName(dir);
            ConfigurationManager manager = ConfigurationManager.GetInstance();
            manager.loadConfiguration(Path.Combine(dir, "PelrevanCONEXAGAP", "Config", "Configuration.xml"));
            mouse = manager.ConvertMouseConfiguration(manager.Config.MouseConfiguration);

            Area area = new Area();
            area.FormInterface = form;
            area.LoadMouseConfiguration(mouse);
            // The amplitude is interpolated between the minimum and maximum by sensibility. At
            // 0.5, X is 0.2 + 0.5 × (0.6 − 0.2) = 0.4 and Y is 0.2 + 0.5 × (1 − 0.2) = 0.6.
            area.SetParameters(0.5, 0.2, 0.2, 0.6, 1.0, 0.25, true, false);
            // Interface 0 drives U and interface 1 drives V.
            area.initializeInterface(0, device.U);
            area.initializeInterface(1, device.V);
            return area;
        }

        [Fact]
        public void ShippedMouseActionsEnterTrackMemorizeAndExit()
        {
            using (StandIn standIn = new StandIn("agap"))
            using (AppletForm form = new AppletForm())
            {
                AgapDevice device = form.OpenAgap(standIn);
                MouseConfiguration mouse;
                Area area = NewArea(form, device, out mouse);
                int memorized = 0;
                area.MemorizeCurrentPosition += () => memorized++;
                double width = area.ClientSize.Width, height = area.ClientSize.Height;

                // Entering tracking at (100, 50) makes that point the origin for later moves.
                area.Do(mouse.EnterPositionTracking, 100, 50);
                // amplitudes at sensibility 0.5: X 0.4, Y 0.6; mouse right and up
                area.MoveTo(150, 25);
                // Offsets from the entry point are +50 px and −25 px. Each is divided by the
                // area's size and multiplied by its axis amplitude.
                double x = 50 / width * 0.4, y = -25 / height * 0.6;
                Assert.True(Pump(() => Near(device.U.CurrentPosition, x) && Near(device.V.CurrentPosition, y)));

                area.Do(mouse.MemorizeCurrentPosition, 150, 25);
                Assert.Equal(1, memorized);

                // After exit, the move to (20, 90) must not reach the axes, checked after a 300 ms
                // wait.
                area.Do(mouse.ExitPositionTracking, 150, 25);
                area.MoveTo(20, 90);
                Thread.Sleep(300);
                Assert.True(Near(device.U.CurrentPosition, x) && Near(device.V.CurrentPosition, y));
                device.StopApplet();
            }
        }

        [Fact]
        public void SensibilityStopsAtOneAndSelectedAxisAloneFollows()
        {
            using (StandIn standIn = new StandIn("agap"))
            using (AppletForm form = new AppletForm())
            {
                AgapDevice device = form.OpenAgap(standIn);
                MouseConfiguration mouse;
                Area area = NewArea(form, device, out mouse);

                area.Do(mouse.EnterPositionTracking, 100, 50);
                // Steps of 0.25 from 0.5 give 0.75, then 1, and the third step stays at 1.
                for (int i = 0; i < 3; i++)
                    area.Do(mouse.IncreaseSensibility, 100, 50);
                // Selecting X leaves V out of tracking.
                area.Do(mouse.SelectXaxis, 100, 50);
                area.MoveTo(150, 25);

                // sensibility 1 (not 1.25): the maximum amplitude 0.6; Y not selected
                double x = 50.0 / area.ClientSize.Width * 0.6;
                Assert.True(Pump(() => Near(device.U.CurrentPosition, x)));
                // A short wait gives V time to move if it were going to; it must stay at 0.
                Thread.Sleep(200);
                Assert.Equal(0d, device.V.CurrentPosition);
                device.StopApplet();
            }
        }

        [Fact]
        public void JoystickDragJogsBySideOfCentreAndReleaseStops()
        {
            using (StandIn standIn = new StandIn("agap"))
            using (AppletForm form = new AppletForm())
            {
                AgapDevice device = form.OpenAgap(standIn);
                Stick stick = new Stick();
                stick.FormInterface = form;
                stick.SetParameters(true, false);
                stick.initializeInterface(0, device.U);
                stick.initializeInterface(1, device.V);
                // The stick's centre is the reference that a drag is measured from.
                int cx = stick.ClientSize.Width / 2, cy = stick.ClientSize.Height / 2;

                // right of and above the centre; Y reversed
                stick.Press(cx, cy);
                // Drags half way towards the right and top edges.
                stick.Drag(cx + cx / 2, cy - cy / 2);
                // U jogs positive; V goes negative because Y is reversed.
                Assert.True(Pump(() => device.U.CurrentPosition > 0.01 && device.V.CurrentPosition < -0.01));

                stick.Release(cx + cx / 2, cy - cy / 2);
                // Releasing stops the jog, which shows as the controller reporting
                // ControllerState35.
                Assert.True(Pump(() => device.ControllerState == AgapDevice.ControllerState35));
                device.StopApplet();
            }
        }
    }
}
