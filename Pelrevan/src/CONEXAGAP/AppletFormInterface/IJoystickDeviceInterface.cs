namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Axis driven by the JoystickControl.
    /// </summary>
    public interface IJoystickDeviceInterface
    {
        /// <summary>
        /// Jogs the axis at jogValue (-100 to 100); 0 stops the jog.
        /// </summary>
        void MoveJogging(double jogValue);
    }
}
