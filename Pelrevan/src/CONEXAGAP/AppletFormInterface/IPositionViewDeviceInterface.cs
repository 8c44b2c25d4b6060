using Pelrevan.CONEXAGAP.AppletFormHandler;

namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Axis whose position the PositionViewControl draws.
    /// </summary>
    public interface IPositionViewDeviceInterface
    {
        /// <summary>
        /// Raised with the new position when it differs from the previous reading.
        /// </summary>
        event ChangedPositionHandler PositionChanged;
    }
}
