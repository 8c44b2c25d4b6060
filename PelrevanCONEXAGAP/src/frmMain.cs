/*
 * Runs the main window of a two-axis controller applet. It loads a per-applet XML configuration,
 * opens the instrument named on the command line, and wires one shared device object, with axes U
 * and V, into the main, tracking, joystick and position-view controls and the position text boxes.
 * Switching tabs drives the device: Diagnostics halts polling for manual and scripted commands,
 * and other tabs restart it. The Jog tab starts a background thread that every 200 ms turns
 * keyboard or gamepad flags into jog speed commands. Memorized positions live in one shared
 * manager, are copied into the setup grid, and are saved with the configuration on Save or on
 * close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using Pelrevan.Common.XmlViewer;
using Pelrevan.CONEXAGP;
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGAP.Properties;
using System.Threading;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using System.Linq;

namespace Pelrevan.CONEXAGAP
{
    public partial class frmMain : AppletBaseForm
    {
        /// <summary>
        /// Index of the X axis in every per-axis array and in the position dictionaries. U is bound
        /// to this index everywhere except the tracking, joystick and position views under Inverse
        /// orientation.
        /// </summary>
        private const int c_ndxX = 0;
        /// <summary>
        /// Index of the Y axis, bound to V under the same rule as the X index.
        /// </summary>
        private const int c_ndxY = 1;

        private const int c_NbDigitsDefault = 6;
        /// <summary>
        /// Exclusive upper bound for the configured digit count. ReadXMLConfigurationFile applies
        /// NbDigits only when it lies between 0 and 15.
        /// </summary>
        private const int c_NbDigitsMax = 16;

        /// <summary>
        /// Capacity of the assembly name and version arrays. At most this many Bin DLLs are
        /// recorded and listed on the About page, even when more are found.
        /// </summary>
        private const int nbMaxAssemblies = 20;
        private const bool enableMultipleAppletConfiguration = true;

        /// <summary>
        /// Number of axes. It sizes every jog array and the memorized-position manager.
        /// </summary>
        private const int c_nbAxes = 2;

        // Jog Moves
        private const bool c_JogModeOption = false;
        /// <summary>
        /// Direction values multiply the jog magnitude in JoggingOnAxis. A magnitude of 40.0 on a
        /// negative axis is sent as -40.0, and zero marks an axis as idle.
        /// </summary>
        private const int JOG_POSITIVE_DIRECTION = 1;
        private const int JOG_NEGATIVE_DIRECTION = -1;
        private const int JOG_NO_MOTION = 0;
        /// <summary>
        /// Default gamepad identifiers passed to ConnectGamePad until a combo selection parses new
        /// ones into m_strGamepadVID and m_strGamepadPID.
        /// </summary>
        private const string VID_GAME_PAD = "vid_046d";
        private const string PID_GAME_PAD = "pid_c219";

        /// <summary>
        /// Single instrument connection shared by every tab. Its U and V axes feed the position
        /// boxes, the main controls, memorized positions and the jog thread.
        /// </summary>
        private DeviceInterface m_ConexDevice;

        /// <summary>
        /// Names and versions of DLLs found in the Bin folder, filled at matching indices.
        /// m_nbAssemblies holds the count found, which can exceed what was stored.
        /// </summary>
        string[] m_strAssName;
        string[] m_strAssVers;
        int m_nbAssemblies;
        /// <summary>
        /// Source of the per-applet configuration file suffix. ConfigureApplication replaces
        /// path-illegal characters in it with underscores.
        /// </summary>
        private string m_strAppletName = "CONEX-AGAP";

        /// <summary>
        /// Loaded configuration, read by the jog keys, tracking limits, logging level, diagnostics
        /// delay and About page, so most features depend on ReadXMLConfigurationFile having run.
        /// </summary>
        private ConfigurationManager m_configManager;

        // Xml Configuration
        private string m_assemblyPath = string.Empty;

        /// <summary>
        /// Relative path of the shipped Configuration.xml. It stays unchanged when
        /// ConfigureApplication switches the working file to a per-applet copy.
        /// </summary>
        private string m_configurationXMLDefaultPath;

        /// <summary>
        /// Full path of the template that is copied whenever the per-applet file is missing.
        /// </summary>
        private string m_configurationXMLDefaultFullPath;

        /// <summary>
        /// Created at field initialization, so ReadXMLConfigurationFile, called from the
        /// constructor, can set its depth and positions before the list boxes are bound to it.
        /// </summary>
        private MemorizedPositionManager m_memorizedPositionManager = new MemorizedPositionManager(c_nbAxes);

        #region Jog Mode
        /// <summary>
        /// True while the Jog tab is active. The jog thread loop checks it on every pass.
        /// </summary>
        private bool m_isJogMode = false;
        /// <summary>
        /// Sleep between jog ticks in milliseconds. At 200, each axis is updated about five times a
        /// second.
        /// </summary>
        private int m_JogTempo = 200;

        /// <summary>
        /// Per-axis jog state. Direction is -1, 0 or +1. The start flag asks the next tick to begin
        /// motion at magnitude 1.0. The acceleration and deceleration flags make each tick add or
        /// subtract the configured step. m_currentJogValue holds the magnitude last sent, kept
        /// between 0 and 100.
        /// </summary>
        private int[] m_jogMotionDirection = new int[c_nbAxes];
        private bool[] m_jogAccelerationFlag = new bool[c_nbAxes];
        private bool[] m_jogDecelerationFlag = new bool[c_nbAxes];
        private bool[] m_jogStartMotion = new bool[c_nbAxes];
        private double[] m_jogAccelerationStep = new double[c_nbAxes];
        private double[] m_jogDecelerationStep = new double[c_nbAxes];
        private double[] m_currentJogValue = new double[c_nbAxes];

        /// <summary>
        /// Key bindings per axis from the configuration: Key1 is negative, Key2 is center and Key3
        /// is positive. While an axis moves, center accelerates it and the opposite key decelerates
        /// it.
        /// </summary>
        private Keys[] m_keyPositive = new Keys[c_nbAxes];
        private Keys[] m_keyCenter = new Keys[c_nbAxes];
        private Keys[] m_keyNegative = new Keys[c_nbAxes];

        /// <summary>
        /// Current jog thread. A JogThread loop keeps running only while it is the thread stored
        /// here.
        /// </summary>
        private Thread m_threadJogging = null;
        #endregion

        // Gamepad
        #region Gamepad
        private Pelrevan.CONEXAGAP.AppletFormInterface.IGamePad m_myGamepad = null;
        /// <summary>
        /// Latest gamepad snapshot. m_Gamepad_StateChanged writes it and the jog thread reads it on
        /// each tick.
        /// </summary>
        private Pelrevan.CONEXAGAP.AppletFormInterface.IGamePad.stGamepadState m_gamepadState;
        /// <summary>
        /// Set by a successful ConnectGamePad and cleared by stopGamePad. startGamePad attempts a
        /// connection only while it is false.
        /// </summary>
        private bool m_gamepadConnected = false;
        private byte[] m_gamepadValue = null;
        /// <summary>
        /// HID device names shown in comboBoxGamepad after the leading None item.
        /// </summary>
        private List<string> m_gamepadList = null;
        private string m_strSelectedGamepad = string.Empty;
        private string m_strGamepadVID = VID_GAME_PAD;
        private string m_strGamepadPID = PID_GAME_PAD;
        /// <summary>
        /// Ownership of jogging input. UpdateJogFromGamepad claims it for the gamepad whenever the
        /// keyboard does not hold it, and tabControl_KeyDown claims it for the keyboard whenever
        /// the gamepad does not. Each side gives it up once both axes are back to no motion.
        /// </summary>
        private bool m_bGamepadInUse = false;
        private bool m_bKeyboardInUse = false;
        #endregion

        /// <summary>
        /// Builds the form in a fixed order. Paths come first because ConfigureApplication needs
        /// them, then InitializeComponent before anything that touches controls, then
        /// configuration, then interface and event wiring, and memorized-position bindings last.
        /// Any exception stops the remaining steps and is only shown in a message box.
        /// </summary>
        public frmMain()
        {
            try
            {
                LogSource = Pelrevan.CONEXAGAP.Properties.Resources.LogSource;

                m_ConexDevice = new DeviceInterface();
                m_strAssName = new string[nbMaxAssemblies];
                m_strAssVers = new string[nbMaxAssemblies];

                // Root is the parent of the folder holding the executable. If the assembly sits in
                // Root\Bin, configuration files resolve under Root\Config\.
                m_assemblyPath = System.IO.Directory.GetParent(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
                m_configurationPath = "\\Config\\";
                m_configurationXMLFileName = "Configuration.xml";
                m_configurationXMLPath = m_configurationPath + m_configurationXMLFileName;
                m_configurationXMLDefaultPath = m_configurationXMLPath;
                m_configurationXMLFullPath = m_assemblyPath + m_configurationXMLPath;
                m_configurationXMLDefaultFullPath = m_assemblyPath + m_configurationXMLDefaultPath;

                InitializeComponent();

                m_bKeyboardInUse = false;
                m_bGamepadInUse = false;

                m_gamepadConnected = false;

                m_gamepadValue = new byte[8];
                m_gamepadList = new List<string>(100);

                // DiscoverGamepadList fills comboBoxGamepad, so it must follow
                // InitializeComponent.
                m_myGamepad = new Pelrevan.CONEXAGAP.AppletFormInterface.IGamePad();
                DiscoverGamepadList();

                // Removing and re-adding the page moves About to the end of the tab strip.
                tabControl.TabPages.Remove(tabPageAbout);
                tabControl.TabPages.Add(tabPageAbout);

                // Loads configuration, jog keys and logging. It must follow InitializeComponent
                // because it sets parameters on the tracking, joystick and position-view controls.
                ConfigureApplication();

                m_ConexDevice.FormInterface = this;
                m_mainU.FormInterface = this;
                m_mainV.FormInterface = this;
                m_trackingControl.FormInterface = this;
                m_joystickControl.FormInterface = this;
                m_positionView.FormInterface = this;

                // Set delegate for refresh the status list box
                m_setListBoxDelegate = new SetListboxStatusValue(UpdateStatusListbox);

                // Set delegate 
                m_myGamepad.GamepadStateChanged += new ChangedGamepadStateHandler(m_Gamepad_StateChanged);
                // Gamepad events only store the newest state and raw bytes. The jog thread polls
                // m_gamepadState rather than reacting to each event.
                m_myGamepad.GamepadValueChanged += new ChangedGamepadValueHandler(m_Gamepad_ValueChanged);

                // Initialized Button
                m_mainU.ButtonStateChanged += new ChangeButtonStateHandler(buttonActionX_Tracking.SetState);
                // The Init X buttons on the tracking, joystick and jog tabs mirror the state of
                // the U main control and forward their clicks to its initialize handler, so all
                // three act on U.
                buttonActionX_Tracking.Click += new EventHandler(m_mainU.ButtonInitializeClick.Invoke);
                m_mainU.ButtonStateChanged += new ChangeButtonStateHandler(buttonActionX_Joystick.SetState);
                buttonActionX_Joystick.Click += new EventHandler(m_mainU.ButtonInitializeClick.Invoke);
                m_mainU.ButtonStateChanged += new ChangeButtonStateHandler(buttonActionX_Jogging.SetState);
                buttonActionX_Jogging.Click += new EventHandler(m_mainU.ButtonInitializeClick.Invoke);

                // Initialized State LED
                m_mainU.LedStateChanged += new ChangeLedStateHandler(ledAppletStatusTrackingX.SetLedState);
                // All three status LEDs follow the U main control's LED state.
                m_mainU.LedStateChanged += new ChangeLedStateHandler(ledAppletStatus1_Joystick.SetLedState);
                m_mainU.LedStateChanged += new ChangeLedStateHandler(ledAppletStatus1_Jogging.SetLedState);

                // Initialized Position
                m_ConexDevice.U.PositionChanged += new ChangedPositionHandler(textBoxPositionX.Device_PositionChanged);
                // X boxes follow U and Y boxes follow V whatever the Orientation setting.
                // Orientation only swaps axes inside the tracking, joystick and position-view
                // controls.
                m_ConexDevice.V.PositionChanged += new ChangedPositionHandler(textBoxPositionY.Device_PositionChanged);
                m_ConexDevice.U.PositionChanged += new ChangedPositionHandler(textBoxPositionX_Joystick.Device_PositionChanged);
                m_ConexDevice.V.PositionChanged += new ChangedPositionHandler(textBoxPositionY_Joystick.Device_PositionChanged);
                m_ConexDevice.U.PositionChanged += new ChangedPositionHandler(textBoxPositionX_Jogging.Device_PositionChanged);
                m_ConexDevice.V.PositionChanged += new ChangedPositionHandler(textBoxPositionY_Jogging.Device_PositionChanged);

                // All four list boxes share one manager, so a position memorized on any tab
                // appears on all of them.
                memorizePositionListBox1.MemorizedPositionManager = m_memorizedPositionManager;
                memorizePositionListBox2.MemorizedPositionManager = m_memorizedPositionManager;
                memorizePositionListBox3.MemorizedPositionManager = m_memorizedPositionManager;
                memorizePositionListBox4.MemorizedPositionManager = m_memorizedPositionManager;
                // From here on, every change in the manager is copied into the setup grid's XML
                // and is written out on the next configuration save.
                m_memorizedPositionManager.Changed += new MemorizedPositionManager.PositionsChangedHandler(memorizedPositionManager_Changed);
                m_memorizedPositionManager.ConfigurationString = m_configManager.Config.MemorizedPositionRollingBuffer.Positions;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show("frmMain: " + ex.Message);
            }
        }

        /// <summary>
        /// Configure application for settings
        /// </summary>
        private void ConfigureApplication()
        {
            // Only directory and I/O errors are caught here. They go to the status list and the
            // log, and the rest of the step sequence is skipped.
            try
            {
                // Builds the BSXML Configuration files
                string strApplicationId = m_strAppletName;
                // Reserved file-name characters become underscores. The default name CONEX-AGAP
                // contains none, so the working file becomes Configuration_CONEX-AGAP.xml.
                strApplicationId = strApplicationId.Replace('\\', '_');
                strApplicationId = strApplicationId.Replace('/', '_');
                strApplicationId = strApplicationId.Replace(':', '_');
                strApplicationId = strApplicationId.Replace('*', '_');
                strApplicationId = strApplicationId.Replace('?', '_');
                strApplicationId = strApplicationId.Replace('<', '_');
                strApplicationId = strApplicationId.Replace('>', '_');
                strApplicationId = strApplicationId.Replace('|', '_');

                // The replacement inserts the suffix just before the .xml extension.
                m_configurationXMLFileName = m_configurationXMLFileName.Replace(".xml", string.Format("_{0}.xml", strApplicationId));
                m_configurationXMLPath = m_configurationPath + m_configurationXMLFileName;
                m_configurationXMLFullPath = m_assemblyPath + m_configurationXMLPath;
                // On the first run for this applet name, the template is copied. The per-applet
                // file then exists before the grid and the configuration manager open it.
                if (!File.Exists(m_configurationXMLFullPath))
                {
                    File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                }

                // The setup grid opens the same file that the configuration manager reads, so a
                // grid save followed by ReadXMLConfigurationFile applies the user's edits.
                m_xmlGridsetup = new XmlGrid(m_configurationXMLFullPath);
                ReadXMLConfigurationFile();

                // This resets directions, flags and magnitudes only. The key bindings and steps
                // just read from the configuration are kept.
                InitializeJogMode();

                InitializeLog();

                // The log folder is the configured LogPath appended to the root with a trailing
                // backslash. The level is passed as the integer value of the configured enum.
                Pelrevan.Common.Logging.LogManager.Instance.SetBaseProperty("logFilePath", m_assemblyPath + m_configManager.Config.LoggingConfiguration.LogPath + "\\");
                ConexLog = Pelrevan.Common.Logging.LogManager.Instance.GetLog(Resources.ConexAGAP);
                Pelrevan.Common.Logging.LogManager.Instance.SetBaseProperty(ConexLog, "loggingLevel", ((int)m_configManager.Config.LoggingConfiguration.Level).ToString());
                ConexLog.Info(LogSource, Resources.Load_Config);
                ConexLog.Info(LogSource, Resources.Log_Initialze);
            }
            catch (DirectoryNotFoundException ex)
            {
                InsertTextInStatusListBox(Resources.Error_Path + ex.Message);
                ConexLog.Error(LogSource, Resources.Error_Path + ex.Message);
            }
            catch (IOException ex)
            {
                InsertTextInStatusListBox(Resources.Error_Path + ex.Message);
                ConexLog.Error(LogSource, Resources.Error_Path + ex.Message);
            }
        }

        /// <summary>
        /// Read xmlConfiguration File
        /// </summary>
        private void ReadXMLConfigurationFile()
        {
            // Reloads the whole configuration and pushes it into the device, the controls and the
            // jog tables. It runs at startup and after every save, so each setting here is
            // reapplied each time.
            try
            {
                m_configManager = ConfigurationManager.GetInstance();
                if (m_configManager != null)
                {
                    // The copy check is repeated so that a missing per-applet file is restored
                    // from the template on every reload, not only at startup.
                    if (!File.Exists(m_configurationXMLFullPath))
                    {
                        File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                    }

                    m_configManager.loadConfiguration(m_configurationXMLFullPath);
                    // The device setter is called only when the configured interval differs from
                    // the current one.
                    if (m_ConexDevice.PollingInterval != m_configManager.Config.InstrumentInformation.PollingInterval)
                    {
                        m_ConexDevice.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    }

                    // A value from 0 to 15 (below c_NbDigitsMax = 16) is always applied, 0 included.
                    // An out-of-range value keeps the device's current setting.
                    if (m_configManager.Config.InstrumentInformation.NbDigits >= 0 && m_configManager.Config.InstrumentInformation.NbDigits < c_NbDigitsMax)
                    {
                        m_ConexDevice.NbDigits = m_configManager.Config.InstrumentInformation.NbDigits;
                    }
                    // The buffer depth is set before the positions string is loaded into the
                    // manager.
                    m_memorizedPositionManager.MaxMemorizePosition = m_configManager.Config.MemorizedPositionRollingBuffer.BufferDepth;
                    m_memorizedPositionManager.ConfigurationString = m_configManager.Config.MemorizedPositionRollingBuffer.Positions;

                    // The same mouse configuration is converted separately for the tracking
                    // control and the joystick control.
                    m_trackingControl.LoadMouseConfiguration(m_configManager.ConvertMouseConfiguration(m_configManager.Config.MouseConfiguration));
                    m_joystickControl.LoadMouseConfiguration(m_configManager.ConvertMouseConfiguration(m_configManager.Config.MouseConfiguration));

                    // Each direction flag is true only for Normal. Any other Direction value
                    // passes false.
                    m_trackingControl.SetParameters(
                         m_configManager.Config.TrackingConfiguration.StartedSensibility,
                         m_configManager.Config.TrackingConfiguration.MinimumAmplitudeX,
                         m_configManager.Config.TrackingConfiguration.MinimumAmplitudeY,
                         m_configManager.Config.TrackingConfiguration.MaximumAmplitudeX,
                         m_configManager.Config.TrackingConfiguration.MaximumAmplitudeY,
                         m_configManager.Config.TrackingConfiguration.IncrementalStep,
                         (m_configManager.Config.TrackingConfiguration.XDirection == XSD.Direction.Normal),
                         (m_configManager.Config.TrackingConfiguration.YDirection == XSD.Direction.Normal));

                    m_joystickControl.SetParameters(
                         (m_configManager.Config.TrackingConfiguration.XDirection == XSD.Direction.Normal),
                         (m_configManager.Config.TrackingConfiguration.YDirection == XSD.Direction.Normal));

                    // The position view receives a fixed 1 as its first argument, where tracking
                    // gets StartedSensibility. The remaining limits and directions are the same as
                    // for tracking.
                    m_positionView.SetParameters(
                         1,
                         m_configManager.Config.TrackingConfiguration.MinimumAmplitudeX,
                         m_configManager.Config.TrackingConfiguration.MinimumAmplitudeY,
                         m_configManager.Config.TrackingConfiguration.MaximumAmplitudeX,
                         m_configManager.Config.TrackingConfiguration.MaximumAmplitudeY,
                         m_configManager.Config.TrackingConfiguration.IncrementalStep,
                         (m_configManager.Config.TrackingConfiguration.XDirection == XSD.Direction.Normal),
                         (m_configManager.Config.TrackingConfiguration.YDirection == XSD.Direction.Normal));

                    // Key Jogging Configuration
                    configureKey(out m_keyNegative[c_ndxX], m_configManager.Config.JoggingConfiguration.XKey1);
                    // Key1, Key2 and Key3 of each axis fill the negative, center and positive
                    // bindings in that order.
                    configureKey(out m_keyCenter[c_ndxX], m_configManager.Config.JoggingConfiguration.XKey2);
                    configureKey(out m_keyPositive[c_ndxX], m_configManager.Config.JoggingConfiguration.XKey3);

                    configureKey(out m_keyNegative[c_ndxY], m_configManager.Config.JoggingConfiguration.YKey1);
                    configureKey(out m_keyCenter[c_ndxY], m_configManager.Config.JoggingConfiguration.YKey2);
                    configureKey(out m_keyPositive[c_ndxY], m_configManager.Config.JoggingConfiguration.YKey3);

                    // Acceleration and Decceleration step configuration
                    m_jogAccelerationStep[c_ndxX] = m_configManager.Config.JoggingConfiguration.AccelerationStep;
                    // Both axes share one acceleration step. With a step of 10 and a 200 ms tick,
                    // a jog starting at 1.0 reaches the 100 cap after ten ticks, about two
                    // seconds.
                    m_jogAccelerationStep[c_ndxY] = m_configManager.Config.JoggingConfiguration.AccelerationStep;

                    // Deceleration also uses one configured step for both axes.
                    m_jogDecelerationStep[c_ndxX] = m_configManager.Config.JoggingConfiguration.DeccelerationStep;
                    m_jogDecelerationStep[c_ndxY] = m_configManager.Config.JoggingConfiguration.DeccelerationStep;

                    m_memorizedPositionManager.MaxMemorizePosition = m_configManager.Config.MemorizedPositionRollingBuffer.BufferDepth;
                }
            }
            catch (DirectoryNotFoundException ex)
            {
                InsertTextInStatusListBox(Resources.Error_Path + ex.Message);
                ConexLog.Error(LogSource, Resources.Error_Path + ex.Message);
            }
            catch (IOException ex)
            {
                InsertTextInStatusListBox(Resources.Error_Path + ex.Message);
                ConexLog.Error(LogSource, Resources.Error_Path + ex.Message);
            }
        }

        /// <summary>
        /// Maps labels A to Z one-to-one onto Keys values. Any other label falls back to Keys.A, so
        /// the out parameter is assigned on every path.
        /// </summary>
        private void configureKey(out Keys keyToConfigure, XSD.KeyLabel keyFromConfig)
        {
            switch (keyFromConfig)
            {
                case XSD.KeyLabel.A : { keyToConfigure = Keys.A; } break;
                case XSD.KeyLabel.B : { keyToConfigure = Keys.B; } break;
                case XSD.KeyLabel.C : { keyToConfigure = Keys.C; } break;
                case XSD.KeyLabel.D : { keyToConfigure = Keys.D; } break;
                case XSD.KeyLabel.E : { keyToConfigure = Keys.E; } break;
                case XSD.KeyLabel.F: { keyToConfigure = Keys.F; } break;
                case XSD.KeyLabel.G : { keyToConfigure = Keys.G; } break;
                case XSD.KeyLabel.H : { keyToConfigure = Keys.H; } break;
                case XSD.KeyLabel.I : { keyToConfigure = Keys.I; } break;
                case XSD.KeyLabel.J : { keyToConfigure = Keys.J; } break;
                case XSD.KeyLabel.K : { keyToConfigure = Keys.K; } break;
                case XSD.KeyLabel.L : { keyToConfigure = Keys.L; } break;
                case XSD.KeyLabel.M : { keyToConfigure = Keys.M; } break;
                case XSD.KeyLabel.N : { keyToConfigure = Keys.N; } break;
                case XSD.KeyLabel.O : { keyToConfigure = Keys.O; } break;
                case XSD.KeyLabel.P : { keyToConfigure = Keys.P; } break;
                case XSD.KeyLabel.Q : { keyToConfigure = Keys.Q; } break;
                case XSD.KeyLabel.R : { keyToConfigure = Keys.R; } break;
                case XSD.KeyLabel.S : { keyToConfigure = Keys.S; } break;
                case XSD.KeyLabel.T : { keyToConfigure = Keys.T; } break;
                case XSD.KeyLabel.U : { keyToConfigure = Keys.U; } break;
                case XSD.KeyLabel.V : { keyToConfigure = Keys.V; } break;
                case XSD.KeyLabel.W : { keyToConfigure = Keys.W; } break;
                case XSD.KeyLabel.X : { keyToConfigure = Keys.X; } break;
                case XSD.KeyLabel.Y : { keyToConfigure = Keys.Y; } break;
                case XSD.KeyLabel.Z : { keyToConfigure = Keys.Z; } break;
                default : { keyToConfigure = Keys.A; } break;
            }
        }

        /// <summary>
        /// Disable all controls in forms
        /// </summary>
        private void DisableAllWhenNotCommunicating()
        {
            // Only the Diagnostics send buttons are disabled and Setup is brought to front. The
            // other tabs stay as they are.
            DisableBtnFrmDiagnosticTab();
            tabControl.SelectedTab = tabPageSetUp;
        }

        /// <summary>
        /// Initialize Applet and configuration 
        /// </summary>
        /// <param name="deviceKey"> Device Key</param>
        /// <param name="dev">Device interface</param>
        private Boolean InitApplet(string deviceKey, DeviceInterface dev)
        {
            // Returns the result of InitializeApplet unchanged, while IsOpened decides which
            // message is logged. A closed device reports a registration failure. An open device
            // with a false result is stopped and reports an initialization failure.
            string error;
            Boolean result = dev.InitializeApplet(deviceKey, out error);
            if (!dev.IsOpened)
            {
                ConexLog.Error(LogSource, Resources.Error_Registration_Failure);
                StatusBarText = Resources.Error_Registration_Failure;
            }
            else
            {
                if (result == true)
                {
                    ConexLog.Info(LogSource, Resources.Communication_Initialized);
                    StatusBarText = Resources.Initialized;
                }
                else
                {
                    dev.StopApplet();
                    ConexLog.Error(LogSource, Resources.Communication_Initialization_Fail);
                    StatusBarText = Resources.InitializeFailed;
                }
            }

            return result;
        }

        /// <summary>
        /// Pages are removed only when both flags are false. One axis with a device is enough to
        /// show Tracking and Joystick.
        /// </summary>
        public void UpdateTabVisible(bool isX, bool isY)
        {
            // The Jog page is removed on every call and neither branch below adds it back, so
            // after this method it is absent from the strip.
            if (tabControl.TabPages.Contains(tabPageJog))
                tabControl.TabPages.Remove(tabPageJog);

            // Remove all if no axes selected
            if (isX == false && isY == false)
            {
                if (tabControl.TabPages.Contains(tabPageTracking))
                    tabControl.TabPages.Remove(tabPageTracking);
                if (tabControl.TabPages.Contains(tabPageJoystick))
                    tabControl.TabPages.Remove(tabPageJoystick);

                if (tabControl.TabPages.Contains(tabPageJog))
                    tabControl.TabPages.Remove(tabPageJog);
            }
            else
            {
                // add if missing when one axes is selected
                int pos = 3;

                // Missing pages are inserted from index 3 upward. When both are missing, Tracking
                // lands at 3 and Joystick at 4. When only Joystick is missing, it takes index 3.
                if (tabControl.TabPages.Contains(tabPageTracking) == false)
                {
                    tabControl.TabPages.Insert(pos, tabPageTracking);
                    ++pos;
                }

                if (tabControl.TabPages.Contains(tabPageJoystick) == false)
                {
                    tabControl.TabPages.Insert(pos, tabPageJoystick);
                    ++pos;
                }
            }
        }

        /// <summary>
        /// Start Applet given commandline input
        /// </summary>
        /// <param name="parameterName">Command line parameters names array</param>
        /// <param name="parameterValue">Command line parameters values array</param>
        public override void StartApplet(string[] parameterName, string[] parameterValue)
        {
            // Parameter names are matched by substring for the instrument key and by exact name
            // for Caption.
            bool ret = false;

            List<string> arrayNames = parameterName.ToList();
            List<string> arrayValues = parameterValue.ToList();

            List<string> keys = new List<string>();
            // Values are paired with names by index, so parameterValue must be at least as long as
            // parameterName. Only the first key found is used.
            for (int i = 0; i < arrayNames.Count; ++i)
            {
                if (arrayNames[i].Contains("InstrumentKey"))
                    keys.Add(arrayValues[i]);
            }

            // With a key, the main controls receive the device and the initialization result.
            // Without one, every control and the manager are bound to null so the configuration UI
            // still works.
            if (keys.Count > 0)
            {
                ret = InitApplet(keys[0], m_ConexDevice);
                m_mainU.initializeInterface(c_ndxX, m_ConexDevice, ret);
                m_mainV.initializeInterface(c_ndxY, m_ConexDevice, ret);

                // Binds the tracking, joystick and position views to U and V in the configured
                // orientation. The main controls above always take U for X.
                InitializeWithOrientation();

                m_memorizedPositionManager.initializeInterface(c_ndxX, m_ConexDevice.U);
                m_memorizedPositionManager.initializeInterface(c_ndxY, m_ConexDevice.V);
            }
            else // No instrument Key given, just setup configuration controller
            {
                m_mainU.initializeInterface(c_ndxX, null, false);
                m_mainV.initializeInterface(c_ndxY, null, false);
                m_trackingControl.initializeInterface(c_ndxX, null);
                m_trackingControl.initializeInterface(c_ndxY, null);
                m_joystickControl.initializeInterface(c_ndxX, null);
                m_joystickControl.initializeInterface(c_ndxY, null);
                m_positionView.initializeInterface(c_ndxX, null);
                m_positionView.initializeInterface(c_ndxY, null);

                m_memorizedPositionManager.initializeInterface(c_ndxX, null);
                m_memorizedPositionManager.initializeInterface(c_ndxY, null);
            }

            // Diagnostics buttons and the tab chosen below depend on IsOpened after InitApplet,
            // not on its return value.
            if (!m_ConexDevice.IsOpened)
            {
                DisableAllWhenNotCommunicating();
            }
            else
            {
                EnableBtnFrmDiagnosticTab();
            }

            // Tab visibility depends on whether the main controls ended up holding a device.
            UpdateTabVisible(m_mainU.Device != null, m_mainV.Device != null);

            if (m_ConexDevice.IsOpened)
            {
                tabControl.SelectedTab = tabPageMainX;
            }

            // If Caption is absent, the title is set to a single space.
            if (arrayNames.Contains("Caption"))
            {
                Text = arrayValues[arrayNames.IndexOf("Caption")];
            }
            else
            {
                Text = " ";
            }
        }

        /// <summary>
        /// Called from StartApplet and from SaveXMLConfiguration, so an Orientation change takes
        /// effect on the next save. Errors are only logged, leaving the previous bindings in place.
        /// </summary>
        private void InitializeWithOrientation()
        {
            try
            {
                // With Inverse orientation the V and U axes are swapped on the tracking, joystick and
                // position views. The main tabs and memorized positions keep U as X.
                if (m_configManager.Config.TrackingConfiguration.Orientation == XSD.Orientation.Inverse)
                {
                    m_trackingControl.initializeInterface(c_ndxX, m_ConexDevice.V);
                    m_trackingControl.initializeInterface(c_ndxY, m_ConexDevice.U);
                    m_joystickControl.initializeInterface(c_ndxX, m_ConexDevice.V);
                    m_joystickControl.initializeInterface(c_ndxY, m_ConexDevice.U);
                    m_positionView.initializeInterface(c_ndxX, m_ConexDevice.V);
                    m_positionView.initializeInterface(c_ndxY, m_ConexDevice.U);
                }
                else
                {
                    m_trackingControl.initializeInterface(c_ndxX, m_ConexDevice.U);
                    m_trackingControl.initializeInterface(c_ndxY, m_ConexDevice.V);
                    m_joystickControl.initializeInterface(c_ndxX, m_ConexDevice.U);
                    m_joystickControl.initializeInterface(c_ndxY, m_ConexDevice.V);
                    m_positionView.initializeInterface(c_ndxX, m_ConexDevice.U);
                    m_positionView.initializeInterface(c_ndxY, m_ConexDevice.V);
                }
            }
            catch (Exception ex)
            {
                ConexLog.Error(LogSource, Resources.Error_Config_File + ex.Message);
            }
        }

        #region Form Event Handlers

        /// <summary>
        /// Applet Load Event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConexAGAPApplet_Load(object sender, EventArgs e)
        {
            // The grid needs m_xmlGridsetup from ConfigureApplication, and the About page needs
            // m_configManager.
            FillSetupController();
            FillAboutDataGrid();

            // Takes the first AssemblyDescriptionAttribute of this assembly for the About header.
            textBoxAboutHeader.Text = ((AssemblyDescriptionAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
            // Setup is shown by default. Main Theta X replaces it, and polling starts, only when
            // the device is open.
            tabControl.SelectedTab = tabPageSetUp;
            if (m_ConexDevice != null && m_ConexDevice.IsOpened)
            {
                tabControl.SelectedTab = tabPageMainX;
            }

            if (m_ConexDevice != null && m_ConexDevice.IsOpened)
            {
                m_ConexDevice.StartPolling();
            }

            // All important stuff is done
            m_isLoaded = true;

            // Visibility is recomputed after loading, using the same device test as StartApplet.
            UpdateTabVisible(m_mainU.Device != null, m_mainV.Device != null);
        }

        private void ConexAGAPApplet_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Polling stops before the configuration is saved. Any exception is swallowed so that
            // a failed save never blocks closing.
            try
            {
                if (m_ConexDevice != null)
                {
                    m_ConexDevice.StopPolling();
                }
                SaveXMLConfiguration();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The applet is stopped only after the window has closed, and errors are ignored.
        /// </summary>
        private void ConexAGAPApplet_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (m_ConexDevice != null)
                {
                    m_ConexDevice.StopApplet();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Setup Tab
        /// <summary>
        /// Fills the setup tab xmlgridsetupcontroller
        /// </summary>
        private void FillSetupController()
        {
            // The grid fills the setup panel. Only an ArgumentException is caught and logged.
            try
            {
                m_xmlGridsetup.Dock = DockStyle.Fill;
                panelSetUp.Controls.Add(m_xmlGridsetup);
            }
            catch (ArgumentException ex)
            {
                ConexLog.Error(LogSource, Resources.Error_Config_File + ex.Message);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonSetupSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSetupSave_Click(object sender, EventArgs e)
        {
            // The About page is refreshed after saving because its supported-models row comes from
            // the reloaded configuration.
            SaveXMLConfiguration();
            FillAboutDataGrid();
        }

        /// <summary>
        /// The grid writes the file first, then the file is reread so key bindings, limits and jog
        /// steps take the saved values. Then the log level and orientation are reapplied. This runs
        /// from the Save button and from FormClosing.
        /// </summary>
        private void SaveXMLConfiguration()
        {
            m_xmlGridsetup.BtnSave_Click();
            ReadXMLConfigurationFile();
            Pelrevan.Common.Logging.LogManager.Instance.SetBaseProperty(ConexLog, "loggingLevel", ((int)m_configManager.Config.LoggingConfiguration.Level).ToString());
            StatusBarText = Resources.Config_Save;
            ConexLog.Info(LogSource, Resources.Config_Save + Resources.Load_Config);
            InitializeWithOrientation();
        }
        #endregion

        #region Tab Activities
        /// <summary>
        /// Each selection sets polling and jog state for the newly shown page. Exceptions are only
        /// logged.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                // Polling is halted while Diagnostics is shown.
                if (e.TabPage == tabPageDiagnostics)
                {
                    if (m_ConexDevice != null)
                    {
                        m_ConexDevice.StopPolling();
                    }
                }
                else
                {
                    // For any other tab with an open device, jog motion is stopped unless Joystick
                    // is selected. Controller state and limits are then refreshed and polling
                    // restarts, so leaving Diagnostics always resumes polling.
                    if (m_ConexDevice != null && m_ConexDevice.IsOpened)
                    {

                        // Check motor state and stop the motor when out of joystick mode
                        if (e.TabPage != tabPageJoystick && m_ConexDevice.IsJogging())
                        {
                            m_ConexDevice.StopMotion();
                        }

                        m_ConexDevice.UpdateControllerState();
                        m_ConexDevice.UpdateLimits();
                        m_ConexDevice.StartPolling();
                    }
                }

                // The jog thread starts only for the Jog tab with an open device. Any other
                // selection, including Jog with a closed device, stops jog mode and disconnects
                // the gamepad. Each new Jog selection starts a fresh thread.
                if (e.TabPage == tabPageJog && m_ConexDevice.IsOpened)
                    StartJogMode();
                else
                    StopJogMode();
            }
            catch (System.Exception ex)
            {
                ConexLog.Error(LogSource, "Exception occured when update limits and start polling. Message = " + ex.Message);
            }
        }
        #endregion

        #region Diagnostics tab
        /// <summary>
        /// Handles the TextChanged event of the textBoxCommand control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void textBoxCommand_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text disables Send. Non-blank text enables it only when the device
            // is open and otherwise leaves its state unchanged.
            if (textBoxCommand.Text.Trim() == string.Empty)
            {
                buttonSend.Enabled = false;
            }
            else
            {
                if (m_ConexDevice.IsOpened)
                {
                    buttonSend.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonClear control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            listBoxCommandHistory.Items.Clear();
            textBoxCommand.Text = string.Empty;
            richTextBoxResponse.Text = string.Empty;
        }

        /// <summary>
        /// Handles the Click event of the buttonSend control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSend_Click(object sender, EventArgs e)
        {
            Send(m_ConexDevice);
        }

        /// <summary>
        /// Send a command and receive response 
        /// </summary>
        /// <param name="dev">Device interface to send command</param>
        private void Send(DeviceInterface dev)
        {
            // The history entry has the form ShortName:command, which listBoxCommandHistory_Click
            // later splits at the first colon. The command box is cleared even when the device is
            // closed.
            try
            {
                string response = string.Empty;
                if (dev.IsOpened)
                {
                    // The integer return is passed to DisplayResponse, which treats 0 as success
                    // and any other value as an error.
                    int successResp = dev.WriteCommand(textBoxCommand.Text, ref response);
                    DisplayResponse(dev.ShortName, textBoxCommand.Text, response, successResp);
                    InsertTextInCommandHistoryListBox(dev.ShortName + ":" + textBoxCommand.Text.Trim());
                }
                textBoxCommand.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ConexLog.Error(LogSource, "Exception occured when sending command to instrument. Message = " + ex.Message);
            }
        }

        /// <summary>
        /// Handles the Click event of the buttonSendFileCmdsX control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSendFileCmdsX_Click(object sender, EventArgs e)
        {
            // The single file button on Diagnostics sends its script to the U main control's
            // device.
            buttonSendFileCmds(m_mainU);
        }

        /// <summary>
        /// Handles the Click event of the buttonSendFileCmdsY control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonSendFileCmdsY_Click(object sender, EventArgs e)
        {
            // Runs the same script path for the V main control's device.
            buttonSendFileCmds(m_mainV);
        }

        /// <summary>
        /// The Diagnostics buttons stay disabled through the dialog and the whole script.
        /// EnableBtnFrmDiagnosticTab then recomputes them from IsOpened and the command text.
        /// </summary>
        private void buttonSendFileCmds(MainControl mainControl)
        {
            DisableBtnFrmDiagnosticTab();
            // Scripts are looked up in the Scripts1 folder under the root.
            string appPath = System.IO.Directory.GetParent(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
            appPath += "\\Scripts1\\";
            openFileDialogSendFileCmd.InitialDirectory = appPath;
            openFileDialogSendFileCmd.Filter = "txt files (*.txt)|*.txt";
            DialogResult ret = openFileDialogSendFileCmd.ShowDialog();
            if (ret == DialogResult.OK)
            {
                ReadCommandFile(openFileDialogSendFileCmd.FileName, mainControl.Device);
                textBoxCommand.Text = string.Empty;
            }
            // The status is set whether the dialog was accepted or cancelled.
            mainControl.StatusVal = Resources.Communicating;
            EnableBtnFrmDiagnosticTab();
        }

        /// <summary>
        /// Read Command File, and execute each command
        /// </summary>
        /// <param name="file">Command File path</param>
        /// <param name="dev">Device interface to send command</param>
        private void ReadCommandFile(string file, DeviceInterface dev)
        {
            // Each line is sent unchanged, and its response is shown and logged before the next
            // line is read.
            string line = "";
            StreamReader tr = null;
            try
            {
                tr = new StreamReader(file);
                InsertTextInStatusListBox(Resources.Reading_Command_File);
                ConexLog.Info(LogSource, Resources.Reading_Command_File);
                while (!tr.EndOfStream)
                {
                    line = tr.ReadLine();
                    string response = "";
                    int successResp = dev.WriteCommand(line, ref response);

                    ConexLog.Info(LogSource, Resources.Executing_Command + line);
                    DisplayResponse(dev.ShortName, line, response, successResp);
                    // The delay applies only between lines, so five lines with a 100 ms delay add
                    // 400 ms of sleeps. DoEvents lets the window repaint and handle input during
                    // the loop.
                    if (tr.EndOfStream == false)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(m_configManager.Config.Diagnostics.Delay);
                    }
                }
                tr.Close();
            }
            catch (FileNotFoundException ex)
            {
                ConexLog.Error(LogSource, Resources.Error_FileOpen + ex.Message);
            }
            catch (IOException ex)
            {
                ConexLog.Error(LogSource, Resources.Error_FileOpen + ex.Message);
            }
            finally
            {
                // Closing in finally also covers the error paths.
                if (tr != null)
                    tr.Close();
            }
        }

        /// <summary>
        /// Disables the BTN frm diagnostic tab.
        /// </summary>
        private void DisableBtnFrmDiagnosticTab()
        {
            buttonSend.Enabled = false;
            buttonSendFileCmdsX.Enabled = false;
        }

        /// <summary>
        /// Enables the BTN frm diagnostic tab.
        /// </summary>
        private void EnableBtnFrmDiagnosticTab()
        {
            // Send needs an open device and non-blank text. The file button needs only an open
            // device.
            buttonSend.Enabled = m_ConexDevice.IsOpened && (textBoxCommand.Text.Trim() != string.Empty);
            buttonSendFileCmdsX.Enabled = m_ConexDevice.IsOpened;
        }

        /// <summary>
        /// Display response Send and receive on Diagnostic tab   
        /// </summary>
        /// <param name="devShortName">Device Short name</param>
        /// <param name="command">Command Sent</param>
        /// <param name="response">Response from on-board controller</param>
        /// <param name="successResp">error number</param>
        private void DisplayResponse(string devShortName, string command, string response, int successResp)
        {
            // Display send
            richTextBoxResponse.SelectionColor = System.Drawing.Color.Blue;
            // SelectionColor is set before AppendText so the appended text takes that color. Sent
            // lines are blue as name>>command, and responses are green on success or red on error
            // as name<<response.
            richTextBoxResponse.AppendText(string.Format("{0}>>{1}\r\n", devShortName, command));

            if (successResp == 0)
            {
                // A successful empty response echoes the command with the Send_Command text,
                // followed by a blank line.
                if (response != "")
                {
                    // Display Response
                    richTextBoxResponse.SelectionColor = System.Drawing.Color.Green;
                    richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
                    ConexLog.Info(LogSource, Resources.Command_Response + response);
                    StatusBarText = Resources.Command_Execution_Sucessful;
                }
                else
                {
                    // Display Response
                    richTextBoxResponse.SelectionColor = System.Drawing.Color.Green;
                    richTextBoxResponse.AppendText(string.Format("{0}<<{1} {2}\r\n", devShortName, command, Resources.Send_Command));
                    richTextBoxResponse.AppendText("\r\n");
                    ConexLog.Info(LogSource, command + " " + Resources.Send_Command);
                    StatusBarText = Resources.Send_Command;
                }
            }
            else
            {
                // Display Response
                richTextBoxResponse.SelectionColor = System.Drawing.Color.Red;
                richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
                richTextBoxResponse.AppendText("\r\n");
                // The reflected method name, DisplayResponse, prefixes both the log entry and the
                // status bar text.
                ConexLog.Info(LogSource, MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution + response);
                StatusBarText = MethodBase.GetCurrentMethod().Name + " " + Resources.Error_InCommandExecution;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the richTextBoxResponse control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void richTextBoxResponse_TextChanged(object sender, EventArgs e)
        {
            // Moving the caret to the end and scrolling keeps the newest response visible after
            // each append.
            richTextBoxResponse.SelectionStart = richTextBoxResponse.Text.Length;
            richTextBoxResponse.ScrollToCaret();
        }

        /// <summary>
        /// add text in Command History ListBox
        /// </summary>
        /// <param name="command">Send command</param>
        private void InsertTextInCommandHistoryListBox(string command)
        {
            // Setting TopIndex to the last item scrolls the list to the newest command.
            if (command != string.Empty)
            {
                listBoxCommandHistory.Items.Add(command);
                listBoxCommandHistory.TopIndex = listBoxCommandHistory.Items.Count - 1;
            }
        }

        /// <summary>
        /// Handles the Click event of the listBoxCommandHistory control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void listBoxCommandHistory_Click(object sender, EventArgs e)
        {
            // Everything up to and including the first colon is dropped, so dev:ABC gives ABC. An
            // entry without a colon has IndexOf -1 and is used whole.
            if (listBoxCommandHistory.SelectedItem != null)
            {
                string historyEntry = listBoxCommandHistory.SelectedItem.ToString();
                textBoxCommand.Text = historyEntry.Substring(1 + historyEntry.IndexOf(':'));
            }
        }
        #endregion

        #region About tab logic
        /// <summary>
        /// Fills the GUI Version and latest APIs versions
        /// </summary>
        private void FillAboutDataGrid()
        {
            // Rebuilds the list from scratch on each call, going through a DataTable of Property
            // and Value rows. Blank rows separate the instrument and assembly groups. Only
            // ArgumentNullException is caught.
            try
            {
                listViewAbout.Items.Clear();
                Assembly ExecutingAssembly = GetType().Assembly;
                string strAsVer = ExecutingAssembly.GetName().Version.ToString();
                string strAsCopyright = ((AssemblyCopyrightAttribute)ExecutingAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
                string strAsTitle = ((AssemblyTitleAttribute)ExecutingAssembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
                string strFileVersion = ((System.Reflection.AssemblyFileVersionAttribute)ExecutingAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false)[0]).Version;

                // Refreshes the assembly arrays and count before they are read below.
                GetAssembliesFromBinFolder();

                listViewAbout.View = View.Details;
                listViewAbout.GridLines = true;
                System.Data.DataTable table = new System.Data.DataTable();

                table.Columns.Add("Property");
                table.Columns.Add("Value");
                table.Rows.Add(Resources.Assembly, strAsTitle);
                table.Rows.Add(Resources.AssemblyVersion, strAsVer);
                table.Rows.Add(Resources.FileVersion, strFileVersion);
                table.Rows.Add(Resources.Copyright, strAsCopyright);
                // The supported-models row is read from the current configuration, so it changes
                // after a save.
                table.Rows.Add(Resources.Supported_Models, m_configManager.Config.Models.InstrumentInfo.InstrumentType);

                // Instrument version
                if (m_ConexDevice != null && m_ConexDevice.IsOpened)
                {
                    table.Rows.Add(new object[] { "", "" });
                    string contrVer = m_ConexDevice.ControllerVersion;
                    // The controller version row is left out when the version is empty.
                    if (contrVer != String.Empty)
                    {
                        table.Rows.Add(new object[] { Resources.Controller_Version, contrVer.Trim() });
                    }
                    table.Rows.Add(new object[] { Resources.Instrument_Key, m_ConexDevice.InstrumentKey.Trim() });
                }

                if (m_nbAssemblies > 0)
                {
                    table.Rows.Add(new object[] { "", "" });

                    // The loop stops at the array capacity even when more DLLs were counted.
                    for (int assem = 0; assem < m_nbAssemblies && assem < nbMaxAssemblies; assem++)
                    {
                        table.Rows.Add(new object[] { m_strAssName[assem], m_strAssVers[assem] });
                    }
                }

                foreach (DataRow row in table.Rows)
                {
                    // Each row's cells are converted to strings and become the item text and
                    // subitem in column order.
                    var items = Array.ConvertAll(row.ItemArray, x => x.ToString());
                    listViewAbout.Items.Add(new ListViewItem(items));
                }
            }
            catch (ArgumentNullException ex)
            {
                ConexLog.Error(LogSource, "FillAboutDataGrid exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The count is reset first, so a missing Bin folder yields no assembly rows.
        /// m_nbAssemblies counts every DLL found, but only the first 20 are recorded: 25 DLLs give
        /// a count of 25 and 20 listed rows. Reflection-only loading reads names and versions
        /// without running the code. Any failure shows a message box, and entries already stored
        /// remain.
        /// </summary>
        private void GetAssembliesFromBinFolder()
        {
            try
            {
                m_nbAssemblies = 0;
                string binFolderStr = System.IO.Directory.GetParent(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName + "\\Bin";
                DirectoryInfo binFolder = new DirectoryInfo(binFolderStr);

                if (binFolder.Exists)
                {
                    FileSystemInfo[] files = binFolder.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
                    m_nbAssemblies = files.Length;
                    if (m_nbAssemblies > 0)
                    {
                        for (int assem = 0; assem < m_nbAssemblies && assem < nbMaxAssemblies; assem++)
                        {
                            Assembly assemblyFromFile = Assembly.ReflectionOnlyLoadFrom(binFolderStr + "\\" + files[assem].Name);
                            AssemblyName assemblyName = assemblyFromFile.GetName();
                            Version versionNumber = assemblyName.Version;

                            m_strAssName[assem] = assemblyName.Name;
                            m_strAssVers[assem] = versionNumber.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("GetAssembliesFromBinFolder exception: " + ex.Message);
            }
        }
        #endregion

        #region Messaging and calling mechanism
        /// <summary>
        /// Call this method to retrive the translation specified agains resource key
        /// </summary>
        /// <param name="text">Resource key string</param>
        /// <returns>Translated string</returns>
        /// \ingroup ConexAGAPAppletMethods
        public override string GetString(string text)
        {
            // Looks up the key in Resources using Resources.Culture. ResourceManager.GetString
            // returns null for a key it does not have.
            return Resources.ResourceManager.GetString(text, Resources.Culture);
        }



        /// <summary>
        /// Sets the Applet Active tab.
        /// </summary>
        /// <param name="appletTab">The applet tab.</param>
        public override void SetAppletActiveTab(string appletTab)
        {
            // Substring checks run in a fixed order and the first match wins. The Y page is
            // matched against its own tab text, Main Theta Y. Anything unmatched selects About, so
            // Tracking, Joystick and Jog cannot be chosen here.
            if (appletTab.Contains(Resources.MainX))
                tabControl.SelectTab(tabPageMainX);
            else if (appletTab.Contains(tabPageMainY.Text))
                tabControl.SelectTab(tabPageMainY);
            else if (appletTab.Contains(Resources.Setup))
                tabControl.SelectTab(tabPageSetUp);
            else if (appletTab.Contains(Resources.Diagnostics))
                tabControl.SelectTab(tabPageDiagnostics);
            else
                tabControl.SelectTab(tabPageAbout);
        }
        #endregion

        #region Memorize Position
        /// <summary>
        /// Raised by both main controls and by the tracking and joystick controls. U is stored
        /// under the X index and V under the Y index whatever the orientation. With no device the
        /// dictionary stays empty.
        /// </summary>
        private void OnMemorizeCurrentPosition()
        {
            Dictionary<int, double> targetPositions = new Dictionary<int, double>();
            if (m_ConexDevice != null)
            {
                targetPositions.Add(c_ndxX, m_ConexDevice.U.CurrentPosition);
                targetPositions.Add(c_ndxY, m_ConexDevice.V.CurrentPosition);
            }
            MemorizedPositionManager.MemorizePosition mp = m_memorizedPositionManager.AddPosition(targetPositions);
            InsertTextInStatusListBox(String.Format("{0} ({1}) {2}", mp.Name, mp.PointStr, Resources.Position_Save));
        }

        private void memorizedPositionManager_Changed()
        {
            // Copies the manager's configuration string into the Positions attribute of the
            // MemorizedPositionRollingBuffer node. It reaches the file only when the grid is
            // saved, on Save or on close.
            XmlGridNode rootNode = m_xmlGridsetup.XmlGridDocument.RootNode;
            rootNode.XmlNode["MemorizedPositionRollingBuffer"].Attributes["Positions"].Value = m_memorizedPositionManager.ConfigurationString;
        }
        #endregion

        #region Jogging
        /// <summary>
        /// Clears directions, flags and magnitudes for both axes. Start flags and key bindings are
        /// not touched.
        /// </summary>
        private void InitializeJogMode()
        {
            m_isJogMode = false;

            for (int axis = 0; axis < c_nbAxes; ++axis)
            {
                ResetJogMode(axis);
                m_currentJogValue[axis] = 0;
            }
        }

        /// <summary>
        /// Clears only the direction and the ramp flags, leaving m_jogStartMotion and
        /// m_currentJogValue. On the next tick, an axis with no pending start falls into the
        /// no-motion branch of JoggingOnAxis, which zeroes the magnitude and sends 0.
        /// </summary>
        private void ResetJogMode(int axis)
        {
            m_jogMotionDirection[axis] = JOG_NO_MOTION;
            m_jogAccelerationFlag[axis] = false;
            m_jogDecelerationFlag[axis] = false;
        }

        /// <summary>
        /// Called from tabControl_Selected when Jog is shown with an open device. Both axes start
        /// idle.
        /// </summary>
        public void StartJogMode()
        {
            ResetJogMode(c_ndxX);
            ResetJogMode(c_ndxY);

            // A new background thread is created every time the Jog tab is selected. IsBackground
            // keeps it from holding the process open on exit. The flag is set here, not in the
            // thread, so a StopJogMode that comes before the thread runs still ends it.
            m_isJogMode = true;
            m_threadJogging = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(JogThread));
            if (m_threadJogging != null)
            {
                m_threadJogging.IsBackground = true;
                m_threadJogging.Start();
            }
        }

        /// <summary>
        /// The gamepad is disconnected first, and only comboBoxGamepad_SelectedIndexChanged
        /// reconnects it. Motion already under way is stopped separately by
        /// tabControl_SelectedIndexChanged, which calls StopMotion for any tab other than Joystick
        /// while the device reports jogging.
        /// </summary>
        public void StopJogMode()
        {
            stopGamePad();

            ResetJogMode(c_ndxX);
            ResetJogMode(c_ndxY);

            m_isJogMode = false;
        }

        private void JogThread(object obj)
        {
            // The loop runs until StopJogMode clears m_isJogMode or a newer jog thread replaces
            // this one. It then exits after at most one m_JogTempo sleep.
            while (m_isJogMode && m_threadJogging == System.Threading.Thread.CurrentThread)
            {
                // JoggingOnAxis swallows its own exceptions, so a device error does not end this
                // loop.
                Jogging();
                System.Threading.Thread.Sleep(m_JogTempo);
            }
        }

        /// <summary>
        /// Gamepad input is turned into flags first so that this tick uses the newest state. Then X
        /// and Y are driven in that order.
        /// </summary>
        private void Jogging()
        {
            UpdateJogFromGamepad(m_gamepadState);

            JoggingOnAxis(c_ndxX);
            JoggingOnAxis(c_ndxY);
        }

        /// <summary>
        /// Exactly one branch runs per axis per tick, in the priority start, accelerate,
        /// decelerate, idle. An axis moving with no ramp flag set sends nothing and keeps its last
        /// speed.
        /// </summary>
        private void JoggingOnAxis(int axis)
        {
            try
            {
                if (m_ConexDevice != null && m_ConexDevice.IsOpened)
                {
                    // Starts with U; the switch picks V for the Y index.
                    AxisInterface dev = m_ConexDevice.U;
                    switch (axis)
                    {
                        case c_ndxX: dev = m_ConexDevice.U; break;
                        case c_ndxY: dev = m_ConexDevice.V; break;
                    }

                    // The start flag is consumed whether or not motion begins. Motion starts at
                    // magnitude 1.0 only if the controller is ready or already jogging; otherwise
                    // nothing is sent and the axis keeps its direction.
                    if (m_jogStartMotion[axis])
                    {
                        m_jogStartMotion[axis] = false;

                        m_ConexDevice.GetControllerStatus();
                        if (m_ConexDevice.IsReady() || m_ConexDevice.IsJogging())
                        {
                            m_currentJogValue[axis] = 1.0;
                            dev.MoveJogging(m_currentJogValue[axis] * m_jogMotionDirection[axis]);
                        }
                    }
                    else if (m_jogAccelerationFlag[axis])
                    {
                        // With a step of 10, a magnitude of 95 becomes 105, is capped to 100, and
                        // 100 times the direction is sent. A negative step that gives a value
                        // below zero fails the range check and leaves the magnitude as it was.
                        double newJogValue = m_currentJogValue[axis] + m_jogAccelerationStep[axis];

                        if (newJogValue > 100.0)
                            newJogValue = 100.0;

                        if (newJogValue >= 0.0 && newJogValue <= 100.0)
                        {
                            m_currentJogValue[axis] = newJogValue;
                            dev.MoveJogging(m_currentJogValue[axis] * m_jogMotionDirection[axis]);
                        }
                    }
                    else if (m_jogDecelerationFlag[axis])
                    {
                        // With a step of 10, a magnitude of 5 becomes -5, is floored to 0, and 0
                        // is sent. The axis keeps its direction, so a later acceleration ramps up
                        // again from 0.
                        double newJogValue = m_currentJogValue[axis] - m_jogDecelerationStep[axis];

                        if (newJogValue < 0.0)
                            newJogValue = 0.0;

                        if (newJogValue >= 0.0 && newJogValue <= 100.0)
                        {
                            m_currentJogValue[axis] = newJogValue;
                            dev.MoveJogging(m_currentJogValue[axis] * m_jogMotionDirection[axis]);
                        }
                    }
                    else if (m_jogMotionDirection[axis] == JOG_NO_MOTION)
                    {
                        // An idle axis is sent a zero speed on every tick while jog mode runs.
                        m_currentJogValue[axis] = 0.0;
                        dev.MoveJogging(m_currentJogValue[axis]);
                    }
                }
            }
            catch
            {
            }
        }

        #region Gamepad or Keyboard
        /// <summary>
        /// Whenever the keyboard does not own jogging, the gamepad takes it on each tick. All of
        /// its flags are then recomputed from the snapshot, so holding a button keeps ramping and
        /// releasing it stops the ramp on the next tick.
        /// </summary>
        private void UpdateJogFromGamepad(Pelrevan.CONEXAGAP.AppletFormInterface.IGamePad.stGamepadState gamepadState)
        {
            if (m_bKeyboardInUse == false)
                m_bGamepadInUse = true;
            else
                m_bGamepadInUse = false;

            if (m_bGamepadInUse)
            {
                // Cross Top and Bottom drive Y, and Right and Left drive X. The start flag is set
                // only when the pressed direction differs from the current one, so a held button
                // starts motion once.
                const int ndxX = 0;
                const int ndxY = 1;

                /* Cross */
                if (gamepadState.Cross.Top && m_jogMotionDirection[ndxY] != JOG_POSITIVE_DIRECTION)
                {
                    m_jogMotionDirection[ndxY] = JOG_POSITIVE_DIRECTION;
                    m_jogStartMotion[ndxY] = true;
                }

                if (gamepadState.Cross.Bottom && m_jogMotionDirection[ndxY] != JOG_NEGATIVE_DIRECTION)
                {
                    m_jogMotionDirection[ndxY] = JOG_NEGATIVE_DIRECTION;
                    m_jogStartMotion[ndxY] = true;
                }

                // With neither vertical pad pressed, Y goes idle on this same tick.
                if (gamepadState.Cross.Top == false && gamepadState.Cross.Bottom == false)
                {
                    ResetJogMode(ndxY);
                }

                if (gamepadState.Cross.Right && m_jogMotionDirection[ndxX] != JOG_POSITIVE_DIRECTION)
                {
                    m_jogMotionDirection[ndxX] = JOG_POSITIVE_DIRECTION;
                    m_jogStartMotion[ndxX] = true;
                }

                if (gamepadState.Cross.Left && m_jogMotionDirection[ndxX] != JOG_NEGATIVE_DIRECTION)
                {
                    m_jogMotionDirection[ndxX] = JOG_NEGATIVE_DIRECTION;
                    m_jogStartMotion[ndxX] = true;
                }

                if (gamepadState.Cross.Right == false && gamepadState.Cross.Left == false)
                {
                    ResetJogMode(ndxX);
                }

                // Ramp flags are cleared first. B accelerates X and the Y button accelerates Y,
                // while the X button decelerates X and A decelerates Y, each only while that axis
                // is moving.
                m_jogAccelerationFlag[ndxX] = false;
                m_jogAccelerationFlag[ndxY] = false;
                if (gamepadState.B && (m_jogMotionDirection[ndxX] != JOG_NO_MOTION))
                {
                    m_jogAccelerationFlag[ndxX] = true;
                }
                if (gamepadState.Y && (m_jogMotionDirection[ndxY] != JOG_NO_MOTION))
                {
                    m_jogAccelerationFlag[ndxY] = true;
                }

                m_jogDecelerationFlag[ndxX] = false;
                m_jogDecelerationFlag[ndxY] = false;
                if (gamepadState.A && (m_jogMotionDirection[ndxY] != JOG_NO_MOTION))
                {
                    m_jogDecelerationFlag[ndxY] = true;
                }
                if (gamepadState.X && (m_jogMotionDirection[ndxX] != JOG_NO_MOTION))
                {
                    m_jogDecelerationFlag[ndxX] = true;
                }

                // Ownership is released once both axes are idle, so the keyboard can take over.
                if (m_jogMotionDirection[ndxX] == JOG_NO_MOTION && m_jogMotionDirection[ndxY] == JOG_NO_MOTION)
                    m_bGamepadInUse = false;
            }
        }

        /// <summary>
        /// Key events arrive through tabControl, so they act only while it has focus and Jog is
        /// selected. The keyboard claims ownership only when the gamepad does not hold it.
        /// </summary>
        private void tabControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_bGamepadInUse == false)
                m_bKeyboardInUse = true;
            else
                m_bKeyboardInUse = false;

            if (m_bKeyboardInUse && tabControl.SelectedTab == tabPageJog)
            {
                keyDOWN(c_ndxX, e);
                keyDOWN(c_ndxY, e);

                if (m_jogMotionDirection[c_ndxX] == JOG_NO_MOTION && m_jogMotionDirection[c_ndxY] == JOG_NO_MOTION)
                    m_bKeyboardInUse = false;
            }
        }

        private void tabControl_KeyUp(object sender, KeyEventArgs e)
        {
            // Key release is handled no matter who owns jogging, so releasing a key always clears
            // its flags. Once both axes are idle the keyboard gives up ownership, so the gamepad
            // can take over on its next tick.
            if (tabControl.SelectedTab == tabPageJog)
            {
                keyUP(c_ndxX, e);
                keyUP(c_ndxY, e);

                if (m_jogMotionDirection[c_ndxX] == JOG_NO_MOTION && m_jogMotionDirection[c_ndxY] == JOG_NO_MOTION)
                    m_bKeyboardInUse = false;
            }
        }

        /// <summary>
        /// From idle, the negative or positive key starts motion in that direction. While moving,
        /// the opposite key selects deceleration and the center key selects acceleration. Pressing
        /// the current direction key again, for example on auto-repeat, changes nothing.
        /// </summary>
        private void keyDOWN(int axis, KeyEventArgs e)
        {
            switch (m_jogMotionDirection[axis])
            {
                case JOG_NO_MOTION:
                    {
                        if (e.KeyCode == m_keyNegative[axis])
                        {
                            m_jogMotionDirection[axis] = JOG_NEGATIVE_DIRECTION;
                            m_jogStartMotion[axis] = true;
                        }
                        else if (e.KeyCode == m_keyPositive[axis])
                        {
                            m_jogMotionDirection[axis] = JOG_POSITIVE_DIRECTION;
                            m_jogStartMotion[axis] = true;
                        }
                    }
                    break;

                case JOG_POSITIVE_DIRECTION:
                    {
                        if (e.KeyCode == m_keyNegative[axis])
                        {
                            m_jogDecelerationFlag[axis] = true;
                            m_jogAccelerationFlag[axis] = false;
                        }
                        else if (e.KeyCode == m_keyCenter[axis])
                        {
                            m_jogAccelerationFlag[axis] = true;
                            m_jogDecelerationFlag[axis] = false;
                        }
                    }
                    break;

                case JOG_NEGATIVE_DIRECTION:
                    {
                        if (e.KeyCode == m_keyPositive[axis])
                        {
                            m_jogDecelerationFlag[axis] = true;
                            m_jogAccelerationFlag[axis] = false;
                        }
                        else if (e.KeyCode == m_keyCenter[axis])
                        {
                            m_jogAccelerationFlag[axis] = true;
                            m_jogDecelerationFlag[axis] = false;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Releasing the current direction key idles the axis, and releasing the other keys clears
        /// their ramp flag. With the positive and center keys held the axis accelerates; releasing
        /// center holds its speed, and releasing the positive key idles it so the next tick sends
        /// 0.
        /// </summary>
        private void keyUP(int axis, KeyEventArgs e)
        {
            switch (m_jogMotionDirection[axis])
            {
                case JOG_POSITIVE_DIRECTION:
                    {
                        if (e.KeyCode == m_keyPositive[axis])
                        {
                            ResetJogMode(axis);
                        }
                        else if (e.KeyCode == m_keyNegative[axis])
                        {
                            m_jogDecelerationFlag[axis] = false;
                        }
                        else if (e.KeyCode == m_keyCenter[axis])
                        {
                            m_jogAccelerationFlag[axis] = false;
                        }
                    }
                    break;

                case JOG_NEGATIVE_DIRECTION:
                    {
                        if (e.KeyCode == m_keyNegative[axis])
                        {
                            ResetJogMode(axis);
                        }
                        else if (e.KeyCode == m_keyPositive[axis])
                        {
                            m_jogDecelerationFlag[axis] = false;
                        }
                        else if (e.KeyCode == m_keyCenter[axis])
                        {
                            m_jogAccelerationFlag[axis] = false;
                        }
                    }
                    break;

                case JOG_NO_MOTION:
                    {
                        /* nothing special to do */
                    }
                    break;
            }
        }
        #endregion
        #endregion

        #region Game Pad
        /// <summary>
        /// Only stores the snapshot. The jog thread reads it on its next tick.
        /// </summary>
        private void m_Gamepad_StateChanged(AppletFormInterface.IGamePad.stGamepadState gamepadState)
        {
            try
            {
                m_gamepadState = gamepadState;
            }
            catch (Exception ex)
            {
                Console.WriteLine("m_Gamepad_StateChanged exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Stores the raw value bytes most recently reported by the gamepad.
        /// </summary>
        private void m_Gamepad_ValueChanged(byte[] gamepadValue)
        {
            try
            {
                m_gamepadValue = gamepadValue;
            }
            catch (Exception ex)
            {
                Console.WriteLine("m_Gamepad_ValueChanged exception: " + ex.Message);
            }
        }

        /// <summary>
        /// The list is replaced by the HID enumeration result. The combo is rebuilt with None
        /// first, so its index 0 never names a device.
        /// </summary>
        private void DiscoverGamepadList()
        {
            try
            {
                m_gamepadList.Clear();
                if (m_myGamepad != null)
                {
                    m_gamepadList = m_myGamepad.GetHIDDeviceList();

                    // Update comboBox
                    comboBoxGamepad.Items.Clear();
                    comboBoxGamepad.Items.Add("None");
                    foreach (string strGamepadName in m_gamepadList)
                    {
                        comboBoxGamepad.Items.Add(strGamepadName);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("DiscoverGamepadList => " + ex.Message);
            }
        }

        /// <summary>
        /// Any current gamepad is disconnected before parsing. The identifier starts 6 characters
        /// after each four-character tag and ends one character before the next marker. For an
        /// entry laid out as VID:..1234 PID:..5678 - GEN, VID at 0 gives start 6 and length 11-1-6
        /// = 4, so the VID becomes vid_1234 and the PID becomes pid_5678.
        /// </summary>
        private void comboBoxGamepad_SelectedIndexChanged(object sender, EventArgs e)
        {
            stopGamePad();

            int vidIndex = 0;
            int pidIndex = 0;

            m_strSelectedGamepad = comboBoxGamepad.SelectedItem.ToString();

            vidIndex = m_strSelectedGamepad.IndexOf("VID:");
            pidIndex = m_strSelectedGamepad.IndexOf("PID:");
            int end = m_strSelectedGamepad.IndexOf("- GEN");

            // Entries missing any marker, None included, keep the previous identifiers and only
            // report no connection.
            if ((vidIndex != -1) && (pidIndex != -1) && (end != -1))
            {
                int vidStart = vidIndex + 6;
                int pidStart = pidIndex + 6;
                m_strGamepadVID = "vid_" + m_strSelectedGamepad.Substring(vidStart, pidIndex - 1 - vidStart);
                m_strGamepadPID = "pid_" + m_strSelectedGamepad.Substring(pidStart, end - 1 - pidStart);

                // Start Gamepad
                startGamePad();
            }
            else
                InsertTextInStatusListBox("GamePad: no connection");
        }

        /// <summary>
        /// Connects with the identifiers currently stored and starts reading only if the connection
        /// succeeds.
        /// </summary>
        public void startGamePad()
        {
            if (m_myGamepad != null && m_gamepadConnected == false)
            {
                m_gamepadConnected = m_myGamepad.ConnectGamePad(m_strGamepadVID, m_strGamepadPID);
                if (m_gamepadConnected)
                {
                    m_myGamepad.StartReading();
                    InsertTextInStatusListBox("GamePad: connection OK.");
                }
                else
                    InsertTextInStatusListBox("GamePad: connection failed.");
            }
            else
                InsertTextInStatusListBox("GamePad: null reference.");
        }

        /// <summary>
        /// Reading stops only if a gamepad is connected. Clearing the flag lets startGamePad
        /// connect again.
        /// </summary>
        public void stopGamePad()
        {
            if (m_myGamepad != null)
            {
                if (m_gamepadConnected)
                {
                    m_myGamepad.StopReading();
                    m_gamepadConnected = false;
                }
            }
        }
        #endregion
    }
}
