/*
 * Drives one controller axis for the applet views, sending each command through the ConexAGAPCmds
 * object with the controller address and the short axis name given to the constructor. Positions
 * and end-of-run limits are relative to ReferencePosition: it is subtracted from values read and
 * added to values sent, so with a reference of 10 a reading of 12.5 becomes 2.5. Readings are
 * cached in fields, and PositionChanged or LimitChanged fire only when a new reading differs from
 * the cached one. Failed result codes go to the DeviceInterface and exceptions to the form's log,
 * so the command object, m_DevInterface and FormInterface must be set first; moves also need
 * IsCommunicationStopped set to false.
 */
using System;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using Pelrevan.ConexAGAPCmdLib;
using System.Reflection;
using System.Runtime.CompilerServices;
using Pelrevan.CONEXAGAP.Properties;


namespace Pelrevan.CONEXAGAP
{
    public class AxisInterface :  IPositionViewDeviceInterface, ITrackingDeviceInterface, IJoystickDeviceInterface, ICyclicMotionDeviceInterface, IErrorManagerDeviceInterface ,IMoveableDeviceInterface
    {
        /// <summary>
        /// Supplies the logger and log source used by every catch block, so it must be set before
        /// any query or update runs.
        /// </summary>
        IAppletBaseForm m_formInterface;
        /// <summary>
        /// Moves are skipped while this is null, but queries call it inside try blocks, so a null
        /// here ends up as a logged exception.
        /// </summary>
        private ConexAGAPCmds m_ConexInterface = null;
        /// <summary>
        /// Receives failed-command messages, move results, StopMotion and state checks; it is
        /// assigned from outside, not by the constructor.
        /// </summary>
        public DeviceInterface m_DevInterface;

        /// <summary>
        /// Sent with every command; defaults to 1.
        /// </summary>
        private int m_controllerAddress = 1;

        /// <summary>
        /// True means closed: IsOpened is its negation, and the constructor sets it to true, so
        /// moves are ignored until a caller sets it to false.
        /// </summary>
        public bool m_CommunicationIsStopped;
        /// <summary>
        /// Sent as the axis name with every command; filled from the constructor's shortName and
        /// independent of the AxisName property.
        /// </summary>
        private String m_axisName = string.Empty;
        /// <summary>
        /// The cached values below are already relative to m_referencePosition; the Update methods
        /// compare new readings against them to decide whether to raise events.
        /// </summary>
        private double m_currentPosition = 0;
        private double m_leftEndOfRun = 0;
        private double m_rightEndOfRun = 0;
        private double m_referencePosition = 0;
        /// <summary>
        /// Last state passed to OnControllerStateChanged; IsDisabled tests it.
        /// </summary>
        private int m_controllerState = 0;
        /// <summary>
        /// Standard fixed-point format with six decimals, sent along with each PositionChanged
        /// event so listeners can format the value.
        /// </summary>
        private string m_strPrecisionFormat = "F6";

        String m_currentControllerError = string.Empty;

        #region ILimitableDeviceInterface Members
        /// <summary>
        /// Raised only by UpdateLimits.
        /// </summary>
        private event ChangedLimitHandler m_LimitChanged = null;
        public event ChangedLimitHandler LimitChanged
        {
            add { m_LimitChanged += value; }
            remove { m_LimitChanged -= value; }
        }
        #endregion

        #region IPositionViewDeviceInterface Members
        /// <summary>
        /// Raised only by UpdateCurrentPosition.
        /// </summary>
        private event ChangedPositionHandler m_PositionChanged = null;
        public event ChangedPositionHandler PositionChanged
        {
            add { m_PositionChanged += value; }
            remove { m_PositionChanged -= value; }
        }
        #endregion

        #region IErrorManagerDeviceInterface Members
        /// <summary>
        /// Its public accessors appear after the constructor; raised only by
        /// OnControllerStateChanged.
        /// </summary>
        private event ChangedStateHandler m_ControllerStateChanged = null;
        #endregion

        #region Properties

		public ConexAGAPCmds CONEXAGAPInterface
        {
            get { return m_ConexInterface; }
            set { m_ConexInterface = value; }
        }

