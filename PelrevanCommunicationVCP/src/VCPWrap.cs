using System;
using System.IO.Ports;
using System.Text;

namespace Pelrevan.Communication.VCP
{
    /// <summary>
    /// Serial link to one controller on its USB virtual COM port (8 data bits, no parity, 1 stop
    /// bit, no handshake). Every command is sent with CR LF; a query reads back one reply line.
    /// Methods return 0 on success and a non-zero code otherwise, they do not throw. One instance
    /// is shared by several threads, so a lock keeps each write and its reply together.
    /// </summary>
    public class VCPWrap
    {
        #region Constants

        private const int SUCCESS = 0;
        private const int ERROR_NOT_OPEN = 1;
        private const int ERROR_TIMEOUT = 2;
        private const int ERROR_IO = 3;

        private const string TERMINATOR = "\r\n";
        private const int TIMEOUT_MS = 1000;

        #endregion

        #region Private Members

        private readonly object m_lock = new object();
        private SerialPort m_port;

        #endregion

        #region Public functions

        /// <summary>
        /// Lists the serial port names, the keys that Open accepts.
        /// </summary>
        public static string[] GetInstruments()
        {
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Opens the serial port named by key at the given baud rate. A port already open through
        /// this instance is closed first.
        /// </summary>
        /// <param name="key">Serial port name</param>
        /// <param name="baudRate">Baud rate</param>
        /// <returns>0 on success, otherwise an error code</returns>
        public int Open(string key, int baudRate)
        {
            lock (m_lock)
            {
                ClosePort();
                SerialPort port = new SerialPort(key, baudRate, Parity.None, 8, StopBits.One);
                port.Handshake = Handshake.None;
                port.NewLine = TERMINATOR;
                port.ReadTimeout = TIMEOUT_MS;
                port.WriteTimeout = TIMEOUT_MS;
                try
                {
                    port.Open();
                }
                catch (Exception)
                {
                    port.Dispose();
                    return ERROR_IO;
                }
                m_port = port;
                return SUCCESS;
            }
        }

        /// <summary>
        /// Closes the port. Closing a link that is not open succeeds.
        /// </summary>
        /// <returns>0 on success, otherwise an error code</returns>
        public int Close()
        {
            lock (m_lock)
            {
                return ClosePort();
            }
        }

        /// <summary>
        /// Sends a command that gets no reply.
        /// </summary>
        /// <param name="cmd">Command without terminator</param>
        /// <returns>0 on success, otherwise an error code</returns>
        public int Write(string cmd)
        {
            lock (m_lock)
            {
                return Send(cmd);
            }
        }

        /// <summary>
        /// Sends a command and reads its reply line (without the terminator) into reply.
        /// </summary>
        /// <param name="cmd">Command without terminator</param>
        /// <param name="reply">Receives the reply</param>
        /// <returns>0 on success, otherwise an error code</returns>
        public int Query(string cmd, ref StringBuilder reply)
        {
            lock (m_lock)
            {
                int result = Send(cmd);
                if (result != SUCCESS)
                {
                    return result;
                }
                try
                {
                    reply.Append(m_port.ReadLine());
                    return SUCCESS;
                }
                catch (TimeoutException)
                {
                    return ERROR_TIMEOUT;
                }
                catch (Exception)
                {
                    return ERROR_IO;
                }
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Drops any unread input (a late reply) and writes the command with its terminator.
        /// Called with the lock held.
        /// </summary>
        private int Send(string cmd)
        {
            if (m_port == null || !m_port.IsOpen)
            {
                return ERROR_NOT_OPEN;
            }
            try
            {
                m_port.DiscardInBuffer();
                m_port.Write(cmd + TERMINATOR);
                return SUCCESS;
            }
            catch (TimeoutException)
            {
                return ERROR_TIMEOUT;
            }
            catch (Exception)
            {
                return ERROR_IO;
            }
        }

        /// <summary>
        /// Closes and forgets the port. Called with the lock held.
        /// </summary>
        private int ClosePort()
        {
            if (m_port == null)
            {
                return SUCCESS;
            }
            try
            {
                m_port.Close();
                return SUCCESS;
            }
            catch (Exception)
            {
                return ERROR_IO;
            }
            finally
            {
                m_port = null;
            }
        }

        #endregion
    }
}
