/*
 * Drives one motion controller through a ConexAGPCmds command object: InitializeApplet creates
 * that object and calls Connect, which opens the instrument by InstrumentKey, reads the version
 * reply and accepts it only if it contains Resources.InstrumentType. Moves, homing, limit and
 * state commands all send to m_controllerAddress, and their results pass through IsQuerySuccess,
 * which calls Disconnect on a failed result while communication is open. A background thread
 * running poll repeatedly reads state and position, and raises ControllerStateChanged and
 * PositionChanged only when a value differs from the previous read. Positions and limits are
 * stored relative to ReferencePosition. FormInterface supplies the log, log source and status list
 * box, and InitializeApplet reads its ConexLog, so FormInterface is set first, then
 * InitializeApplet, then StartPolling, and StopApplet at the end.
 */
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.ConexAGPCmdLib;
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using Pelrevan.CONEXAGP.Properties;

namespace Pelrevan.CONEXAGP
{
    /// <summary>
    /// Implements four device interfaces over a single cached view of the controller: the position,
    /// limit and state fields below are written by the Get methods and read by the Is* and
    /// checkState methods without a new query.
    /// </summary>
    public class DeviceInterface : ITrackingDeviceInterface, IMoveableDeviceInterface, ICyclicMotionDeviceInterface, IErrorManagerDeviceInterface
    {
        #region Data
            // communication variables
            private IAppletBaseForm m_formInterface = null;
            /// <summary>
            /// Created by InitializeApplet; members that test it for null do nothing before then.
            /// </summary>
            private ConexAGPCmds m_ConexInterface = null;
            /// <summary>
            /// True until Connect succeeds and again after Disconnect; it ends the polling loop and
            /// decides whether IsQuerySuccess calls Disconnect on a failed result.
            /// </summary>
            private bool m_CommunicationIsStopped = true;
            /// <summary>
            /// Passed as the first argument of every command sent to the controller; a change
            /// applies from the next command on.
            /// </summary>
            private int m_controllerAddress = 1;

            // controller variables
            private double m_currentPosition;
            private double m_leftEndOfRun;
            private double m_rightEndOfRun;
            /// <summary>
            /// Decimal value of the hex state code read by GetControllerStatus; 0 means no state
            /// was read, because that method resets it to 0 before each query.
            /// </summary>
            private int m_controllerState = 0;
            /// <summary>
            /// Status text from the last TS reply; checkState treats any non-empty value as an
            /// error.
            /// </summary>
            private string m_currentControllerError = string.Empty;
            private int m_nbDigits;
            /// <summary>
            /// Numeric format passed to PositionChanged handlers; NbDigits rebuilds it, so 3 digits
            /// gives "F3".
            /// </summary>
            private string m_strPrecisionFormat = @"F6";

            // polling variables
            private bool m_pollingFlag;
            /// <summary>
            /// True for the length of one read cycle in poll, false while that thread sleeps.
            /// </summary>
            private bool m_pollingThreadBusy;
            private Thread m_threadPolling;

            // device 
            string m_controllerVersion = string.Empty;

            /// <summary>
            /// Subtracted from every raw position and limit read from the controller.
            /// </summary>
            double m_referencePosition = 0;

            // controller states
            public const int ControllerState0A = 10;
            public const int ControllerState0B = 11;
            public const int ControllerState0C = 12;
            public const int ControllerState0D = 13;
            public const int ControllerState0E = 14;
            public const int ControllerState0F = 15;
            public const int ControllerState10 = 16;
            public const int ControllerState14 = 20;
            public const int ControllerState1E = 30;
            public const int ControllerState28 = 40;
            public const int ControllerState32 = 50;
            public const int ControllerState33 = 51;
            public const int ControllerState34 = 52;
            public const int ControllerState3C = 60;
            public const int ControllerState3D = 61;

            // status codes
            private const string STATUS_NOT_REF_from_reset = "0A";
            private const string STATUS_NOT_REF_from_homing = "0B";
            private const string STATUS_NOT_REF_from_config = "0C";
            private const string STATUS_NOT_REF_from_disable = "0D";
            private const string STATUS_NOT_REF_from_ready = "0E";
            private const string STATUS_NOT_REF_from_moving = "0F";
            private const string STATUS_NOT_REF_from_error = "10";
            private const string STATUS_CONFIGURATION = "14";
            private const string STATUS_HOMING = "1E";
            public const string STATUS_MOVING = "28";
            private const string STATUS_READY_from_homing = "32";
            private const string STATUS_READY_from_moving = "33";
            private const string STATUS_READY_from_disable = "34";
            private const string STATUS_DISABLE_from_ready = "3C";
            private const string STATUS_DISABLE_from_moving = "3D";

