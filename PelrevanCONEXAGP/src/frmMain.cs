/*
 * Runs the main window of a two-axis applet: it owns an X and a Y DeviceInterface, a
 * per-instrument XML profile in the user's Documents folder, the setup grid, the tracking tab, a
 * diagnostics console, an About list and the memorized positions. The constructor builds the
 * devices, paths and control wiring and reads the unprofiled Configuration.xml. StartApplet then
 * collects the instrument keys, ConfigureApplet picks and opens the profile named after the first
 * key, and SetInstruments opens each axis on the key that the profile maps to it. The Load event
 * places the grid, fills About and starts polling. Closing saves the grid and stops the devices.
 * m_configManager, m_xmlGridsetup and the path fields are shared by all these steps, so
 * ConfigureApplet has to run before SetInstruments and before Load.
 */
using Pelrevan.CONEXAGAP.AppletToolBox;
using Pelrevan.CONEXAGAP.AppletFormInterface;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXAGAP.AppletFormHandler;
using Pelrevan.Common.Logging;
using Pelrevan.Common.XmlViewer;
using System.Linq;

namespace Pelrevan.CONEXAGP
{
    public partial class frmMain : AppletTwoAxesForm
    {
        /// <summary>
        /// Static and false by default; DiagNotify shows dialogs only when this is set to true,
        /// while DiagLog writes whatever its value.
        /// </summary>
        private static bool DEBUG_UI;

        /// <summary>
        /// Used when the configured NbDigits falls outside 0 to NB_DIGITS_MAX - 1, that is outside
        /// 0..15.
        /// </summary>
        private const int NB_DIGITS_DEFAULT = 6;
        private const int NB_DIGITS_MAX = 16;
        /// <summary>
        /// Size of the assembly name and version arrays; the About tab lists at most this many DLLs
        /// from the Bin folder.
        /// </summary>
        private const int MAX_NB_ASSEMBLIES = 20;
        /// <summary>
        /// Constant true, so the profile copy, the log folder override and the whole body of
        /// SetInstruments always run; if it were false, SetInstruments would open nothing.
        /// </summary>
        private const bool ENABLE_MULTIPLE_APPLET_CONFIGURATION = true;	//Feature switch to enable/disable multiple Applet configurations

        private DeviceInterface m_ConexDeviceX;
        private DeviceInterface m_ConexDeviceY;
        /// <summary>
        /// Kept in the order StartApplet receives them: index 0 is what Instrument1 selects and
        /// also names the profile file, and index 1 is what Instrument2 selects.
        /// </summary>
        private List<string> m_InstrumentKeys;
        /// <summary>
        /// Parallel to m_strAssVers: entry i of each array describes the same DLL.
        /// </summary>
        private string[] m_strAssName;
        private string[] m_strAssVers;
        /// <summary>
        /// Holds the full DLL count, which can exceed MAX_NB_ASSEMBLIES, so every loop over the
        /// arrays also caps at that size.
        /// </summary>
        private int m_nbAssemblies;
        private bool m_bLogEnabled;
        private string m_LogFileName;
        private string m_LogSourceName;
        private ConfigurationManager m_configManager;
        private string m_assemblyPath;
        private string m_configurationXMLDefaultPath;
        /// <summary>
        /// Template under the assembly's Config folder; here it is only ever read, as the source
        /// copied whenever the user profile is missing.
        /// </summary>
        private string m_configurationXMLDefaultFullPath;
        /// <summary>
        /// Documents folder that holds the profiles, the copied schema, diagnostics.log and the log
        /// folder.
        /// </summary>
        private string m_userDocsConfigDir;
        private const string CONFIG_BASE_NAME = "Configuration.xml";
        /// <summary>
        /// Copied beside the profile by ConfigureApplet on each run, overwriting any earlier copy.
        /// </summary>
        private const string CONFIG_BASE_XSD = "Configuration.xsd";
        /// <summary>
        /// One manager shared by the three memorized-position list boxes and fed by
        /// OnMemorizeCurrentPosition.
        /// </summary>
        private MemorizedPositionManager m_memorizedPositionManager;

        #region Diag helpers
        /// <summary>
        /// Resolves to diagnostics.log inside the user config folder; if that field were null,
        /// Combine would return a bare file name, resolved against the working directory.
        /// </summary>
        private string _diagLogPath =>
            System.IO.Path.Combine(m_userDocsConfigDir ?? "", "diagnostics.log");