        public int ControllerAddress
        {
            get { return m_controllerAddress; }
            set { m_controllerAddress = value; }
        }

        public bool IsCommunicationStopped
        {
            get { return m_CommunicationIsStopped; }
            set { m_CommunicationIsStopped = value; }
        }

        public bool IsOpened
        {
            get { return !m_CommunicationIsStopped; }
        }

        /// <summary>
        /// Changing it affects how later reads and writes are converted, but the cached position
        /// and limits keep the old offset until they are read again.
        /// </summary>
        public double ReferencePosition
        {
            get { return m_referencePosition; }
            set { m_referencePosition = value; }
        }
        /// <summary>
        /// The setter only changes the cached value and sends nothing to the controller; the next
        /// UpdateCurrentPosition compares against whatever was stored here.
        /// </summary>
        public double CurrentPosition
        {
            get { return m_currentPosition; }
            set { m_currentPosition = value; }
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

        public IAppletBaseForm FormInterface
        {
            set { m_formInterface = value; }
        }

        /// <summary>
        /// Separate storage from m_axisName; no command sends this value.
        /// </summary>
        public string AxisName
        {
            get;
            set;
        }
        /// <summary>
        /// Passed as the first argument of every event so listeners can tell axes apart.
        /// </summary>
        public int Axis
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The index becomes Axis, and shortName becomes the name used in commands.
        /// </summary>
        public AxisInterface(int index, string shortName)
        {
            m_axisName = shortName;
            Axis = index;
            m_CommunicationIsStopped = true;
        }

        #region IErrorManagerDeviceInterface Members
        public event ChangedStateHandler ControllerStateChanged
        {
            add { m_ControllerStateChanged += value; }
            remove { m_ControllerStateChanged -= value; }
        }
		#endregion
		
		/// <summary>
        /// Check controller state changed
        /// </summary>
        /// <param name="newError">new controller error</param>
        /// <param name="newState">new controller state</param>
        public void OnControllerStateChanged(String newError, Int32 newState)
        {
            // The state is stored before the event is raised, so handlers that call IsDisabled
            // already see the new state.
            m_controllerState = newState;
            m_currentControllerError = newError;
            if (m_ControllerStateChanged != null)
                m_ControllerStateChanged(Axis, newError, newState);
        }

        /// <summary>
        /// True only when the last reported state equals one of the two DeviceInterface constants
        /// tested below.
        /// </summary>
        public bool IsDisabled()
        {
            if (m_controllerState == DeviceInterface.ControllerState3C || m_controllerState == DeviceInterface.ControllerState3D)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Re-reads the position and raises PositionChanged only on a difference; a failed read
        /// leaves the cached value unchanged, so no event follows. Example: cached 2.5, a new
        /// reading of 12.6 with reference 10 gives 2.6, and the event carries Axis, 2.6 and the
        /// format string.
        /// </summary>
        public void UpdateCurrentPosition()
        {
            try
            {
                double oldPosition = m_currentPosition;
                GetCurrentPosition();
                if (m_currentPosition != oldPosition)
                {
                    if (m_PositionChanged != null)
                        m_PositionChanged(Axis, m_currentPosition, m_strPrecisionFormat);
                }
            }
            catch (Exception ex)
            {
                // GetCurrentPosition catches its own exceptions, so what reaches this block comes
                // from PositionChanged handlers.
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, "Exception occured in UpdateCurrentPosition. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Refreshes only the position, not the limits or the controller state.
        /// </summary>
        public void poll()
        {
            UpdateCurrentPosition();
        }
       
        /// <summary>
        /// Reads both limits, then raises a single LimitChanged if either one changed. Each getter
        /// resets its field to 0 before querying, so a failed read of a previously non-zero limit
        /// reports 0 and counts as a change.
        /// </summary>
        public void UpdateLimits()
        {
            double oldMin = m_leftEndOfRun;
            double oldMax = m_rightEndOfRun;
            GetLeftEndOfRun();
            GetRightEndOfRun();
            if (m_leftEndOfRun != oldMin || m_rightEndOfRun != oldMax)
            {
                if (m_LimitChanged != null)
                    m_LimitChanged(Axis, m_leftEndOfRun, m_rightEndOfRun);
            }
        }
        /// <summary>
        /// Goes through the DeviceInterface rather than the command object, and without the
        /// IsOpened check that the move methods apply.
        /// </summary>
        public void StopMotion()
        {
            m_DevInterface.StopMotion();
        }
        /// <summary>
        /// Example with ReferencePosition 10: MoveAbsolute(3) sends 13. Nothing is sent while the
        /// command object is null or communication is stopped, and the result code goes to
        /// ManageResult.
        /// </summary>
        public void MoveAbsolute(double targetPosition)
        {
            if (m_ConexInterface != null && IsOpened)
            {
                String error = String.Empty;
                // The target is relative, as the positions read back: ReferencePosition is added.
                Int32 res = m_ConexInterface.PA_Set(m_controllerAddress, m_axisName, targetPosition + m_referencePosition, out error);
                ManageResult(res, error, Resources.Cmd_PA,
                    Resources.Move_Success, Resources.Error_Absolute_Move);
            }
        }
        /// <summary>
        /// The step is sent unchanged because a fixed offset cancels out of a displacement; it
        /// follows the same null and IsOpened guard as MoveAbsolute.
        /// </summary>
        public void MoveRelative(double step)
        {
            if (m_ConexInterface != null && IsOpened)
            {
                String error = String.Empty;
                Int32 res = m_ConexInterface.PR_Set(m_controllerAddress, m_axisName, step, out error);
                ManageResult(res, error, Resources.Cmd_PR,
                    Resources.Move_Success, Resources.Error_Incremental_Move);
            }
        }

        /// <summary>
        /// jogValue goes to the controller as given, with no reference conversion.
        /// </summary>
        public void MoveJogging(double jogValue)
        {
            if (m_ConexInterface != null && IsOpened)
            {
                String error = String.Empty;
                Int32 res = m_ConexInterface.JA_Set(m_controllerAddress, m_axisName, jogValue, out error);
                ManageResult(res, error, Resources.Cmd_JA, "Success",
                    Resources.Error_Jogging_Move);
            }
        }
        #endregion

        #region API commands

        #region End of Run
        /// <summary>
        /// The field is set to 0 first, so a failed query, a Double.MinValue reading or an
        /// exception all return 0. Example: controller limit 5 with ReferencePosition 2 returns 3.
        /// </summary>
        public double GetLeftEndOfRun()
        {
           
            try
            {
                m_leftEndOfRun = 0;
                String err_String = String.Empty;
                Double valueDouble = 0;
		    	Int32 result = m_ConexInterface.SL_Get(m_controllerAddress, m_axisName, out valueDouble, out err_String);
                if (!IsQuerySuccess(result))
                {
                    m_DevInterface.UpdateErrorMessage("GetLeftEndOfRun", Resources.Error_InCommandExecution, err_String);
                }
                else
                {
                    // Double.MinValue is treated as no value and is not converted.
                    if (valueDouble != Double.MinValue)
                        m_leftEndOfRun = valueDouble - m_referencePosition;
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return m_leftEndOfRun;
        }
        /// <summary>
        /// Example: with ReferencePosition 2, SetLeftEndOfRun(3) sends 5. The cached m_leftEndOfRun
        /// is not updated, so only a later read picks up the new limit.
        /// </summary>
        public void SetLeftEndOfRun(double min)
        {
            try
            {
                String err_String = String.Empty;
		    	// min is relative: ReferencePosition is added back, undoing the subtraction
		    	// applied when reading.
		    	Int32 result = m_ConexInterface.SL_Set(m_controllerAddress, m_axisName, min + m_referencePosition, out err_String);
                if (!IsQuerySuccess(result))
                {
                    m_DevInterface.UpdateErrorMessage("SetLeftEndOfRun", Resources.Error_InCommandExecution, err_String);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
        }
        /// <summary>
        /// Same steps as GetLeftEndOfRun for the upper limit: reset to 0, subtract the reference on
        /// success, keep 0 on failure.
        /// </summary>
        public double GetRightEndOfRun()
        {
            try
            {
                m_rightEndOfRun = 0;
                String err_String = String.Empty;
                Double valueDouble = 0;
		    	Int32 result = m_ConexInterface.SR_Get(m_controllerAddress, m_axisName, out valueDouble, out err_String);
                if (!IsQuerySuccess(result))
                {
                    m_DevInterface.UpdateErrorMessage("GetRightEndOfRun", Resources.Error_InCommandExecution, err_String);
                }
                else
                {
                    if (valueDouble != Double.MinValue)
                        m_rightEndOfRun = valueDouble - m_referencePosition;
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return m_rightEndOfRun;
        }
        /// <summary>
        /// Example: with ReferencePosition 2, SetRightEndOfRun(20) sends 22; the cached value
        /// changes only on a later read.
        /// </summary>
        public void SetRightEndOfRun(double max)
        {
            try
            {
                String err_String = String.Empty;
		    	// max is relative: ReferencePosition is added back.
		    	Int32 result = m_ConexInterface.SR_Set(m_controllerAddress, m_axisName, max + m_referencePosition, out err_String);
                if (!IsQuerySuccess(result))
                {
                    m_DevInterface.UpdateErrorMessage("SetRightEndOfRun", Resources.Error_InCommandExecution, err_String);
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
        }
        #endregion

        #region Current Position
        /// <summary>
        /// Unlike the limit getters, the field is not reset first, so a failure or a
        /// Double.MinValue reading returns the previous position. Example: controller 7.25 with
        /// reference 5 returns 2.25.
        /// </summary>
        public double GetCurrentPosition()
        {
            try
            {
                String error_String = String.Empty;
                Double position;
				Int32 result = m_ConexInterface.TP(m_controllerAddress, m_axisName, out position, out error_String);
                if (!IsQuerySuccess(result))
                {
                    m_DevInterface.UpdateErrorMessage("GetCurrentPosition", Resources.Error_InCommandExecution, error_String);
                }
                else
                {
                    if (position != Double.MinValue)
				    	m_currentPosition = position - m_referencePosition;
                }
            }
            catch (Exception ex)
            {
                m_formInterface.ConexLog.Error(m_formInterface.LogSource, MethodBase.GetCurrentMethod().Name + " " + ex.Message);
            }
            return m_currentPosition;
        }

        #endregion
        #region IPositionViewDeviceInterface Members
        public string PrecisionFormat
        {
            get
            {
                return m_strPrecisionFormat;
            }
            set
            {
                m_strPrecisionFormat = value;
            }
        }

        #endregion
        #region IErrorManagerDeviceInterface Members
        /// <summary>
        /// Returns an empty string when no DeviceInterface is set, without querying anything.
        /// </summary>
        public string ExecuteGetErrorCommand()
        {
            if (m_DevInterface != null)
                return m_DevInterface.ExecuteGetErrorCommand();
            else
                return string.Empty;
        }

        /// <summary>
        /// Forwards all four messages to the DeviceInterface and returns its answer.
        /// </summary>
        public bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command)
        {
            return m_DevInterface.CheckErrorInCommand(errMsg, successMsg, statusMsg, command);
        }
        public int PollingInterval
        {
            get; set;
        }
        #endregion

        #region IPositionViewDeviceInterface Members


        public int NbDigits
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Manage if there is an error during the communication.
        /// </summary>
        private void ManageResult(int queryResult, string errString, string command, string successMessage, string errorMessage)
        {
            // Reporting of move outcomes, success or failure, is left entirely to the
            // DeviceInterface.
            m_DevInterface.ManageResult(queryResult, errString, command, successMessage, errorMessage);
        }

        /// <summary>
        /// Any code other than ConexAGAPCmds.SUCCESS counts as failure; the getters and setters use
        /// this test, while moves hand the raw code to ManageResult.
        /// </summary>
        private Boolean IsQuerySuccess(Int32 queryResult)
        {
            return queryResult == ConexAGAPCmds.SUCCESS;
        }

        #endregion

        #region ITrackingDeviceInterface Members

        public void ActivateTrackingMode()
        {
           
        }

        public void DesactivateTrackingMode()
        {

        }

        #endregion

        #region IErrorManagerDeviceInterface Members


        /// <summary>
        /// The state comes from the DeviceInterface; this neither reads nor updates
        /// m_controllerState.
        /// </summary>
        public int checkState()
        {
            return m_DevInterface.checkState();
        }

        #endregion
    }
}