            // status texts
            private const string STR_STATUS_NOT_REF_from_reset = "Not referenced from reset";
            private const string STR_STATUS_NOT_REF_from_homing = "Not referenced from homing";
            private const string STR_STATUS_NOT_REF_from_config = "Not referenced from config";
            private const string STR_STATUS_NOT_REF_from_disable = "Not referenced from disable";
            private const string STR_STATUS_NOT_REF_from_ready = "Not referenced from ready";
            private const string STR_STATUS_NOT_REF_from_moving = "Not referenced from moving";
            private const string STR_STATUS_NOT_REF_from_error = "Not referenced from error";
            private const string STR_STATUS_CONFIGURATION = "Configuration";
            private const string STR_STATUS_HOMING = "Homing";
            private const string STR_STATUS_MOVING = "Moving";
            private const string STR_STATUS_READY_from_homing = "Ready from homing";
            private const string STR_STATUS_READY_from_moving = "Ready from moving";
            private const string STR_STATUS_READY_from_disable = "Ready from disable";
            private const string STR_STATUS_DISABLE_from_ready = "Disable from ready";
            private const string STR_STATUS_DISABLE_from_moving = "Disable from moving";
            private const string STR_STATUS_NOT_DEFINED = "Not defined";

            /// <summary>
            /// Numbered from 1, so queryPosition is 2, queryVelocity 3 and queryLimit 4.
            /// </summary>
            public enum m_progressCode
            {
                queryState = 1,
                queryPosition,
                queryVelocity,
                queryLimit
            }

            // control events
            public event ChangedStateHandler ControllerStateChanged
            {
                add { m_ControllerStateChanged += value; }
                remove { m_ControllerStateChanged -= value; }
            }
            public event ChangedLimitHandler LimitChanged
            {
                add { m_LimitChanged += value; }
                remove { m_LimitChanged -= value; }
            }
            public event ChangedPositionHandler PositionChanged
            {
                add { m_PositionChanged += value; }
                remove { m_PositionChanged -= value; }
            }
            public event ChangedConnectionHandler ConnectionChanged
            {
                add { m_ConnectionChanged += value; }
                remove { m_ConnectionChanged -= value; }
            }
            /// <summary>
            /// Backing delegates for the public events above; each raise is guarded by a null
            /// check, so with no subscriber nothing is invoked.
            /// </summary>
            private event ChangedConnectionHandler m_ConnectionChanged;
            private event ChangedStateHandler m_ControllerStateChanged;
            private event ChangedLimitHandler m_LimitChanged;
            private event ChangedPositionHandler m_PositionChanged;
        #endregion

        #region Life Cycle
        /// <summary>
        /// Communication starts stopped; ShortName is later used in the status messages Connect
        /// posts.
        /// </summary>
        public DeviceInterface(string shortName)
        {
            m_CommunicationIsStopped = true;
            m_controllerVersion = string.Empty;
            ShortName = shortName;
        }
        #endregion

        #region IAppletBaseContainer
        /// <summary>
        /// Setting this only changes the flag; it neither opens nor closes the instrument.
        /// </summary>
        public bool IsCommunicationStopped
        {
            get { return m_CommunicationIsStopped; }
            set { m_CommunicationIsStopped = value; }
        }
        public int ControllerAddress
        {
            get { return m_controllerAddress; }
            set { m_controllerAddress = value; }
        }
        public string ControllerVersion
        {
            get { return m_controllerVersion; }
            set { m_controllerVersion = value; }
        }
        /// <summary>
        /// A new value affects only later reads; positions and limits already cached keep the old
        /// offset.
        /// </summary>
        public double ReferencePosition
        {
            get { return m_referencePosition; }
            set { m_referencePosition = value; }
        }
        #endregion //IAppletBaseContainer

        #region IControlDeviceContainer
        /// <summary>
        /// Writing this changes the value that the next UpdateCurrentPosition compares against, and
        /// so whether it raises PositionChanged.
        /// </summary>
        public double CurrentPosition
        {
            get { return m_currentPosition; }
            set { m_currentPosition = value; }
        }

        public int ControllerState
        {
            get { return m_controllerState; }
            set { m_controllerState = value; }
        }

        public string CurrentControllerError
        {
            get { return m_currentControllerError; }
            set { m_currentControllerError = value; }
        }

        public double LeftEndOfRun
        {
            get { return m_leftEndOfRun; }
            set { m_leftEndOfRun = value; }
        }

        public double RightEndOfRun
        {
            get { return m_rightEndOfRun; }
            set { m_rightEndOfRun = value; }
        }

        /// <summary>
        /// Inverse of the stopped flag; moves, homing and stop are sent only while this is true.
        /// </summary>
        public bool IsOpened { get { return !m_CommunicationIsStopped; } }

        /// <summary>
        /// Milliseconds that poll sleeps between read cycles; the default 0 only yields the thread
        /// between cycles.
        /// </summary>
        public int PollingInterval { get; set; }

