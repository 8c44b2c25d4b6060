namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    /// <summary>
    /// What the device interfaces and controls need from the applet form: its log, the log source
    /// name and its status outputs.
    /// </summary>
    public interface IAppletBaseForm : IStatusContainer
    {
        Pelrevan.Common.Logging.Log ConexLog { get; }

        string LogSource { get; }
    }
}
