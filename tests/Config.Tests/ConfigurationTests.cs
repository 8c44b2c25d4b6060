using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Pelrevan.CONEXAGP;
using Xunit;

namespace Pelrevan.Tests
{
    public class ConfigurationTests
    {
        private static string Shipped(string program)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(ConfigurationTests).Assembly.Location), program, "Configuration.xml");
        }

        private static XSD.PelrevanCONEXAGPConfiguration Load(string program)
        {
            ConfigurationManager manager = ConfigurationManager.GetInstance();
            manager.loadConfiguration(Shipped(program));
            return manager.Config;
        }

        [Fact]
        public void AgapConfigurationLoadsWhatTheProgramReads()
        {
            XSD.PelrevanCONEXAGPConfiguration config = Load("002");
            Assert.Equal("CONEX-AGAP", config.Models.InstrumentInfo.InstrumentType);
            Assert.Equal(6, config.InstrumentInformation.NbDigits);
            Assert.Equal(XSD.PelrevanCONEXAGPConfigurationLoggingConfigurationLevel.Info, config.LoggingConfiguration.Level);
            Assert.Equal(@"\Logs", config.LoggingConfiguration.LogPath);
            Assert.Equal(new[] { 0.5, 0.05, 0.05, 0.75, 0.75, 0.1 }, new[] { config.TrackingConfiguration.StartedSensibility, config.TrackingConfiguration.MinimumAmplitudeX, config.TrackingConfiguration.MinimumAmplitudeY,
                config.TrackingConfiguration.MaximumAmplitudeX, config.TrackingConfiguration.MaximumAmplitudeY, config.TrackingConfiguration.IncrementalStep });
            Assert.Equal(XSD.Direction.Normal, config.TrackingConfiguration.YDirection);
            Assert.Equal(XSD.Orientation.Normal, config.TrackingConfiguration.Orientation);
            Assert.Equal(new[] { XSD.KeyLabel.A, XSD.KeyLabel.S, XSD.KeyLabel.D, XSD.KeyLabel.X, XSD.KeyLabel.S, XSD.KeyLabel.W }, new[] { config.JoggingConfiguration.XKey1,
                config.JoggingConfiguration.XKey2, config.JoggingConfiguration.XKey3, config.JoggingConfiguration.YKey1, config.JoggingConfiguration.YKey2, config.JoggingConfiguration.YKey3 });
            Assert.Equal(10d, config.JoggingConfiguration.DeccelerationStep);
            Assert.Equal("", config.MemorizedPositionRollingBuffer.Positions);
            Assert.Equal(10, config.MemorizedPositionRollingBuffer.BufferDepth);
            Assert.Equal(100, config.Diagnostics.Delay);
        }

        [Fact]
        public void AgpConfigurationDrivesXAndYFromTheFirstAndSecondKey()
        {
            XSD.PelrevanCONEXAGPConfiguration config = Load("004");
            Assert.Equal("CONEX-AGP", config.Models.InstrumentInfo.InstrumentType);
            Assert.Equal(XSD.Instrument.Instrument1, config.Models.InstrumentInfo.XAxis);
            Assert.Equal(XSD.Instrument.Instrument2, config.Models.InstrumentInfo.YAxis);
            Assert.Equal(100, config.InstrumentInformation.PollingInterval);
            Assert.Equal(5d, config.TrackingConfiguration.MaximumAmplitudeY);
            Assert.Equal(XSD.Direction.Normal, config.TrackingConfiguration.XDirection);
            Assert.Equal("", config.MemorizedPositionRollingBuffer.Positions);
        }

        /// <summary>
        /// The grid finds the XSD through xsi:noNamespaceSchemaLocation and offers its enumerations,
        /// so each one must list the generated enum's values in its order (Level is cast to int).
        /// </summary>
        [Theory]
        [InlineData("002")]
        [InlineData("004")]
        public void ShippedXmlValidatesAgainstItsXsdWhoseEnumerationsMatchTheClasses(string program)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Shipped(program));
            string xsd = Path.Combine(Path.GetDirectoryName(Shipped(program)), document.DocumentElement.GetAttribute("noNamespaceSchemaLocation", XmlSchema.InstanceNamespace));
            document.Schemas.Add(null, xsd);
            document.Validate(null);

            Assert.DoesNotContain("appinfo", File.ReadAllText(xsd));
            Type[] enums = { typeof(XSD.PelrevanCONEXAGPConfigurationLoggingConfigurationLevel), typeof(XSD.PelrevanCONEXAGPConfigurationModelsInstrumentInfoCommunicationChannel),
                typeof(XSD.Instrument), typeof(XSD.Direction), typeof(XSD.Orientation), typeof(XSD.KeyLabel), typeof(XSD.MouseParametersMouseButton), typeof(XSD.MouseParametersMouseEvent) };
            XNamespace xs = XmlSchema.Namespace;
            foreach (XElement restriction in XDocument.Load(xsd).Descendants(xs + "restriction"))
            {
                string name = restriction.Ancestors().Attributes("name").First().Value;
                Type type = enums.Single(t => t.Name.EndsWith(name));
                Assert.Equal(type.GetFields().Where(f => f.IsLiteral).Select(f => f.GetCustomAttributes(typeof(XmlEnumAttribute), false).Cast<XmlEnumAttribute>().Select(a => a.Name).DefaultIfEmpty(f.Name).First()),
                    restriction.Elements(xs + "enumeration").Select(e => (string)e.Attribute("value")));
            }
        }

        [Fact]
        public void ConvertMouseConfigurationCarriesTheSevenActionsOver()
        {
            ConfigurationManager manager = ConfigurationManager.GetInstance();
            manager.loadConfiguration(Shipped("002"));
            Pelrevan.CONEXAGAP.AppletToolBox.MouseConfiguration m = manager.ConvertMouseConfiguration(manager.Config.MouseConfiguration);

            var actions = new[] { m.EnterPositionTracking, m.ExitPositionTracking, m.SelectXaxis, m.SelectYaxis, m.IncreaseSensibility, m.DecreaseSensibility, m.MemorizeCurrentPosition };
            Assert.Equal("Left Click,Right DoubleClick,Left DoubleClick,Right Click,None Wheelup,None Wheeldown,Middle Click",
                string.Join(",", actions.Select(a => a.MouseButton + " " + a.MouseEvent)));
            Assert.All(actions, a => Assert.True(a.MouseButtonSpecified && a.MouseEventSpecified));
            Assert.False(m.EnterPositionJoystick.MouseButtonSpecified || m.ExitPositionJoystick.MouseEventSpecified);
        }
    }
}
