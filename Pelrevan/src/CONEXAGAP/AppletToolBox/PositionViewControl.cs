using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.CONEXAGAP.AppletFormInterface;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Draws the current positions of the X and Y axes as a point in an X/Y view centred on 0,
    /// whose half-width and half-height are the amplitudes of the two axes.
    /// </summary>
    public partial class PositionViewControl : UserControl
    {
        #region Private Fields

        private const int c_ndxX = 0;
        private const int c_ndxY = 1;
        private const int c_nbAxes = 2;

        private IAppletBaseForm m_formInterface;
        private IPositionViewDeviceInterface[] m_devices = new IPositionViewDeviceInterface[c_nbAxes];
        /// <summary>
        /// One handler per view axis, so a position is drawn on the axis its device was bound to,
        /// whatever axis number the device reports.
        /// </summary>
        private ChangedPositionHandler[] m_positionHandlers;
        private double[] m_position = new double[c_nbAxes];
        private double[] m_amplitude = new double[] { 1.0, 1.0 };
        private bool[] m_directionPositive = new bool[] { true, true };

        #endregion

        #region Constructors

        public PositionViewControl()
        {
            InitializeComponent();
            ResizeRedraw = true;
            m_positionHandlers = new ChangedPositionHandler[] { Device_PositionChangedX, Device_PositionChangedY };
        }

        #endregion

        #region Public Properties

        public IAppletBaseForm FormInterface
        {
            set { m_formInterface = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Takes the tracking parameters: each axis of the view spans the amplitude that the
        /// sensibility gives within its minimum and maximum (1 gives the maximum), and a direction
        /// that is not positive draws its axis reversed. The incremental step is not used here.
        /// </summary>
        public void SetParameters(double sensibility, double minimumAmplitudeX, double minimumAmplitudeY,
            double maximumAmplitudeX, double maximumAmplitudeY, double incrementalStep,
            bool xDirectionPositive, bool yDirectionPositive)
        {
            sensibility = Math.Max(0.0, Math.Min(1.0, sensibility));
            m_amplitude[c_ndxX] = minimumAmplitudeX + (maximumAmplitudeX - minimumAmplitudeX) * sensibility;
            m_amplitude[c_ndxY] = minimumAmplitudeY + (maximumAmplitudeY - minimumAmplitudeY) * sensibility;
            m_directionPositive[c_ndxX] = xDirectionPositive;
            m_directionPositive[c_ndxY] = yDirectionPositive;
            Invalidate();
        }

        /// <summary>
        /// Binds the device drawn on the X (0) or Y (1) axis of the view; null unbinds it.
        /// </summary>
        public void initializeInterface(int axis, IPositionViewDeviceInterface device)
        {
            if (m_devices[axis] != null)
                m_devices[axis].PositionChanged -= m_positionHandlers[axis];
            m_devices[axis] = device;
            if (device != null)
                device.PositionChanged += m_positionHandlers[axis];
        }

        #endregion

        #region Protected Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float centreX = ClientSize.Width / 2f;
            float centreY = ClientSize.Height / 2f;
            e.Graphics.DrawLine(Pens.Gray, centreX, 0, centreX, ClientSize.Height);
            e.Graphics.DrawLine(Pens.Gray, 0, centreY, ClientSize.Width, centreY);

            // Screen Y grows downwards, so a positive Y position is drawn above the centre.
            float x = centreX + (float)(Sign(c_ndxX) * m_position[c_ndxX] / m_amplitude[c_ndxX] * centreX);
            float y = centreY - (float)(Sign(c_ndxY) * m_position[c_ndxY] / m_amplitude[c_ndxY] * centreY);
            e.Graphics.FillEllipse(Brushes.Red, x - 4, y - 4, 8, 8);
        }

        #endregion

        #region Private Methods

        private void Device_PositionChangedX(int axis, double position, string format)
        {
            SetPosition(c_ndxX, position);
        }

        private void Device_PositionChangedY(int axis, double position, string format)
        {
            SetPosition(c_ndxY, position);
        }

        private double Sign(int axis)
        {
            return m_directionPositive[axis] ? 1.0 : -1.0;
        }

        private delegate void SetPositionCallback(int axis, double position);

        /// <summary>
        /// Called from the polling thread; the position is stored and drawn on the UI thread.
        /// </summary>
        private void SetPosition(int axis, double position)
        {
            if (this.InvokeRequired)
            {
                SetPositionCallback d = new SetPositionCallback(SetPosition);
                this.BeginInvoke(d, new object[] { axis, position });
            }
            else
            {
                m_position[axis] = position;
                Invalidate();
            }
        }

        #endregion
    }
}