        /// <summary>
        /// Setting the digit count also rebuilds the format string with invariant culture, so 4
        /// gives "F4" on every locale.
        /// </summary>
        public int NbDigits
        {
            get { return m_nbDigits; }
            set
            {
                m_nbDigits = value;
                m_strPrecisionFormat = "F" + value.ToString(CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Write-only; many members use it without a null check, so it is set before
        /// InitializeApplet or any command.
        /// </summary>
        public IAppletBaseForm FormInterface { set { m_formInterface = value; } }
        #endregion

        #region ICyclicMotionDeviceInterface
        public string ShortName { get; set; }
        public string InstrumentKey { get; set; }
        public int Axis { get; set; }
        #endregion

         #region Form Initialize
        /// <summary>
        /// Returns the result of Connect, or false when creating the command object or connecting
        /// throws; exceptions are logged through the form's ConexLog.
        /// </summary>
        public bool InitializeApplet(string deviceKey, out string error)
        {
            bool bOutput = false;
            // Resets connection state so a failed call leaves communication stopped and no version
            // stored.
            m_CommunicationIsStopped = true;
            error = string.Empty;
            m_controllerVersion = string.Empty;

            try
            {
                // store device key
                this.InstrumentKey = deviceKey;

                // create interface
                m_ConexInterface = new ConexAGPCmds(m_formInterface.ConexLog);

                // device is connected
                if (m_ConexInterface != null)
                {
                    bOutput = Connect();
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in InitializeApplet. Message = " + EX.Message);
                }

                bOutput = false;
            }

            return bOutput;
        }
        #endregion

        #region Polling (call StartPolling, StopPolling, UpdateConnectionStatus)
        /// <summary>
        /// Starts a new polling thread only when no poll loop has set m_pollingFlag; exceptions are
        /// logged, not thrown.
        /// </summary>
        public void StartPolling()
        {
            try
            {
                if (!m_pollingFlag)
                {
                    // Gives a cycle already in progress 50 ms to finish before a new thread is
                    // started.
                    if (m_pollingThreadBusy)
                        System.Threading.Thread.Sleep(50);

                    // poll returns at once when it finds this flag set, so it is cleared here to
                    // let the new thread enter its loop.
                    m_pollingThreadBusy = false;

                    // poll takes an object, so Start with no argument passes null; a background
                    // thread does not keep the process alive.
                    m_threadPolling = new System.Threading.Thread(poll);
                    m_threadPolling.IsBackground = true;
                    m_threadPolling.Start();
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in StartPolling. Message = " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Clears the loop flag, waits 50 ms once if a cycle is running, then aborts the thread and
        /// waits while it still reports Running; exceptions are logged, not thrown.
        /// </summary>
        public void StopPolling()
        {
            try
            {
                m_pollingFlag = false;

                if (m_pollingThreadBusy)
                    System.Threading.Thread.Sleep(50);

                // Skipped when polling was never started, since no thread exists yet.
                if (m_threadPolling != null)
                {
                    m_threadPolling.Abort();
                    while (m_threadPolling.ThreadState == System.Threading.ThreadState.Running)
                        System.Threading.Thread.Sleep(50);

                    m_pollingThreadBusy = false;
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in StopPolling. Message = " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Stops polling only if a poll loop is running, then closes the instrument; the stopped
        /// flag and ConnectionChanged are left unchanged here.
        /// </summary>
        public void StopApplet()
        {
            try
            {
                // polling thread is running
                if (m_pollingFlag)
                {
                    StopPolling();
                }

                // close controller
                if (m_ConexInterface != null)
                {
                    m_ConexInterface.CloseInstrument();
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in StopApplet. Message = " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Handlers receive the stopped flag, so true means disconnected, the inverse of IsOpened.
        /// </summary>
        public void UpdateConnectionStatus()
        {
            if (m_ConnectionChanged != null)
                m_ConnectionChanged(m_CommunicationIsStopped);
        }

        /// <summary>
        /// Keeps the previous state and error, rereads both through GetControllerStatus and raises
        /// ControllerStateChanged only if either differs; for example state 50 followed by 40
        /// raises once with 40, and a second read of 40 raises nothing.
        /// </summary>
        public void UpdateControllerState()
        {
            try
            {
                // read status
                int currentControllerStatus = m_controllerState;
                string currentErrorStatus = m_currentControllerError;
                // GetControllerStatus resets both fields before querying, so a failed read after a
                // good one reports state 0 and an empty error as a change.
                GetControllerStatus();

                // value changed
                if ((m_controllerState != currentControllerStatus) || (m_currentControllerError != currentErrorStatus))
                {
                    // DLL client
                    if (m_ControllerStateChanged != null)
                        m_ControllerStateChanged(this.Axis, m_currentControllerError, m_controllerState);
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in UpdateControllerState. Message = " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Raises PositionChanged only when the new reading differs from the cached one;
        /// GetCurrentPosition keeps the old value on a failed read, so a failure alone raises
        /// nothing unless the cache holds NaN.
        /// </summary>
        public void UpdateCurrentPosition()
        {
            try
            {
                // read position
                double currentPosition = m_currentPosition;
                GetCurrentPosition();

                // position changed
                if (m_currentPosition != currentPosition)
                {
                    // notify client
                    if (m_PositionChanged != null)
                        m_PositionChanged(this.Axis, m_currentPosition, m_strPrecisionFormat);
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in UpdateCurrentPosition. Message = " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Thread body started by StartPolling: each cycle reads state then position, marks itself
        /// idle, and sleeps PollingInterval milliseconds, until the loop flag is cleared or
        /// communication stops.
        /// </summary>
        public void poll(object obj)
        {
            try
            {
                m_pollingFlag = true;
                m_controllerState = 0;
                m_currentControllerError = string.Empty;
                // NaN differs from every value, itself included, so the first position update
                // always raises PositionChanged, even with NaN when that first read fails.
                m_currentPosition = Double.NaN;

                // loop
                while (m_pollingFlag && !m_CommunicationIsStopped)
                {
                    // Found busy means another cycle holds the reads, so this thread returns
                    // without reading.
                    if (m_pollingThreadBusy == true)
                        return;

                    // A failed query inside these updates makes IsQuerySuccess call Disconnect,
                    // which sets the stopped flag and ends the loop at its next check.
                    try
                    {
                        m_pollingThreadBusy = true;

                        // fetch controller state
                        UpdateControllerState();

                        // fetch current position
                        UpdateCurrentPosition();
                    }
                    catch (Exception EX)
                    {
                        // Clearing the loop flag makes the loop end after this cycle's sleep.
                        m_pollingFlag = false;

                        if (m_formInterface.ConexLog != null)
                        {
                            m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in polling. Message = " + EX.Message);
                        }
                    }

                    // make thread available while sleeping
                    m_pollingThreadBusy = false;

                    // sleep
                    System.Threading.Thread.Sleep(this.PollingInterval);
                }

                // Cleared on a normal end so a later StartPolling can start a new thread.
                m_pollingFlag = false;
            }
            catch (Exception EX)
            {
                // The abort raised by StopPolling also lands here; clearing the flag lets
                // StartPolling start again.
                m_pollingFlag = false;
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, @"Exception occured in polling. Message = " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Rereads both limits and raises LimitChanged when either differs; both getters reset
        /// their field to 0 first, so a failed read is reported as a change to 0.
        /// </summary>
        public void UpdateLimits()
        {
            // read limits
            double currentLeftEndOfRun = m_leftEndOfRun;
            double currentRightEndOfRun = m_rightEndOfRun;
            GetLeftEndOfRun();
            GetRightEndOfRun();

            // update if necessary
            if ((m_leftEndOfRun != currentLeftEndOfRun) || (m_rightEndOfRun != currentRightEndOfRun))
            {
                if (m_LimitChanged != null)
                    m_LimitChanged(this.Axis, m_leftEndOfRun, m_rightEndOfRun);
            }
        }
        #endregion

        #region IErrorManagerDeviceInterface
        /// <summary>
        /// Sends a raw command string and returns the command object's result code unchanged; the
        /// result does not pass through IsQuerySuccess, so a failure here does not disconnect.
        /// </summary>
        public int WriteCommand(string command, ref string response)
        {
            return (m_ConexInterface.WriteToInstrument(command, ref response, 0));
        }
        /// <summary>
        /// Sends PW with 1; on failure the reply is logged and IsQuerySuccess closes communication
        /// if it is open.
        /// </summary>
        public void GoToConfiguration()
        {
            string gotConfigurationReply = string.Empty;
            int result = m_ConexInterface.PW_Set(m_controllerAddress, 1, out gotConfigurationReply);

            if (IsQuerySuccess(result) == false)
            {
                this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, gotConfigurationReply);
            }
        }

        /// <summary>
        /// Same as GoToConfiguration but sends PW with 0.
        /// </summary>
        public void ExitConfiguration()
        {
            string exitConfigurationReply = string.Empty;
            int result = m_ConexInterface.PW_Set(m_controllerAddress, 0, out exitConfigurationReply);

            if (IsQuerySuccess(result) == false)
            {
                this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, exitConfigurationReply);
            }
        }

        /// <summary>
        /// Sends MM with 0, while ExitDisableState sends 1; a failed reply is logged and
        /// disconnects through IsQuerySuccess.
        /// </summary>
        public void GoToDisableState()
        {
            string gotDisableReply = string.Empty;
            int result = m_ConexInterface.MM_Set(m_controllerAddress, 0, out gotDisableReply);

            if (IsQuerySuccess(result) == false)
            {
                this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, gotDisableReply);
            }
        }

        public void ExitDisableState()
        {
            string exitDisableReply;
            int result = m_ConexInterface.MM_Set(m_controllerAddress, 1, out exitDisableReply);

            if (IsQuerySuccess(result) == false)
            {
                this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, exitDisableReply);
            }
        }
        #endregion

        #region ITrackingDeviceInterface
        /// <summary>
        /// Has no body, so calling it sends nothing to the controller.
        /// </summary>
        public void ActivateTrackingMode()
        {
        }

        /// <summary>
        /// Has no body, so calling it sends nothing to the controller.
        /// </summary>
        public void DesactivateTrackingMode()
        {
        }

        /// <summary>
        /// Reads the version string. An empty result tells Connect that communication failed, and
        /// Connect closes the port; IsQuerySuccess does not while Connect has communication stopped.
        /// </summary>
        public string GetControllerVersion()
        {
            // The value returned is the reply as received; only m_controllerVersion receives the
            // trimmed copy.
            string controllerVersion = string.Empty;
            try
            {
                if (m_ConexInterface != null)
                {
                    string errString = string.Empty;

                    int result = m_ConexInterface.VE(m_controllerAddress, out controllerVersion, out errString);
                    if (IsQuerySuccess(result) == false)
                    {
                        this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errString);
                    }
                    else
                    {
                        // trim string
                        if (string.IsNullOrEmpty(controllerVersion) == false)
                        {
                            m_controllerVersion = controllerVersion.Trim();
                        }
                    }
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }

            return controllerVersion;
        }
        #endregion

        #region IMoveableDeviceInterface
        /// <summary>
        /// Sends OR only when the command object exists and communication is open; a failed result
        /// is logged and disconnects.
        /// </summary>
        public void HomeSearch()
        {
            try
            {
                string errString = string.Empty;
                if ((m_ConexInterface != null) &
                    (IsOpened == true))
                {
                    int result = m_ConexInterface.OR(m_controllerAddress, out errString);
                    if (IsQuerySuccess(result) == false)
                    {
                        this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errString);
                    }
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }
        }
        #endregion

        #region ICyclicMotionDeviceInterface
        /// <summary>
        /// Sends ST; ManageResult logs either an error or an info line made of the method name and
        /// the STOP_Motion text.
        /// </summary>
        public void StopMotion()
        {
            // device is connected
            if ((m_ConexInterface != null)
                && (IsOpened == true))
            {
                // stop motion
                string errString = String.Empty;
                int result = m_ConexInterface.ST(m_controllerAddress, out errString);

                // check result
                ManageResult(result, errString, MethodBase.GetCurrentMethod().Name, Resources.STOP_Motion, Resources.Error_STOP_Motion);
            }
        }

        /// <summary>
        /// Sends PA with the target as given; the result is logged under the PA resource name.
        /// </summary>
        public void MoveAbsolute(double targetPosition)
        {
            // device is connected
            if ((m_ConexInterface != null)
                && (IsOpened == true))
            {
                // move
                string errString = string.Empty;
                int result = m_ConexInterface.PA_Set(m_controllerAddress, targetPosition, out errString);

                // check result
                ManageResult(result, errString, Resources.PA, Resources.Target_Move_Success, Resources.Error_Target_Move);
            }
        }

        /// <summary>
        /// Sends PR with the step as given, so the move is relative to wherever the controller
        /// stands.
        /// </summary>
        public void MoveRelative(double step)
        {
            // device is connected
            if ((m_ConexInterface != null)
                && (IsOpened == true))
            {
                // move
                string errString = string.Empty;
                int result = m_ConexInterface.PR_Set(m_controllerAddress, step, out errString);

                // check result
                ManageResult(result, errString, Resources.PR, Resources.Incremental_Move_Success, Resources.Error_Incremental_Move);
            }
        }
        #endregion

        #region set get methods
        /// <summary>
        /// Resets the cached limit to 0 first, so a failed query or an exception returns 0; a reply
        /// equal to double.MinValue also leaves 0.
        /// </summary>
        public double GetLeftEndOfRun()
        {
            try
            {
                m_leftEndOfRun = 0;

                string errorStringReturnedByCommand;
                double leftEndOfRun = 0;
                int result = m_ConexInterface.SL_Get(m_controllerAddress, out leftEndOfRun, out errorStringReturnedByCommand);

                if (IsQuerySuccess(result) == false)
                {
                    this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errorStringReturnedByCommand);
                }
                else
                {
                    if (leftEndOfRun != double.MinValue)
                    {
                        // Stored relative to the reference: a raw limit of -12.5 with
                        // ReferencePosition 2.5 gives -15.
                        m_leftEndOfRun = leftEndOfRun - m_referencePosition;
                    }
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }

            return m_leftEndOfRun;
        }

        /// <summary>
        /// Sends the limit as given and does not refresh the cached value; UpdateLimits rereads it.
        /// </summary>
        public void SetLeftEndOfRun(double min)
        {
            try
            {
                string errorStringReturnedByCommand;
                int result = m_ConexInterface.SL_Set(m_controllerAddress, min, out errorStringReturnedByCommand);

                if (IsQuerySuccess(result) == false)
                {
                    this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errorStringReturnedByCommand);
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Same flow as GetLeftEndOfRun using SR; a raw 30 with ReferencePosition 5 is cached and
        /// returned as 25.
        /// </summary>
        public double GetRightEndOfRun()
        {
            try
            {
                m_rightEndOfRun = 0;

                string errorStringReturnedByCommand;
                double rightEndOfRun = 0;
                int result = m_ConexInterface.SR_Get(m_controllerAddress, out rightEndOfRun, out errorStringReturnedByCommand);

                if (IsQuerySuccess(result) == false)
                {
                    this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errorStringReturnedByCommand);
                }
                else
                {
                    if (rightEndOfRun != double.MinValue)
                    {
                        m_rightEndOfRun = rightEndOfRun - m_referencePosition;
                    }
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }

            return m_rightEndOfRun;
        }

        /// <summary>
        /// Sends the limit as given; the cached right limit changes only on the next read.
        /// </summary>
        public void SetRightEndOfRun(double max)
        {
            try
            {
                string errorStringReturnedByCommand;
                int result = m_ConexInterface.SR_Set(m_controllerAddress, max, out errorStringReturnedByCommand);

                if (IsQuerySuccess(result) == false)
                {
                    this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errorStringReturnedByCommand);
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }
        }

        /// <summary>
        /// Queries TS, which yields a status text and a hex state code; returns the decimal state,
        /// or 0 after a failed query.
        /// </summary>
        public int GetControllerStatus()
        {
            try
            {
                string errorStringReturnedByCommand;
                string controllerStatus = String.Empty;
                string controllerState = String.Empty;

                // reset
                m_controllerState = 0;
                m_currentControllerError = string.Empty;

                int result = m_ConexInterface.TS(m_controllerAddress, out controllerStatus, out controllerState, out errorStringReturnedByCommand);

                if (IsQuerySuccess(result) == false)
                {
                    this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errorStringReturnedByCommand);
                }
                else
                {
                    m_currentControllerError = controllerStatus;
                    if (string.IsNullOrEmpty(controllerState) == false)
                    {
                        // Parsed as base 16, so "33" becomes 51 and "0A" becomes 10; a code that
                        // is not hex throws, which leaves the state at 0 while the status text is
                        // already set.
                        m_controllerState = Convert.ToInt32(controllerState, 16);
                    }
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }

            return (m_controllerState);
        }

        /// <summary>
        /// Unlike the limit getters, the cache is not reset first, so a failed query or a
        /// double.MinValue reply returns the last good position.
        /// </summary>
        public double GetCurrentPosition()
        {
            try
            {
                string errorStringReturnedByCommand;
                double currentPosition;
                int result = m_ConexInterface.TP(m_controllerAddress, out currentPosition, out errorStringReturnedByCommand);

                if (IsQuerySuccess(result) == false)
                {
                    this.UpdateErrorMessage(MethodBase.GetCurrentMethod().Name, Resources.Error_InCommandExecution, errorStringReturnedByCommand);
                }
                else
                {
                    if (currentPosition != double.MinValue)
                    {
                        // A raw 25.0 with ReferencePosition 5.0 is cached and returned as 20.0.
                        m_currentPosition = currentPosition - m_referencePosition;
                    }
                }
            }
            catch (Exception EX)
            {
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + EX.Message);
                }
            }

            return m_currentPosition;
        }
        #endregion

        #region TE (error)
        /// <summary>
        /// Queries TE and returns its text, or an empty string on a failed query, when the command
        /// object is null, or when the text contains "@"; only NullReferenceException is caught
        /// here, so other exceptions reach the caller.
        /// </summary>
        public string ExecuteGetErrorCommand()
        {
            string error;
            try
            {
                string errString = string.Empty;
                if (m_ConexInterface != null)
                {
                    int result = m_ConexInterface.TE(m_controllerAddress, out error, out errString);

                    // comparison because some error messages can be numeric
                    if (IsQuerySuccess(result) == true)
                    {
                        string ErrorMessageToReturn = string.Empty;
                        // A reply containing "@" counts as no error and yields an empty result.
                        if (error.Contains("@") == false)
                        {
                            ErrorMessageToReturn = error;
                        }

                        return ErrorMessageToReturn;
                    }
                }
            }
            catch (NullReferenceException NRE)
            {
                // Device disconnected without closing
                m_formInterface.InsertTextInStatusListBox(MethodBase.GetCurrentMethod().Name + " " + NRE.Message);
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + NRE.Message);
                }
            }

            return string.Empty;
        }
        #endregion

        #region get states
        /// <summary>
        /// Reads only the cached fields, so it reflects the last GetControllerStatus; returns 0 for
        /// an error or a disabled or not-referenced-from-moving state, 1 for ready from moving, 2
        /// otherwise. The error test comes first, so an error with state 51 returns 0, and state 0
        /// with no error returns 2.
        /// </summary>
        public int checkState()
        {
            // check controller errors
            if (m_currentControllerError != string.Empty)
                return 0;

            if (m_controllerState == ControllerState33)//Ready from moving state
                return 1;

            if (m_controllerState == ControllerState3C || //Disable from ready state
                m_controllerState == ControllerState3D || //Disable from moving state
                m_controllerState == ControllerState0F)//Not referenced from moving state
                return 0;

            // other states
            return 2;
        }

        // Not reference
        public bool IsNotReferenced()
        {
            // Like the other Is* checks below, this reads the cached state; true for decimal 10 to
            // 16, the codes 0A to 10.
            if (//Not referenced from reset
                m_controllerState == ControllerState0A ||
                //Not referenced from homing
                m_controllerState == ControllerState0B ||
                //Not referenced from configuration
                m_controllerState == ControllerState0C ||
                //Not referenced from disable
                m_controllerState == ControllerState0D ||
                //Not referenced from ready
                m_controllerState == ControllerState0E ||
                //Not referenced from moving
                m_controllerState == ControllerState0F ||
                //Not referenced from error
                m_controllerState == ControllerState10
               )
                return true;
            return false;
        }

        // Configuration
        public bool IsInConfiguration()
        {
            if (
                //Configuration
                m_controllerState == ControllerState14
               )
                return true;
            return false;
        }

        // Homing
        public bool IsHoming()
        {
            if (//Homing
                m_controllerState == ControllerState1E)
                return true;
            return false;
        }

        // Moving
        public bool IsMoving()
        {
            if (//Moving
                m_controllerState == ControllerState28)
                return true;
            return false;
        }

        // Ready
        public bool IsReady()
        {
            // True for decimal 50, 51 and 52, the codes 32, 33 and 34.
            if (//Ready from homing
                m_controllerState == ControllerState32 ||
                //Ready from moving
                m_controllerState == ControllerState33 ||
                //Ready from disable
                m_controllerState == ControllerState34
               )
                return true;
            return false;
        }

        // Disabled
        public bool IsDisabled()
        {
            // True for decimal 60 and 61, the codes 3C and 3D.
            if (//Disabled from ready
                m_controllerState == ControllerState3C ||
                //Disabled from moving
                m_controllerState == ControllerState3D
               )
                return true;
            return false;
        }
        #endregion

        #region error manager
        /// <summary>
        /// Runs ExecuteGetErrorCommand; a non-empty reply is logged as "&lt;Error_In_Command&gt;
        /// &lt;command&gt;: &lt;reply&gt;" and returns false, otherwise the success and status
        /// texts are used when non-empty and true is returned.
        /// </summary>
        public bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command)
        {
            // check error
            string errorMessage = ExecuteGetErrorCommand();
            if (errorMessage != string.Empty)
            {
                // set message
                string messageToPost = string.Format(@"{0} {1}: {2}", Resources.Error_In_Command, command, errorMessage);

                // Passes false, so the message goes to the log only and not to the status list
                // box.
                SaveErrorMessage(messageToPost, false);

                return false;
            }
            else
            {
                // positive message
                if (successMsg != string.Empty)
                {
                    // verbose
                    SaveInfoMessage(successMsg);
                }

                // status message
                if (statusMsg != string.Empty)
                {
                    // Sets the form's status bar text.
                    m_formInterface.StatusBarText = statusMsg;
                }
            }

            // nominal case
            return true;
        }

        /// <summary>
        /// Logs a failed result as an error, which also disconnects through IsQuerySuccess, or a
        /// success as "&lt;command&gt;: &lt;successMessage&gt;" at info level.
        /// </summary>
        private void ManageResult(int queryResult, string errString, string command, string successMessage, string errorMessage)
        {
            if (IsQuerySuccess(queryResult) == false)
            {
                this.UpdateErrorMessage(command, errorMessage, errString);
            }
            else
            {
                SaveInfoMessage(string.Format(@"{0}: {1}", command, successMessage));
            }
        }

        /// <summary>
        /// Compares with ConexAGPCmds.SUCCESS and, as a side effect, calls Disconnect on any other
        /// result while communication is open; Connect keeps communication stopped while it
        /// queries, so failures there do not disconnect.
        /// </summary>
        private bool IsQuerySuccess(int queryResult)
        {
            // disconnect
            if (queryResult != ConexAGPCmds.SUCCESS)
            {
                if (m_CommunicationIsStopped == false)
                {
                    Disconnect();
                }
            }

            // status
            return queryResult == ConexAGPCmds.SUCCESS;
        }

        /// <summary>
        /// Builds "&lt;method&gt;: &lt;message&gt; (&lt;reply&gt;)", for example "HomeSearch:
        /// &lt;error text&gt; (&lt;reply&gt;)", and logs it without showing it.
        /// </summary>
        private void UpdateErrorMessage(string strCurrentMethodName, string strErrorMessage, string strErrorStringReturnedByCommand)
        {
            string ErrorMessage = string.Format(@"{0}: {1} ({2})", strCurrentMethodName, strErrorMessage, strErrorStringReturnedByCommand);

            SaveErrorMessage(ErrorMessage, false);
        }

        /// <summary>
        /// Logs at error level and shows the text in the status list box only when bDisplayMessage
        /// is true; both callers here pass false.
        /// </summary>
        private void SaveErrorMessage(string strMessage, bool bDisplayMessage)
        {
            if (m_formInterface != null)
            {
                // log
                if (m_formInterface.ConexLog != null)
                {
                    m_formInterface.ConexLog.Error(m_formInterface.LogSource, strMessage);
                }

                // status bar
                if (bDisplayMessage == true)
                {
                    m_formInterface.InsertTextInStatusListBox(strMessage);
                }
            }
        }

        /// <summary>
        /// Logs at info level only; nothing goes to the status list box.
        /// </summary>
        private void SaveInfoMessage(string strMessage)
        {
            if (m_formInterface.ConexLog != null)
            {
                m_formInterface.ConexLog.Info(m_formInterface.LogSource, strMessage);
            }
        }
        #endregion

        #region device
        /// <summary>
        /// Opens the instrument, checks that the version reply contains Resources.InstrumentType
        /// and sets the stopped flag from the outcome; it always ends by raising ConnectionChanged
        /// and reading state and position once.
        /// </summary>
        public bool Connect()
        {
            bool bOutput = false;
            // Stopped during the open and version read, so a failed query there does not call
            // Disconnect.
            m_CommunicationIsStopped = true;

            // try to open controller
            if ((m_ConexInterface != null) &&
                (string.IsNullOrEmpty(InstrumentKey) == false) &&
                (m_ConexInterface.OpenInstrument(this.InstrumentKey) == ConexAGPCmds.SUCCESS))
            {
                string controllerVersion = string.Empty;

                // checker communication with controller
                controllerVersion = GetControllerVersion();

                if (string.IsNullOrEmpty(controllerVersion))
                {
                    m_formInterface.InsertTextInStatusListBox(String.Format(@"({0}: {1}) {2}", ShortName, InstrumentKey, Resources.Communication_Initialization_Fail));
                    // close instrument; Disconnect does not close while communication is marked stopped
                    m_ConexInterface.CloseInstrument();
                    Disconnect();
                    bOutput = false;
                }
                else
                {
                    // initialized
                    m_controllerVersion = controllerVersion;

                    // check if CONEX instrument
                    if (controllerVersion.Contains(Resources.InstrumentType))
                    {
                        bOutput = true;
                        // store controller version
                        m_controllerVersion = controllerVersion;
                    }
                    else
                    {
                        m_ConexInterface.CloseInstrument();
                        bOutput = false;
                        m_formInterface.InsertTextInStatusListBox(String.Format(@"({0}: {1}) {2}", ShortName, controllerVersion, Resources.Error_Invalid_Device));
                    }
                }
            }

            // update flag
            m_CommunicationIsStopped = !bOutput;

            // update  GUI
            UpdateConnectionStatus();
            // These reads run after the flag is set, so on success subscribers get the first state
            // and position; on failure the queries fail without disconnecting again.
            UpdateControllerState();
            UpdateCurrentPosition();

            // result
            return bOutput;
        }

        /// <summary>
        /// Used by Connect's failure path and by IsQuerySuccess; it closes the port only when
        /// communication is open, but always marks it stopped, posts the stopped text and raises
        /// ConnectionChanged with true.
        /// </summary>
        public void Disconnect()
        {
            // try to close controler
            if ((m_ConexInterface != null) &
                (m_CommunicationIsStopped == false))
            {
                // Marked stopped first, so a failing read below does not call Disconnect again.
                // The last state and position are read while the port is still open, so the
                // interface shows them before closing.
                m_CommunicationIsStopped = true;
                UpdateControllerState();
                UpdateCurrentPosition();

                m_ConexInterface.CloseInstrument();
            }
            // Also covers the case where the command object is null or communication was already
            // stopped.
            m_CommunicationIsStopped = true;

            // log
            m_formInterface.InsertTextInStatusListBox(Resources.CommunicationIsStopped);

            // GUI
            UpdateConnectionStatus();

        }
        #endregion
    }
}
