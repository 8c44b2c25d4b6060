/*
 * Wraps a two-axis CONEX-AGAP controller for an applet form, sending commands and queries through
 * ConexAGAPCmds and logging through the form's ConexLog. InitializeApplet, which needs
 * FormInterface set first, builds the command object, gives it to both axes and calls Connect;
 * Connect opens the instrument and accepts it only if its version text contains the expected
 * instrument type. A background thread started by StartPolling repeatedly reads the controller
 * state and then runs each axis's poll. The cached state and error feed the Is... checks and
 * checkState. Any failed query while the link is open calls Disconnect, which marks communication
 * stopped and so ends the polling loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.ConexAGAPCmdLib;
using System.Threading;

namespace Pelrevan.CONEXAGAP
{
    /// <summary>
    /// Applet device interface
    /// </summary>
    public class DeviceInterface
    {
        public enum m_progressCode
        {
            queryState = 1,
            queryPosition = 2,
            queryVelocity = 3,
            queryLimit = 4
        }

        #region Member Constants and Variables
        //Controller state constants
        public const int ControllerState14 = 0x14; // Configuration
        /// <summary>
        /// Each constant equals the integer that GetControllerStatus parses from the two-digit hex
        /// state text, so "28" becomes 0x28 and compares equal here.
        /// </summary>
        public const int ControllerState28 = 0x28; // Moving
        public const int ControllerState29 = 0x29; // Stepping
        public const int ControllerState32 = 0x32; // Ready from Homing
        public const int ControllerState33 = 0x33; // Ready from Moving
        public const int ControllerState34 = 0x34; // Ready from Disable
        public const int ControllerState35 = 0x35; // Ready from Jogging
        public const int ControllerState36 = 0x36; // Ready from Stepping
        public const int ControllerState3C = 0x3C; // Disable from Ready
        public const int ControllerState3D = 0x3D; // Disable from Moving
        public const int ControllerState46 = 0x46; // Jogging

        /// <summary>
        /// The same state codes kept as the hex text the controller reports, before
        /// GetControllerStatus converts it with base 16.
        /// </summary>
        private const string STATUS_CONFIGURATION = "14";
        public const string STATUS_MOVING = "28";
        private const string STATUS_JOGGING = "46";
        private const string STATUS_STEPPING = "29";
        private const string STATUS_READY_from_reset = "32";
        private const string STATUS_READY_from_moving = "33";
        private const string STATUS_READY_from_disable = "34";
        private const string STATUS_READY_from_jogging = "35";
        private const string STATUS_READY_from_stepping = "36";
        private const string STATUS_DISABLE_from_ready = "3C";
        private const string STATUS_DISABLE_from_moving = "3D";

        /// <summary>
        /// Display texts paired by name with the STATUS_ codes above.
        /// </summary>
        private const string STR_STATUS_CONFIGURATION = "Configuration";
        private const string STR_STATUS_MOVING = "Moving CL";
        private const string STR_STATUS_JOGGING = "Jogging OL";
        private const string STR_STATUS_STEPPING = "Stepping OL";
        private const string STR_STATUS_READY_from_moving = "Ready from moving";
        private const string STR_STATUS_READY_from_disable = "Ready from disable";
        private const string STR_STATUS_READY_from_jogging = "Ready from jogging OL";
        private const string STR_STATUS_READY_from_stepping = "Ready from stepping OL";
        private const string STR_STATUS_DISABLE_from_ready = "Disable from ready";
        private const string STR_STATUS_DISABLE_from_moving = "Disable from moving CL";
        private const string STR_STATUS_NOT_DEFINED = "Not defined";

        /// <summary>
        /// Set through FormInterface; every logging path dereferences it, so it must be assigned
        /// before InitializeApplet.
        /// </summary>
        private IAppletBaseForm m_formInterface = null;

        /// <summary>
        /// Created by InitializeApplet and shared with both axes; commands that check for null do
        /// nothing before that call.
        /// </summary>
        private ConexAGAPCmds m_ConexInterface = null;
        /// <summary>
        /// Fixed at two entries: index 0 is the U axis and index 1 the V axis, as the constructor
        /// builds them; several loops below hard-code the count 2.
        /// </summary>
        public AxisInterface[] m_Axis = new AxisInterface[2];

        /// <summary>
        /// True while no instrument is open; IsQuerySuccess only calls Disconnect while this is
        /// false, which keeps Disconnect from re-entering itself.
        /// </summary>
        public bool m_CommunicationIsStopped = true;

        /// <summary>
        /// Passed as the first argument of every controller command below.
        /// </summary>
        private int m_controllerAddress = 1; // controller address set on the Device
        private string m_currentControllerError = string.Empty;
        /// <summary>
        /// Parsed from hex by GetControllerStatus; it is reset to 0 before each query, so 0 means
        /// no state has been read.
        /// </summary>
        private int m_controllerState = 0;	// Current controller state
        /// <summary>
        /// Set true by poll on the polling thread and cleared by StopPolling or by poll's outer
        /// catch; StartPolling and StopApplet read it.
        /// </summary>
        private bool m_pollingFlag = false;
        private string m_controllerVersion = string.Empty;
        /// <summary>
        /// True only while a polling pass is running, so StartPolling and StopPolling can wait 50
        /// ms for that pass to end.
        /// </summary>
        private bool m_pollingThreadBusy = false;
        /// <summary>
        /// Stays "F6" (six decimals) until NbDigits is set.
        /// </summary>
        private string m_strPrecisionFormat = "F6";

        // polling thread
        private Thread m_threadPolling = null;

        // Controller state events
        /// <summary>
        /// Delegate to update state in applet when it is changed in applet controller
        /// </summary>
        private event AppletFormHandler.ChangedStateHandler m_ControllerStateChanged;
        /// <summary>
        /// Delegate to update form when communication linked to applet is stopped
        /// </summary>
        private event AppletFormHandler.ChangedConnectionHandler m_ConnectionChanged;
        #endregion

        #region Events
        /// <summary>
        /// Forwards subscriptions to the private event that UpdateControllerState raises when state
        /// or error changes.
        /// </summary>
        public event AppletFormHandler.ChangedStateHandler ControllerStateChanged
        {
            add
            {
                m_ControllerStateChanged += value;
            }

            remove
            {
                m_ControllerStateChanged -= value;
            }
        }

        /// <summary>
        /// Forwards subscriptions to the private event that UpdateConnectionStatus raises with the
        /// stopped flag.
        /// </summary>
        public event AppletFormHandler.ChangedConnectionHandler ConnectionChanged
        {
            add
            {
                m_ConnectionChanged += value;
            }

            remove
            {
                m_ConnectionChanged -= value;
            }
        }
        #endregion

        /// <summary>
        /// Get CONEX commands interface
        /// </summary>
        public ConexAGAPCmds CONEXAGAPInterface
        {
            get
            {
                return m_ConexInterface;
            }
        }

        /// <summary>
        /// Set/Get controller address
        /// </summary>
        public int ControllerAddress
        {
            set
            {
                m_controllerAddress = value;
            }
            get
            {
                return m_controllerAddress;
            }
        }

        /// <summary>
        /// Set/Get controller version
        /// </summary>
        public string ControllerVersion
        {
            set
            {
                m_controllerVersion = value;
            }
            get
            {
                return m_controllerVersion;
            }
        }
        /// <summary>
        /// Property to set/get Communication state
        /// </summary>
        public bool IsCommunicationStopped
        {
            get
            {
                return m_CommunicationIsStopped;
            }

            set
            {
                m_CommunicationIsStopped = value;
            }
        }

        /// <summary>
        /// Get current controller state
        /// </summary>
        public int ControllerState
        {
            get
            {
                return m_controllerState;
            }

            set
            {
                m_controllerState = value;
            }
        }

        /// <summary>
        /// Get last controller error
        /// </summary>
        public string CurrentControllerError
        {
            get
            {
                return m_currentControllerError;
            }

            set
            {
                m_currentControllerError = value;
            }
        }

        /// <summary>
        /// U axis property
        /// </summary>
        public AxisInterface U
        {
            get
            {
                return m_Axis[0];
            }
            set
            {
                m_Axis[0] = value;
            }
        }

        /// <summary>
        /// V axis property
        /// </summary>
        public AxisInterface V
        {
            get
            {
                return m_Axis[1];
            }
            set
            {
                m_Axis[1] = value;
            }
        }

        /// <summary>
        /// Device open state
        /// </summary>
        public bool IsOpened
        {
            get
            {
                // Open means communication is not marked stopped; Connect sets this from its
                // result and Disconnect clears it.
                return !m_CommunicationIsStopped;
            }
        }

        /// <summary>
        /// Device instrument key
        /// </summary>
        public string InstrumentKey { get; set; }

        /// <summary>
        /// Get/Set Polling interval in m_pollingInterval
        /// </summary>
        public int PollingInterval
        {
            get
            {
                return m_pollingInterval;
            }
            set
            {
                // The new interval is copied into each axis, and poll sleeps this many
                // milliseconds between passes.
                m_pollingInterval = value;
                // reflect all axis m_pollingInterval
                int nAxis;
                for (nAxis = 0; nAxis < m_Axis.Length; nAxis++)
                {
                    m_Axis[nAxis].PollingInterval = value;
                }
            }
        }
        int m_pollingInterval;

        /// <summary>
        /// Get/Set number of digits in precision in m_nbDigits
        /// </summary>
        public int NbDigits
        {
            get
            {
                return m_nbDigits;
            }
            set
            {
                m_nbDigits = value;
                // Builds a standard numeric format string, so 3 gives "F3" and 1.23456 then prints
                // as "1.235".
                m_strPrecisionFormat = "F" + value;
                int nAxis;
                for (nAxis = 0; nAxis < m_Axis.Length; nAxis++)
                {
                    // Both axes get the digit count and the format string, so values shown per
                    // axis match the device setting.
                    m_Axis[nAxis].NbDigits = value;
                    m_Axis[nAxis].PrecisionFormat = m_strPrecisionFormat;
                }
            }
        }
        int m_nbDigits;


        /// <summary>
        /// Form interface
        /// </summary>
        public IAppletBaseForm FormInterface
        {
            set
            {
                // Stored here and passed to both axes; this must happen before InitializeApplet,
                // which reads the form's log.
                m_formInterface = value;
                m_Axis[0].FormInterface = value;
                m_Axis[1].FormInterface = value;
            }
        }

        /// <summary>
        /// Get instrument key name to store in Settings.settings file
        /// </summary>
        public string ShortName { get; set;  }

        /// <summary>
        /// Get axis number
        /// </summary>
        public int Axis{ get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceInterface()
        {
            m_CommunicationIsStopped = true;
            int index0 = 0;
            int index1 = 1;

            // Each axis gets its index and letter, plus a back-reference to this device, so that
            // it can reach the shared state.
            m_Axis[index0] = new AxisInterface(index0, "U");
            m_Axis[index0].m_DevInterface = this;
            m_Axis[index1] = new AxisInterface(index1, "V");
            m_Axis[index1].m_DevInterface = this;
        }

        /// <summary>
        /// Initialize applet form
        /// </summary>
        /// <param name="deviceKey"></param>
        /// <param name="error"></param>
        /// <returns></returns>
        public bool InitializeApplet(string deviceKey, out string error)
        {
            bool success = false;
            // Marked stopped before connecting, so a failed query inside Connect does not call
            // Disconnect on a link that was never opened.
            m_CommunicationIsStopped = true;
            m_controllerVersion = string.Empty;
            error = string.Empty;
            try
            {
                InstrumentKey = deviceKey;
                // The command object logs through the form's ConexLog, so m_formInterface must
                // already be set; the catch below also logs through it.
                m_ConexInterface = new ConexAGAPCmds(m_formInterface.ConexLog);
                if (m_ConexInterface != null)
                {
                    for (int index = 0; index < 2; index++)
                    {
                        // Both axes send their commands through the same command object as the
                        // device.
                        m_Axis[index].CONEXAGAPInterface = m_ConexInterface;
                    }

                    // The result is true only if the instrument opened and its version text named
                    // the expected instrument type.
                    success = Connect();
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in InitializeApplet. Message = " + ex.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Start contoller polling
        /// </summary>
        public void StartPolling()
        {
            try
            {
                // A new thread starts only if no polling loop has marked itself running; poll sets
                // this flag itself once the thread starts.
                if (!m_pollingFlag)
                {
                    if (m_pollingThreadBusy)
                    {
                        // This sleeps 50 ms to let a poll pass that is under way finish its pass.
                        Thread.Sleep(50);
                    }

                    m_pollingThreadBusy = false;
                    m_threadPolling = new Thread(new ParameterizedThreadStart(poll));
                    // A background thread does not keep the process alive when the form closes.
                    m_threadPolling.IsBackground = true;
                    m_threadPolling.Start();
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in StartPolling. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Stop controller polling
        /// </summary>
        public void StopPolling()
        {
            try
            {
                // Clearing the flag ends the polling loop at its next check; the 50 ms wait gives
                // a pass already under way time to end before the abort.
                m_pollingFlag = false;
                if (m_pollingThreadBusy)
                {
                    Thread.Sleep(50);
                }
                if (m_threadPolling != null)
                {
                    // After the abort, this waits in 50 ms steps while the thread still reads as
                    // Running, then clears the busy flag that the aborted pass may have left set.
                    m_threadPolling.Abort();
                    while (m_threadPolling.ThreadState == System.Threading.ThreadState.Running)
                    {
                        Thread.Sleep(50);
                    }
                    m_pollingThreadBusy = false;
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in StopPolling. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Stop applet
        /// </summary>
        public void StopApplet()
        {
            try
            {
                // Polling is stopped first, so the loop sends no query after the instrument is
                // closed.
                if (m_pollingFlag)
                {
                    StopPolling();
                }
                if (m_ConexInterface != null)
                {
                    m_ConexInterface.CloseInstrument();
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in StopApplet. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Update connection status
        /// </summary>
        public void UpdateConnectionStatus()
        {
            if (m_ConnectionChanged != null)
            {
                // Handlers receive true when communication is stopped and false when the link is
                // open.
                m_ConnectionChanged(m_CommunicationIsStopped);
            }
        }

        /// <summary>
        /// Update current controller state and last error
        /// </summary>
        public void UpdateControllerState()
        {
            try
            {
                // Check if controller state or Error have changed
                int nPreviousState = m_controllerState;
                // The previous state and error are kept because GetControllerStatus overwrites
                // both before it queries.
                string strPreviousError = m_currentControllerError;

                GetControllerStatus();
                // Listeners are told only on a change. A failed query resets the state to 0, so
                // losing the link after any non-zero state counts as a change.
                if ((m_controllerState != nPreviousState) || (m_currentControllerError != strPreviousError))
                {
                    if (m_ControllerStateChanged != null)
                    {
                        // The first argument is int.MinValue for the device-level notification;
                        // each axis is then told separately, but only when a form handler is
                        // attached.
                        m_ControllerStateChanged(int.MinValue, m_currentControllerError, m_controllerState);
                        for (int nAxis = 0; nAxis < 2; nAxis++)
                        {
                            m_Axis[nAxis].OnControllerStateChanged(m_currentControllerError, m_controllerState);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in UpdateControllerState. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Polling data
        /// </summary>
        /// <param name="obj"></param>
        public void poll(object obj)
        {
            try
            {
                // Resetting the state, error and positions means the first pass reports any
                // non-zero state or error as a change, and positions show NaN until an axis reads
                // them.
                m_pollingFlag = true;
                m_controllerState = 0;
                m_currentControllerError = string.Empty;
                for (int axis = 0; axis < 2; axis++)
                {
                    m_Axis[axis].CurrentPosition = Double.NaN;
                }
                // The loop also ends when a failed query inside a pass calls Disconnect, which
                // marks communication stopped.
                while (m_pollingFlag && !m_CommunicationIsStopped)
                {
                    if (m_pollingThreadBusy)
                    {
                        return;
                    }
                    try
                    {
                        // Each pass reads the controller state first and then polls the axes in U,
                        // V order. An exception inside the pass is logged and the loop goes on.
                        m_pollingThreadBusy = true;
                        // Update device controller status
                        UpdateControllerState();
                        // Update each axis position and limit and check limit switch
                        for (int nAxis = 0; nAxis < 2; nAxis++)
                        {
                            m_Axis[nAxis].poll();
                        }
                    }
                    catch (Exception ex)
                    {
                        m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in polling. Message = " + ex.Message);
                    }
                    m_pollingThreadBusy = false;
                    // The busy flag is cleared before sleeping, so StopPolling does not wait on an
                    // idle thread.
                    Thread.Sleep(PollingInterval);
                }
            }
            catch (Exception ex)
            {
                // Only an exception outside a single pass ends polling and clears the flag, so
                // StartPolling can create a new thread.
                m_pollingFlag = false;
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in polling. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Update limits
        /// </summary>
        public void UpdateLimits()
        {
            // Update each axis limits
            for (int axis = 0; axis < 2; axis++)
            {
                m_Axis[axis].UpdateLimits();
            }
        }

        #region Controller commands
        /// <summary>
        /// Run command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public int WriteCommand(string command, ref string response)
        {
            // Raw text passthrough that returns the command layer's result code unchanged; it
            // bypasses IsQuerySuccess, so a failure here does not disconnect.
            return m_ConexInterface.WriteToInstrument(command, ref response, 0);
        }

        /// <summary>
        /// Go to configuration
        /// </summary>
        public void GoToConfiguration()
        {
            string strErrString = string.Empty;
            // Sends PW_Set with 1; a failure is logged under this method's name, and
            // IsQuerySuccess also drops the link.
            int queryResult = m_ConexInterface.PW_Set(m_controllerAddress, 1, out strErrString); ;
            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.Error_InCommandExecution, strErrString);
                return;
            }

        }

        /// <summary>
        /// Exit from configuration
        /// </summary>
        public void ExitConfiguration()
        {
            string strErrString = string.Empty;
            // Sends PW_Set with 0, the counterpart of GoToConfiguration, with the same failure
            // handling.
            int queryResult = m_ConexInterface.PW_Set(m_controllerAddress, 0, out strErrString); ;
            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.Error_InCommandExecution, strErrString);
                return;
            }
        }

        /// <summary>
        /// Disable Motor
        /// </summary>
        public void GoToDisableState()
        {
            string strErrString = string.Empty;
            // Sends MM_Set with 0; ExitDisableState sends 1.
            int queryResult = m_ConexInterface.MM_Set(m_controllerAddress, 0, out strErrString);
            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.Error_InCommandExecution, strErrString);
                return;
            }
        }

        /// <summary>
        /// Enable motor
        /// </summary>
        public void ExitDisableState()
        {
            string strErrString;
            int queryResult = m_ConexInterface.MM_Set(m_controllerAddress, 1, out strErrString);
            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.Error_InCommandExecution, strErrString);
                return;
            }
        }

        /// <summary>
        /// Activate tracking mode
        /// </summary>
        public void ActivateTrackingMode()
        {
        }

        /// <summary>
        /// Deactivate tracking mode
        /// </summary>
        public void DesactivateTrackingMode()
        {
        }

        /// <summary>
        /// Search for Home
        /// </summary>
        public void HomeSearch()
        {
        }

        /// <summary>
        /// Stop motion
        /// </summary>
        public void StopMotion()
        {
            // Sends ST only when a command object exists and the link is open. ManageResult logs
            // "StopMotion: " plus the success text, or an error entry after a failed query.
            if (m_ConexInterface != null && IsOpened)
            {
                string strErrString = string.Empty;
                int queryResult = m_ConexInterface.ST(m_controllerAddress, out strErrString);
                ManageResult(queryResult, strErrString, System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.STOP_Motion, Properties.Resources.Error_STOP_Motion);
            }
        }
        #endregion

        #region Controller requests
        /// <summary>
        /// Get controller version string
        /// </summary>
        public string GetControllerVersion()
        {
            string strTemp = string.Empty;
            try
            {
                if (m_ConexInterface != null)
                {
                    string strErrString = string.Empty;
                    // VE fills strTemp with the version text; it is trimmed before it is stored,
                    // while the untrimmed text is returned.
                    int queryResult = m_ConexInterface.VE(m_controllerAddress, out strTemp, out strErrString);
                    if (!IsQuerySuccess(queryResult))
                    {
                        UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.Error_InCommandExecution, strErrString);
                        // IsQuerySuccess does not close the link while Connect has communication
                        // marked stopped. The text returned here is normally empty, so Connect
                        // treats it as an initialization failure and closes the link.
                        return strTemp;
                    }
                    if (!string.IsNullOrEmpty(strTemp))
                    {
                        m_controllerVersion = strTemp.Trim();
                    }

                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return strTemp;
        }

        /// <summary>
        /// Get controller status
        /// </summary>
        public int GetControllerStatus()
        {
            try
            {
                string strState = string.Empty;
                string strTemp = string.Empty;
                string strErrString = string.Empty;

                // The state and error are cleared before the TS query, so after a failure the
                // cache reads state 0 with no error.
                m_controllerState = 0;
                m_currentControllerError = string.Empty;
                int queryResult = m_ConexInterface.TS(m_controllerAddress, out strTemp, out strState, out strErrString);
                if (!IsQuerySuccess(queryResult))
                {
                    UpdateErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name, Properties.Resources.Error_InCommandExecution, strErrString);
                    return m_controllerState;
                }
                // TS returns error text and state text; the state is parsed as hex, so "3C"
                // becomes 60, which equals ControllerState3C.
                m_currentControllerError = strTemp;
                // Empty state text leaves the state at 0. Text that is not hex throws, and the
                // catch logs it, which also leaves 0.
                if (!string.IsNullOrEmpty(strState))
                {
                    m_controllerState = Convert.ToInt32(strState, 16);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return m_controllerState;
        }

        /// <summary>
        /// Execute Left controller error (TE?) command
        /// </summary>
        /// <returns>error code, error description or empty string.</returns>
        public string ExecuteGetErrorCommand()
        {
            try
            {
                if (m_ConexInterface != null)
                {
                    string strErrorLeft = string.Empty;
                    string strErrString = string.Empty;
                    int queryResult = m_ConexInterface.TE(m_controllerAddress, out strErrorLeft, out strErrString);
                    // On success, text from TE is returned unless it contains "@", in which case
                    // empty is returned. A failed query or a missing command object also gives
                    // empty.
                    if (IsQuerySuccess(queryResult))
                    {
                        string strError = string.Empty;
                        if (!strErrorLeft.Contains("@"))
                        {
                            strError = strErrorLeft;
                        }
                        return strError;
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                m_formInterface.InsertTextInStatusListBox(System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, System.Reflection.MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return string.Empty;
        }
        #endregion

        
        #region Controller state
        /// <summary>
        /// Check current Controller state for applet buttons disable or enable
        /// </summary>
        public int checkState()
        {
            // Returns 0 when an error is cached or the state is 0x3C or 0x3D, 1 only for 0x33, and
            // 2 for everything else, including state 0; for example, 0x32 with no error gives 2.
            if (m_currentControllerError != string.Empty)
            {
                return 0;
            }
            else if (m_controllerState == ControllerState33) //33 - READY from moving
            {
                return 1;
            }
            else if (m_controllerState == ControllerState3C || m_controllerState == ControllerState3D) //3C - Disable from ready, 3D - Disable from moving
            {
                return 0;
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// Is In Configuration
        /// </summary>
        public bool IsInConfiguration()
        {
            // Every Is... check reads the state cached by the last GetControllerStatus and sends
            // nothing to the controller.
            if (m_controllerState == ControllerState14)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is Moving
        /// </summary>
        public bool IsMoving()
        {
            if (m_controllerState == ControllerState28)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is Jogging
        /// </summary>
        public bool IsJogging()
        {
            if (m_controllerState == ControllerState46)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is Stepping
        /// </summary>
        public bool IsStepping()
        {
            if (m_controllerState == ControllerState29)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is Ready
        /// </summary>
        public bool IsReady()
        {
            // Any of the five ready codes 0x32 to 0x36 counts as ready, whatever state the
            // controller was ready from.
            if (m_controllerState == ControllerState32 ||
                m_controllerState == ControllerState33 ||
                m_controllerState == ControllerState34 ||
                m_controllerState == ControllerState35 ||
                m_controllerState == ControllerState36)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is in Disabled State
        /// </summary>
        public bool IsDisabled()
        {
            if (m_controllerState == ControllerState3C ||
                m_controllerState == ControllerState3D)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region Error management
        /// <summary>
        /// Check error message and display result on form components
        /// </summary>
        /// <param name="errMsg"></param>
        /// <param name="successMsg"></param>
        /// <param name="statusMsg"></param>
        /// <param name="command">execute command</param>
        /// <returns></returns>
        public bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command)
        {
            {
                // TE is queried after each command. Non-empty text is logged as "Error_In_Command
                // <command>: <text>" but not shown in the status list, and the method returns
                // false.
                string strErrorMessage = ExecuteGetErrorCommand();
                if (strErrorMessage != string.Empty)
                {
                    string strText = string.Format("{0} {1}: {2}", Properties.Resources.Error_In_Command, command, strErrorMessage);
                    SaveErrorMessage(strText, false);
                    return false;
                }
                else
                {
                    // An empty success message or status text is skipped, so callers can pass
                    // empty to leave the log or the status bar unchanged.
                    if (successMsg != string.Empty)
                    {
                        // write success message in log
                        SaveInfoMessage(successMsg);
                    }
                    if (statusMsg != string.Empty)
                    {
                        m_formInterface.StatusBarText = statusMsg;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Manage result
        /// </summary>
        /// <param name="queryResult">Query result</param>
        /// <param name="errString">Error string</param>
        /// <param name="command">command string</param>
        /// <param name="successMessage">success message</param>
        /// <param name="errorMessage">error message</param>
        public void ManageResult(int queryResult, string errString, string command, string successMessage, string errorMessage)
        {
            // A failed query is logged as an error, and IsQuerySuccess may also disconnect;
            // success is logged as info in the form "command: successMessage".
            if (!IsQuerySuccess(queryResult))
            {
                UpdateErrorMessage(command, errorMessage, errString);
            }
            else
            {
                string strText = string.Format("{0}: {1}", command, successMessage);
                SaveInfoMessage(strText);
            }
        }

        /// <summary>
        /// Check query result state.
        /// </summary>
        /// <param name="queryResult"></param>
        /// <returns>true: success, false: failed</returns>
        private bool IsQuerySuccess(int queryResult)
        {
            // Any code other than SUCCESS counts as a lost link. Disconnect runs only on the first
            // such failure, because Disconnect marks communication stopped before it queries
            // again.
            if (queryResult != ConexAGAPCmds.SUCCESS)
            {
                if (!m_CommunicationIsStopped)  //means only the first time disconnect detected
                {
                    Disconnect();       //disconnect if connection lost
                }
            }
            return (queryResult == ConexAGAPCmds.SUCCESS);
        }

        /// <summary>
        /// Update error message
        /// </summary>
        public void UpdateErrorMessage(string strCurrentMethodName, string strErrorMessage, string strErrorStringReturnedByCommand)
        {
            // Produces text such as "GoToConfiguration: <resource message> (<command error>)"; it
            // is written only to the log, because display is passed as false.
            string strText = string.Format("{0}: {1} ({2})", strCurrentMethodName, strErrorMessage, strErrorStringReturnedByCommand);
            SaveErrorMessage(strText, false);
        }

        /// <summary>
        /// Save error message
        /// </summary>
        public void SaveErrorMessage(string strMessage, bool bDisplayMessage)
        {
            // With no form set, the message is dropped rather than raising an exception.
            if (m_formInterface != null)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, strMessage);
                if (bDisplayMessage)
                {
                    m_formInterface.InsertTextInStatusListBox(strMessage);
                }
            }
        }

        /// <summary>
        /// Save info message
        /// </summary>
        public void SaveInfoMessage(string strMessage)
        {
            // Unlike SaveErrorMessage, this needs the form interface to be set.
            m_formInterface.ConexLog.Info(m_formInterface.LogSource, strMessage);
        }

        #endregion

        #region Connection management
        /// <summary>
        /// Connect to Conex device
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            bool bRetStatus = false;
            // Starts as stopped, so failures during the version query do not trigger Disconnect.
            // The flag takes its real value only after the instrument type is checked.
            m_CommunicationIsStopped = true;
            if (m_ConexInterface != null)
            {
                if (!string.IsNullOrEmpty(InstrumentKey))
                {
                    // Nothing further happens without an instrument key or a successful open; the
                    // method still falls through to publish the stopped state below.
                    int queryResult = m_ConexInterface.OpenInstrument(InstrumentKey);
                    if (queryResult == ConexAGAPCmds.SUCCESS)
                    {
                        string strControllerVersion = string.Empty;
                        strControllerVersion = GetControllerVersion();
                        if (string.IsNullOrEmpty(strControllerVersion))
                        {
                            m_formInterface.InsertTextInStatusListBox(string.Format("({0}: {1}) {2}", ShortName, InstrumentKey, Properties.Resources.Communication_Initialization_Fail));
                            // Disconnect does not close while communication is marked stopped.
                            m_ConexInterface.CloseInstrument();
                            Disconnect();
                        }
                        else
                        {
                            m_controllerVersion = strControllerVersion; // store controller version string
                            // The version text must contain the InstrumentType resource. Any other
                            // device is closed and reported with its version text, and the result
                            // stays false.
                            if (strControllerVersion.Contains(Properties.Resources.InstrumentType))
                            {
                                bRetStatus = true;
                                m_controllerVersion = strControllerVersion;
                            }
                            else
                            {
                                m_ConexInterface.CloseInstrument();
                                bRetStatus = false;
                                m_formInterface.InsertTextInStatusListBox(string.Format("({0}: {1}) {2}", ShortName, strControllerVersion, Properties.Resources.Error_Invalid_Device));
                            }
                        }
                    }
                }
            }

            // Both axes get the same flag, so their own queries follow the device's connection
            // state.
            m_CommunicationIsStopped = !bRetStatus;
            for (int nAxis = 0; nAxis < 2; nAxis++)
            {
                m_Axis[nAxis].IsCommunicationStopped = m_CommunicationIsStopped;
            }
            // Listeners, the state cache and the axis positions are refreshed whether the
            // connection succeeded or not.
            UpdateConnectionStatus();
            UpdateControllerState();
            for (int nAxis = 0; nAxis < 2; nAxis++)
            {
                m_Axis[nAxis].UpdateCurrentPosition();
            }
            return bRetStatus;
        }

        /// <summary>
        /// Disconnect device
        /// </summary>
        public void Disconnect()
        {
            // Only an open link is read and closed, so a second call skips the instrument
            // entirely.
            if (m_ConexInterface != null && !m_CommunicationIsStopped)
            {
                // Marked stopped first, so a failing read below does not call Disconnect again.
                // The last state and positions are read before the instrument is closed.
                m_CommunicationIsStopped = true;
                UpdateControllerState();
                for (int nAxis = 0; nAxis < 2; nAxis++)
                {
                    m_Axis[nAxis].UpdateCurrentPosition();
                }
                m_ConexInterface.CloseInstrument();
            }
            // The stopped flag and the status message are set even when nothing was open, so
            // calling Disconnect twice is harmless to the flag. A lost link is found on the polling
            // thread, so the message goes through the form's thread-safe status list update.
            m_CommunicationIsStopped = true;
            ((AppletToolBox.AppletBaseForm)m_formInterface).UpdateStatusListbox(Properties.Resources.CommunicationIsStopped);
            // Listeners receive true after any call, whether or not a link was open.
            UpdateConnectionStatus();
        }
        #endregion
    }
}