        /// <summary>
        /// Shows a dialog only when DEBUG_UI is true; any exception from MessageBox.Show is
        /// swallowed so a diagnostic never interrupts the caller.
        /// </summary>
        private void DiagNotify(string title, string message)
        {
            if (!DEBUG_UI) return;
            try
            {
                MessageBox.Show(this, message, title,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch { /* no-op: ne pas casser le run en headless */ }
        }

        /// <summary>
        /// Appends one timestamped line, followed by the exception type, message and stack trace
        /// when one is given. The writer is opened and closed on each call, so every entry is on
        /// disk as soon as the call returns. Every error is swallowed.
        /// </summary>
        private void DiagLog(string message, Exception ex = null)
        {
            try
            {
                // Makes sure the folder exists before the append; CreateDirectory does nothing
                // when it is already there, and the Personal folder is used when the config folder
                // is null.
                Directory.CreateDirectory(
                    m_userDocsConfigDir ?? Environment.GetFolderPath(Environment.SpecialFolder.Personal));

                using (var sw = new StreamWriter(_diagLogPath, append: true))
                {
                    // Timestamp is local time in yyyy-MM-dd HH:mm:ss form.
                    sw.WriteLine($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}");
                    if (ex != null)
                    {
                        sw.WriteLine(ex.GetType().FullName + ": " + ex.Message);
                        sw.WriteLine(ex.StackTrace);
                    }
                }
            }
            catch { /* ne jamais lever ici */ }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor.
        /// Create an CONEXAGP Applet.
        /// </summary>
        public frmMain()
        {
            // Only the Y device gets its Axis set explicitly, to the Y axis constant; the X device
            // keeps its default.
            m_ConexDeviceX = new DeviceInterface("X");
            m_ConexDeviceY = new DeviceInterface("Y") { Axis = Y };
            m_InstrumentKeys = new List<string>();

            // Both names come from resources; LogSource, set from the second one below, is passed
            // to every ConexLog call in this form.
            m_LogFileName  = Properties.Resources.ConexAGP;
            m_LogSourceName= Properties.Resources.LogSource;
            m_assemblyPath = String.Empty;
            m_userDocsConfigDir = String.Empty;

            m_memorizedPositionManager = new MemorizedPositionManager(2);

            LogSource = m_LogSourceName;

            // Fixed at MAX_NB_ASSEMBLIES entries; GetAssembliesFromBinFolder fills no more than
            // the first twenty.
            m_strAssName = new string[MAX_NB_ASSEMBLIES];
            m_strAssVers = new string[MAX_NB_ASSEMBLIES];

            // Chemin de l'applet
            m_assemblyPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly()
            .Location)).FullName;

            //    -> %USERPROFILE%\Documents\Pelrevan\Piezo Motion Control\Pelrevan CONEX-AGP Applet\Config\
            m_userDocsConfigDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "Pelrevan",
                "Piezo Motion Control",
                "Pelrevan CONEX-AGP Applet",
                "Config"
            );
            // Created up front so the first ReadXMLConfigurationFile below can copy the template
            // into it.
            Directory.CreateDirectory(m_userDocsConfigDir);

            // configuration pour AppletBaseForm
            m_configurationPath    = @"\Config\"; 					//path relatif
            // Until ConfigureApplet runs, the active file is the unprofiled Configuration.xml in
            // the user folder; ConfigureApplet later replaces m_configurationXMLFullPath with the
            // per-instrument profile.
            m_configurationXMLFileName = CONFIG_BASE_NAME;
            m_configurationXMLPath = Path.Combine("Config", m_configurationXMLFileName);
            // The template path below builds on m_assemblyPath, which is the parent of the folder
            // holding the assembly; an assembly in ...\Applet\Bin therefore gives
            // ...\Applet\Config\Configuration.xml as the template.
            m_configurationXMLFullPath = Path.Combine(m_userDocsConfigDir, m_configurationXMLFileName);

            // Template de base : %ASSEMBLY%\Config\Configuration.xml
            m_configurationXMLDefaultFullPath =
                Path.Combine(m_assemblyPath, "Config", CONFIG_BASE_NAME);

            // Has to come before the configuration read, because that read pushes mouse and
            // tracking settings into m_trackingControl, which is created here.
            InitializeComponent();

            // This runs before StartApplet, so it loads the unprofiled file. m_configManager must
            // be set here because EnableLog, called before StartApplet, reads its log settings.
            ReadXMLConfigurationFile();

            // fournit l'interface du formulaire aux périphériques
            m_ConexDeviceX.FormInterface = this;
            m_ConexDeviceY.FormInterface = this;
            
            // provide form interface to the child controls
            m_mainX.FormInterface = this;
            m_mainY.FormInterface = this;
            m_trackingControl.FormInterface = this;

            // configure main user controlled events
            m_mainX.ButtonStateChanged += buttonActionX_Tracking.SetState;
            // Keeps the Tracking tab's X button in step with the MainX control: MainX reports its
            // button state through ButtonStateChanged, and a click on the tracking button runs
            // MainX's initialize handler.
            buttonActionX_Tracking.Click += m_mainX.ButtonInitializeClick.Invoke;

            m_mainY.ButtonStateChanged += buttonActionY_Tracking.SetState;
            // The Y pair is wired in the same way, against m_mainY.
            buttonActionY_Tracking.Click += m_mainY.ButtonInitializeClick.Invoke;

            // configure device observer events
            m_mainX.LedStateChanged += ledAppletStatusTrackingX.SetLedState;
            // LEDs on the tracking tab mirror the state that each main control reports.
            m_mainY.LedStateChanged += ledAppletStatusTrackingY.SetLedState;

            // The tracking tab's position boxes are fed directly by the device PositionChanged
            // events, not through the main controls.
            m_ConexDeviceX.PositionChanged += textBoxPositionX.Device_PositionChanged;
            m_ConexDeviceY.PositionChanged += textBoxPositionY.Device_PositionChanged;
            			
			// configure memorized position managment
            memorizePositionListBox1.MemorizedPositionManager = m_memorizedPositionManager;
            // All three list boxes share one manager, so a position memorized from any tab shows
            // up in each of them.
            memorizePositionListBox2.MemorizedPositionManager = m_memorizedPositionManager;
            memorizePositionListBox3.MemorizedPositionManager = m_memorizedPositionManager;
            // Subscribed only after the first configuration read; the handler writes into
            // m_xmlGridsetup, which exists only once ConfigureApplet has run.
            m_memorizedPositionManager.Changed += memorizedPositionManager_Changed;
        }

        /// <summary>
        /// Records the flag and builds the log only when enabling and no log exists yet, so
        /// repeated calls do not rebuild it; disabling just clears the flag and leaves any existing
        /// log in place. It reads m_configManager, which the constructor's configuration read sets.
        /// </summary>
        public void EnableLog(bool bEnabled)
        {
            m_bLogEnabled = bEnabled;

            if (bEnabled && ConexLog == null)
            {
                InitializeLog();

                //If multiple configurations is enabled, then we use a different log folder
                if(ENABLE_MULTIPLE_APPLET_CONFIGURATION)
                {
                    // Worked example: a LogPath of \Logs\ is trimmed to Logs and becomes <config
                    // dir>\Logs\ with a trailing backslash. The base property is set before the
                    // log is fetched below.
                    LogManager.Instance.SetBaseProperty("logFilePath", Path.Combine(m_userDocsConfigDir, m_configManager.Config.LoggingConfiguration.LogPath.Trim(new[] { '\\' })) + "\\");
                }
              
                ConexLog = LogManager.Instance.GetLog(m_LogFileName);
                if (ConexLog != null)
                {
                    // The level enum is passed as its integer value in string form.
                    LogManager.Instance.SetBaseProperty(ConexLog, "loggingLevel", ((int)m_configManager.Config.LoggingConfiguration.Level).ToString());
                    ConexLog.Info(LogSource, Properties.Resources.Load_Config);
                    ConexLog.Info(LogSource, Properties.Resources.Log_Initialze);

                }
            }
        }

