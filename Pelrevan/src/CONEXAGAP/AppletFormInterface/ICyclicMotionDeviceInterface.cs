namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Axis moved back and forth by the CyclicMotionGroupControl.
    /// </summary>
    public interface ICyclicMotionDeviceInterface : IErrorManagerDeviceInterface
    {
        /// <summary>
        /// Moves the axis to targetPosition.
        /// </summary>
        void MoveAbsolute(double targetPosition);

        /// <summary>
        /// Stops the motion of the controller.
        /// </summary>
        void StopMotion();
    }
}
