using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Threading;
using System.Reflection;

using Pelrevan.Communication.VCP;
using Pelrevan.Common.Logging;

namespace Pelrevan.ConexAGAPCmdLib
{

    /// <summary>
    /// Wraps one controller link (a VCPWrap) and turns each two-letter command into a typed get/set
    /// call. Every call returns SUCCESS (0) or FAILURE (-1) and puts a readable reason in
    /// errstring. Calls are not serialized here; VCPWrap keeps each query together with its
    /// reply, so one instance can be shared across threads.
    /// </summary>
    public class ConexAGAPCmds
    {
        #region Constants
        public const string QMark = "?";
        public const int SUCCESS = 0;
        public const int FAILURE = -1;
        public const string CMD_DB = "DB";
        public const string CMD_DD = "DD";
        public const string CMD_ID = "ID";
        public const string CMD_JA = "JA";
        public const string CMD_KI = "KI";
        public const string CMD_KP = "KP";
        public const string CMD_KY = "KY";
        public const string CMD_KZ = "KZ";
        public const string CMD_LF = "LF";
        public const string CMD_MM = "MM";
        public const string CMD_PA = "PA";
        public const string CMD_PR = "PR";
        public const string CMD_PW = "PW";
        public const string CMD_RS = "RS";
        public const string CMD_RS485 = "RS##";
        public const string CMD_SA = "SA";
        public const string CMD_SL = "SL";
        public const string CMD_SR = "SR";
        public const string CMD_ST = "ST";
        public const string CMD_SU = "SU";
        public const string CMD_TB = "TB";
        public const string CMD_TE = "TE";
        public const string CMD_TH = "TH";
        public const string CMD_TP = "TP";
        public const string CMD_TS = "TS";
        public const string CMD_VE = "VE";
        public const string CMD_XR = "XR";
        public const string CMD_XU = "XU";
        public const string CMD_ZT = "ZT";

        public const string CMD_XX = "XX";
  
  
        /// <summary>
        /// Bit masks for the 16-bit error word that TS returns, read by GetTSError. The lowest bit
        /// is D1 and the highest is A4.
        /// </summary>
        const int Error_D1 = 0x01;
        const int Error_D2 = 0x02;
        const int Error_D3 = 0x04;
        const int Error_D4 = 0x08;
        const int Error_C1 = 0x10;
        const int Error_C2 = 0x20;
        const int Error_C3 = 0x40;
        const int Error_C4 = 0x80;
        const int Error_B1 = 0x100;
        const int Error_B2 = 0x200;
        const int Error_B3 = 0x400;
        const int Error_B4 = 0x800;
        const int Error_A1 = 0x1000;
        const int Error_A2 = 0x2000;
        const int Error_A3 = 0x4000;
        const int Error_A4 = 0x8000;

        #endregion
        #region Private Members

        private string m_logSource = "ConexAGAPCmds";
        private ResourceManager       m_resManager;
        string m_getResourceCmdStr = string.Empty;
        string m_getResourceResponseStr = string.Empty;
        private VCPWrap               m_COM;
        private Log                   m_logData;
        
        private AutoResetEvent         m_EventDiscoverInstrument = new AutoResetEvent(false);

        #endregion

        #region Public members
        /// <summary>
        /// Public and mutable, and read at each Open. A change takes effect only on the next
        /// OpenInstrument.
        /// </summary>
        public int VCP_BAUDRATE = 921600;

        #endregion

        #region Constructors

        /// <summary>
        /// Loads the resource texts and opens the shared "ConexAGAPCmds.log". Command and reply
        /// labels for log lines are read once here. If a key is missing, they stay null and print
        /// as empty text.
        /// </summary>
        public ConexAGAPCmds()
        {
            m_resManager = new ResourceManager("Pelrevan.ConexAGAPCmdLib.Properties.Resources", typeof(Pelrevan.ConexAGAPCmdLib.Properties.Resources).Assembly);
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
            m_logData = LogManager.Instance.GetLog("ConexAGAPCmds.log");
            m_COM = new VCPWrap();
        }
        /// <summary>
        /// Same as the default constructor, but log lines go to the given Log. That Log must not be
        /// null, because every error path writes to it.
        /// </summary>
        public ConexAGAPCmds(Log logData)
        {
            m_resManager = new ResourceManager("Pelrevan.ConexAGAPCmdLib.Properties.Resources", typeof(Pelrevan.ConexAGAPCmdLib.Properties.Resources).Assembly);
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
            m_logData = logData;
            m_COM = new VCPWrap();
        }
        #endregion

        #region Instrument specific functions
        /// <summary>
        /// Open communication with controller.
        /// </summary>
        public int OpenInstrument(string strDeviceKey)
        {
            // Exceptions from the port are logged and turned into FAILURE. A non-zero code from
            // Open is passed through as it is.
            try
            {
                return m_COM.Open(strDeviceKey, VCP_BAUDRATE);
            }
            catch (Exception e)
            {
                m_logData.Error(m_logSource, string.Format("Exception in OpenInstrument {0}", e.ToString()));
            }
            return FAILURE;
        }

        /// <summary>
        /// Close communication with controller.
        /// </summary>
        public int CloseInstrument()
        {
            // Exceptions are logged and turned into FAILURE. Otherwise VCPWrap's own code is
            // returned.
            try
            {
                return m_COM.Close();
            }
            catch (Exception e)
            {
                m_logData.Error(m_logSource, string.Format("Exception in CloseInstrument {0}", e.ToString()));
            }
            return FAILURE;
        }