        /// <summary>
        /// Runs numbered steps that choose, create and open the per-instrument profile. Each step
        /// that fails writes to diagnostics.log, may show a dialog, and rethrows; the outer catch
        /// adds an exit trace and rethrows again, so StartApplet receives the original exception.
        /// It needs m_InstrumentKeys filled first, and it produces m_xmlGridsetup, which Load and
        /// memorizedPositionManager_Changed use.
        /// </summary>
        void ConfigureApplet()
        {
            DiagLog("ConfigureApplet() - ENTER");

            try
            {
                // Au tout début de ConfigureApplet, AVANT toute I/O
                DiagLog($"m_userDocsConfigDir = {m_userDocsConfigDir}");
                DiagLog($"m_assemblyPath = {m_assemblyPath}");

                // 1) Template de base (source de vérité)
                //    Normalement = %ASSEMBLY%\Config\Configuration.xml
                try
                {
                    // Same value as the constructor's; a missing template is turned into a
                    // FileNotFoundException that carries the path.
                    m_configurationXMLDefaultFullPath = Path.Combine(m_assemblyPath, "Config", CONFIG_BASE_NAME);
                    DiagLog($"Template (Default XML) = {m_configurationXMLDefaultFullPath}");

                    //    Sanity: le template DOIT exister
                    if (!File.Exists(m_configurationXMLDefaultFullPath))
                        throw new FileNotFoundException("Template Configuration.xml not found", m_configurationXMLDefaultFullPath);
                }
                catch (Exception ex)
                {
                    DiagLog("Template validation failed.", ex);
                    DiagNotify("CONFIG - TEMPLATE", $"Invalid template XML:\n{m_configurationXMLDefaultFullPath}\n{ex.Message}");
                    throw;
                }

                // 2) Construction du nom de fichier ciblé en fonction des InstrumentKeys (profil)
                var baseName = "Configuration";
                var ext = ".xml";

                // On prend le 1er InstrumentKey pour représenter le profil
                var raw = (m_InstrumentKeys != null && m_InstrumentKeys.Count > 0) ? (m_InstrumentKeys[0] ?? "") : "";

                // si c'est "COM9,..." on isole le numéro
                if (raw.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                {
                    // Worked example: COM9,115200 after Skip(3) is 9,115200, TakeWhile keeps 9,
                    // and raw becomes COM9. For COM alone or COMA the digit run is empty and raw
                    // stays unchanged. Only the first key names the profile.
                    var digits = new string(raw.Skip(3).TakeWhile(char.IsDigit).ToArray());
                    if (!string.IsNullOrEmpty(digits))
                        raw = "COM" + digits;
                }

                // remplace les caractères invalides dans un nom de fichier
                var invalid = Path.GetInvalidFileNameChars();
                // Each character returned by GetInvalidFileNameChars, such as a backslash on
                // Windows, becomes an underscore; a key like COM9 passes through unchanged.
                var safeKey = new string(
                    raw.Select(c => invalid.Contains(c) ? '_' : c).ToArray()
                );

                // Si la clé est vide (aucun instrument), on met "Default"
                if (string.IsNullOrWhiteSpace(safeKey))
                    safeKey = "Default";

                // On remplit le profil en Config\Configuration_<SafeKey>.xml
                var targetFileName = baseName + "_" + safeKey + ext;

                // Gives Configuration_COM9.xml for the example above, and
                // Configuration_Default.xml when there are no keys or the first key is blank or
                // whitespace.
                DiagLog($"InstrumentKey raw='{raw}', safe='{safeKey}', targetFile='{targetFileName}'");

                // 3) Sanity path (dossier utilisateur)
                try
                {
                    // A failure here is reported on its own, before any copy is tried.
                    Directory.CreateDirectory(m_userDocsConfigDir);
                    DiagLog($"User config folder OK: {m_userDocsConfigDir}");
                }
                catch (Exception ex)
                {
                    DiagLog("CreateDirectory (m_userDocsConfigDir) failed.", ex);
                    DiagNotify("CONFIG - FOLDER", $"Unable to create folder:\n{m_userDocsConfigDir}\n{ex.Message}");
                    throw;
                }

                // 4) Fichier cible (XML utilisateur copié du template)
                m_configurationXMLFullPath = Path.Combine(m_userDocsConfigDir, targetFileName);
                // GetFullPath turns the combined path into an absolute, normalized path; that form
                // is what gets logged and handed to the grid and the loader.
                m_configurationXMLFullPath = Path.GetFullPath(m_configurationXMLFullPath);
                DiagLog($"Target path = {m_configurationXMLFullPath}");

                // 5) Première exécution: si profil absent, copier le template
                if (!File.Exists(m_configurationXMLFullPath))
                {
                    DiagLog("Profile not found, copying template...");
                    try
                    {
                        // With overwrite false an existing profile is never replaced; if the file
                        // appears after the Exists check, the copy throws and the catch rethrows.
                        File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath, overwrite: false);

                        // Assure-toi que le fichier n'est pas ReadOnly (souvent hérité du template)
                        var attrs = File.GetAttributes(m_configurationXMLFullPath);
                        // File.Copy carries the source's attributes over, so a read-only template
                        // would give a read-only profile that a later grid save could not write.
                        if ((attrs & FileAttributes.ReadOnly) != 0)
                            File.SetAttributes(m_configurationXMLFullPath, attrs & ~FileAttributes.ReadOnly);

                        DiagLog("Copy OK + ReadOnly cleared.");
                    }
                    catch (Exception ex)
                    {
                        DiagLog("Copying template to profile failed.", ex);
                        DiagNotify("CONFIG - COPY", $"Failed to copy template to profile:\nSRC: {m_configurationXMLDefaultFullPath}\nDST: {m_configurationXMLFullPath}\n{ex.Message}");
                        throw;
                    }
                }
                else
                {
                    DiagLog("Profile already present, skipping copy.");
                }
                // The grid finds the schema beside the profile, through xsi:noNamespaceSchemaLocation.
                File.Copy(Path.Combine(m_assemblyPath, "Config", CONFIG_BASE_XSD), Path.Combine(m_userDocsConfigDir, CONFIG_BASE_XSD), true);

                // 6) Ouvrir l'XML utilisateur dans la grille de configuration
                try
                {
                    DiagLog("Instantiating XmlGrid(...)");
                    // The grid is bound to the profile but is only added to the panel during Load,
                    // by FillSetupController. Its in-memory XML is what SaveXMLConfiguration
                    // writes and what memorizedPositionManager_Changed edits.
                    m_xmlGridsetup = new Pelrevan.Common.XmlViewer.XmlGrid(m_configurationXMLFullPath);
                    DiagLog("XmlGrid instantiated without exception.");
                }
                catch (Exception ex)
                {
                    DiagLog("XmlGrid (...) threw an exception.", ex);
                    DiagNotify("CONFIG - XMLGRID", $"Failed to open XML:\n{m_configurationXMLFullPath}\n{ex.GetType().Name}: {ex.Message}");
                    throw;
                }

                // 7) Lire l'XML actif
                try
                {
                    // Second read, now against the profile path; it replaces the settings the
                    // constructor loaded from the unprofiled file. Exceptions other than directory
                    // and I/O errors escape that method and are caught here.
                    ReadXMLConfigurationFile();
                    DiagLog("ReadXMLConfigurationFile() OK");
                }
                catch (Exception ex)
                {
                    DiagLog("ReadXMLConfigurationFile() failed.", ex);
                    DiagNotify("CONFIG - LOAD XML", $"Failed to read configuration:\n{m_configurationXMLFullPath}\n{ex.Message}");
                    throw;
                }

                // 8) Initialisation du Log (pathFile forcé vers le dossier utilisateur)
                DiagLog($"m_bLogEnabled={m_bLogEnabled}, ConexLog is null? {(ConexLog == null)}");
                // Reached only when EnableLog set the flag without creating a log. The folder is
                // built the same way EnableLog builds it, and a failure is written to
                // diagnostics.log but not rethrown, so configuration continues without a log.
                if (m_bLogEnabled && ConexLog == null)
                {
                    try
                    {
                        InitializeLog();
                        var basePath = Path.Combine(m_userDocsConfigDir, m_configManager.Config.LoggingConfiguration.LogPath.Trim(new[] { '\\' })) + "\\";
                        LogManager.Instance.SetBaseProperty("logFilePath", basePath);
                        ConexLog = LogManager.Instance.GetLog(m_LogFileName);
                        DiagLog($"ConexLog initialized: basePath={basePath}, LogFileName={m_LogFileName}");
                    }
                    catch (Exception ex)
                    {
                        DiagLog("ConexLog initialization failed.", ex);
                    }
                }
                DiagLog("ConfigureApplet () - EXIT OK");
            }
            catch
            {
                // Adds only an exit trace; the exception carries on to StartApplet.
                DiagLog("ConfigureApplet () - EXIT with ERROR");
                throw;
            }
        }

        /// <summary>
        /// With no axis open, the diagnostics buttons are disabled and the Setup tab, where the
        /// axis mapping is edited, is brought to the front.
        /// </summary>
        private void DisableAllWhenNotCommunicating()
        {
            DisableBtnFrmDiagnosticTab();
            tabControl.SelectedTab = tabPageSetUp;
        }

        /// <summary>
        /// Builds parallel name and value arrays: Caption first, then one InstrumentKey entry per
        /// key in the given order. It starts the applet at once, so exceptions from StartApplet
        /// escape the constructor. A null deviceKeys gives no keys and so the Default profile.
        /// </summary>
        public frmMain(string caption, params string[] deviceKeys) : this()
        {
            List<string> parameterNames = new List<string>();
            List<string> parameterValues = new List<string>();

            parameterNames.Add("Caption");
            parameterValues.Add(caption);           
            if (null != deviceKeys)
            {
                foreach (string deviceKey in deviceKeys)
                {
                    parameterNames.Add("InstrumentKey");
                    parameterValues.Add(deviceKey);
                }
            }
           StartApplet(parameterNames.ToArray(), parameterValues.ToArray());      
        }

        #endregion

        #region Init

