/*
 * Reads a HID gamepad through USBInterface and keeps a decoded copy of its state. The constructor
 * sets default identifiers and a neutral state. A caller then connects with ConnectGamePad, and
 * StartReading registers myEventCacher as the buffer handler and starts the driver's read. Each
 * call of myEventCacher takes the first non-null report from the shared static
 * USBInterface.m_usbBuffer, hands it to Parser and then removes it. Parser walks the report byte
 * by byte, writes stick values and button bits into m_gamepadState, then raises
 * GamepadStateChanged with the new state and GamepadValueChanged with the raw bytes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using USBHIDDRIVER;
using Pelrevan.CONEXAGAP.AppletFormHandler;


namespace Pelrevan.CONEXAGAP.AppletFormInterface
{
    public class IGamePad
    {
        /// <summary>
        /// Identifiers passed to USBInterface.Connect. They start at the defaults below and are
        /// replaced on every ConnectGamePad call, whether or not the connection succeeds.
        /// </summary>
        private String m_strGamePadVID = String.Empty;
        private String m_strGamePadPID = String.Empty;
        private const String DEFAULT_VID = "vid_046d";/*Logitech*/
        private const String DEFAULT_PID = "pid_c219";/*Gamepad F710*/


        #region GamePad Definition
        /// <summary>
        /// Positions of bytes within one report, counted from 0. Byte 0 and any byte after 7 match
        /// no case and are skipped by Parser. For example, in an 8-byte report, byte 5 carries the
        /// pad and the face buttons.
        /// </summary>
        const int JOYSTICK1_HORIZONTAL = 1;
        const int JOYSTICK1_VERTICAL = 2;
        const int JOYSTICK2_HORIZONTAL = 3;
        const int JOYSTICK2_VERTICAL = 4;
        const int CROSS_X_Y_A_B = 5;
        const int LB_LT_RB_RT_START_BACK = 6;
        const int MODE_VIBRATION = 7;

        /// <summary>
        /// Bit positions, with 0 as the least significant, within the byte at CROSS_X_Y_A_B, as
        /// indexed in the array that ConvertByteToBitArray returns.
        /// </summary>
        const int X_INDEX = 4;
        const int Y_INDEX = 7;
        const int A_INDEX = 5;
        const int B_INDEX = 6;

        const int CROSS_INDEX1 = 1;
        const int CROSS_INDEX2 = 2;
        const int CROSS_INDEX3 = 3;


        /// <summary>
        /// Bit positions within the bytes at LB_LT_RB_RT_START_BACK and MODE_VIBRATION. MODE_INDEX
        /// and VIBRATION_INDEX apply only to the MODE_VIBRATION byte, so their values may repeat
        /// those of the first group.
        /// </summary>
        const int LB_INDEX = 0;
        const int RB_INDEX = 1;
        const int LT_INDEX = 2;
        const int RT_INDEX = 3;
        const int BACK_INDEX = 4;
        const int START_INDEX = 5;
        const int MODE_INDEX = 3;
        const int VIBRATION_INDEX = 5;
        #endregion

        /*Gamepad variables*/


        USBInterface m_usbGamePad;
        /// <summary>
        /// Latest decoded state. Parser overwrites it field by field, and the properties and
        /// GamepadStateChanged hand it out whole.
        /// </summary>
        private stGamepadState m_gamepadState;
        
        /// <summary>
        /// Result of the last ConnectGamePad call; false until one succeeds.
        /// </summary>
        private Boolean m_bIsConnected;

        public event ChangedGamepadStateHandler GamepadStateChanged;
        public event ChangedGamepadValueHandler GamepadValueChanged;
        /// <summary>
        /// Because stJoystick is a struct, this getter returns a copy. Changing X or Y on that copy
        /// leaves the stored state alone, so the whole value must be assigned back through the
        /// setter.
        /// </summary>
        public stJoystick Joystick1
        {
            get { return m_gamepadState.Joystick1; }
            set { m_gamepadState.Joystick1 = value; }
        }
        public stJoystick Joystick2
        {
            get { return m_gamepadState.Joystick2; }
            set { m_gamepadState.Joystick2 = value; }
        }
        public stCross Cross
        {
            get { return m_gamepadState.Cross; }
            set { m_gamepadState.Cross = value; }
        }

        public stGamepadState GamepadState
        {
            get { return m_gamepadState; }
            set { m_gamepadState = value; }
        }
        /// <summary>
        /// Counts calls of myEventCacher since the last StartReading, which resets it to 0.
        /// </summary>
        private int m_counter;

        /// <summary>
        /// Result list of GetHIDDeviceList. It is cleared and refilled on each call, so a caller
        /// holding an earlier result sees it change. The 100 is only the initial capacity.
        /// </summary>
        private List<String> m_listGamePad;

        /// <summary>
        /// Sets the default identifiers and a neutral state, then creates the driver object.
        /// Connecting and reading are left to later calls.
        /// </summary>
        public IGamePad()
        {
            m_bIsConnected = false;
            m_strGamePadVID = DEFAULT_VID;
            m_strGamePadPID = DEFAULT_PID;
            m_listGamePad = new List<String>(100);
            InitializeGamepad();
            m_usbGamePad = new USBInterface();
        }
        private void InitializeGamepad()
        {
            // Neutral stick values are 128 horizontally and 127 vertically, within the 0 to 255
            // range that Parser later writes from raw report bytes.
            m_gamepadState.Joystick1.X = 128;
            m_gamepadState.Joystick1.Y = 127;
            m_gamepadState.Joystick2.X = 128;
            m_gamepadState.Joystick2.Y = 127;
            m_gamepadState.A = false;
            m_gamepadState.B = false;
            m_gamepadState.X = false;
            m_gamepadState.Y = false;
            m_gamepadState.LB = false;
            m_gamepadState.LT = false;
            m_gamepadState.RB = false;
            m_gamepadState.RT = false;
            m_gamepadState.Cross.Left = false;
            m_gamepadState.Cross.Right = false;
            m_gamepadState.Cross.Top = false;
            m_gamepadState.Cross.Bottom = false;
            m_gamepadState.Back = false;
            m_gamepadState.Start = false;
            m_gamepadState.Mode = false;
            m_gamepadState.Vibration = false;
        }
        /// <summary>
        /// Passes a raw report straight to Parser, which decodes it and raises both events.
        /// </summary>
        void GamepadChanged(byte[] GamepadValue)
        {
            Parser(GamepadValue);
        }

        #region Connection
        /// <summary>
        /// The result of USBInterface.Connect is stored and returned. If the driver object is null,
        /// the method reports false without trying.
        /// </summary>
        public Boolean ConnectGamePad(String strVID, String strPID)
        {
           
            m_strGamePadVID = strVID;
            m_strGamePadPID = strPID;
            m_bIsConnected = false;
            if (m_usbGamePad != null)
                m_bIsConnected = m_usbGamePad.Connect(m_strGamePadVID, m_strGamePadPID);
            return m_bIsConnected;
        }
        /// <summary>
        /// Calls Disconnect on the driver. The connection flag set by ConnectGamePad is left as it
        /// was.
        /// </summary>
        public void DisconnectGamePad()
        {
            if (m_usbGamePad != null)
                m_usbGamePad.Disconnect();
        }

        #endregion



        #region HID Device
        /// <summary>
        /// Asks the driver for its device strings and keeps only those containing the text
        /// "Gamepad", looking at no more than the first 100. Any exception is shown in a message
        /// box, and the list as filled so far is returned.
        /// </summary>
        public List<String> GetHIDDeviceList()
        {
            try
            {
                m_listGamePad.Clear();
                String[] strList = new String[100];
                strList = m_usbGamePad.getDeviceList();
                for (int i = 0; i < strList.Length && i < 100; i++)
                {
                    if (strList[i].Contains("Gamepad"))
                    {
                        m_listGamePad.Add(strList[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("IGamePad::GetHIDDeviceList : " + ex.Message);
            }
            return m_listGamePad;
        }
        #endregion



        #region Read data from HID Device
        /// <summary>
        /// The buffer handler is registered before the read is started, with a 5 ms sleep between
        /// the two driver calls.
        /// </summary>
        public void StartReading()
        {
            if (m_usbGamePad != null)
            {
                m_counter = 0;
                m_usbGamePad.enableUsbBufferEvent(new EventHandler(myEventCacher));
                Thread.Sleep(5);
                m_usbGamePad.startRead();
            }
        }

        /// <summary>
        /// Stops the driver read. The registered handler and m_counter are left as they were.
        /// </summary>
        public void StopReading()
        {
            if (m_usbGamePad != null)
            {

                m_usbGamePad.stopRead();
            }
        }

        /// <summary>
        /// Handles at most one report per call. An empty buffer leaves at once.
        /// </summary>
        private void myEventCacher(object sender, EventArgs e)
        {
            m_counter++;
            if (USBInterface.m_usbBuffer.Count > 0)
            {
                byte[] buf = null;
                int i = 0;
                // Null entries at the head are removed one by one. Index i stays 0, so the check
                // always looks at the new head after each removal; a queue of nulls only is
                // emptied and nothing is parsed.
                while (USBInterface.m_usbBuffer.Count > 0)
                {
                    if (USBInterface.m_usbBuffer[i] != null)
                    {
                        buf = (byte[])USBInterface.m_usbBuffer[i];
                        break;
                    }
                    else
                    {
                        lock (USBInterface.m_usbBuffer.SyncRoot)
                        {
                            USBInterface.m_usbBuffer.RemoveAt(0);
                        }
                    }
                }
                if (buf == null)
                {
                    return;
                }
                // Parsing happens before removal, so the entry stays at index 0 while it is read.
                // Removal then takes index 0, the entry found above, under the buffer's SyncRoot
                // lock.
                Parser(buf);
                lock (USBInterface.m_usbBuffer.SyncRoot)
                {
                    USBInterface.m_usbBuffer.RemoveAt(0);
                }
            }

        }
        #endregion

        #region data parser

        /// <summary>
        /// Report bytes are matched by position through nCounter. A short report updates only the
        /// fields whose bytes it contains and leaves the rest at earlier values. Both events fire
        /// once per report after all bytes are read. An exception while parsing stops the walk and
        /// is dropped, and then neither event fires.
        /// </summary>
        void Parser(byte[] GamepadValue)
        {
            try
            {
                int nCounter = 0;
                bool[] arrBit = new bool[8];
                foreach (byte ncmd in GamepadValue)
                {
                    Console.WriteLine(ncmd);
                    switch (nCounter)
                    {
                        case JOYSTICK1_HORIZONTAL:
                            m_gamepadState.Joystick1.X = ncmd;
                            break;
                        case JOYSTICK1_VERTICAL:
                            m_gamepadState.Joystick1.Y = ncmd;
                            break;
                        case JOYSTICK2_HORIZONTAL:
                            m_gamepadState.Joystick2.X = ncmd;
                            break;
                        case JOYSTICK2_VERTICAL:
                            m_gamepadState.Joystick2.Y = ncmd;
                            break;
                        // Bits 1 to 3 of this byte give the D-pad direction and bits 4 to 7 the X,
                        // A, B and Y buttons. Bit 3 set means the pad is released and all four
                        // directions are cleared; otherwise the direction read replaces the one
                        // held before.
                        case CROSS_X_Y_A_B:

                            // Example: byte 18 gives bits 1 and 4, so X is true and the pad reads
                            // Right. Byte 8 sets only bit 3, so all four directions are cleared.
                            arrBit = ConvertByteToBitArray(ncmd);
                            m_gamepadState.X = arrBit[X_INDEX];
                            m_gamepadState.Y = arrBit[Y_INDEX];
                            m_gamepadState.A = arrBit[A_INDEX];
                            m_gamepadState.B = arrBit[B_INDEX];
                            if (arrBit[CROSS_INDEX3])
                            {
                                m_gamepadState.Cross.Top = false;
                                m_gamepadState.Cross.Bottom = false;
                                m_gamepadState.Cross.Left = false;
                                m_gamepadState.Cross.Right = false;
                            }
                            else if (arrBit[CROSS_INDEX1] && arrBit[CROSS_INDEX2])
                                m_gamepadState.Cross = new stCross { Left = true };
                            else if (arrBit[CROSS_INDEX1])
                                m_gamepadState.Cross = new stCross { Right = true };
                            else if (arrBit[CROSS_INDEX2])
                                m_gamepadState.Cross = new stCross { Bottom = true };
                            else
                                m_gamepadState.Cross = new stCross { Top = true };

                            break;
                        case LB_LT_RB_RT_START_BACK:

                            // Bits 0 to 5 map to LB, RB, LT, RT, Back and Start in that order;
                            // bits 6 and 7 are not read.
                            arrBit = ConvertByteToBitArray(ncmd);
                            m_gamepadState.LB = arrBit[LB_INDEX];
                            m_gamepadState.RB = arrBit[RB_INDEX];
                            m_gamepadState.LT = arrBit[LT_INDEX];
                            m_gamepadState.RT = arrBit[RT_INDEX];
                            m_gamepadState.Back = arrBit[BACK_INDEX];
                            m_gamepadState.Start = arrBit[START_INDEX];

                            break;

                        case MODE_VIBRATION:
                            // Only bit 3 (Mode) and bit 5 (Vibration) of this byte are read.
                            arrBit = ConvertByteToBitArray(ncmd);
                            m_gamepadState.Vibration = arrBit[VIBRATION_INDEX];
                            m_gamepadState.Mode = arrBit[MODE_INDEX];
                            break;
                    }
                    nCounter++;
                }
                // The state is a struct, so each handler receives a copy taken at this moment.
                if (GamepadStateChanged != null)
                    GamepadStateChanged(m_gamepadState);
                if (GamepadValueChanged != null)
                    GamepadValueChanged(GamepadValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Splits a byte into bits, least significant first, by taking the remainder of division by
        /// 2 and then halving. Example: 40 gives remainders 0,0,0,1,0,1,0,0, so bits 3 and 5 are
        /// true; in the MODE_VIBRATION byte that sets both Mode and Vibration.
        /// </summary>
        private Boolean[] ConvertByteToBitArray(byte value)
        {
            bool[] bits = new bool[8];
            int buf = value;
            for (int i = 0; i < 8; i++)
            {
                bits[i] = Convert.ToBoolean(buf % 2);
                buf = buf / 2;
            }
            return bits;
        }

        /// <summary>
        /// Prints the current state to the console in six groups, each preceded by a blank line.
        /// </summary>
        void DisplayInfoInConsole()
        {
            Console.WriteLine(string.Format("\nJoystick1 = ({0}, {1})\nJoystick2 = ({2}, {3})", m_gamepadState.Joystick1.X, m_gamepadState.Joystick1.Y, m_gamepadState.Joystick2.X, m_gamepadState.Joystick2.Y));
            Console.WriteLine(string.Format("\nX = {0}, Y = {1}, A = {2}, B = {3}", m_gamepadState.X, m_gamepadState.Y, m_gamepadState.A, m_gamepadState.B));
            Console.WriteLine(string.Format("\nTop = {0}, Bottom = {1}, Left = {2}, Right = {3}", m_gamepadState.Cross.Top, m_gamepadState.Cross.Bottom, m_gamepadState.Cross.Left, m_gamepadState.Cross.Right));
            Console.WriteLine(string.Format("\nLB = {0}, LT = {1}, RB = {2}, RT = {3}", m_gamepadState.LB, m_gamepadState.LT, m_gamepadState.RB, m_gamepadState.RT));
            Console.WriteLine(string.Format("\nBack = {0}, Start = {1}", m_gamepadState.Back, m_gamepadState.Start));
            Console.WriteLine(string.Format("\nMode = {0}, Vibration = {1}", m_gamepadState.Mode, m_gamepadState.Vibration));
        }
        #endregion
        /// <summary>
        /// Stick position. Parser stores raw report bytes here, so parsed values range from 0 to
        /// 255.
        /// </summary>
        public struct stJoystick
        {
            public Int32 X;
            public Int32 Y;
        }
        /// <summary>
        /// One flag per pad direction. Parser leaves at most one of them true.
        /// </summary>
        public struct stCross
        {
            public Boolean Top;
            public Boolean Bottom;
            public Boolean Right;
            public Boolean Left;
        }
        /// <summary>
        /// Whole decoded state. Being a struct, it is copied on every assignment, property read and
        /// event argument.
        /// </summary>
        public struct stGamepadState
        {
            public stJoystick Joystick1;
            public stJoystick Joystick2;
            public stCross Cross;
            public Boolean A;
            public Boolean B;
            public Boolean X;
            public Boolean Y;
            public Boolean Start;
            public Boolean Back;
            public Boolean LB;
            public Boolean LT;
            public Boolean RB;
            public Boolean RT;
            public Boolean Mode;
            public Boolean Vibration;
        }
    }
}
