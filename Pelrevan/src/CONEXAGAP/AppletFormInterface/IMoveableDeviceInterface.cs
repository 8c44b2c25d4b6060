namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Axis moved by the IncrementalMotionGroupControl (relative steps) and by the memorized
    /// positions (absolute targets).
    /// </summary>
    public interface IMoveableDeviceInterface : IErrorManagerDeviceInterface
    {
        /// <summary>
        /// Moves the axis to targetPosition.
        /// </summary>
        void MoveAbsolute(double targetPosition);

        /// <summary>
        /// Moves the axis by step from its current position.
        /// </summary>
        void MoveRelative(double step);
    }
}
