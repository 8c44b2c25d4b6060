using System;
using System.Drawing;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.CONEXAGAP.AppletFormInterface;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// The mouse as a joystick: while the left button is held in the area, the distance from the
    /// centre jogs each axis (-100 at one edge to 100 at the other); releasing the button stops the
    /// jog. The configured MemorizeCurrentPosition mouse action raises MemorizeCurrentPosition.
    /// </summary>
    public partial class JoystickControl : UserControl
    {
        #region Private Fields

        private const int c_ndxX = 0;
        private const int c_ndxY = 1;
        private const int c_nbAxes = 2;
        private const double c_maxJogValue = 100.0;

        private IAppletBaseForm m_formInterface;
        private MouseConfiguration m_mouseConfiguration;
        private IJoystickDeviceInterface[] m_devices = new IJoystickDeviceInterface[c_nbAxes];
        private bool[] m_directionPositive = new bool[] { true, true };
        /// <summary>
        /// Last jog value sent to each axis.
        /// </summary>
        private double[] m_currentJogValue = new double[c_nbAxes];
        private bool m_isJogging;
        private Point m_stickPosition;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the configured MemorizeCurrentPosition mouse action.
        /// </summary>
        public event VoidHandler MemorizeCurrentPosition;

        #endregion

        #region Constructors

        public JoystickControl()
        {
            InitializeComponent();
            ResizeRedraw = true;
        }

        #endregion

        #region Public Properties

        public IAppletBaseForm FormInterface
        {
            set { m_formInterface = value; }
        }

        /// <summary>
        /// Last jog value sent to the X axis.
        /// </summary>
        public double currentJogValueX
        {
            get { return m_currentJogValue[c_ndxX]; }
            set { m_currentJogValue[c_ndxX] = value; }
        }

        /// <summary>
        /// Last jog value sent to the Y axis.
        /// </summary>
        public double currentJogValueY
        {
            get { return m_currentJogValue[c_ndxY]; }
            set { m_currentJogValue[c_ndxY] = value; }
        }

        #endregion

        #region Public Methods

        public void LoadMouseConfiguration(MouseConfiguration mouseConfiguration)
        {
            m_mouseConfiguration = mouseConfiguration;
        }

        /// <summary>
        /// A direction that is not positive reverses the jogs of its axis.
        /// </summary>
        public void SetParameters(bool xDirectionPositive, bool yDirectionPositive)
        {
            m_directionPositive[c_ndxX] = xDirectionPositive;
            m_directionPositive[c_ndxY] = yDirectionPositive;
        }

        /// <summary>
        /// Binds the device jogged by the X (0) or Y (1) axis of the area; null unbinds it.
        /// </summary>
        public void initializeInterface(int axis, IJoystickDeviceInterface device)
        {
            m_devices[axis] = device;
        }

        #endregion

        #region Mouse Events

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                m_isJogging = true;
                Jog(e.Location);
            }
            MouseAction(e, XSD.MouseParametersMouseEvent.Down);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (m_isJogging)
                Jog(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (m_isJogging && e.Button == MouseButtons.Left)
            {
                m_isJogging = false;
                try
                {
                    for (int axis = 0; axis < c_nbAxes; axis++)
                    {
                        m_currentJogValue[axis] = 0.0;
                        if (m_devices[axis] != null)
                            m_devices[axis].MoveJogging(0.0);
                    }
                }
                catch (Exception ex)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in JoystickControl.OnMouseUp. Message = " + ex.Message);
                }
                Invalidate();
            }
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

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Point centre = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            e.Graphics.DrawLine(Pens.Gray, centre.X, 0, centre.X, ClientSize.Height);
            e.Graphics.DrawLine(Pens.Gray, 0, centre.Y, ClientSize.Width, centre.Y);
            if (m_isJogging)
            {
                e.Graphics.DrawLine(Pens.Blue, centre, m_stickPosition);
                e.Graphics.FillEllipse(Brushes.Blue, m_stickPosition.X - 5, m_stickPosition.Y - 5, 10, 10);
            }
        }

        #endregion

        #region Private Methods

        private void MouseAction(MouseEventArgs e, XSD.MouseParametersMouseEvent mouseEvent)
        {
            if (m_mouseConfiguration != null && MemorizeCurrentPosition != null
                && TrackingControl.IsAction(m_mouseConfiguration.MemorizeCurrentPosition, e.Button, mouseEvent))
                MemorizeCurrentPosition();
        }

        /// <summary>
        /// Jogs each axis by the stick's distance from the centre, in whole steps; an axis whose
        /// value has not changed is not sent again. Screen Y grows downwards, so above the centre
        /// is a positive Y jog.
        /// </summary>
        private void Jog(Point location)
        {
            m_stickPosition = location;
            try
            {
                double halfWidth = ClientSize.Width / 2.0;
                double halfHeight = ClientSize.Height / 2.0;
                JogAxis(c_ndxX, (location.X - halfWidth) / halfWidth);
                JogAxis(c_ndxY, (halfHeight - location.Y) / halfHeight);
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in JoystickControl.Jog. Message = " + ex.Message);
            }
            Invalidate();
        }

        private void JogAxis(int axis, double fraction)
        {
            double jogValue = Math.Round(Math.Max(-c_maxJogValue, Math.Min(c_maxJogValue, fraction * c_maxJogValue)));
            if (!m_directionPositive[axis])
                jogValue = -jogValue;
            if (jogValue != m_currentJogValue[axis])
            {
                m_currentJogValue[axis] = jogValue;
                if (m_devices[axis] != null)
                    m_devices[axis].MoveJogging(jogValue);
            }
        }

        #endregion
    }
}
