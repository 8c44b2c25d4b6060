/*
 * Loads an XML configuration file into generated XSD classes and turns its mouse section into the
 * mouse configuration type used by AppletToolBox. A single shared instance, created on first
 * request, holds the most recently loaded configuration. Callers must call loadConfiguration
 * before reading Config or passing its mouse section to ConvertMouseConfiguration, because Config
 * is null until then.
 */
using System.IO;
using System.Xml.Serialization;
using AppletToolBox = Pelrevan.CONEXAGAP.AppletToolBox;

namespace Pelrevan.CONEXAGP
{
    public class ConfigurationManager
    {
        /// <summary>
        /// Null until the first load finishes. A later load replaces the whole object rather than
        /// merging into it.
        /// </summary>
        private XSD.PelrevanCONEXAGPConfiguration m_config;

        public XSD.PelrevanCONEXAGPConfiguration Config
        {
            get { return m_config; }
        }

        private static ConfigurationManager m_configurationManager;

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// The instance starts with no configuration loaded.
        /// </summary>
        public static ConfigurationManager GetInstance()
        {
            if (m_configurationManager == null)
            {
                m_configurationManager = new ConfigurationManager();
            }
            return m_configurationManager;
        }

        private XmlSerializer m_configSerializer;

        /// <summary>
        /// Builds a new serializer on each call. m_config is assigned only after Deserialize
        /// returns, so a malformed file throws and leaves any earlier configuration in place.
        /// </summary>
        public void loadConfiguration(string fileName)
        {
            m_configSerializer = new XmlSerializer(typeof(XSD.PelrevanCONEXAGPConfiguration));
            // Opened before the try, so a missing or unreadable file throws here and there is no
            // reader to close.
            TextReader tr = new StreamReader(fileName);
            try
            {
                m_config = (XSD.PelrevanCONEXAGPConfiguration)m_configSerializer.Deserialize(tr);
            }
            finally
            {
                // Runs even when Deserialize throws, so the file handle is released on both
                // success and failure.
                tr.Close();
            }
        }

        /// <summary>
        /// Copies the seven XSD mouse entries into a new object. Each of the seven sub-objects in
        /// xsdMouseConfiguration must be non-null, or reading its MouseButton throws.
        /// </summary>
        public Pelrevan.CONEXAGAP.AppletToolBox.MouseConfiguration ConvertMouseConfiguration(XSD.MouseConfiguration xsdMouseConfiguration)
        {
            Pelrevan.CONEXAGAP.AppletToolBox.MouseConfiguration mouseConfiguration = new AppletToolBox.MouseConfiguration();

            // Nine entries are created so that every property of the result is non-null, including
            // the two joystick entries that have no XSD source.
            mouseConfiguration.DecreaseSensibility = new AppletToolBox.MouseParameters();
            mouseConfiguration.EnterPositionJoystick = new AppletToolBox.MouseParameters();
            mouseConfiguration.EnterPositionTracking = new AppletToolBox.MouseParameters();
            mouseConfiguration.ExitPositionJoystick = new AppletToolBox.MouseParameters();
            mouseConfiguration.ExitPositionTracking = new AppletToolBox.MouseParameters();
            mouseConfiguration.IncreaseSensibility = new AppletToolBox.MouseParameters();
            mouseConfiguration.MemorizeCurrentPosition = new AppletToolBox.MouseParameters();
            mouseConfiguration.SelectXaxis = new AppletToolBox.MouseParameters();
            mouseConfiguration.SelectYaxis = new AppletToolBox.MouseParameters();

            // The joystick pair is flagged false because XSD.MouseConfiguration has no joystick
            // entries to copy from. The other seven are flagged true because their values are
            // filled in below.
            mouseConfiguration.DecreaseSensibility.MouseButtonSpecified =  true;
            mouseConfiguration.EnterPositionJoystick.MouseButtonSpecified = false;
            mouseConfiguration.EnterPositionTracking.MouseButtonSpecified = true;
            mouseConfiguration.ExitPositionJoystick.MouseButtonSpecified = false;
            mouseConfiguration.ExitPositionTracking.MouseButtonSpecified = true;
            mouseConfiguration.IncreaseSensibility.MouseButtonSpecified = true;
            mouseConfiguration.MemorizeCurrentPosition.MouseButtonSpecified = true;
            mouseConfiguration.SelectXaxis.MouseButtonSpecified = true;
            mouseConfiguration.SelectYaxis.MouseButtonSpecified = true;

            mouseConfiguration.DecreaseSensibility.MouseEventSpecified = true;
            mouseConfiguration.EnterPositionJoystick.MouseEventSpecified = false;
            mouseConfiguration.EnterPositionTracking.MouseEventSpecified = true;
            mouseConfiguration.ExitPositionJoystick.MouseEventSpecified = false;
            mouseConfiguration.ExitPositionTracking.MouseEventSpecified = true;
            mouseConfiguration.IncreaseSensibility.MouseEventSpecified = true;
            mouseConfiguration.MemorizeCurrentPosition.MouseEventSpecified = true;
            mouseConfiguration.SelectXaxis.MouseEventSpecified = true;
            mouseConfiguration.SelectYaxis.MouseEventSpecified = true;


            // The joystick entries are skipped here and keep whatever values a new MouseParameters
            // starts with.
            mouseConfiguration.DecreaseSensibility.MouseButton = xsdMouseConfiguration.DecreaseSensibility.MouseButton;
            mouseConfiguration.EnterPositionTracking.MouseButton = xsdMouseConfiguration.EnterPositionTracking.MouseButton;
            mouseConfiguration.ExitPositionTracking.MouseButton = xsdMouseConfiguration.ExitPositionTracking.MouseButton;
            mouseConfiguration.IncreaseSensibility.MouseButton = xsdMouseConfiguration.IncreaseSensibility.MouseButton;
            mouseConfiguration.MemorizeCurrentPosition.MouseButton = xsdMouseConfiguration.MemorizeCurrentPosition.MouseButton;
            mouseConfiguration.SelectXaxis.MouseButton = xsdMouseConfiguration.SelectXaxis.MouseButton;
            mouseConfiguration.SelectYaxis.MouseButton = xsdMouseConfiguration.SelectYaxis.MouseButton;


            // Covers the same seven entries as the button copy above, so each entry flagged true
            // gets both a button and an event.
            mouseConfiguration.DecreaseSensibility.MouseEvent = xsdMouseConfiguration.DecreaseSensibility.MouseEvent;
            mouseConfiguration.EnterPositionTracking.MouseEvent = xsdMouseConfiguration.EnterPositionTracking.MouseEvent;
            mouseConfiguration.ExitPositionTracking.MouseEvent = xsdMouseConfiguration.ExitPositionTracking.MouseEvent;
            mouseConfiguration.IncreaseSensibility.MouseEvent = xsdMouseConfiguration.IncreaseSensibility.MouseEvent;
            mouseConfiguration.MemorizeCurrentPosition.MouseEvent = xsdMouseConfiguration.MemorizeCurrentPosition.MouseEvent;
            mouseConfiguration.SelectXaxis.MouseEvent = xsdMouseConfiguration.SelectXaxis.MouseEvent;
            mouseConfiguration.SelectYaxis.MouseEvent = xsdMouseConfiguration.SelectYaxis.MouseEvent;

            // The input object is only read and is not modified.
            return mouseConfiguration;
        }
    }
}
