using System.IO;
using Pelrevan.Common.Logging;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Xunit;
using AgapDevice = Pelrevan.CONEXAGAP.DeviceInterface;

namespace Pelrevan.Tests
{
    /// <summary>
    /// The applet form the devices and controls report to, with a log that writes nothing.
    /// </summary>
    public sealed class AppletForm : AppletBaseForm
    {
        public AppletForm()
        {
            LogManager.Instance.SetBaseProperty("Controls", LogManager.PROPERTY_LOGGING_LEVEL, Log.LOG_LEVEL_DEACTIVATE.ToString());
            LogManager.Instance.SetBaseProperty("Controls", "logFilePath", Path.GetTempPath());
            ConexLog = LogManager.Instance.GetLog("Controls");
        }

        /// <summary>
        /// Opens the CONEX-AGAP device on the stand-in and polls it every 50 ms.
        /// </summary>
        public AgapDevice OpenAgap(StandIn standIn)
        {
            AgapDevice device = new AgapDevice();
            device.FormInterface = this;
            device.PollingInterval = 50;
            string error;
            Assert.True(device.InitializeApplet(standIn.Port, out error));
            device.StartPolling();
            return device;
        }
    }
}
