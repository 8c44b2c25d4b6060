using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.CONEXAGAP.AppletFormInterface;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// Draws the current positions of the X and Y axes as a point in an X/Y view that spans each
    /// axis from its minimum to its maximum amplitude (the positions tracking reaches).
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
        private double[] m_minimumAmplitude = new double[] { -1.0, -1.0 };
        private double[] m_maximumAmplitude = new double[] { 1.0, 1.0 };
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
        /// Takes the tracking parameters: each axis of the view spans its minimum to its maximum
        /// amplitude, and a direction that is not positive draws its axis reversed. The
        /// sensibility and the incremental step only concern tracking and are not used here.
        /// </summary>
        public void SetParameters(double sensibility, double minimumAmplitudeX, double minimumAmplitudeY,
            double maximumAmplitudeX, double maximumAmplitudeY, double incrementalStep,
            bool xDirectionPositive, bool yDirectionPositive)
        {
            m_minimumAmplitude[c_ndxX] = minimumAmplitudeX;
            m_minimumAmplitude[c_ndxY] = minimumAmplitudeY;
            m_maximumAmplitude[c_ndxX] = maximumAmplitudeX;
            m_maximumAmplitude[c_ndxY] = maximumAmplitudeY;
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

            // Screen Y grows downwards, so the maximum Y is drawn at the top.
            float x = (float)(ViewFraction(c_ndxX) * ClientSize.Width);
            float y = (float)((1.0 - ViewFraction(c_ndxY)) * ClientSize.Height);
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

        /// <summary>
        /// Where the position stands between the minimum (0) and the maximum (1) of the axis,
        /// counted from the other end when the direction is not positive.
        /// </summary>
        private double ViewFraction(int axis)
        {
            double fraction = (m_position[axis] - m_minimumAmplitude[axis]) / (m_maximumAmplitude[axis] - m_minimumAmplitude[axis]);
            return m_directionPositive[axis] ? fraction : 1.0 - fraction;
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
