namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Axis driven by the TrackingControl: the control activates tracking on entering, sends the
    /// mouse movement as relative moves and deactivates tracking on leaving.
    /// </summary>
    public interface ITrackingDeviceInterface
    {
        /// <summary>
        /// Called when the tracking area enters tracking mode.
        /// </summary>
        void ActivateTrackingMode();

        /// <summary>
        /// Called when the tracking area leaves tracking mode.
        /// </summary>
        void DesactivateTrackingMode();

        /// <summary>
        /// Moves the axis by step from its current position.
        /// </summary>
        void MoveRelative(double step);
    }
}
