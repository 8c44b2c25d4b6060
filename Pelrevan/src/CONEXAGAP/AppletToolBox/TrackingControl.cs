using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.CONEXAGAP.AppletFormInterface;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Tracking area: the mouse positions the X and Y axes. The configured mouse actions enter and
    /// exit tracking, select an axis, raise or lower the sensibility and memorize the current
    /// position; while tracking, each mouse movement is sent as relative moves of the bound axes.
    /// </summary>
    public partial class TrackingControl : UserControl
    {
        #region Private Fields

        private const int c_ndxX = 0;
        private const int c_ndxY = 1;
        private const int c_nbAxes = 2;
        /// <summary>
        /// Selection value meaning both axes follow the mouse.
        /// </summary>
        private const int c_bothAxes = -1;
        private const int WM_CONTEXTMENU = 0x007B;

        private IAppletBaseForm m_formInterface;
        private MouseConfiguration m_mouseConfiguration;
        private ITrackingDeviceInterface[] m_devices = new ITrackingDeviceInterface[c_nbAxes];

        /// <summary>
        /// Between 0 (minimum amplitudes) and 1 (maximum amplitudes).
        /// </summary>
        private double m_sensibility;
        private double m_incrementalStep;
        private double[] m_minimumAmplitude = new double[c_nbAxes];
        private double[] m_maximumAmplitude = new double[c_nbAxes];
        private bool[] m_directionPositive = new bool[c_nbAxes];

        private bool m_isTracking;
        private int m_selectedAxis = c_bothAxes;
        private Point m_lastMousePosition;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the configured MemorizeCurrentPosition mouse action.
        /// </summary>
        public event VoidHandler MemorizeCurrentPosition;

        #endregion

        #region Constructors

        public TrackingControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        public IAppletBaseForm FormInterface
        {
            set { m_formInterface = value; }
        }

        #endregion

        #region Public Methods

        public void LoadMouseConfiguration(MouseConfiguration mouseConfiguration)
        {
            m_mouseConfiguration = mouseConfiguration;
        }

        /// <summary>
        /// Sets the tracking parameters. Crossing the whole area moves an axis by its amplitude,
        /// which goes from the minimum (sensibility 0) to the maximum (sensibility 1); each
        /// sensibility action changes the sensibility by incrementalStep. A direction that is not
        /// positive reverses the moves of its axis.
        /// </summary>
        public void SetParameters(double startedSensibility, double minimumAmplitudeX, double minimumAmplitudeY,
            double maximumAmplitudeX, double maximumAmplitudeY, double incrementalStep,
            bool xDirectionPositive, bool yDirectionPositive)
        {
            m_minimumAmplitude[c_ndxX] = minimumAmplitudeX;
            m_minimumAmplitude[c_ndxY] = minimumAmplitudeY;
            m_maximumAmplitude[c_ndxX] = maximumAmplitudeX;
            m_maximumAmplitude[c_ndxY] = maximumAmplitudeY;
            m_incrementalStep = incrementalStep;
            m_directionPositive[c_ndxX] = xDirectionPositive;
            m_directionPositive[c_ndxY] = yDirectionPositive;
            SetSensibility(startedSensibility);
        }

        /// <summary>
        /// Binds the device moved by the X (0) or Y (1) axis of the area; null unbinds it.
        /// </summary>
        public void initializeInterface(int axis, ITrackingDeviceInterface device)
        {
            m_devices[axis] = device;
        }

        #endregion

        #region Mouse Events

        /// <summary>
        /// The right button may be a configured action, so the form's context menu is not opened
        /// from the tracking area: it would take the second click of a double-click.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg != WM_CONTEXTMENU)
                base.WndProc(ref m);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The wheel reaches the focused control only. The last position is taken again, so
            // the movement made outside the area is not sent.
            Focus();
            m_lastMousePosition = PointToClient(Control.MousePosition);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            MouseAction(e, XSD.MouseParametersMouseEvent.Down);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            MouseAction(e, XSD.MouseParametersMouseEvent.Up);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            MouseAction(e, XSD.MouseParametersMouseEvent.Click);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            MouseAction(e, XSD.MouseParametersMouseEvent.DoubleClick);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            MouseAction(e, (e.Delta > 0) ? XSD.MouseParametersMouseEvent.Wheelup : XSD.MouseParametersMouseEvent.Wheeldown);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            try
            {
                if (m_isTracking)
                {
                    // Screen Y grows downwards, so moving the mouse up is a positive Y move.
                    MoveAxis(c_ndxX, (e.X - m_lastMousePosition.X) / (double)ClientSize.Width);
                    MoveAxis(c_ndxY, (m_lastMousePosition.Y - e.Y) / (double)ClientSize.Height);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in TrackingControl.OnMouseMove. Message = " + ex.Message);
            }
            m_lastMousePosition = e.Location;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs the action configured for this button and event. Selecting an axis and changing the
        /// sensibility act only while tracking; memorizing acts at any time.
        /// </summary>
        private void MouseAction(MouseEventArgs e, XSD.MouseParametersMouseEvent mouseEvent)
        {
            if (m_mouseConfiguration == null)
                return;

            try
            {
                if (!m_isTracking)
                {
                    if (IsAction(m_mouseConfiguration.EnterPositionTracking, e.Button, mouseEvent))
                        SetTracking(true, e.Location);
                }
                else if (IsAction(m_mouseConfiguration.ExitPositionTracking, e.Button, mouseEvent))
                    SetTracking(false, e.Location);
                else if (IsAction(m_mouseConfiguration.SelectXaxis, e.Button, mouseEvent))
                    SelectAxis(c_ndxX);
                else if (IsAction(m_mouseConfiguration.SelectYaxis, e.Button, mouseEvent))
                    SelectAxis(c_ndxY);
                else if (IsAction(m_mouseConfiguration.IncreaseSensibility, e.Button, mouseEvent))
                    SetSensibility(m_sensibility + m_incrementalStep);
                else if (IsAction(m_mouseConfiguration.DecreaseSensibility, e.Button, mouseEvent))
                    SetSensibility(m_sensibility - m_incrementalStep);

                if (IsAction(m_mouseConfiguration.MemorizeCurrentPosition, e.Button, mouseEvent) && MemorizeCurrentPosition != null)
                    MemorizeCurrentPosition();
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in TrackingControl.MouseAction. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// True when the action is configured with this event and button. The wheel carries no
        /// button, so only the event is compared for it.
        /// </summary>
        internal static bool IsAction(MouseParameters action, MouseButtons button, XSD.MouseParametersMouseEvent mouseEvent)
        {
            if (action == null || !action.MouseEventSpecified || action.MouseEvent != mouseEvent)
                return false;
            if (mouseEvent == XSD.MouseParametersMouseEvent.Wheelup || mouseEvent == XSD.MouseParametersMouseEvent.Wheeldown)
                return true;
            // The XSD button names are the MouseButtons names.
            return action.MouseButtonSpecified && action.MouseButton.ToString() == button.ToString();
        }

        /// <summary>
        /// Enters or leaves tracking; entering starts from the given point with both axes selected.
        /// </summary>
        private void SetTracking(bool tracking, Point location)
        {
            m_isTracking = tracking;
            m_selectedAxis = c_bothAxes;
            m_lastMousePosition = location;
            foreach (ITrackingDeviceInterface device in m_devices)
            {
                if (device != null)
                {
                    if (tracking)
                        device.ActivateTrackingMode();
                    else
                        device.DesactivateTrackingMode();
                }
            }
            UpdateTrackingState();
        }

        /// <summary>
        /// Makes the axis the only one that follows the mouse; selecting it again frees both axes.
        /// </summary>
        private void SelectAxis(int axis)
        {
            m_selectedAxis = (m_selectedAxis == axis) ? c_bothAxes : axis;
            UpdateTrackingState();
        }

        private void SetSensibility(double sensibility)
        {
            m_sensibility = Math.Max(0.0, Math.Min(1.0, sensibility));
            UpdateTrackingState();
        }

        /// <summary>
        /// Moves a bound, selected axis by the given fraction of the area times its amplitude.
        /// </summary>
        private void MoveAxis(int axis, double fraction)
        {
            if (fraction != 0 && m_devices[axis] != null && (m_selectedAxis == c_bothAxes || m_selectedAxis == axis))
            {
                double amplitude = m_minimumAmplitude[axis] + (m_maximumAmplitude[axis] - m_minimumAmplitude[axis]) * m_sensibility;
                m_devices[axis].MoveRelative(fraction * amplitude * (m_directionPositive[axis] ? 1.0 : -1.0));
            }
        }

        private void UpdateTrackingState()
        {
            if (!m_isTracking)
            {
                labelTrackingState.Text = "Tracking off";
            }
            else
            {
                string axes = (m_selectedAxis == c_ndxX) ? "X" : (m_selectedAxis == c_ndxY) ? "Y" : "X Y";
                labelTrackingState.Text = string.Format("Tracking on - axis {0} - sensibility {1:0.##}", axes, m_sensibility);
            }
        }

        #endregion
    }
}
