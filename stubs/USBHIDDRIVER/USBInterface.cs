// Stand-in for USBHIDDRIVER.USBInterface, the outside HID driver library used to read a USB
// gamepad. It holds only what IGamePad calls. It lists one gamepad,
// "USB Gamepad VID:0x046d PID:0xc219 - GEN", and while reading delivers 8-byte input reports from
// the text file named by the environment variable USBHIDDRIVER_REPORTS: one report per line, as
// hex bytes (e.g. "00 80 7F 80 7F 08 00 00"). Each report is added to m_usbBuffer and the buffer
// event is raised for it. Without that variable nothing is delivered.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;

namespace USBHIDDRIVER
{
    public class USBInterface
    {
        #region Fields

        private const String DEVICE_NAME = "USB Gamepad VID:0x046d PID:0xc219 - GEN";
        private const String DEVICE_VID = "vid_046d";
        private const String DEVICE_PID = "pid_c219";
        private const String REPORTS_VARIABLE = "USBHIDDRIVER_REPORTS";

        /// <summary>
        /// Input reports (byte[]) not yet taken by the reader of the buffer event.
        /// </summary>
        public static ArrayList m_usbBuffer = new ArrayList();

        private EventHandler m_bufferEvent;
        private Thread m_readThread;
        private volatile Boolean m_reading;

        #endregion

        #region Public Methods

        public String[] getDeviceList()
        {
            return new String[] { DEVICE_NAME };
        }

        public Boolean Connect(String vid, String pid)
        {
            return (vid == DEVICE_VID) && (pid == DEVICE_PID);
        }

        public void Disconnect()
        {
        }

        public void enableUsbBufferEvent(EventHandler eventHandler)
        {
            m_bufferEvent += eventHandler;
        }

        public void startRead()
        {
            m_reading = true;
            m_readThread = new Thread(new ThreadStart(ReadReports));
            m_readThread.IsBackground = true;
            m_readThread.Start();
        }

        public void stopRead()
        {
            m_reading = false;
        }

        #endregion

        #region Private Methods

        private void ReadReports()
        {
            String fileName = Environment.GetEnvironmentVariable(REPORTS_VARIABLE);
            if (String.IsNullOrEmpty(fileName))
                return;
            foreach (String line in File.ReadAllLines(fileName))
            {
                if (!m_reading)
                    break;
                String hex = line.Replace(" ", String.Empty);
                if (hex.Length == 0)
                    continue;
                byte[] report = new byte[8];
                for (int i = 0; i < report.Length; i++)
                {
                    report[i] = Byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
                }
                lock (m_usbBuffer.SyncRoot)
                {
                    m_usbBuffer.Add(report);
                }
                if (m_bufferEvent != null)
                    m_bufferEvent(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
