namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// The mouse button and event that trigger one tracking or joystick action.
    /// </summary>
    public class MouseParameters
    {
        private XSD.MouseParametersMouseButton m_mouseButton;
        private XSD.MouseParametersMouseEvent m_mouseEvent;
        private bool m_mouseButtonSpecified;
        private bool m_mouseEventSpecified;

        public XSD.MouseParametersMouseButton MouseButton
        {
            get { return m_mouseButton; }
            set { m_mouseButton = value; }
        }

        public XSD.MouseParametersMouseEvent MouseEvent
        {
            get { return m_mouseEvent; }
            set { m_mouseEvent = value; }
        }

        /// <summary>
        /// False when the configuration gives no button for this action.
        /// </summary>
        public bool MouseButtonSpecified
        {
            get { return m_mouseButtonSpecified; }
            set { m_mouseButtonSpecified = value; }
        }

        /// <summary>
        /// False when the configuration gives no event for this action.
        /// </summary>
        public bool MouseEventSpecified
        {
            get { return m_mouseEventSpecified; }
            set { m_mouseEventSpecified = value; }
        }
    }

    /// <summary>
    /// The mouse actions of the tracking and joystick controls, one MouseParameters each.
    /// </summary>
    public class MouseConfiguration
    {
        private MouseParameters m_enterPositionTracking;
        private MouseParameters m_exitPositionTracking;
        private MouseParameters m_enterPositionJoystick;
        private MouseParameters m_exitPositionJoystick;
        private MouseParameters m_selectXaxis;
        private MouseParameters m_selectYaxis;
        private MouseParameters m_increaseSensibility;
        private MouseParameters m_decreaseSensibility;
        private MouseParameters m_memorizeCurrentPosition;

        public MouseParameters EnterPositionTracking
        {
            get { return m_enterPositionTracking; }
            set { m_enterPositionTracking = value; }
        }

        public MouseParameters ExitPositionTracking
        {
            get { return m_exitPositionTracking; }
            set { m_exitPositionTracking = value; }
        }

        public MouseParameters EnterPositionJoystick
        {
            get { return m_enterPositionJoystick; }
            set { m_enterPositionJoystick = value; }
        }

        public MouseParameters ExitPositionJoystick
        {
            get { return m_exitPositionJoystick; }
            set { m_exitPositionJoystick = value; }
        }

        public MouseParameters SelectXaxis
        {
            get { return m_selectXaxis; }
            set { m_selectXaxis = value; }
        }

        public MouseParameters SelectYaxis
        {
            get { return m_selectYaxis; }
            set { m_selectYaxis = value; }
        }

        public MouseParameters IncreaseSensibility
        {
            get { return m_increaseSensibility; }
            set { m_increaseSensibility = value; }
        }

        public MouseParameters DecreaseSensibility
        {
            get { return m_decreaseSensibility; }
            set { m_decreaseSensibility = value; }
        }

        public MouseParameters MemorizeCurrentPosition
        {
            get { return m_memorizeCurrentPosition; }
            set { m_memorizeCurrentPosition = value; }
        }
    }
}