        /// <summary>
        /// Gets the instruments connected.
        /// </summary>
        /// <returns></returns>
        public string[] GetDevices()
        {
            // Static lookup. It does not need an open link.
            return VCPWrap.GetInstruments();
        }

        /// <summary>
        /// Write to the instrument
        /// </summary>
        /// <param name="command"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        public int WriteToInstrument(string command, ref string response, int stage)
        {
            command = command.ToUpper();
            if (IsConexAGAPCommand(command))
            {
                StringBuilder sb = new StringBuilder();

                if (IsOnlyWriteCommand(command))
                {
                    int ret = m_COM.Write(command);

                    if (ret == SUCCESS)
                    {
                        return SUCCESS;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    // A failed query returns 1 below with the reply read so far; otherwise success is
                    // judged from the reply text.
                    int ret = m_COM.Query(command, ref sb);
                    if (command.Contains(QMark))
                    {
                        int idxQuestionMark = command.IndexOf(QMark);
                        if (idxQuestionMark != -1)
                        {
                            // The '?' is removed so the echo check below compares against the
                            // command as the controller repeats it. For example, "1PAR?" becomes
                            // "1PAR".
                            command = command.Substring(0, idxQuestionMark);
                        }
                    }
                    response = sb.ToString();
                    if (ret != SUCCESS)
                    {
                        return 1;
                    }
                }

                // ZT replies with a list of parameters that does not echo the command, so it is
                // taken as a success without the echo check.
                if (command.Contains(CMD_ZT))
                {
                    return SUCCESS;
                }
                else
                {
                    if (response.Contains(command))
                    {
                        return SUCCESS;
                    }
                } 
            }
            else
            {
                response = m_resManager.GetString("Error_004");
                m_logData.Info(m_logSource, string.Format("Error in WriteToInstrument {0}", response));
            }
            // Reached when the reply does not echo the command or the command is unknown. For an
            // unknown command, response holds the Error_004 text.
            return 1;
        }

        #endregion

        #region functions
        /// <summary>
        /// This command gets the corrector deadband.
        /// LowLevel API: controllerAdress DB {Axis=R,Z}?  
        /// Example: DB D?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="CorrectorDeadband">Corrector deadband</param>
        public int DB_Get(int controllerAddress, string Axis, out double CorrectorDeadband, out string errstring)
        {
            errstring = string.Empty;
            // The value starts as double.MinValue so a failed query leaves an obvious marker. The
            // decoder then resets it to 0.0 once a reply passes the checks.
            CorrectorDeadband = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_DB, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out CorrectorDeadband);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the corrector deadband.
        /// LowLevel API: controllerAdress DB {Axis=R,Z}{0.0 to 100.0}
        /// Example: DB D5
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="CorrectorDeadband">Corrector deadband</param>
        public int DB_Set(int controllerAddress, string Axis, double CorrectorDeadband, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            // Invariant number format keeps a '.' decimal point whatever the thread culture, so
            // 5.5 is never sent as "5,5". Sets are written without reading any reply, so a value
            // the controller rejects still returns SUCCESS.
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_DB, Axis.ToString().Trim(), CorrectorDeadband);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the deadband settling time.
        /// LowLevel API: controllerAdress DD {Axis=R,Z}?  
        /// Example: DD D?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="DeadbandSettlingTime">Deadband settling time</param>
        public int DD_Get(int controllerAddress, string Axis, out int DeadbandSettlingTime, out string errstring)
        {
            errstring = string.Empty;
            DeadbandSettlingTime = int.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_DD, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeIntegerFromResponse(cmd, responseStr, out DeadbandSettlingTime);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the deadband settling time.
        /// LowLevel API: controllerAdress DD {Axis=R,Z}{0 to 65535}
        /// Example: DD D5
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="DeadbandSettlingTime">Deadband settling time</param>
        public int DD_Set(int controllerAddress, string Axis, int DeadbandSettlingTime, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_DD, Axis.ToString().Trim(), DeadbandSettlingTime);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the information about the linear motor used with the XCC Controller.
        /// LowLevel API: controllerAdress ID?  
        /// Example: ID?
        /// </summary>
        /// <param name="StageIdentifier">Stage identifier</param>
        public int ID_Get(int controllerAddress, out string StageIdentifier, out string errstring)
        {
            errstring = string.Empty;
            StageIdentifier = string.Empty;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_ID);
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeStringFromResponse(cmd, responseStr, out StageIdentifier);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the information about the linear motor used with the XCC Controller.
        /// LowLevel API: controllerAdress ID
        /// Example: ID
        /// </summary>
        /// <param name="StageIdentifier">Stage identifier</param>
        public int ID_Set(int controllerAddress, string StageIdentifier, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            // The identifier is appended as it is, without trimming or a length check.
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}",
                controllerAddress.ToString(), CMD_ID, StageIdentifier);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the jog velocity.
        /// LowLevel API: controllerAdress JA {Axis=0}?  
        /// Example: JA 1?
        /// </summary>
        /// <param name="Axis">{0}</param>
        /// <param name="JogVelocity">Jog velocity</param>
        public int JA_Get(int controllerAddress, string Axis, out double JogVelocity, out string errstring)
        {
            errstring = string.Empty;
            JogVelocity = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_JA, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out JogVelocity);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the Jog velocity.
        /// LowLevel API: controllerAdress JA {Axis=0}{Velocity (units/s)}  
        /// Example: JA 11.2
        /// </summary>
        /// <param name="Axis">{0}</param>
        /// <param name="JogVelocity">Jog velocity</param>
        public int JA_Set(int controllerAddress, string Axis, double JogVelocity, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_JA, Axis.ToString().Trim(), JogVelocity);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the integral gain.
        /// LowLevel API: controllerAdress KI {Axis=0}?  
        /// Example: KI 0?
        /// </summary>
        /// <param name="Axis">{0}</param>
        /// <param name="IntegralGain">Integral gain</param>
        public int KI_Get(int controllerAddress, string Axis, out int IntegralGain, out string errstring)
        {
            errstring = string.Empty;
            IntegralGain = int.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_KI, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeIntegerFromResponse(cmd, responseStr, out IntegralGain);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the integral gain.
        /// LowLevel API: controllerAdress KI {Axis=0}{Integral gain (>=0)}  
        /// Example: KI 01
        /// </summary>
        /// <param name="Axis">{0}</param>
        /// <param name="IntegralGain">Integral gain</param>
        public int KI_Set(int controllerAddress, string Axis, int IntegralGain, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_KI, Axis.ToString().Trim(), IntegralGain);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the proportional gain.
        /// LowLevel API: controllerAdress KP {Axis=0}?  
        /// Example: KP 0?
        /// </summary>
        /// <param name="Axis">{0}</param>
        /// <param name="ProportionalGain">Proportional gain</param>
        public int KP_Get(int controllerAddress, string Axis, out double ProportionalGain, out string errstring)
        {
            errstring = string.Empty;
            ProportionalGain = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_KP, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out ProportionalGain);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the proportional gain.
        /// LowLevel API: controllerAdress KP {Axis=0}{Proportional gain (>=0)}  
        /// Example: KP 01.2
        /// </summary>
        /// <param name="Axis">{0}</param>
        /// <param name="ProportionalGain">Proportional gain</param>
        public int KP_Set(int controllerAddress, string Axis, double ProportionalGain, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_KP, Axis.ToString().Trim(), ProportionalGain);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the calibration coefficients (parameters Q1, Q2, Q3 used for servo-controller calibration). 
        /// LowLevel API: controllerAddress KY {CoeffReference=1,2,3}?  
        /// Example: KY 1?
        /// </summary>
        /// <param name="CoeffReference">{1,2,3}</param>
        /// <param name="CalibrationCoefficients">Calibration coefficients</param>
        public int KY_Get(int controllerAddress, string CoeffReference, out double CalibrationCoefficients, out string errstring)
        {
            errstring = string.Empty;
            CalibrationCoefficients = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_KY, CoeffReference.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out CalibrationCoefficients);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the calibration coefficients. 
        /// LowLevel API: controllerAddress KY {CoeffReference=1,2,3}{CalibrationCoefficients}. 
        /// Example: KY 1.5
        /// </summary>
        /// <param name="CoeffReference">{1,2,3}</param>
        /// <param name="CalibrationCoefficients">Calibration coefficients</param>
        public int KY_Set(int controllerAddress, string CoeffReference, double CalibrationCoefficients, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_KY, CoeffReference.ToString().Trim(), CalibrationCoefficients);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the configuration coefficients (KI, KP, KD, KS, CT, PO, ED, IL, VF, AF). 
        /// LowLevel API: controllerAdress KZ {CoeffReference=0,1,2,3,4,5,6,7,8,9}?  
        /// Example: KZ 0?
        /// </summary>
        /// <param name="CoeffReference">{0,1,2,3,4,5,6,7,8,9}</param>
        /// <param name="ConfigurationCoefficients">Configuration coefficients</param>
        public int KZ_Get(int controllerAddress, string CoeffReference, out double ConfigurationCoefficients, out string errstring)
        {
            errstring = string.Empty;
            ConfigurationCoefficients = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_KZ, CoeffReference.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out ConfigurationCoefficients);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the configuration coefficients. 
        /// LowLevel API: controllerAddress KZ {CoeffReference=0,1,2,3,4,5,6,7,8,9}{ConfigurationCoefficients}. 
        /// Example: KZ 1 3.7
        /// </summary>
        /// <param name="CoeffReference">{0,1,2,3,4,5,6,7,8,9}</param>
        /// <param name="ConfigurationCoefficients">Configuration coefficients</param>
        public int KZ_Set(int controllerAddress, string CoeffReference, double ConfigurationCoefficients, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_KZ, CoeffReference.ToString().Trim(), ConfigurationCoefficients);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the frequency. 
        /// LowLevel API: controllerAdress LF?  
        /// Example: LF?
        /// </summary>
        /// <param name="Frequency">Frequency</param>
        public int LF_Get(int controllerAddress, out double Frequency, out string errstring)
        {
            errstring = string.Empty;
            Frequency = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_LF);
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Frequency);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the frequency.
        /// LowLevel API: controllerAdress LF {Frequency}  
        /// Example: LF 28000.2
        /// </summary>
        /// <param name="Frequency">Frequency</param>
        public int LF_Set(int controllerAddress, double Frequency, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}",
                controllerAddress.ToString(), CMD_LF, Frequency);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the motor state. 
        /// LowLevel API: controllerAdress MM?  
        /// Example: MM?
        /// </summary>
        /// <param name="State">Motor on/off</param>
        public int MM_Get(int controllerAddress, out string State, out string errstring)
        {
            errstring = string.Empty;
            State = string.Empty;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_MM);
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeStringFromResponse(cmd, responseStr, out State);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the motor on or off. 
        /// LowLevel API: controllerAdress MM {State=0,1}{0 to 65535}  
        /// Example: MM 1
        /// </summary>
        /// <param name="State">Motor on/off</param>
        public int MM_Set(int controllerAddress, int State, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            // State is sent as a plain integer, for example "1MM1". No range check is made here.
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}",
                controllerAddress.ToString(), CMD_MM, State);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the target position.
        /// LowLevel API: controllerAdress PA {Axis=R,Z}?  
        /// Example: PA R?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Target">Target position</param>
        public int PA_Get(int controllerAddress, string Axis, out double Target, out string errstring)
        {
            errstring = string.Empty;
            Target = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_PA, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Target);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the target position as an absolute value.
        /// LowLevel API: controllerAdress PA {Axis=R,Z}{Target position}  
        /// Example: PA R128000
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Target">Target position</param>
        public int PA_Set(int controllerAddress, string Axis, double Target, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_PA, Axis.ToString().Trim(), Target);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command returns the step amplitude.
        /// LowLevel API: controllerAdress PR {Axis=R,Z}? 
        /// Example: PR R?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Step">step amplitude</param>
        public int PR_Get(int controllerAddress, string Axis, out double Step, out string errstring)
        {
            errstring = string.Empty;
            Step = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_PR, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Step);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the step amplitude.
        /// LowLevel API: controllerAdress PR {Axis=R,Z}{Step}  
        /// Example: PR R128000
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Step">step amplitude</param>
        public int PR_Set(int controllerAddress, string Axis, double Step, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_PR, Axis.ToString().Trim(), Step);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the wheel state.
        /// LowLevel API: controllerAdress PW?  
        /// Example: PW?
        /// </summary>
        /// <param name="State">Wheel state</param>
        public int PW_Get(int controllerAddress, out int State, out string errstring)
        {
            errstring = string.Empty;
            State = int.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PW);
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeIntegerFromResponse(cmd, responseStr, out State);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets wheel state 
        /// LowLevel API: controllerAdress PW {Stage=0, 1}{0 to 65535}  
        /// Example: PW 1
        /// </summary>
        /// <param name="State">Wheel state</param>
        public int PW_Set(int controllerAddress, int State, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}",
                controllerAddress.ToString(), CMD_PW, State);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the version number and build date.
        /// LowLevel API: controllerAdress RS  
        /// Example: RS
        /// </summary>
        public int RS(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}",
                controllerAddress.ToString(), CMD_RS);

            // RS is sent as a write with no reply read. Only a transport error can make it fail.
            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command switchs 32-bit addressing mode for the 485 interface (HighLevel protocol).
        /// LowLevel API: controllerAdress RS##  
        /// Example: RS##
        /// </summary>
        public int RS485(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}",
                controllerAddress.ToString(), CMD_RS485);

            // The literal "##" is part of the command text that is sent.
            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the controller address (LowLevel protocol).  
        /// LowLevel API: controllerAdress SA?  
        /// Example: SA?
        /// </summary>
        /// <param name="Adress">0 to 31</param>
        public int SA_Get(int controllerAddress, out int Adress, out string errstring)
        {
            errstring = string.Empty;
            Adress = int.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SA);
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeIntegerFromResponse(cmd, responseStr, out Adress);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the controller address (LowLevel protocol). 
        /// LowLevel API: controllerAdress SA {Adress}  
        /// Example: SA 1
        /// </summary>
        /// <param name="Adress">0 to 31</param>
        public int SA_Set(int controllerAddress, int Adress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}",
                controllerAddress.ToString(), CMD_SA, Adress);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the soft limit.
        /// LowLevel API: controllerAdress SL {Axis=R,Z}? 
        /// Example: SL R?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Limit">soft limit</param>
        public int SL_Get(int controllerAddress, string Axis, out double Limit, out string errstring)
        {
            errstring = string.Empty;
            Limit = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_SL, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Limit);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the soft limit.
        /// LowLevel API: controllerAdress SL {Axis=R,Z}{Limit}  
        /// Example: SL R128000
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Limit">soft limit</param>
        public int SL_Set(int controllerAddress, string Axis, double Limit, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_SL, Axis.ToString().Trim(), Limit);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command returns the soft value of the limit switch test.
        /// LowLevel API: controllerAdress SR {Axis=R,Z}? 
        /// Example: SR R?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Limit">soft value</param>
        public int SR_Get(int controllerAddress, string Axis, out double Limit, out string errstring)
        {
            errstring = string.Empty;
            Limit = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_SR, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Limit);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the soft limit.
        /// LowLevel API: controllerAdress SR {Axis=R,Z}{Limit}  
        /// Example: SR R128000
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Limit">soft limit</param>
        public int SR_Set(int controllerAddress, string Axis, double Limit, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_SR, Axis.ToString().Trim(), Limit);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command resets the controller. 
        /// LowLevel API: controllerAdress ST  
        /// Example: ST
        /// </summary>
        public int ST(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}",
                controllerAddress.ToString(), CMD_ST);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the resolution.
        /// LowLevel API: controllerAdress SU?  
        /// Example: SU?
        /// </summary>
        /// <param name="Resolution">Resolution</param>
        public int SU_Get(int controllerAddress, out double Resolution, out string errstring)
        {
            errstring = string.Empty;
            Resolution = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SU);
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Resolution);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the resolution.
        /// LowLevel API: controllerAdress SU {Resolution} 
        /// Example: SU 1 
        /// </summary>
        /// <param name="Resolution">Resolution</param>
        public int SU_Set(int controllerAddress, double Resolution, out string errstring)
        {
            errstring = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}",
                controllerAddress.ToString(), CMD_SU, Resolution);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command returns the error message related to the error code provided.
        /// LowLevel API: controllerAdress TB {0 to 4}  
        /// Example: TB 3
        /// </summary>
        /// <param name="inErrorCode">error code 0 to 4</param>
        /// <param name="outErrorCode">Last command error message</param>
        public int TB(int controllerAddress, string inErrorCode, out string outErrorCode, out string errstring)
        {
            errstring = string.Empty;
            outErrorCode = string.Empty;

            // Address 0 or below is rejected before sending. This is the only method that checks
            // the address.
            if (controllerAddress < 1)
            {
                errstring = m_resManager.GetString("Error_004");
                return FAILURE;
            }

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = controllerAddress.ToString() + CMD_TB;

            //build the query string
            string cmdQuery = cmd + inErrorCode.ToString().Trim();
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

            //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();

            //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeStringFromResponse(cmd, responseStr, out outErrorCode);
            }

            //return FAILURE if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            return SUCCESS;
        }

        /// <summary>
        /// This command gets the error code.
        /// LowLevel API: controllerAdress TE? 
        /// Example: TE?
        /// </summary>
        /// <param name="LastCommandError">Last command error message</param>
        public int TE(int controllerAddress, out string LastCommandError, out string errstring)
        {
            errstring = string.Empty;
            LastCommandError = string.Empty;
            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_TE);

            //build the query string
            string cmdQuery = cmd;
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeStringFromResponse(cmd, responseStr, out LastCommandError);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// Gets the hard limit.
        /// LowLevel API: controllerAdress TH {Axis=R,Z}?  
        /// Example: TH R?
        /// </summary>
        /// <param name="Axis">{R,Z}</param>
        /// <param name="Position">Hard limit</param>
        public int TH(int controllerAddress, string Axis, out double Position, out string errstring)
        {
            errstring = string.Empty;
            Position = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_TH, Axis.ToString().Trim());

            //build the query string
            string cmdQuery = cmd;
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Position);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// Reads the current position. 
        /// LowLevel API: controllerAdress TP {Axis=R,Z} 
        /// Example: TP R
        /// </summary>
        /// <param name="Axis">Axis</param>
        /// <param name="Position">The current position 0 to 262143</param>
        public int TP(int controllerAddress, string Axis, out double Position, out string errstring)
        {
            errstring = string.Empty;
            Position = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_TP, Axis.ToString().Trim());

            //build the query string
            string cmdQuery = cmd;
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Position);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the error code and the controller state.
        /// LowLevel API: controllerAdress TS 
        /// Example: TS
        /// </summary>
        /// <param name="errorCode">Error code</param>
        /// <param name="controllerState">Controller State</param>
        public int TS(int controllerAddress, out string errorCode, out string controllerState, out string errstring)
        {
            errstring = string.Empty;
            errorCode = string.Empty;
            controllerState = string.Empty;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress, CMD_TS);

            //build the query string
            string cmdQuery = cmd;
            //send the query and get the response from instrument
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();

             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                //check the response length
                if (responseStr.Length < 9)
                {
                    errstring = "Bad response format.";
                    m_logData.Error(m_logSource, string.Format("{0} {1} => {2}", m_getResourceCmdStr, cmd, errstring));
                }
                else
                {
                    //remove TS part from response
                    int idxString = responseStr.IndexOf(CMD_TS[CMD_TS.Length - 1]);
                    if (idxString >= 0)
                    {
                        responseStr = responseStr.Substring(idxString + 1, responseStr.Length - idxString - 1);
                    }

                    if (responseStr.Length >= 4)
                    {
    		            string errorCodeStr = responseStr.Substring(0, 4);
                        // The hex state in controllerState is passed on raw. GetTSState is not
                        // used here, so callers receive codes such as "33" rather than text.
                        errorCode = GetTSError(errorCodeStr);
                    }

                    if (responseStr.Length >= 6)
                    {
                        // Everything after the 4 error digits is taken as the state, so trailing
                        // extra characters stay in the state code.
                        controllerState = responseStr.Substring(4, responseStr.Length - 4);
                    }
                }
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the controller motion parameter.
        /// LowLevel API: controllerAdress VE 
        /// Example: VE
        /// </summary>
        /// <param name="Information">Controller motion</param>
        public int VE(int controllerAddress, out string Information, out string errstring)
        {
            errstring = string.Empty;
            Information = string.Empty;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_VE);

            //build the query string
            string cmdQuery = cmd;
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeStringFromResponse(cmd, responseStr, out Information);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the step size.
        /// LowLevel API: controllerAdress XR {Axis=R,Z}?  
        /// Example: XR R?
        /// </summary>
        /// <param name="Axis">{R, Z}</param>
        /// <param name="Step">Step size</param>
        public int XR_Get(int controllerAddress, string Axis, out double Step, out string errstring)
        {
            errstring = string.Empty;
            Step = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_XR, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out Step);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the step size.
        /// LowLevel API: controllerAdress XR {Axis=R,Z}{Step}  
        /// Example: XR R128000
        /// </summary>
        /// <param name="Axis">{R, Z}</param>
        /// <param name="Step">Step size</param>
        public int XR_Set(int controllerAddress, string Axis, double Step, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_XR, Axis.ToString().Trim(), Step);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command gets the step size.
        /// LowLevel API: controllerAdress XU {Axis=R,Z}?  
        /// Example: XU 1?
        /// </summary>
        /// <param name="Axis">{R, Z}</param>
        /// <param name="StepSize">Step size</param>
        public int XU_Get(int controllerAddress, string Axis, out double StepSize, out string errstring)
        {
            errstring = string.Empty;
            StepSize = double.MinValue;

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}{2}", controllerAddress.ToString(), CMD_XU, Axis.ToString().Trim());
            //build the query string
            string cmdQuery = cmd + "?";
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

             //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


             //check the response code and the response formats
            errstring = checkReturnCodeAndResponse(cmd, cmdRetCode, responseStr);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                decodeDoubleFromResponse(cmd, responseStr, out StepSize);
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command sets the step size.
        /// LowLevel API: controllerAdress XU {Axis=R,Z}{StepSize}  
        /// Example: XU R128000
        /// </summary>
        /// <param name="Axis">{R, Z}</param>
        /// <param name="StepSize">Step size</param>
        public int XU_Set(int controllerAddress, string Axis, double StepSize, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}{3}",
                controllerAddress.ToString(), CMD_XU, Axis.ToString().Trim(), StepSize);

            string command = sb.ToString();

            int cmdRetCode = m_COM.Write(command);

            //check "not reply" error
            errstring = checkReturnCode(command, cmdRetCode);

            //return FAILURE if error
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }

        /// <summary>
        /// This command saves the parameters in the controller's nonvolatile memory.
        /// LowLevel API: controllerAdress ZT  
        /// Example: ZT
        /// </summary>
        /// <param name="Parameters">Parameters</param>
        public int ZT(int controllerAddress, out List<string> Parameters, out string errstring)
        {
            errstring = string.Empty;
            Parameters = new List<string>();

            //Build the command used for sending to instrument and for error logging purposes
            string cmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_ZT);
            //build the query string
            string cmdQuery = cmd;
            string responseStr = string.Empty;
            StringBuilder sb = new StringBuilder();

            //send the query and get the response from instrument
            int cmdRetCode = m_COM.Query(cmdQuery, ref sb);
            //convert string builder to string
            responseStr = sb.ToString();
            //trim whitespaces
            responseStr = responseStr.Trim();


            //check the response code and the response formats
            //cmdQuery is used at checkReturnCode method to log the error
            errstring = checkReturnCode(cmdQuery, cmdRetCode);
            //if everything is ok decode the string for the requested parameter
            if ((cmdRetCode == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                if (responseStr.Length > 0)
                {
                    try
                    {
                        //split response to get all parameters
                        Parameters.AddRange(responseStr.Split(' ').Select(p => p.Trim()));
                    }
                    catch
                    {
                        //if format is not expected send whole response string
                        errstring = responseStr;
                    }
                }
                else
                {
                    LogResponseError("Error_005", out errstring, cmd, responseStr);
                }
            }

            //return FAILUR if error string is not empty
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }

            return SUCCESS;
        }


        #endregion

        #region private functions

        /// <summary>
        /// Decides whether WriteToInstrument sends the command without waiting for a reply. These
        /// checks are substring tests on the whole command, so the order matters. "RS" matches
        /// before "RS##", and any command holding the letters "ST" or "RS", for example inside a
        /// value, is also treated as write-only.
        /// </summary>
        private bool IsOnlyWriteCommand(string command)
        {
            command = command.ToUpper().Trim();
            if (command.Contains(CMD_RS))
            {
                return true;
            }
            if (command.Contains(CMD_RS485))
            {
                return true;
            }
            if (command.Contains(CMD_ST))
            {
                return true;
            }
            // Without a '?', the command is a setter unless it is one of the bare query commands
            // such as TS or TP. Those have no '?' but still return data.
            if (!command.Contains(QMark))
            {
                if (IsOnlyQueryCommand(command))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// These commands read data without a '?' suffix, so the '?' test cannot classify them.
        /// They are matched by substring only.
        /// </summary>
        private bool IsOnlyQueryCommand(string command)
        {
            command = command.ToUpper().Trim();
            if (command.Contains(CMD_TB))
            {
                return true;
            }
            if (command.Contains(CMD_TE))
            {
                return true;
            }
            if (command.Contains(CMD_TH))
            {
                return true;
            }
            if (command.Contains(CMD_TP))
            {
                return true;
            }
            if (command.Contains(CMD_TS))
            {
                return true;
            }
            if (command.Contains(CMD_VE))
            {
                return true;
            }
            if (command.Contains(CMD_ZT))
            {
                return true;
            }
            if (command.Contains(CMD_XX))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accepts any text that contains a known two-letter code anywhere, not only at the start.
        /// For example, "1PA5" matches through "PA", and the address and
        /// value digits are not validated.
        /// </summary>
        private bool IsConexAGAPCommand(string command)
        {
            command = command.ToUpper().Trim();
            if (command.Contains(CMD_DB))
            {
                return true;
            }
            if (command.Contains(CMD_DD))
            {
                return true;
            }
            if (command.Contains(CMD_ID))
            {
                return true;
            }
            if (command.Contains(CMD_JA))
            {
                return true;
            }
            if (command.Contains(CMD_KI))
            {
                return true;
            }
            if (command.Contains(CMD_KP))
            {
                return true;
            }
            if (command.Contains(CMD_KY))
            {
                return true;
            }
            if (command.Contains(CMD_KZ))
            {
                return true;
            }
            if (command.Contains(CMD_LF))
            {
                return true;
            }
            if (command.Contains(CMD_MM))
            {
                return true;
            }
            if (command.Contains(CMD_PA))
            {
                return true;
            }
            if (command.Contains(CMD_PR))
            {
                return true;
            }
            if (command.Contains(CMD_PW))
            {
                return true;
            }
            // Plain RS is accepted only in short forms, a one- or two-digit address and RS such as
            // "1RS" or "10RS". Longer text with "RS" can still pass through the later checks, such
            // as RS##.
            if (command.Contains(CMD_RS) && command.Length < 5)
            {
                return true;
            }
            if (command.Contains(CMD_RS485))
            {
                return true;
            }
            if (command.Contains(CMD_SA))
            {
                return true;
            }
            if (command.Contains(CMD_SL))
            {
                return true;
            }
            if (command.Contains(CMD_SR))
            {
                return true;
            }
            if (command.Contains(CMD_ST))
            {
                return true;
            }
            if (command.Contains(CMD_SU))
            {
                return true;
            }
            if (command.Contains(CMD_TB))
            {
                return true;
            }
            if (command.Contains(CMD_TE))
            {
                return true;
            }
            if (command.Contains(CMD_TH))
            {
                return true;
            }
            if (command.Contains(CMD_TP))
            {
                return true;
            }
            if (command.Contains(CMD_TS))
            {
                return true;
            }
            if (command.Contains(CMD_VE))
            {
                return true;
            }
            if (command.Contains(CMD_XR))
            {
                return true;
            }
            if (command.Contains(CMD_XU))
            {
                return true;
            }
            if (command.Contains(CMD_ZT))
            {
                return true;
            }
            if (command.Contains(CMD_XX))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Maps a two-character state code to its resource text. Unknown codes give an empty
        /// string. Codes must be upper-case hex to match.
        /// </summary>
        private string GetTSState(string state)
        {
            if (state=="0A")
                return m_resManager.GetString("ControllerState0A");
            if (state == "0B")
                return m_resManager.GetString("ControllerState0B");
            if (state == "0C")
                return m_resManager.GetString("ControllerState0C");
            if (state == "0D")
                return m_resManager.GetString("ControllerState0D");
            if (state == "0E")
                return m_resManager.GetString("ControllerState0E");
            if (state == "0F")
                return m_resManager.GetString("ControllerState0F");
            if (state == "10")
                return m_resManager.GetString("ControllerState10");
            if (state == "14")
                return m_resManager.GetString("ControllerState14");
            if (state == "1E")
                return m_resManager.GetString("ControllerState1E");
            if (state == "28")
                return m_resManager.GetString("ControllerState28");
            if (state == "32")
                return m_resManager.GetString("ControllerState32");
            if (state == "33")
                return m_resManager.GetString("ControllerState33");
            if (state == "34")
                return m_resManager.GetString("ControllerState34");
            if (state == "3C")
                return m_resManager.GetString("ControllerState3C");
            if (state == "3D")
                return m_resManager.GetString("ControllerState3D");
            return "";
        }

        private string GetTSError(string error)
        {
            string errorText = "";
            // The 4 hex digits become a 16-bit mask, and Convert.ToInt32 throws on non-hex text.
            // For "0104" the value is 0x104, so bits B1 and D3 add two texts. Each text ends in a
            // comma, so the result has a trailing comma.
            int errVar = Convert.ToInt32(error, 16);
            if (errVar == 0)
            {
                return errorText;
            }

            if ((errVar & Error_D1) == Error_D1)
            {
                errorText += m_resManager.GetString("ControllerErrorD1") + ",";
            }
            if ((errVar & Error_D2) == Error_D2)
            {
                errorText += m_resManager.GetString("ControllerErrorD2") + ",";
            }
            if ((errVar & Error_D3) == Error_D3)
            {
                errorText += m_resManager.GetString("ControllerErrorD3") + ",";
            }

            if ((errVar & Error_D4) == Error_D4)
            {
                errorText += m_resManager.GetString("ControllerErrorD4") + ",";
            }
            if ((errVar & Error_C1) == Error_C1)
            {
                errorText += m_resManager.GetString("ControllerErrorC1") + ",";
            }
            if ((errVar & Error_C2) == Error_C2)
            {
                errorText += m_resManager.GetString("ControllerErrorC2") + ",";
            }
            if ((errVar & Error_C3) == Error_C3)
            {
                errorText += m_resManager.GetString("ControllerErrorC3") + ",";
            }
            if ((errVar & Error_C4) == Error_C4)
            {
                errorText += m_resManager.GetString("ControllerErrorC4") + ",";
            }
            if ((errVar & Error_B1) == Error_B1)
            {
                errorText += m_resManager.GetString("ControllerErrorB1") + ",";
            }
            if ((errVar & Error_B2) == Error_B2)
            {
                errorText += m_resManager.GetString("ControllerErrorB2") + ",";
            }
            if ((errVar & Error_B3) == Error_B3)
            {
                errorText += m_resManager.GetString("ControllerErrorB3") + ",";
            }
            if ((errVar & Error_B4) == Error_B4)
            {
                errorText += m_resManager.GetString("ControllerErrorB4") + ",";
            }
            if ((errVar & Error_A1) == Error_A1)
            {
                errorText += m_resManager.GetString("ControllerErrorA1") + ",";
            }
            if ((errVar & Error_A2) == Error_A2)
            {
                errorText += m_resManager.GetString("ControllerErrorA2") + ",";
            }
            if ((errVar & Error_A3) == Error_A3)
            {
                errorText += m_resManager.GetString("ControllerErrorA3") + ",";
            }
            if ((errVar & Error_A4) == Error_A4)
            {
                errorText += m_resManager.GetString("ControllerErrorA4") + ",";
            }

            return errorText;
        }

        private string checkReturnCode(string command, int returnCode)
        {
            string checkstring = string.Empty;
            // Write-style commands get no reply to check, so only a non-zero transport code counts
            // as an error.
            if (returnCode != SUCCESS)
            {
                checkstring = string.Format("{0} command: Communication error {1}", command, returnCode);
                m_logData.Error(m_logSource, checkstring);
            }
            return checkstring;
        }

        /// <summary>
        /// A reply is accepted only if it contains the command text without the trailing '?'. For
        /// example, query "1PAR?" expects a reply like "1PAR128000", so the check uses "1PAR". An
        /// empty reply gives Error_005 and a reply without the command gives Error_006. On a
        /// communication failure, any non-empty reply text replaces the generic message so the
        /// controller's own text reaches the caller.
        /// </summary>
        private string checkReturnCodeAndResponse(string commandString, int returnCode, string responseString)
        {
            string checkstring = string.Empty;
            if (returnCode == SUCCESS)
            {
                if (responseString.Length > 0)
                {
                    if (!responseString.Contains(commandString))
                    {
                        LogResponseError("Error_006", out checkstring, commandString, responseString);
                    }
                }
                else
                {
                    LogResponseError("Error_005", out checkstring, commandString, responseString);
                }
            }
            else //if not success
            {
                checkstring = string.Format("{0} command: Communication error {1}", commandString, returnCode);
                if (responseString.Length > 0)
                {
                    m_logData.Error(m_logSource, responseString);
                    checkstring = responseString;
                }
            }
            return checkstring;
        }

        /// <summary>
        /// Exceptions are swallowed, so any failure leaves an empty string.
        /// </summary>
        private void decodeStringFromResponse(string command, string response, out string strValue)
        {
            strValue = string.Empty;
            try
            {
                if (response.Length > 0)
                {
                    //remove command part from response
                    int idxString = response.IndexOf(command);
                    if (idxString >= 0)
                    {
                        response = response.Substring(idxString + command.Length);
                    }
                    m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
                    strValue = response;
                }

            }
            catch
            {
            }
        }

        private void decodeDoubleFromResponse(string command, string response, out double dblValue)
        {
            dblValue = 0.0;
            try
            {
                if (response.Length > 0)
                {
                    //remove command part from response
                    int idxString = response.IndexOf(command);
                    if (idxString >= 0)
                    {
                        response = response.Substring(idxString + command.Length);
                    }
                    m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
                    // A parse failure is swallowed, so the output stays 0.0 and the caller still
                    // gets SUCCESS. Callers cannot tell a true zero from an unparsable reply.
                    // NumberStyles.Any accepts signs, thousands separators and exponents in
                    // invariant format.
                    dblValue = double.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
                }

            }
            catch
            {
            }
        }

        private void decodeIntegerFromResponse(string command, string response, out int iValue)
        {
            // This decoder starts at int.MinValue while the double decoder starts at 0.0. After a
            // parse failure, an int result of int.MinValue is the only sign that decoding failed
            // even though SUCCESS was returned.
            iValue = int.MinValue;
            try
            {
                if (response.Length > 0)
                {
                    //remove command part from response
                    int idxString = response.IndexOf(command);
                    if (idxString >= 0)
                    {
                        response = response.Substring(idxString + command.Length);
                    }
                    m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
                    // int.Parse rejects fractional text such as "12.5" under NumberStyles.Any, and
                    // that error is swallowed, so integer settings must come back as whole
                    // numbers.
                    iValue = int.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Each character becomes 8 entries, least significant bit first. For example, 'A' (65)
        /// gives 1,0,0,0,0,0,1,0. Bits above 8 in wide characters are dropped.
        /// </summary>
        private int[,] ConvertStringToBitArray(string s)
        {
            int[,] bitArray = new int[s.Length, 8];
            for (int i = 0; i < s.Length; i++)
            {
                int val = (int)s[i];

                for (int c = 0; c < 8; c++)
                {
                    bitArray[i, c] = val % 2;
                    val = val / 2;
                }
            }
            return bitArray;
        }

        /// <summary>
        /// Looks up the message by resource key and logs it with the command and the reply.
        /// </summary>
        private void LogResponseError(string resourceErrorString, out string errorDesc, string command, string response)
        {
            errorDesc = m_resManager.GetString(resourceErrorString);
            m_logData.Error(m_logSource, string.Format("{0}: {1} {2} => {3} {4}", errorDesc, m_getResourceCmdStr, command, m_getResourceResponseStr, response));
        }
        #endregion
    }
}
