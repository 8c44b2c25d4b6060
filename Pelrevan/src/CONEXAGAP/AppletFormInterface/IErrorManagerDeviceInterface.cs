namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// Error and state checks of a device that the motion controls run after each command they send.
    /// </summary>
    public interface IErrorManagerDeviceInterface
    {
        /// <summary>
        /// Asks the controller for the error of the last command (TE). Returns false when it reports
        /// one; otherwise logs successMsg and shows statusMsg in the status bar, each only when not
        /// empty.
        /// </summary>
        bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command);

        /// <summary>
        /// Last polled controller state: 0 for an error or a disabled controller, 1 for ready from
        /// moving, 2 for any other state (a move still running among them).
        /// </summary>
        int checkState();

        /// <summary>
        /// Interval of the device's polling thread in milliseconds, i.e. how old checkState may be.
        /// </summary>
        int PollingInterval { get; }
    }
}