        /// <summary>
        /// Opens dev on deviceKey and sets the status bar for three cases. If communication is
        /// stopped, the controller is reported unavailable. If initialization succeeded, the status
        /// reads initialized. Otherwise the channel is closed with StopApplet and the failure is
        /// reported. It returns the device's own initialize result in every case, and only logs
        /// when a log exists.
        /// </summary>
        private bool InitApplet(string deviceKey, DeviceInterface dev)
        {
            string errReturned;
            bool bInit = dev.InitializeApplet(deviceKey, out errReturned);


            if (dev.IsCommunicationStopped) //Controller not available
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Registration_Failure);
                }
                labelStatusBar.Text = Properties.Resources.Error_Registration_Failure;
            }
            else if (bInit) //Controller available
            {
                if (ConexLog != null)
                {
                    ConexLog.Info(LogSource, Properties.Resources.Communication_Initialized);

                }
                labelStatusBar.Text = Properties.Resources.Initialized;
            }
            else //Controller available but system is not initialized
            {
                dev.StopApplet();
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Communication_Initialization_Fail);
                }
                labelStatusBar.Text = Properties.Resources.InitializeFailed;
            }

            return bInit;
        }

        /// <summary>
        /// Opens each axis on the instrument key whose position matches its configured model:
        /// Instrument1 uses key 0 and Instrument2 uses key 1. An axis that fails is bound to null so
        /// its controls show no device.
        /// </summary>
        private void SetInstruments()
        {
            bool bInitializedX = false;
            bool bInitializedY = false;
            int indexInstrumentX = -1;
            int indexInstrumentY = -1;

            // Always true here, so the body always runs.
            if (ENABLE_MULTIPLE_APPLET_CONFIGURATION)
            {
                try
                {
                    // Instrument1 gives key index 0 and Instrument2 gives index 1; any other value
                    // gives -1, which leaves X unopened.
                    switch (m_configManager.Config.Models.InstrumentInfo.XAxis)
                    {
                        case XSD.Instrument.Instrument1:
                            indexInstrumentX = 0;
                            break;
                        case XSD.Instrument.Instrument2:
                            indexInstrumentX = 1;
                            break;
                        default:
                            indexInstrumentX = -1;
                            break;
                    }

                    if ((indexInstrumentX != -1) && (m_ConexDeviceX != null))
                    {
                        //Make sure to close the communication channel if opened
                        m_ConexDeviceX.StopApplet();

                        // When there are fewer keys than the index needs, InitApplet is not called
                        // and the axis stays uninitialized; for example, X mapped to Instrument2
                        // with one key given.
                        if (m_InstrumentKeys.Count > indexInstrumentX)
                        {
                            bInitializedX = InitApplet(m_InstrumentKeys[indexInstrumentX], m_ConexDeviceX);

                            if (bInitializedX)
                            {
                                m_mainX.initializeInterface(m_ConexDeviceX, bInitializedX);
                                m_trackingControl.initializeInterface(X, m_ConexDeviceX);
                                m_memorizedPositionManager.initializeInterface(X, m_ConexDeviceX);
                            }
                        }
                        // Follows the device's communication state, whether or not initialization
                        // succeeded.
                        textBoxPositionX.Enabled = !m_ConexDeviceX.IsCommunicationStopped;
                    }

                    switch (m_configManager.Config.Models.InstrumentInfo.YAxis)
                    {
                        case XSD.Instrument.Instrument1:
                            indexInstrumentY = 0;
                            break;
                        case XSD.Instrument.Instrument2:
                            indexInstrumentY = 1;
                            break;
                        default:
                            indexInstrumentY = -1;
                            break;
                    }

                    // Y is skipped when it maps to the same index as X, so one instrument is never
                    // opened twice. With both axes on Instrument1, X opens key 0 and Y stays
                    // uninitialized and bound to null.
                    if ((indexInstrumentY != -1) && (indexInstrumentY != indexInstrumentX) && m_ConexDeviceY != null)
                    {
                        //Make sure to close the communication channel if opened
                        m_ConexDeviceY.StopApplet();

                        if (m_InstrumentKeys.Count > indexInstrumentY)
                        {
                            bInitializedY = InitApplet(m_InstrumentKeys[indexInstrumentY], m_ConexDeviceY);

                            if (bInitializedY)
                            {
                                m_mainY.initializeInterface(m_ConexDeviceY, bInitializedY);
                                m_trackingControl.initializeInterface(Y, m_ConexDeviceY);
                                m_memorizedPositionManager.initializeInterface(Y, m_ConexDeviceY);
                            }
                        }
                        textBoxPositionY.Enabled = !m_ConexDeviceY.IsCommunicationStopped;
                    }

                    // Binding null clears any device left over from an earlier run, for example
                    // after a setup save remaps an axis.
                    if(!bInitializedX)
                    {
                        m_mainX.initializeInterface(null, false);
                        m_trackingControl.initializeInterface(X, null);
                        m_memorizedPositionManager.initializeInterface(X, null);
                    }
                    if(!bInitializedY)
                    {
                        m_mainY.initializeInterface(null, false);
                        m_trackingControl.initializeInterface(Y, null);
                        m_memorizedPositionManager.initializeInterface(Y, null);
                    }
                    // Before Load, polling waits, because ConexAGPApplet_Load starts it and then
                    // sets m_isLoaded; later calls, such as after a setup save, restart polling
                    // here.
                    if(m_isLoaded)
                    {
                        if(bInitializedX)
                        {
                            m_ConexDeviceX.StartPolling();
                        }
                        if(bInitializedY)
                        {
                            m_ConexDeviceY.StartPolling();
                        }
                    }
                   
                    // Diagnostics buttons are re-enabled as soon as at least one axis opened;
                    // their state then follows each device.
                    if (!bInitializedX && !bInitializedY)
                    {
                        DisableAllWhenNotCommunicating();
                    }
                    else
                    {
                        EnableBtnFrmDiagnosticTab();
                    }

                    // Tab visibility follows whether each main control ended up with a device.
                    UpdateTabVisible(m_mainX.Device != null, m_mainY.Device != null, true);
                }
                catch (System.Exception theException)
                {
                    // Any exception is shown in a dialog and not rethrown, so StartApplet carries
                    // on to its tab selection.
                    MessageBox.Show(String.Format("Conex-AGP Applet SetInstruments: {0}", theException.Message));
                }
            }
        }
        #endregion

        /// <summary>
        /// The caption comes from the first Caption entry, or a single space when there is none.
        /// Keys are collected in array order. ConfigureApplet has to run before SetInstruments,
        /// because SetInstruments reads the axis mapping from the profile that ConfigureApplet
        /// loads.
        /// </summary>
        public override void StartApplet(string[] parameterName, string[] parameterValue)
        {
            // Trace immédiate (no try) : confirme l'entrée
            DiagLog("StartApplet() - ENTER");

            try
            {
                // Values are looked up by the index of their names, so parameterValue must be at
                // least as long as parameterName; a shorter array raises
                // ArgumentOutOfRangeException, which the catch below reports and rethrows.
                var lstParameterName  = parameterName.ToList();
                var lstParameterValue = parameterValue.ToList();

                if (lstParameterName.Contains("Caption"))
                    Text = lstParameterValue[lstParameterName.IndexOf("Caption")];
                else
                    Text = " ";

                // Cleared so that a repeated call does not append to the previous keys.
                m_InstrumentKeys.Clear();

                for (int i = 0; i < lstParameterName.Count; i++)
                {
                    // Matches by substring, so a name such as InstrumentKey2 also counts.
                    if (lstParameterName[i].Contains("InstrumentKey"))
                        m_InstrumentKeys.Add(lstParameterValue[i]);
                }

                DiagLog($"InstrumentKeys: [{string.Join(", ", m_InstrumentKeys)}]");

                ConfigureApplet();
                SetInstruments();

                // état des devices (évalué de suite, sans attendre)
                DiagLog($"X opened? {m_ConexDeviceX?.IsOpened} | Y opened? {m_ConexDeviceY?.IsOpened}");

                // Initial tab choice, with X first; Load makes the same choice again after it
                // fills the tabs.
                if (m_ConexDeviceX.IsOpened)
                    tabControl.SelectedTab = tabPageMainX;
                else if (m_ConexDeviceY.IsOpened)
                    tabControl.SelectedTab = tabPageMainY;

                DiagLog("StartApplet() - EXIT OK");
            }
            catch (Exception ex)
            {
                // Shows a dialog, logs when possible, writes the trace and then rethrows; from the
                // convenience constructor this escapes construction.
                MessageBox.Show("StartApplet exception:" + ex.Message);
                if (ConexLog != null)
                    ConexLog.Error(LogSource, "StartApplet exception:" + ex.Message);

                // Trace d'exception
                DiagLog("StartApplet() - ERREUR", ex);
                DiagNotify("StartApplet", ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Adds the setup grid, fills About, sets the header from the assembly description, selects
        /// Setup and then the first open axis tab, and starts polling on each open device. Setting
        /// m_isLoaded comes last, so later SetInstruments calls start polling themselves. If the
        /// description attribute is missing, indexing [0] throws, the catch logs it, and every
        /// later step, including m_isLoaded, is skipped.
        /// </summary>
        private void ConexAGPApplet_Load(object sender, EventArgs e)
        {
            try
            {
                FillSetupController();
                FillAboutDataGrid();
                textBoxAboutHeader.Text = ((AssemblyDescriptionAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;
                tabControl.SelectedTab = tabPageSetUp;

                if (m_ConexDeviceX != null && m_ConexDeviceX.IsOpened)
                {
                    tabControl.SelectedTab = tabPageMainX;
                }
                else if (m_ConexDeviceY != null && m_ConexDeviceY.IsOpened)
                {
                    tabControl.SelectedTab = tabPageMainY;

                }
                if (m_ConexDeviceX != null && m_ConexDeviceX.IsOpened)
                {
                    m_ConexDeviceX.StartPolling();
                }
                if (m_ConexDeviceY != null && m_ConexDeviceY.IsOpened)
                {
                    m_ConexDeviceY.StartPolling();
                }
                m_isLoaded = true;

                UpdateTabVisible(m_mainX.Device != null, m_mainY.Device != null, true);
            }
            catch (System.Exception theException)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "ConexAGPApplet_Load exception: " + theException.Message);
                }
            }
        }

        /// <summary>
        /// Polling is stopped and the grid contents are saved to the profile on every close; any
        /// exception is swallowed so closing is never blocked.
        /// </summary>
        private void ConexAGPApplet_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (m_ConexDeviceX != null)
                {
                    m_ConexDeviceX.StopPolling();
                }
                if (m_ConexDeviceY != null)
                {
                    m_ConexDeviceY.StopPolling();
                }

                SaveXMLConfiguration();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Channels are closed only after the form has closed; errors are ignored.
        /// </summary>
        private void ConexAGPApplet_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (m_ConexDeviceX != null)
                {
                    m_ConexDeviceX.StopApplet();
                }
                if (m_ConexDeviceY != null)
                {
                    m_ConexDeviceY.StopApplet();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// m_xmlGridsetup stays null when ConfigureApplet did not run, and the setup panel is then
        /// left empty; only ArgumentException is caught.
        /// </summary>
        private void FillSetupController()
        {
            try
            {
                if (m_xmlGridsetup != null)
                {
                    m_xmlGridsetup.Dock = DockStyle.Fill;
                    panelSetUp.Controls.Add(m_xmlGridsetup);
                }
            }
            catch (System.ArgumentException theException)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "FillSetupController exception: " + theException.Message);
                }
            }
        }

        /// <summary>
        /// Saves, then reopens each axis under the possibly changed mapping, then refreshes About
        /// so it shows the controller versions and keys now open.
        /// </summary>
        private void buttonSetupSave_Click(object sender, EventArgs e)
        {
            SaveXMLConfiguration();
            SetInstruments();
            FillAboutDataGrid();
        }

        /// <summary>
        /// Loads the file at m_configurationXMLFullPath, copying the template first if it is
        /// missing. It then pushes polling, digits, mouse, tracking and buffer settings and the
        /// memorized positions to the devices and controls. Only directory and I/O errors are
        /// caught and logged.
        /// </summary>
        private void ReadXMLConfigurationFile()
        {
            try
            {
                // Check to make sure that one is present  
                m_configManager = ConfigurationManager.GetInstance();
                // When GetInstance returns null, nothing is loaded and every device and control
                // keeps its previous settings.
                if (m_configManager != null)
                {
                    //If multiple configurations is enabled, we copy a default file into the user document config folder if the file doens't exists
                    if (ENABLE_MULTIPLE_APPLET_CONFIGURATION)
                    {
                        // No overwrite: an existing profile is kept as it is.
                        if (!File.Exists(m_configurationXMLFullPath))
                        {
                            File.Copy(m_configurationXMLDefaultFullPath, m_configurationXMLFullPath);
                        }
                    }

                    m_configManager.loadConfiguration(m_configurationXMLFullPath);

                    m_ConexDeviceX.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    m_ConexDeviceY.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;

                    // Accepts 0 to 15; for example a configured 20 falls back to
                    // NB_DIGITS_DEFAULT, 6.
                    if ((m_configManager.Config.InstrumentInformation.NbDigits >= 0) && (m_configManager.Config.InstrumentInformation.NbDigits < NB_DIGITS_MAX))
                    {
                        m_ConexDeviceX.NbDigits = m_configManager.Config.InstrumentInformation.NbDigits;
                        m_ConexDeviceY.NbDigits = m_configManager.Config.InstrumentInformation.NbDigits;
                    }
                    else
                    {
                        m_ConexDeviceX.NbDigits = NB_DIGITS_DEFAULT;
                        m_ConexDeviceY.NbDigits = NB_DIGITS_DEFAULT;
                    }

                    //Load the configuration for mouse
                    m_trackingControl.LoadMouseConfiguration(m_configManager.ConvertMouseConfiguration(m_configManager.Config.MouseConfiguration));

                    // Each direction becomes true only for XSD.Direction.Normal, and false for any
                    // other value.
                    m_trackingControl.SetParameters(
           m_configManager.Config.TrackingConfiguration.StartedSensibility,
           m_configManager.Config.TrackingConfiguration.MinimumAmplitudeX,
           m_configManager.Config.TrackingConfiguration.MinimumAmplitudeY,
           m_configManager.Config.TrackingConfiguration.MaximumAmplitudeX,
           m_configManager.Config.TrackingConfiguration.MaximumAmplitudeY,
           m_configManager.Config.TrackingConfiguration.IncrementalStep,
           (m_configManager.Config.TrackingConfiguration.XDirection == XSD.Direction.Normal),
           (m_configManager.Config.TrackingConfiguration.YDirection == XSD.Direction.Normal));


                    // Restores both the rolling-buffer depth and the saved positions string from
                    // the file.
                    m_memorizedPositionManager.MaxMemorizePosition = m_configManager.Config.MemorizedPositionRollingBuffer.BufferDepth;
                    m_memorizedPositionManager.ConfigurationString = m_configManager.Config.MemorizedPositionRollingBuffer.Positions;
                }
            }
            catch (System.IO.DirectoryNotFoundException theException)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + theException.Message);
                }
            }
            catch (System.IO.IOException theException)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_Path + theException.Message);
                }
            }
        }

        /// <summary>
        /// Saves the grid to the profile file, then applies changed settings to the running devices
        /// without reopening them. An error, such as a profile that cannot be written, is shown in
        /// the status list and logged.
        /// </summary>
        private void SaveXMLConfiguration()
        {
            try
            {
                if (m_configManager != null && m_xmlGridsetup != null)
                {
                    // The grid writes its XML to the profile file first; the read that follows
                    // reloads from that file.
                    m_xmlGridsetup.BtnSave_Click();
                    // Read back so the saved settings and memorized positions are the ones applied.
                    ReadXMLConfigurationFile();

                    // Applies the saved logging level to the running log.
                    LogManager.Instance.SetBaseProperty(ConexLog, "loggingLevel", ((int)m_configManager.Config.LoggingConfiguration.Level).ToString());
                    InsertTextInStatusListBox(Properties.Resources.Config_Save);
                    labelStatusBar.Text = Properties.Resources.Config_Save;
                    if (ConexLog != null)
                    {
                        ConexLog.Info(LogSource, Properties.Resources.Config_Save + Properties.Resources.Load_Config);
                    }
                    // These compare against the values ReadXMLConfigurationFile has just applied
                    // and assign only when they differ; a NbDigits outside 0..15 is never assigned
                    // here.
                    if (m_ConexDeviceX.PollingInterval != m_configManager.Config.InstrumentInformation.PollingInterval)
                    {
                        m_ConexDeviceX.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    }
                    if (m_ConexDeviceY.PollingInterval != m_configManager.Config.InstrumentInformation.PollingInterval)
                    {
                        m_ConexDeviceY.PollingInterval = m_configManager.Config.InstrumentInformation.PollingInterval;
                    }
                    if (m_ConexDeviceX.NbDigits != m_configManager.Config.InstrumentInformation.NbDigits && (m_configManager.Config.InstrumentInformation.NbDigits >= 0) && (m_configManager.Config.InstrumentInformation.NbDigits < NB_DIGITS_MAX))
                    {
                        m_ConexDeviceX.NbDigits = m_configManager.Config.InstrumentInformation.NbDigits;
                    }
                    if (m_ConexDeviceY.NbDigits != m_configManager.Config.InstrumentInformation.NbDigits && (m_configManager.Config.InstrumentInformation.NbDigits >= 0) && (m_configManager.Config.InstrumentInformation.NbDigits < NB_DIGITS_MAX))
                    {
                        m_ConexDeviceY.NbDigits = m_configManager.Config.InstrumentInformation.NbDigits;
                    }

                    m_memorizedPositionManager.MaxMemorizePosition = m_configManager.Config.MemorizedPositionRollingBuffer.BufferDepth;

                    //Load the configuration for mouse
                    m_trackingControl.LoadMouseConfiguration(m_configManager.ConvertMouseConfiguration(m_configManager.Config.MouseConfiguration));
                    m_trackingControl.SetParameters(
           m_configManager.Config.TrackingConfiguration.StartedSensibility,
           m_configManager.Config.TrackingConfiguration.MinimumAmplitudeX,
           m_configManager.Config.TrackingConfiguration.MinimumAmplitudeY,
           m_configManager.Config.TrackingConfiguration.MaximumAmplitudeX,
           m_configManager.Config.TrackingConfiguration.MaximumAmplitudeY,
           m_configManager.Config.TrackingConfiguration.IncrementalStep,
           (m_configManager.Config.TrackingConfiguration.XDirection == XSD.Direction.Normal),
           (m_configManager.Config.TrackingConfiguration.YDirection == XSD.Direction.Normal));

                }
            }
            catch (Exception exception)
            {
                // Any exception, including a profile that cannot be written, ends up as a line in
                // the status list.
                InsertTextInStatusListBox(exception.Message);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "Exception occured in SaveXMLConfiguration. Message = " + exception.Message);
                }
            }
        }

        /// <summary>
        /// Selecting Diagnostics stops polling on both devices. Any other tab first refreshes the
        /// limits of each open device and then starts polling on each non-null device. Exceptions
        /// are only logged.
        /// </summary>
        private void tabControl_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                if (e.TabPage == tabPageDiagnostics)
                {
                    if (m_ConexDeviceX != null)
                    {
                        m_ConexDeviceX.StopPolling();
                    }
                    if (m_ConexDeviceY != null)
                    {
                        m_ConexDeviceY.StopPolling();
                    }
                }
                else //All the other tabstrip controls
                {
                    if (m_ConexDeviceX != null && m_ConexDeviceX.IsOpened)
                    {
                        m_ConexDeviceX.UpdateLimits();
                    }
                    if (m_ConexDeviceY != null && m_ConexDeviceY.IsOpened)
                    {
                        m_ConexDeviceY.UpdateLimits();
                    }
                    if (m_ConexDeviceX != null)
                    {
                        m_ConexDeviceX.StartPolling();
                    }
                    if (m_ConexDeviceY != null)
                    {
                        m_ConexDeviceY.StartPolling();
                    }
                }
            }
            catch (Exception exception)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "Exception occured in tabControl_Selected. Message = " + exception.Message);
                }
            }
        }

        /// <summary>
        /// Whitespace-only text counts as empty and disables both buttons; otherwise only buttons
        /// of devices whose communication is running are enabled, and none are disabled.
        /// </summary>
        private void textBoxCommand_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCommand.Text.Trim() == string.Empty)
            {
                buttonSendX.Enabled = false;
                buttonSendY.Enabled = false;
            }
            else
            {
                if (!m_ConexDeviceX.IsCommunicationStopped)
                {
                    buttonSendX.Enabled = true;
                }
                if (!m_ConexDeviceY.IsCommunicationStopped)
                {
                    buttonSendY.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Clears history, input and responses together; the emptied input then disables the send
        /// buttons through textBoxCommand_TextChanged.
        /// </summary>
        private void buttonClear_Click(object sender, EventArgs e)
        {
            listBoxCommandHistory.Items.Clear();
            textBoxCommand.Text = string.Empty;
            richTextBoxResponse.Text = string.Empty;
        }

        private void buttonSendX_Click(object sender, EventArgs e)
        {
            Send(m_ConexDeviceX);
        }

        private void buttonSendY_Click(object sender, EventArgs e)
        {
            Send(m_ConexDeviceY);
        }

        /// <summary>
        /// Sends the text untrimmed but stores it trimmed in the history with the device short name
        /// as prefix, for example X:1TP. The input is cleared even when the device is stopped,
        /// which disables both send buttons through TextChanged.
        /// </summary>
        private void Send(DeviceInterface dev)
        {
            try
            {
                string response = string.Empty;

                if (!dev.IsCommunicationStopped)
                {
                    int successResp = dev.WriteCommand(textBoxCommand.Text, ref response);
                    DisplayResponse(dev.ShortName, textBoxCommand.Text, response, successResp);
                    InsertTextInCommandHistoryListBox(dev.ShortName + ":" + textBoxCommand.Text.Trim());
                }
                textBoxCommand.Text = string.Empty;
            }
            catch (Exception exception)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "Exception occured when sending command to instrument. Message = " + exception.Message);
                }
            }
        }

        private void buttonSendFileCmdsX_Click(object sender, EventArgs e)
        {
            buttonSendFileCmds(m_mainX);
        }

        private void buttonSendFileCmdsY_Click(object sender, EventArgs e)
        {
            buttonSendFileCmds(m_mainY);
        }

        /// <summary>
        /// Disables the diagnostics buttons for the whole run. Scripts are looked up in a Scripts1
        /// folder under the parent of the assembly's folder. At the end the buttons are re-enabled
        /// according to device state, and StatusVal is set to Communicating even when the dialog
        /// was cancelled.
        /// </summary>
        private void buttonSendFileCmds(MainControl mainControl)
        {
            DisableBtnFrmDiagnosticTab();

            string assyPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
            string scriptPath = assyPath + "\\Scripts1" + "\\";

            openFileDialogSendFileCmd.InitialDirectory = scriptPath;
            openFileDialogSendFileCmd.Filter = "txt files (*.txt)|*.txt";

            //open txt file
            if (openFileDialogSendFileCmd.ShowDialog() == DialogResult.OK)
            {
                //Read command from command file execute each command
                ReadCommandFile(openFileDialogSendFileCmd.FileName, mainControl.Device);

                textBoxCommand.Text = string.Empty;
            }

            mainControl.StatusVal = Properties.Resources.Communicating;

            EnableBtnFrmDiagnosticTab();
        }

        /// <summary>
        /// Sends each line of the file as one command, blank lines included, and shows each
        /// response. It waits Diagnostics.Delay milliseconds between lines but not after the last
        /// one. DoEvents processes pending window messages, so the response box repaints during the
        /// run.
        /// </summary>
        private void ReadCommandFile(string file, DeviceInterface dev)
        {
            string line = "";
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(file);
                InsertTextInStatusListBox(Properties.Resources.Reading_Command_File);
                if (ConexLog != null)
                {
                    ConexLog.Info(LogSource, Properties.Resources.Reading_Command_File);
                }

                while (!sr.EndOfStream)
                {
                    line = sr.ReadLine();

                    //Write each command from the file
                    string response = "";
                    int successResp = dev.WriteCommand(line, ref response);
                    if (ConexLog != null)
                    {
                        ConexLog.Info(LogSource, Properties.Resources.Executing_Command + line);
                    }
                    DisplayResponse(dev.ShortName, line, response, successResp);

                    if (!sr.EndOfStream)
                    {
                        Application.DoEvents();
                        Thread.Sleep(m_configManager.Config.Diagnostics.Delay);
                    }
                }
                sr.Close();//File Closed
            }
            catch (FileNotFoundException theException)
            {
                InsertTextInStatusListBox(Properties.Resources.Error_FileOpen);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_FileOpen + theException.Message);
                }
            }
            catch (IOException theException)
            {
                InsertTextInStatusListBox(Properties.Resources.Error_FileOpen);
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, Properties.Resources.Error_FileOpen + theException.Message);
                }
            }
            finally
            {
                // Closes the reader on every exit path, including exceptions not caught here,
                // which then propagate.
                if (sr != null)
                {
                    sr.Close();
                }
            }
        }
        /// <summary>
        /// Covers the Send and Send-file buttons for both axes.
        /// </summary>
        private void DisableBtnFrmDiagnosticTab()
        {
            //Disable Send, Send File and verify Controller State
            buttonSendX.Enabled = false;
            buttonSendY.Enabled = false;
            buttonSendFileCmdsX.Enabled = false;
            buttonSendFileCmdsY.Enabled = false;
        }

        /// <summary>
        /// Send needs both an open channel and non-blank text, the same rule as
        /// textBoxCommand_TextChanged; Send-file needs only the channel.
        /// </summary>
        private void EnableBtnFrmDiagnosticTab()
        {
            //Reenable Send, Send File and verify Controller State
            buttonSendX.Enabled = !m_ConexDeviceX.IsCommunicationStopped && !string.IsNullOrEmpty(textBoxCommand.Text.Trim());
            buttonSendY.Enabled = !m_ConexDeviceY.IsCommunicationStopped && !string.IsNullOrEmpty(textBoxCommand.Text.Trim());
            buttonSendFileCmdsX.Enabled = !m_ConexDeviceX.IsCommunicationStopped;
            buttonSendFileCmdsY.Enabled = !m_ConexDeviceY.IsCommunicationStopped;
        }

        /// <summary>
        /// A successResp of 0 means success. The command is echoed in blue as X&gt;&gt;1TP. On
        /// success a non-empty reply follows in green as X&lt;&lt;reply; an empty reply instead
        /// echoes the command with the sent text. A non-zero result prints the reply in red.
        /// GetCurrentMethod().Name evaluates to DisplayResponse in the error texts.
        /// </summary>
        private void DisplayResponse(string devShortName, string command, string response, int successResp)
        {
            richTextBoxResponse.SelectionColor = System.Drawing.Color.Blue;
            richTextBoxResponse.AppendText(string.Format("{0}>>{1}\r\n", devShortName, command));
            if (successResp == 0)
            {
                if (response != "")
                {
                    richTextBoxResponse.SelectionColor = System.Drawing.Color.Green;
                    richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));

                    InsertTextInStatusListBox(command + " " + Properties.Resources.Command_Execution_Sucessful);

                    if (ConexLog != null)
                    {
                        ConexLog.Info(LogSource, Properties.Resources.Command_Response + response);
                    }
                    labelStatusBar.Text = Properties.Resources.Command_Execution_Sucessful;
                }
                else
                {
                    richTextBoxResponse.SelectionColor = System.Drawing.Color.Green;
                    richTextBoxResponse.AppendText(string.Format("{0}<<{1} {2}\r\n", devShortName, command, Properties.Resources.Send_Command));
                    richTextBoxResponse.AppendText("\r\n");
                    if (ConexLog != null)
                    {
                        ConexLog.Info(LogSource, command + " " + Properties.Resources.Send_Command);
                    }
                    labelStatusBar.Text = Properties.Resources.Send_Command;
                }
            }
            else
            {
                richTextBoxResponse.SelectionColor = System.Drawing.Color.Red;
                richTextBoxResponse.AppendText(string.Format("{0}<<{1}\r\n", devShortName, response));
                richTextBoxResponse.AppendText("\r\n");

                InsertTextInStatusListBox(command + " " + MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution);

                if (ConexLog != null)
                {
                    ConexLog.Info(LogSource, MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution + response);
                }
                labelStatusBar.Text = MethodBase.GetCurrentMethod().Name + " " + Properties.Resources.Error_InCommandExecution;
            }
        }

        /// <summary>
        /// Moves the caret to the end and scrolls to it, so the newest response stays visible.
        /// </summary>
        private void richTextBoxResponse_TextChanged(object sender, EventArgs e)
        {
            richTextBoxResponse.SelectionStart = richTextBoxResponse.Text.Length;
            richTextBoxResponse.ScrollToCaret();
        }

        /// <summary>
        /// Empty strings are ignored; TopIndex is moved to the last item so the newest command
        /// stays in view.
        /// </summary>
        private void InsertTextInCommandHistoryListBox(string command)
        {
            if (command != string.Empty)
            {
                listBoxCommandHistory.Items.Add(command);
                listBoxCommandHistory.TopIndex = listBoxCommandHistory.Items.Count - 1;
            }
        }

        /// <summary>
        /// Strips the device prefix: X:1PA5 becomes 1PA5. Without a colon, IndexOf returns -1 and
        /// Substring(0) keeps the whole item.
        /// </summary>
        private void listBoxCommandHistory_Click(object sender, EventArgs e)
        {
            if (listBoxCommandHistory.SelectedItem != null)
            {
                string item = listBoxCommandHistory.SelectedItem.ToString();
                textBoxCommand.Text = item.Substring(1 + item.IndexOf(':'));
            }
        }

        /// <summary>
        /// Fill about tab
        /// </summary>
        private void FillAboutDataGrid()
        {
            // Builds Property and Value rows in a DataTable: the assembly data, supported models,
            // then for each open device its controller version and key, then the Bin DLLs, with
            // blank rows as separators. Only ArgumentNullException is caught.
            try
            {
                listViewAbout.Items.Clear();
                //Assembly properties
                Assembly assy = GetType().Assembly;
                string assemblyVersion = assy.GetName().Version.ToString();
                string copyright = ((AssemblyCopyrightAttribute)assy.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
                string title = ((AssemblyTitleAttribute)assy.GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0]).Title;
                string fileVersion = ((AssemblyFileVersionAttribute)assy.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false)[0]).Version;

                GetAssembliesFromBinFolder();

                listViewAbout.View = View.Details;
                listViewAbout.GridLines = true;

                DataTable dataGridAbout = new DataTable();
                dataGridAbout.Columns.Add("Property");
                dataGridAbout.Columns.Add("Value");

                dataGridAbout.Rows.Add(Properties.Resources.Assembly, title);
                dataGridAbout.Rows.Add(Properties.Resources.AssemblyVersion, assemblyVersion);
                dataGridAbout.Rows.Add(Properties.Resources.FileVersion, fileVersion);
                dataGridAbout.Rows.Add(Properties.Resources.Copyright, copyright);
                // Needs m_configManager, so About can only be filled after the configuration has
                // been read.
                dataGridAbout.Rows.Add(Properties.Resources.Supported_Models, m_configManager.Config.Models.InstrumentInfo.InstrumentType);

                if (m_ConexDeviceX != null && m_ConexDeviceX.IsOpened)
                {
                    dataGridAbout.Rows.Add("", "");
                    string controllerVersion = m_ConexDeviceX.ControllerVersion;
                    if (controllerVersion != string.Empty)
                    {
                        dataGridAbout.Rows.Add(string.Format("{0} {1}", Properties.Resources.Controller_Version, m_ConexDeviceX.ShortName), controllerVersion.Trim());
                    }
                    dataGridAbout.Rows.Add(string.Format("{0} {1}", Properties.Resources.Instrument_Key, m_ConexDeviceX.ShortName), m_ConexDeviceX.InstrumentKey.Trim());

                }
                if (m_ConexDeviceY != null && m_ConexDeviceY.IsOpened)
                {
                    dataGridAbout.Rows.Add("", "");
                    string controllerVersion = m_ConexDeviceY.GetControllerVersion();
                    if (controllerVersion != string.Empty)
                    {
                        dataGridAbout.Rows.Add(string.Format("{0} {1}", Properties.Resources.Controller_Version, m_ConexDeviceY.ShortName), controllerVersion.Trim());
                    }
                    dataGridAbout.Rows.Add(string.Format("{0} {1}", Properties.Resources.Instrument_Key, m_ConexDeviceY.ShortName), m_ConexDeviceY.InstrumentKey.Trim());
                }
                //Assemblies
                if (m_nbAssemblies > 0)
                {
                    dataGridAbout.Rows.Add("", "");
                    // Capped at twenty, since the arrays hold no more even when m_nbAssemblies is
                    // larger.
                    for (int i = 0; (i < m_nbAssemblies) && (i < MAX_NB_ASSEMBLIES); i++)
                    {
                        dataGridAbout.Rows.Add(m_strAssName[i], m_strAssVers[i]);
                    }
                }
                foreach (DataRow row in dataGridAbout.Rows)
                {
                    // Each row's two cells become the item text and its one subitem.
                    var strings = Array.ConvertAll(row.ItemArray, p => p.ToString());
                    listViewAbout.Items.Add(new ListViewItem(strings));
                }
            }
            catch (System.ArgumentNullException theException)
            {
                if (ConexLog != null)
                {
                    ConexLog.Error(LogSource, "FillAboutDataGrid exception: " + theException.Message);
                }
            }
        }

        /// <summary>
        /// Resets the count, then scans the Bin folder under the parent of the assembly's folder.
        /// For example, with 25 DLLs the count is 25 but only the first twenty names and versions
        /// are read. ReflectionOnlyLoadFrom reads the metadata without running the code. Any
        /// failure ends the scan and is shown in a dialog.
        /// </summary>
        private void GetAssembliesFromBinFolder()
        {
            try
            {
                m_nbAssemblies = 0;

                string assyPath = Directory.GetParent(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)).FullName;
                assyPath += "\\Bin";
                DirectoryInfo dirInfo = new DirectoryInfo(assyPath);

                if (dirInfo.Exists)
                {
                    FileSystemInfo[] fsInfo = dirInfo.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
                    m_nbAssemblies = fsInfo.Length;
                    if (m_nbAssemblies > 0)
                    {
                        for (int i = 0; (i < m_nbAssemblies) && (i < MAX_NB_ASSEMBLIES); i++)
                        {
                            AssemblyName assemblyName = Assembly.ReflectionOnlyLoadFrom(assyPath + "\\" + fsInfo[i].Name).GetName();
                            m_strAssName[i] = assemblyName.Name;
                            m_strAssVers[i] = assemblyName.Version.ToString();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show("GetAssembliesFromBinFolder exception: " + exception.Message);
            }
        }

        #region public methods

        /// <summary>
        /// Returns the text from resource dll in the language set.
        /// </summary>
        /// <param name="text">Resource name</param>
        /// <returns>Text in resource</returns>
        public override string GetString(string text)
        {
            // When Culture is null, ResourceManager uses the current UI culture; an unknown name
            // returns null.
            return Properties.Resources.ResourceManager.GetString(text, Properties.Resources.Culture);
        }

        /// <summary>
        /// Tests run in order and the first match wins: MainX is matched against its resource text,
        /// MainY against the tab's own caption, and any unmatched string selects About.
        /// </summary>
        public override void SetAppletActiveTab(string appletTab)
        {
            if (appletTab.Contains(Properties.Resources.MainX))
            {
                tabControl.SelectTab(tabPageMainX);
            }
            else if (appletTab.Contains(tabPageMainY.Text))
            {
                tabControl.SelectTab(tabPageMainY);
            }
            else if (appletTab.Contains(Properties.Resources.Setup))
            {
                tabControl.SelectTab(tabPageSetUp);
            }
            else if (appletTab.Contains(Properties.Resources.Diagnostics))
            {
                tabControl.SelectTab(tabPageDiagnostics);
            }
            else
            {
                tabControl.SelectTab(tabPageAbout);
            }
        }
        #endregion

        #region memorized position managment
        /// <summary>
        /// Takes each device's CurrentPosition at the moment of the call, keyed by the X and Y axis
        /// constants, adds it as one entry and reports that entry's name and point text in the
        /// status list.
        /// </summary>
        void OnMemorizeCurrentPosition()
        {
            Dictionary<int, double> positions = new Dictionary<int, double>();

            if(m_ConexDeviceX != null)
            {
                positions.Add(X, m_ConexDeviceX.CurrentPosition);
            }
            if(m_ConexDeviceY != null)
            {
                positions.Add(Y, m_ConexDeviceY.CurrentPosition);
            }
            MemorizedPositionManager.MemorizePosition memorizedPosition = m_memorizedPositionManager.AddPosition(positions);

            InsertTextInStatusListBox(string.Format("{0} ({1}) {2}", memorizedPosition.Name, memorizedPosition.PointStr,
                                                    Properties.Resources.Position_Save));
        }

        /// <summary>
        /// Copies the manager's positions string into the grid's in-memory XML, so the next grid
        /// save persists it; this needs m_xmlGridsetup, which ConfigureApplet creates.
        /// </summary>
        private void memorizedPositionManager_Changed()
        {
            //Update configuration string
             m_xmlGridsetup.XmlGridDocument.RootNode.XmlNode["MemorizedPositionRollingBuffer"].Attributes["Positions"].Value = m_memorizedPositionManager.ConfigurationString;
        }
        #endregion
    }
}
