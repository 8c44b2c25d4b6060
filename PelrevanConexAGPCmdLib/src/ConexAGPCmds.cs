/*
 * Drives a serial controller by short text commands. Each public method builds a string of the
 * controller address followed by a two-letter mnemonic, and sometimes a value or "?". It passes
 * that string to the VCPWrap instance that the constructor creates and OpenInstrument opens, then
 * reports SUCCESS or FAILURE along with an error text. Getters query and trim the reply, require
 * it to contain the command without "?", cut that echo off and parse the rest. Setters and plain
 * actions only write and check the transport code. WriteToInstrument is the raw path: it sorts
 * free text against the same mnemonic tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Text;
using System.Threading;
using Pelrevan.Communication.VCP;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.CodeDom;
using System.Resources;
using Pelrevan.Common.Logging;

namespace Pelrevan.ConexAGPCmdLib
{
    /// <summary>
    /// Each instance holds a single VCPWrap, and every command method on the instance sends through
    /// that one wrapper and its port.
    /// </summary>
    public class ConexAGPCmds
    {
        #region Class Variables

        /// <summary>
        /// Supplies the trace markers, the error texts and the controller flag texts by key. A key
        /// absent from the assembly's resources makes GetString return null, not throw.
        /// </summary>
        private ResourceManager m_resManager;
        private AutoResetEvent m_EventDiscoverInstrument = new AutoResetEvent(false);

        /// <summary>
        /// Created by both constructors but not opened there. OpenInstrument opens it with a device
        /// key and CloseInstrument closes it.
        /// </summary>
        private VCPWrap m_COM;
        /// <summary>
        /// Null means nothing is logged. The parameterless constructor fills it from LogManager,
        /// while the other constructor stores whatever the caller passes.
        /// </summary>
        private Log m_logData = null;
        /// <summary>
        /// Source tag passed as the first argument of every Error, Info and Trace call made by this
        /// class.
        /// </summary>
        private string m_logSource = "ConexAGPCmds";

        /// <summary>
        /// Resource text written before the command in trace and error log lines. It is loaded once
        /// per instance in the constructor.
        /// </summary>
        private string m_getResourceCmdStr = string.Empty;
        /// <summary>
        /// Resource text written between the command and the raw reply in the same log lines.
        /// </summary>
        private string m_getResourceResponseStr = string.Empty;

        #endregion

        #region Commands

        /// <summary>
        /// Query suffix. In WriteToInstrument its position marks where the command is cut to form
        /// the echo text, and in IsOnlyWriteCommand its absence sends text to the query-only check.
        /// </summary>
        public const string QMark = "?";
        /// <summary>
        /// Wrapper return codes from Open, Close, Write and Query are compared against SUCCESS as
        /// well, so a wrapper code of 0 is what every method here treats as success.
        /// </summary>
        public const int SUCCESS = 0;
        public const int FAILURE = -1;

        /// <summary>
        /// These are the new commands
        /// </summary>
        public const string CMD_DB = "DB";
        /// <summary>
        /// The classifiers match these mnemonics with Contains, so a raw command is judged by
        /// whichever table entry appears anywhere in it, tested in the order the classifiers list
        /// them.
        /// </summary>
        public const string CMD_HT = "HT";
        public const string CMD_ID = "ID";
        public const string CMD_IF = "IF";
        public const string CMD_KI = "KI";
        public const string CMD_KP = "KP";
        public const string CMD_LF = "LF";
        public const string CMD_MM = "MM";
        public const string CMD_OR = "OR";
        public const string CMD_PA = "PA";
        public const string CMD_PR = "PR";
        public const string CMD_PW = "PW";
        public const string CMD_RS = "RS";
        /// <summary>
        /// This begins with "RS", so any Contains test for CMD_RS also matches text holding this
        /// constant. RS485 sends the "##" literally.
        /// </summary>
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
        public const string CMD_ZT = "ZT";


        /// <summary>
        /// Bit masks for the four hex digits that TS reads from the reply, one flag per bit from
        /// 0x1 up to 0x8000. GetTSError tests them in this order.
        /// </summary>
        private const int Error_D1 = 0x1; //(Rs-485 synchronization) 
        private const int Error_D2 = 0x2; //(EEPROM battery) 
        private const int Error_D3 = 0x4; //(I2C bus) 
        private const int Error_D4 = 0x8; //(Spi bus) 
        private const int Error_C1 = 0x10; //(Not homed error) 
        private const int Error_C2 = 0x20; //(Endrun error) 
        private const int Error_C3 = 0x40; //(Following error) 
        private const int Error_C4 = 0x80; //(Abort motion requested) 
        private const int Error_B1 = 0x100; //(Over current error) 
        private const int Error_B2 = 0x200; //(Over voltage error) 
        private const int Error_B3 = 0x400; //(Driver fault error) 
        private const int Error_B4 = 0x800; //(Driver overheat error) 
        private const int Error_A1 = 0x1000; //(Wrong ESP stage(wrong return code)) 
        private const int Error_A2 = 0x2000; //(Home search timeout) 
        private const int Error_A3 = 0x4000; //(Motor not connected) 
        private const int Error_A4 = 0x8000; //(Unknown error) 

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ConexAGPCmds()
        {
            // Both constructors load the start and end markers used in trace lines from the
            // assembly resources.
            m_resManager = new ResourceManager("Pelrevan.ConexAGPCmdLib.Properties.Resources", typeof(Pelrevan.ConexAGPCmdLib.Properties.Resources).Assembly);
            // With a missing key these fields would be null, and string.Format then writes them as
            // empty text in log lines.
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
            // The parameterless constructor always logs, through the shared log that LogManager
            // returns for this file name.
            m_logData = LogManager.Instance.GetLog("ConexAGPCmds.log");

            // Building the wrapper opens nothing. No command reaches a device until OpenInstrument
            // has been given a key.
            m_COM = new VCPWrap();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConexAGPCmds(Log logData)
        {
            m_resManager = new ResourceManager("Pelrevan.ConexAGPCmdLib.Properties.Resources", typeof(Pelrevan.ConexAGPCmdLib.Properties.Resources).Assembly);
            m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
            m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
            // A null log is allowed, and every logging call in this class checks for it.
            m_logData = logData;

            m_COM = new VCPWrap();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This baud rate is passed to every Open call made through this instance.
        /// </summary>
        public int USB_BAUDRATE = 921600;

        /// <summary>
        /// This is to open instrument.
        /// </summary>
        /// <param name="strDeviceKey"></param>
        /// <returns>SUCCESS or FAILURE</returns>
        
        public int OpenInstrument(string strDeviceKey)
        {
            try
            {
                // Any exception from the wrapper is logged and reported as FAILURE. The wrapper's
                // own return code is passed through unchanged.
                return m_COM.Open(strDeviceKey, USB_BAUDRATE);
            }
            catch (Exception ex)
            {
                // The full exception text goes only to the log, so the caller sees nothing but
                // FAILURE and must read the log for the cause.
                if (m_logData != null)
                {
                    m_logData.Error(m_logSource, string.Format("Exception in OpenInstrument {0}", ex.ToString()));
                }
            }

            // Reached only when Open threw; a normal Open returns from inside the try with its own
            // code.
            return FAILURE;
        }

        /// <summary>
        /// Passes the wrapper's Close code straight through. As in OpenInstrument, an exception is
        /// logged and becomes FAILURE.
        /// </summary>
        public int CloseInstrument()
        {

            try
            {
                return m_COM.Close();
            }
            catch (Exception ex)
            {
                if (m_logData != null)
                {
                    m_logData.Error(m_logSource, string.Format("Exception in CloseInstrument {0}", ex.ToString()));
                }
            }

            return FAILURE;
        }

        /// <summary>
        /// This is to get available device keys only VID, PID, and Port
        /// Multiple devices can exist if their Port name is configured, 
        /// 5 & 6 will not be present in these device keys. This way the results should be unique
        /// </summary>
        /// <returns></returns>

        public string[] GetDevices()
        {
            // Static call on the wrapper type that uses no field of this instance, so it depends
            // on neither an open port nor the log.
            return VCPWrap.GetInstruments();
        }

        /// <summary>
        /// This is to write/read command
        /// </summary>
        /// <param name="command"></param>
        /// <param name="response"></param>
        /// <returns>SUCCESS or FAILURE</returns>
        public int WriteToInstrument(string command, ref string response, int  stage)
        {

            // Case is normalised first because every command-table lookup below uses
            // case-sensitive Contains.
            command = command.ToUpper();

            // Text containing none of the table mnemonics skips all I/O. The Error_004 resource
            // text is then placed in response.
            if (IsConexAGPCommand(command))
            {
                // Filled only by Query on the read path; the write-only branch below never touches
                // it.
                StringBuilder strResponse = new StringBuilder("");

                // Traces: "1OR" is write-only, so it is written and nothing is read. "1TP" has no
                // "?" but is query-only, so it is queried. "1PA5" has no "?" and is not
                // query-only, so it is written. "1PA?" is queried.
                if (IsOnlyWriteCommand(command))
                {
                    // No reply is read on this branch, so the caller's response string keeps
                    // whatever value it had on entry.
                    if (m_COM.Write(command) != SUCCESS)
                    {
                        // Failure paths here return 1 rather than FAILURE (-1), so callers must
                        // test for non-SUCCESS and not for FAILURE.
                        return 1;
                    }
                    else
                    {
                        return SUCCESS;
                    }
                }
                else
                {
                    int iCMDQuery = 0;

                    // A failed query returns 1 with the reply read so far; otherwise success is
                    // decided from the echo found in the reply.
                    iCMDQuery = m_COM.Query(command, ref strResponse);

                    // Cutting at "?" turns "1PA?" into "1PA", the text then searched for in the
                    // reply. Commands without "?", such as "1TB0", are searched for exactly as
                    // they were sent, argument included.
                    if (command.Contains(QMark))
                    {
                        int index = command.IndexOf(QMark);
                        if (index != -1)
                        {
                            command = command.Substring(0, index);
                        }
                    }

                    // response is set before the result is judged, so on a failed query or echo
                    // check the caller still gets the partial or error reply that was read.
                    response = strResponse.ToString();

                    // ZT replies are accepted without an echo check. Every other query needs the
                    // reply to contain the command with the text from "?" onward removed.
                    if (iCMDQuery != SUCCESS)
                    {
                        return 1;
                    }
                    else if ((command.Contains(CMD_ZT)))
                    {
                        return SUCCESS;
                    }
                    else if (response.Contains(command))
                    {
                        return SUCCESS;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            else
            {
                // An unrecognised command gets the Error_004 text as its response. It is logged at
                // Info level rather than Error, and no I/O takes place.
                response = m_resManager.GetString("Error_004");
                if (m_logData != null)
                {
                    m_logData.Info(m_logSource, string.Format("Error in WriteToInstrument {0}", response));
                }
                    
            }

            // Reached only for unrecognised commands; like every failure in this method it returns
            // 1, not FAILURE.
            return 1;
        }


        /// <summary>
        /// This is to get DB 
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Deadband"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int DB_Get(int controllerAddress, out double Deadband, out string errstring)
        {
            errstring = string.Empty;

            // double.MinValue is what the caller gets whenever the transport or the echo check
            // fails, because the decoder then never runs.
            Deadband = double.MinValue;

            // Address 1 gives strcmd "1DB", the echo to look for, and strcmdToSend "1DB?". Only
            // the second string is written.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_DB);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            // Query writes the text, fills strResponse with the reply, and returns the code that
            // both the checker and the decode guard test.
            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            // Trim strips surrounding whitespace, so an empty or blank reply becomes empty and is
            // caught by the Error_005 branch of the checker.
            response = response.Trim();

            // Empty when the code is SUCCESS and the reply contains "1DB". Otherwise it holds a
            // resource text, a communication message, or the device's own reply text.
            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // The value is decoded only when both the transport and the echo check pass.
                // Otherwise the double.MinValue sentinel stays in place.
                decodeDoubleFromResponse(strcmd, response, out Deadband);
            }

            // The result depends only on errstring. A parse failure inside the decoder sets no
            // errstring, so it still returns SUCCESS with Deadband at 0.
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set DB
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Deadband"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int DB_Set(int controllerAddress, double Deadband, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // The invariant number format keeps "." as the decimal separator whatever the host
            // culture is. For address 1 and 0.5, "1DB0.5" is sent.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_DB, Deadband);
            string strcmd = strcmdBuilder.ToString();

            // Write only: nothing is read back, so whether the controller took the value is not
            // seen here. A later DB_Get can confirm it.
            int iResult = m_COM.Write(strcmd);

            // Non-empty only when Write returned something other than SUCCESS. In that case the
            // message holds the command text and the wrapper code.
            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get HT
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="HomeType"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int HT_Get(int controllerAddress, out int HomeType, out string errstring)
        {
            errstring = string.Empty;

            // Int32.MinValue is left both when the checks fail and when decodeIntegerFromResponse
            // cannot parse, so callers can test for it in either case.
            HomeType = Int32.MinValue;

            // Address 2 sends "2HT?" and expects "2HT" somewhere in the reply. A reply "2HT1"
            // would set HomeType to 1.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_HT);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // The text after the first "2HT" is parsed as Int32 with the invariant culture.
                // Surrounding spaces are allowed by NumberStyles.Any.
                decodeIntegerFromResponse(strcmd, response, out HomeType);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set HT
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="HomeType"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int HT_Set(int controllerAddress, int HomeType, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Integer argument: address 1 and type 2 give "1HT2", and a negative value keeps the
            // invariant "-" sign.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_HT, HomeType);
            string strcmd = strcmdBuilder.ToString();

            // As with every setter here, the return reflects only the write, not any reply from
            // the controller.
            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get ID
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="StageIdentifier"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int ID_Get(int controllerAddress, out string StageIdentifier, out string errstring)
        {
            errstring = string.Empty;

            // Stays empty on any failure, since decodeStringFromResponse runs only after both
            // checks pass.
            StageIdentifier = string.Empty;

            // Address 3 sends "3ID?" and looks for "3ID" in the reply.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_ID);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // The identifier is all text after the first "3ID", with no further trimming. A
                // reply "3IDABC 1" would give "ABC 1".
                decodeStringFromResponse(strcmd, response, out StageIdentifier);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set ID
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="StageIdentifier"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int ID_Set(int controllerAddress, string StageIdentifier, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // The identifier is appended as given, with no quoting or length limit. A null
            // identifier formats as empty text and sends just "1ID".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_ID, StageIdentifier);
            string strcmd = strcmdBuilder.ToString();

            // A plain write: any answer the controller sends to this command is not read by this
            // method.
            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get IF
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="InterpolationFactor"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int IF_Get(int controllerAddress, out double InterpolationFactor, out string errstring)
        {
            errstring = string.Empty;

            // Sentinel for failure, replaced only by decodeDoubleFromResponse, which sets 0 when
            // parsing fails.
            InterpolationFactor = double.MinValue;

            // Address 1 gives "1IF?" to send and "1IF" as the echo text passed both to the checker
            // and to the decoder.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_IF);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // Parses the remainder after "1IF". A reply "1IF1E-3" would give 0.001, because
                // NumberStyles.Any allows exponents.
                decodeDoubleFromResponse(strcmd, response, out InterpolationFactor);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set IF
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="InterpolationFactor"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int IF_Set(int controllerAddress, double InterpolationFactor, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Doubles use the invariant default format, so a factor of 0.0000001 is sent as
            // "1IF1E-07" rather than in fixed-point form.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_IF, InterpolationFactor);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }



        /// <summary>
        /// This is to get KI
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="IntegralGain"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int KI_Get(int controllerAddress, out double IntegralGain, out string errstring)
        {
            errstring = string.Empty;

            // A failed transport or a missing echo leaves this at double.MinValue.
            IntegralGain = double.MinValue;

            // Same pattern as the other getters: the address and "KI", plus "?" only on the string
            // actually sent.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_KI);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // Parsing drops nothing but the echo, so a reply such as "1KI0.02" yields 0.02.
                decodeDoubleFromResponse(strcmd, response, out IntegralGain);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set KI
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="IntegralGain"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int KI_Set(int controllerAddress, double IntegralGain, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 2 and a gain of 0.5 give "2KI0.5". The invariant culture keeps "." even on a
            // machine set to use ",".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_KI, IntegralGain);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to get KP
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="ProportionalGain"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int KP_Get(int controllerAddress, out double ProportionalGain, out string errstring)
        {
            errstring = string.Empty;

            // Left at double.MinValue unless both checks pass.
            ProportionalGain = double.MinValue;

            // Address 1 sends "1KP?" and checks for "1KP"; the echo check is a substring test, so
            // its position in the reply does not matter.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_KP);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                decodeDoubleFromResponse(strcmd, response, out ProportionalGain);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set KP
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="ProportionalGain"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int KP_Set(int controllerAddress, double ProportionalGain, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and a gain of 12 give "1KP12", since a whole-number double prints without
            // a decimal point.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_KP, ProportionalGain);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get LF
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Frequency"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int LF_Get(int controllerAddress, out double  Frequency, out string errstring)
        {
            errstring = string.Empty;

            // Sentinel kept on transport or echo failure.
            Frequency = double.MinValue;

            // Address 4 sends "4LF?" and uses "4LF" as the echo.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_LF);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "4LF50" would set Frequency to 50. Non-numeric text after the echo gives
                // 0 through the decoder's catch.
                decodeDoubleFromResponse(strcmd, response, out Frequency);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set LF
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Frequency"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int LF_Set(int controllerAddress, double Frequency, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and 100.5 give "1LF100.5", formatted with the invariant culture.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_LF, Frequency);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to get MM
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="DisableState"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int MM_Get(int controllerAddress, out string DisableState, out string errstring)
        {
            errstring = string.Empty;

            // Returned empty on any failure; on success it holds the raw text after the echo.
            DisableState = string.Empty;

            // Address 1 sends "1MM?" and checks the reply for "1MM".
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_MM);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // Kept as text, not parsed, although MM_Set sends an int. A reply "1MM1" gives
                // "1".
                decodeStringFromResponse(strcmd, response, out DisableState);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set MM
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="DisableState"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int MM_Set(int controllerAddress, int DisableState, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // The int argument is written directly: address 1 and state 0 give "1MM0".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_MM, DisableState);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set OR
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int OR(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // No value and no "?": address 1 gives "1OR". WriteToInstrument likewise treats any
            // raw text containing "OR" as write-only.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}", controllerAddress.ToString(), CMD_OR);
            string strcmd = strcmdBuilder.ToString();

            // Only the transport code is checked; this method never reads a reply.
            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get PA
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="TargetPosition"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int PA_Get(int controllerAddress, out double TargetPosition, out string errstring)
        {
            errstring = string.Empty;

            TargetPosition = double.MinValue;

            // Address 1 sends "1PA?" and the reply must contain "1PA".
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PA);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1PA-2.5" gives -2.5, because the leading sign is accepted by
                // NumberStyles.Any.
                decodeDoubleFromResponse(strcmd, response, out TargetPosition);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set PA
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="TargetPosition"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int PA_Set(int controllerAddress, double TargetPosition, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and position -2.5 give "1PA-2.5". Setters add no range check, so any
            // double, including NaN, is formatted and sent.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PA, TargetPosition);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get PR
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Step"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int PR_Get(int controllerAddress, out double Step, out string errstring)
        {
            errstring = string.Empty;

            // Failure sentinel, as in the other double getters.
            Step = double.MinValue;

            // Address 2 gives "2PR?" to send and "2PR" as the echo.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PR);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // The remainder after "2PR" is parsed; thousands separators such as "1,000" are
                // accepted as 1000.
                decodeDoubleFromResponse(strcmd, response, out Step);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set PR
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Step"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int PR_Set(int controllerAddress, double Step, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 2 and a step of 0.25 give "2PR0.25".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PR, Step);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get PW
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="ConfigurationState"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int PW_Get(int controllerAddress, out int ConfigurationState, out string errstring)
        {
            errstring = string.Empty;

            // Int32.MinValue marks no value, including when the remainder fails to parse as Int32.
            ConfigurationState = Int32.MinValue;

            // Address 1 sends "1PW?" and expects "1PW" in the reply.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_PW);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1PW1" gives 1. A decimal like "1PW1.5" throws inside the decoder, and
                // the value stays Int32.MinValue.
                decodeIntegerFromResponse(strcmd, response, out ConfigurationState);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set PW
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="ConfigurationState"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int PW_Set(int controllerAddress, int ConfigurationState, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and state 0 give "1PW0".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_PW, ConfigurationState);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to set RS
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int RS(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Sends "1RS" for address 1; no reply is read.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}", controllerAddress.ToString(), CMD_RS);
            string strcmd = strcmdBuilder.ToString();

            // The wrapper code alone decides the result, as in the other action methods.
            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to set RS485
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int RS485(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // CMD_RS485 is sent literally, so address 1 produces "1RS##"; nothing here replaces
            // the "##".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}", controllerAddress.ToString(), CMD_RS485);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get SA
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Adress"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int SA_Get(int controllerAddress, out int Adress, out string errstring)
        {
            errstring = string.Empty;

            // Left at Int32.MinValue on any failure or parse error.
            Adress = Int32.MinValue;

            // Address 1 sends "1SA?". The echo text "1SA" is built from the address used to reach
            // the controller, not from the value returned.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SA);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1SA2" would set Adress to 2.
                decodeIntegerFromResponse(strcmd, response, out Adress);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set SA
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Adress"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int SA_Set(int controllerAddress, int Adress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and a new value of 3 give "1SA3".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_SA, Adress);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get SL
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="LeftLimit"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int SL_Get(int controllerAddress, out double LeftLimit, out string errstring)
        {
            errstring = string.Empty;

            // Failure sentinel, as in the other double getters.
            LeftLimit = double.MinValue;

            // Address 1 sends "1SL?" and expects "1SL" in the reply.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SL);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1SL-10" would give -10.
                decodeDoubleFromResponse(strcmd, response, out LeftLimit);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set SL
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="LeftLimit"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int SL_Set(int controllerAddress, double LeftLimit, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and -10 give "1SL-10".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_SL, LeftLimit);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get SR
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="RightLimit"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int SR_Get(int controllerAddress, out double RightLimit, out string errstring)
        {
            errstring = string.Empty;

            // Failure sentinel, as in the other double getters.
            RightLimit = double.MinValue;

            // Address 1 sends "1SR?" with "1SR" as the echo.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SR);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1SR10" would give 10.
                decodeDoubleFromResponse(strcmd, response, out RightLimit);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set SR
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="RightLimit"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int SR_Set(int controllerAddress, double RightLimit, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and 10 give "1SR10".
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_SR, RightLimit);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to set ST
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int ST(int controllerAddress, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Sends "1ST" for address 1. Raw text containing "ST" is also always treated as
            // write-only by WriteToInstrument.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}", controllerAddress.ToString(), CMD_ST);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get SU
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="IncrementValue"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int SU_Get(int controllerAddress, out double IncrementValue, out string errstring)
        {
            errstring = string.Empty;

            // Failure sentinel, as in the other double getters.
            IncrementValue = double.MinValue;

            // Address 1 sends "1SU?" and looks for "1SU".
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_SU);
            string strcmdToSend = strcmd + @"?";


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1SU0.0001" gives 0.0001.
                decodeDoubleFromResponse(strcmd, response, out IncrementValue);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to set SU
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="IncrementValue"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>

        public int SU_Set(int controllerAddress, double IncrementValue, out string errstring)
        {
            errstring = string.Empty;

            StringBuilder strcmdBuilder = new StringBuilder();
            // Address 1 and 0.0001 give "1SU0.0001". Smaller magnitudes switch to exponent form
            // under the default format.
            strcmdBuilder.AppendFormat(CultureInfo.InvariantCulture.NumberFormat, "{0}{1}{2}", controllerAddress.ToString(), CMD_SU, IncrementValue);
            string strcmd = strcmdBuilder.ToString();

            int iResult = m_COM.Write(strcmd);

            errstring = checkReturnCode(strcmd, iResult);

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get TB
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="inErrorCode"></param>
        /// <param name="outErrorCode"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int TB(int controllerAddress, string inErrorCode, out string outErrorCode, out string errstring)
        {
            errstring = string.Empty;

            // Empty unless the query and the echo check pass.
            outErrorCode = string.Empty;

            // Addresses below 1 are refused before anything is sent, and the caller gets the
            // Error_004 resource text.
            if (controllerAddress < 1)
            {
                //can not get error description from error code manually
                errstring = m_resManager.GetString("Error_004");
                return FAILURE;
            }
            else
            {
                // Concatenation gives the same text as the Format calls elsewhere: address 3 gives
                // "3TB".
                string strcmd = controllerAddress.ToString() + CMD_TB;

                // TB sends the error code as its argument in place of "?". The echo is still
                // checked against the command without the code.
                string strcmdToSend = strcmd + inErrorCode.ToString().Trim();

                string response = string.Empty;
                StringBuilder strResponse = new StringBuilder("");

                // For inErrorCode "A", "3TBA" is sent. A null inErrorCode throws at the ToString
                // call above, and nothing catches it.
                int iResult = m_COM.Query(strcmdToSend, ref strResponse);

                response = strResponse.ToString();

                response = response.Trim();

                errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

                if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
                {

                    // The result is the text after the first "3TB" in the reply, kept raw.
                    decodeStringFromResponse(strcmd, response, out outErrorCode);
                }

                if (!string.IsNullOrEmpty(errstring))
                {
                    return FAILURE;
                }
                else
                {
                    return SUCCESS;
                }
            }
        }


        /// <summary>
        /// This is to get TE
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="LastCommandError"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int TE(int controllerAddress, out string LastCommandError, out string errstring)
        {
            errstring = string.Empty;

            // Empty on failure; otherwise the raw text after the echo.
            LastCommandError = string.Empty;

            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_TE);
            // No "?" or argument: address 1 sends "1TE", and the same string serves as the echo.
            string strcmdToSend = strcmd;


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1TE@" would give "@", the single character following the echo.
                decodeStringFromResponse(strcmd, response, out LastCommandError);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get TH
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="SetPointPosition"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int TH(int controllerAddress, out double SetPointPosition, out string errstring)
        {
            errstring = string.Empty;

            // Failure sentinel for the double result.
            SetPointPosition = double.MinValue;

            // Address 1 sends "1TH" with no suffix; IsOnlyQueryCommand lists TH as a mnemonic that
            // replies without "?".
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_TH);
            string strcmdToSend = strcmd;


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1TH5" gives 5.
                decodeDoubleFromResponse(strcmd, response, out SetPointPosition);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get TP
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="CurrentPosition"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int TP(int controllerAddress, out double CurrentPosition, out string errstring)
        {
            errstring = string.Empty;

            // Failure sentinel, replaced only when the query and echo checks both pass.
            CurrentPosition = double.MinValue;

            // Address 1 sends "1TP" and uses it as the echo.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_TP);
            string strcmdToSend = strcmd;


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();
            
            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // A reply "1TP1.2345" gives 1.2345.
                decodeDoubleFromResponse(strcmd, response, out CurrentPosition);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        /// <summary>
        /// This is to get TS
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="errorCode"></param>
        /// <param name="controllerState"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int TS(int controllerAddress, out string errorCode, out string controllerState, out string errstring)
        {
            errstring = string.Empty;

            // errorCode and controllerState both start empty and stay so on any failure or short
            // reply.
            errorCode = string.Empty;

            controllerState = string.Empty;

            // Address 1 sends "1TS"; it is the echo text as well.
            string strcmd = controllerAddress.ToString() + CMD_TS;
            string strcmdToSend = strcmd;

            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            // The echo check runs on the full reply before the length test below.
            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                // Replies shorter than 9 characters are rejected before slicing. The later length
                // checks therefore guard only the slices taken after the command echo is stripped.
                if (response.Length < 9)
                {
                    // A literal message, not taken from resources. It is logged at Error level and
                    // returned as errstring, so the method reports FAILURE.
                    errstring = "Bad response format.";

                    if (m_logData != null)
                    {
                        m_logData.Error(m_logSource, string.Format("{0} {1} => {2}", m_getResourceCmdStr, strcmd, errstring));
                    }
                }
                else
                {
                    // This strips everything up to and including the first 'S', the last character
                    // of "TS". What remains is 4 hex error digits followed by the state code, for
                    // example "0000" then "33".
                    int position = response.IndexOf(CMD_TS[CMD_TS.Length - 1]);
                    // The first 'S' in the reply is used. For a reply beginning "1TS", that is
                    // index 2, so "1TS000033" leaves "000033".
                    if (position >= 0)
                    {
                        response = response.Substring(position + 1, response.Length - position - 1);
                    }
                
                    // For "000033", errorCodeHex is "0000", which GetTSError turns into an empty
                    // description.
                    if (response.Length >= 4)
                    {
                        string errorCodeHex = response.Substring(0, 4);

                        errorCode = GetTSError(errorCodeHex);                       
                    }

                    // The state is taken as raw text from offset 4 to the end, not mapped through
                    // GetTSState. A remainder of 4 or 5 characters leaves controllerState empty.
                    if (response.Length >= 6)
                    {
                        // For "000033", controllerState becomes "33"; any extra characters after
                        // the state are kept too.
                        controllerState = response.Substring(4, response.Length - 4);
                    }
                }
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get VE
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="ControllerVersion"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int VE(int controllerAddress, out string ControllerVersion, out string errstring)
        {
            errstring = string.Empty;

            // Empty unless both checks pass.
            ControllerVersion = string.Empty;

            // Address 1 sends "1VE" with no suffix.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_VE);
            string strcmdToSend = strcmd;


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            errstring = checkReturnCodeAndResponse(strcmd, iResult, response);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {

                // The version is the raw text after the first "1VE", internal spaces included.
                decodeStringFromResponse(strcmd, response, out ControllerVersion);
            }

            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }

        /// <summary>
        /// This is to get ZT
        /// </summary>
        /// <param name="controllerAddress"></param>
        /// <param name="Parameters"></param>
        /// <param name="errstring"></param>
        /// <returns></returns>
        public int ZT(int controllerAddress, out List<String> Parameters, out string errstring)
        {
            errstring = string.Empty;

            // An empty list is returned, never null, even on failure.
            Parameters = new List<String>();

            // Address 1 sends "1ZT" with no suffix.
            string strcmd = string.Format("{0}{1}", controllerAddress.ToString(), CMD_ZT);
            string strcmdToSend = strcmd;


            string response = string.Empty;
            StringBuilder strResponse = new StringBuilder("");

            // The whole multi-part reply comes back in one Query call; this method makes no
            // further reads.
            int iResult = m_COM.Query(strcmdToSend, ref strResponse);

            response = strResponse.ToString();

            response = response.Trim();

            // ZT checks only the transport code and not the echo, because its reply is a
            // multi-token dump rather than a single echoed value.
            errstring = checkReturnCode(strcmd, iResult);

            if ((iResult == SUCCESS) && (string.IsNullOrEmpty(errstring)))
            {
                // An empty reply after a successful transport sets the Error_005 text through
                // LogResponseError.
                if (response.Length > 0)
                {
                    try
                    {
                        // The dump is split on single spaces, so runs of spaces give empty
                        // entries, which Trim leaves empty.
                        Parameters.AddRange(response.Split(' ').Select(p => p.Trim()));
                    }
                    catch
                    {
                        // Any exception here makes the raw reply the error text, so the method
                        // returns FAILURE.
                        errstring = response;
                    }
                }
                else
                {
                    // Error_005 is the same key checkReturnCodeAndResponse uses for an empty reply
                    // on the getters.
                    LogResponseError("Error_005", out errstring, strcmd, response);
                }
            }

            // Nothing removes the echo, so any echoed "1ZT" text stays inside the first list
            // entry.
            if (!string.IsNullOrEmpty(errstring))
            {
                return FAILURE;
            }
            else
            {
                return SUCCESS;
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Decides whether WriteToInstrument writes without reading. "1PA5" matches no action
        /// mnemonic, has no "?" and is not query-only, so it is write-only. "1TP" is not.
        /// </summary>
        private bool IsOnlyWriteCommand(string command)
        {
            // Normalised again here, so the result does not depend on how the caller cased or
            // padded the text.
            command = command.ToUpper().Trim();
            // The order matters. These substring tests take priority, so any text containing "OR",
            // "RS" or "ST" counts as write-only even when it ends with "?".
            if ((command.Contains(CMD_OR)))
            {
                return true;
            }
            else if ((command.Contains(CMD_RS)))
            {
                return true;
            }
            else if ((command.Contains(CMD_RS485)))
            {
                return true;
            }
            else if ((command.Contains(CMD_ST)))
            {
                return true;
            }
            else if (!command.Contains(QMark))
            {
                // Only text without "?" reaches here. Query-only mnemonics such as "TP" still need
                // a read even without "?".
                if (IsOnlyQueryCommand(command))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }

            // Text containing "?" that matched no action mnemonic is a query.
            return false;
        }

        /// <summary>
        /// Lists the mnemonics sent without "?" that still return a reply. They match what the TB,
        /// TE, TH, TP, TS, VE and ZT methods query.
        /// </summary>
        private bool IsOnlyQueryCommand(string command)
        {

            command = command.ToUpper().Trim();
            // For TB this catches text like "1TB0", whose error-code argument takes the place of
            // "?".
            if ((command.Contains(CMD_TB)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TE)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TH)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TP)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TS)))
            {
                return true;
            }
            else if ((command.Contains(CMD_VE)))
            {
                return true;
            }
            else if ((command.Contains(CMD_ZT)))
            {
                return true;
            }
          
            return false;
        }


        /// <summary>
        /// Accepts text when any table mnemonic appears anywhere in it, so the test is by
        /// substring, not by position or address.
        /// </summary>
        private bool IsConexAGPCommand(string command)
        {
            command = command.ToUpper().Trim();
            // The first match returns at once, so the order here affects only speed, not the true
            // or false result, except for the length-limited RS test.
            if ((command.Contains(CMD_DB)))
            {
                return true;
            }
            else if ((command.Contains(CMD_HT)))
            {
                return true;
            }
            else if ((command.Contains(CMD_ID)))
            {
                return true;
            }
            else if ((command.Contains(CMD_IF)))
            {
                return true;
            }
            else if ((command.Contains(CMD_KI)))
            {
                return true;
            }
            else if ((command.Contains(CMD_KP)))
            {
                return true;
            }
            else if ((command.Contains(CMD_LF)))
            {
                return true;
            }
            else if ((command.Contains(CMD_MM)))
            {
                return true;
            }
            else if ((command.Contains(CMD_OR)))
            {
                return true;
            }
            else if ((command.Contains(CMD_PA)))
            {
                return true;
            }
            else if ((command.Contains(CMD_PR)))
            {
                return true;
            }
            else if ((command.Contains(CMD_PW)))
            {
                return true;
            }
            else if ((command.Contains(CMD_RS) && command.Length < 5))
            {
                return true;
            }
            else if ((command.Contains(CMD_RS485)))
            {
                return true;
            }
            else if ((command.Contains(CMD_SA)))
            {
                return true;
            }
            else if ((command.Contains(CMD_SL)))
            {
                return true;
            }
            else if ((command.Contains(CMD_SR)))
            {
                return true;
            }
            else if ((command.Contains(CMD_ST)))
            {
                return true;
            }
            else if ((command.Contains(CMD_SU)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TB)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TE)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TH)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TP)))
            {
                return true;
            }
            else if ((command.Contains(CMD_TS)))
            {
                return true;
            }
            else if ((command.Contains(CMD_VE)))
            {
                return true;
            }
            else if ((command.Contains(CMD_ZT)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This maps a two-character hex state code to its resource text. Any unlisted code gives
        /// an empty string.
        /// </summary>
        private string GetTSState(string state)
        {
            // The comparison is exact and case-sensitive, so "0a" falls through to the empty
            // result.
            if (state == "0A")
            {
                return m_resManager.GetString("ControllerState0A");
            }
            else if (state == "0B")
            {
                return m_resManager.GetString("ControllerState0B");
            }
            else if (state == "0C")
            {
                return m_resManager.GetString("ControllerState0C");
            }
            else if (state == "0D")
            {
                return m_resManager.GetString("ControllerState0D");
            }
            else if (state == "0E")
            {
                return m_resManager.GetString("ControllerState0E");
            }
            else if (state == "0F")
            {
                return m_resManager.GetString("ControllerState0F");
            }
            else if (state == "10")
            {
                return m_resManager.GetString("ControllerState10");
            }
            else if (state == "14")
            {
                return m_resManager.GetString("ControllerState14");
            }
            else if (state == "1E")
            {
                return m_resManager.GetString("ControllerState1E");
            }
            else if (state == "28")
            {
                return m_resManager.GetString("ControllerState28");
            }
            else if (state == "32")
            {
                return m_resManager.GetString("ControllerState32");
            }
            else if (state == "33")
            {
                return m_resManager.GetString("ControllerState33");
            }
            else if (state == "34")
            {
                return m_resManager.GetString("ControllerState34");
            }
            else if (state == "3C")
            {
                return m_resManager.GetString("ControllerState3C");
            }
            else if (state == "3D")
            {
                return m_resManager.GetString("ControllerState3D");
            }
            else
            {
                // Unknown codes give empty text, not an error.
                return "";
            }
        }

        /// <summary>
        /// Turns four hex digits into a list of resource texts, one per set bit, tested from 0x1
        /// upward.
        /// </summary>
        private string GetTSError(string error)
        {
            // Stays empty for code 0, which returns before any flag test.
            string errordescription = "";
            // Convert.ToInt16 parses four hex digits as a signed 16-bit value, so "8000" becomes
            // -32768. The bit tests still work because each mask compares only its own bit.
            // Non-hex text throws here and is not caught in TS.
            Int16 int16Error = Convert.ToInt16(error, 16);
            // Zero means no flags are set, so the empty description is returned at once.
            if (int16Error == 0)
            {
                return errordescription;
            }
            else
            {

                // Example "0011": bits 0x1 and 0x10 are set, so D1's text is added first and C1's
                // text second.
                if ((int16Error & Error_D1) == Error_D1)
                {
                    errordescription += m_resManager.GetString("ControllerErrorD1") + ",";
                }
                if ((int16Error & Error_D2) == Error_D2)
                {
                    errordescription += m_resManager.GetString("ControllerErrorD2") + ",";
                }
                if ((int16Error & Error_D3) == Error_D3)
                {
                    errordescription += m_resManager.GetString("ControllerErrorD3") + ",";
                }
                if ((int16Error & Error_D4) == Error_D4)
                {
                    errordescription += m_resManager.GetString("ControllerErrorD4") + ",";
                }
                if ((int16Error & Error_C1) == Error_C1)
                {
                    errordescription += m_resManager.GetString("ControllerErrorC1") + ",";
                }
                if ((int16Error & Error_C2) == Error_C2)
                {
                    errordescription += m_resManager.GetString("ControllerErrorC2") + ",";
                }
                if ((int16Error & Error_C3) == Error_C3)
                {
                    errordescription += m_resManager.GetString("ControllerErrorC3") + ",";
                }
                if ((int16Error & Error_C4) == Error_C4)
                {
                    errordescription += m_resManager.GetString("ControllerErrorC4") + ",";
                }
                if ((int16Error & Error_B1) == Error_B1)
                {
                    errordescription += m_resManager.GetString("ControllerErrorB1") + ",";
                }
                if ((int16Error & Error_B2) == Error_B2)
                {
                    errordescription += m_resManager.GetString("ControllerErrorB2") + ",";
                }
                if ((int16Error & Error_B3) == Error_B3)
                {
                    errordescription += m_resManager.GetString("ControllerErrorB3") + ",";
                }
                if ((int16Error & Error_B4) == Error_B4)
                {
                    errordescription += m_resManager.GetString("ControllerErrorB4") + ",";
                }
                if ((int16Error & Error_A1) == Error_A1)
                {
                    errordescription += m_resManager.GetString("ControllerErrorA1") + ",";
                }
                if ((int16Error & Error_A2) == Error_A2)
                {
                    errordescription += m_resManager.GetString("ControllerErrorA2") + ",";
                }
                if ((int16Error & Error_A3) == Error_A3)
                {
                    errordescription += m_resManager.GetString("ControllerErrorA3") + ",";
                }
                // For "8000" the value is -32768. Promoted to int it is 0xFFFF8000, and ANDing
                // with 0x8000 gives 0x8000, so A4 matches.
                if ((int16Error & Error_A4) == Error_A4)
                {
                    errordescription += m_resManager.GetString("ControllerErrorA4") + ",";
                }

                // Every flag that is set adds its text followed by a comma, so a non-empty result
                // always ends with ",". Example: "0030" yields the C1 text and then the C2 text.
                return errordescription;
            }
        }

        /// <summary>
        /// Used by setters, actions and ZT, where only the wrapper code matters. For example, code
        /// 2 on "1PA5" gives "1PA5 command: Communication error 2".
        /// </summary>
        private string checkReturnCode(string command, int returnCode)
        {
            string errstring = string.Empty;

            // SUCCESS returns the empty string, which every caller reads as no error.
            if (returnCode != SUCCESS)
            {
                errstring = string.Format("{0} command: Communication error {1}", command, returnCode);

                if (m_logData != null)
                {
                    m_logData.Error(m_logSource, errstring);
                }
            }

            return errstring;
        }

        /// <summary>
        /// Used by the getters with the echo text, which never includes "?". It returns empty on
        /// success, the Error_006 text when the echo is missing, and the Error_005 text when the
        /// reply is empty.
        /// </summary>
        private string checkReturnCodeAndResponse(string commandString, int returnCode,string responseString)
        {
            string errstring = string.Empty;

            // Any exception is swallowed, and whatever errstring holds at that moment is returned.
            try
            {
                if (returnCode == SUCCESS)
                {
                    // An empty reply after Trim counts as no reply at all.
                    if (responseString.Length > 0)
                    {
                        // The echo test is a substring match of the unqueried command, such as
                        // "1DB". A reply that contains it anywhere passes, even with extra text
                        // around it.
                        if (!responseString.Contains(commandString))
                        {
                            LogResponseError("Error_006", out errstring, commandString, responseString);
                        }
                    }
                    else
                    {
                        LogResponseError("Error_005", out errstring, commandString, responseString);
                    }
                }
                else
                {
                    // On a transport failure, a non-empty reply takes the place of the generic
                    // message. The caller then sees the device's own text as the error.
                    errstring = string.Format("{0} command: Communication error {1}", commandString, returnCode);

                    // With an empty reply, the generic communication message built above is kept
                    // as the error.
                    if (responseString.Length > 0)
                    {
                        if (m_logData != null)
                        {
                            m_logData.Error(m_logSource, responseString);
                        }

                        // The device text replaces the generic message, so the caller cannot tell
                        // it apart from a resource error text.
                        errstring = responseString;
                    }
                }
            }
            catch
            {

            }

            return errstring;
        }

        /// <summary>
        /// Returns the raw text after the echo. The caller has already trimmed the reply's ends,
        /// but spaces between the echo and the value remain.
        /// </summary>
        private void decodeStringFromResponse(string command, string response, out string strValue)
        {
            strValue = string.Empty;

            try
            {
                if (response.Length > 0)
                {
                    // The value starts after the echoed command. If the echo is absent, the
                    // whole reply is returned unchanged.
                    int position = response.IndexOf(command);
                    // Without the echo the reply is kept whole; the getters call this only after
                    // the echo check passed.
                    if (position >= 0)
                    {
                        response = response.Substring(position + command.Length);
                    }

                    if (m_logData != null)
                    {
                        m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
                    }

                    // Assigned after logging, so the trace shows exactly the text handed back.
                    strValue = response;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Cuts the reply after the echo and parses the rest as a double with the invariant
        /// culture.
        /// </summary>
        private void decodeDoubleFromResponse(string command, string response, out double dblValue)
        {
            // Assigned before the try, as an out parameter requires. The same 0 is the result for
            // an empty reply.
            dblValue = 0;

            try
            {
                if (response.Length > 0)
                {
                    // The reply is cut after the echoed command. For "1KP" and the reply
                    // "1KP2.5", the text left to parse is "2.5".
                    int position = response.IndexOf(command);
                    // Only the first occurrence of the echo counts; anything before it is dropped
                    // along with it.
                    if (position >= 0)
                    {
                        response = response.Substring(position + command.Length);
                    }

                    if (m_logData != null)
                    {
                        m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
                    }

                    // NumberStyles.Any with the invariant culture accepts a leading sign, a
                    // decimal point, thousands separators and exponents whatever the machine
                    // locale is. A parse failure is swallowed and leaves dblValue at 0, not at the
                    // double.MinValue sentinel the caller set.
                    dblValue = Double.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Same cut-and-parse as the double decoder but for Int32. NumberStyles.Any allows a
        /// decimal point, so "2.0" parses as 2 while "2.5" throws.
        /// </summary>
        private void decodeIntegerFromResponse(string command, string response, out Int32 iValue)
        {
            // Int32.MinValue, unlike the 0 default of the double decoder, is what the caller sees
            // after a failed parse.
            iValue = Int32.MinValue;

            try
            {
                if (response.Length > 0)
                {
                    int position = response.IndexOf(command);
                    if (position >= 0)
                    {
                        response = response.Substring(position + command.Length);
                    }

                    if (m_logData != null)
                    {
                        m_logData.Trace(m_logSource, string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
                    }

                    // On a parse failure or an out-of-range value, the exception is swallowed and
                    // iValue stays Int32.MinValue. The caller still reports SUCCESS in that case,
                    // because errstring was already empty.
                    iValue = Int32.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns one row of 8 bits per character. Characters whose code is above 255 lose their
        /// high byte.
        /// </summary>
        private int[,] ConvertStringToBitArray(string s)
        {
            // The row count is the string length, so an empty string gives a 0-by-8 array.
            int[,] bitarray = new int[s.Length, 8];

            for (int i = 0; i < s.Length; i++)
            {
                // Each char's UTF-16 code is split into its low 8 bits, least significant first.
                // For 'A' (65), row i is 1,0,0,0,0,0,1,0.
                int value = s[i];
                for (int j = 0; j < 8; j++)
                {
                    // Taking value % 2 and then halving peels bits off from the least significant
                    // one. After 8 steps any higher bits are left unread.
                    bitarray[i, j] = value % 2;
                    value /= 2;
                }
            }

            return bitarray;
        }

        /// <summary>
        /// Shared by the echo checker and ZT for the Error_005 and Error_006 cases.
        /// </summary>
        private void LogResponseError(string resourceErrorString, out string errorDesc, string command, string response)
        {
            // The returned description is the resource text for the key. It is also logged along
            // with the command and the raw reply.
            errorDesc = m_resManager.GetString(resourceErrorString);

            if (m_logData != null)
            {
                // The log line holds the description, start marker, command, end marker and raw
                // reply, in that order.
                m_logData.Error(m_logSource, string.Format("{0}: {1} {2} => {3} {4}", errorDesc, m_getResourceCmdStr, command, m_getResourceResponseStr, response));
            }
        }

        #endregion
    }

}
