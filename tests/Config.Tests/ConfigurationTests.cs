/*
 * Checks the shipped Configuration.xml of both programs, found beside the test assembly. Each file
 * must validate against the XSD it names, and every enumeration in that XSD must list the
 * generated enum's values in declaration order. The CONEX-AGAP file's mouse section must also
 * convert into the toolbox MouseConfiguration, carrying button and event over for the seven
 * tracking actions.
 */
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
        /// <summary>
        /// Builds &lt;assembly folder&gt;/&lt;program&gt;/Configuration.xml, so both tests need the
        /// program folders copied next to the test assembly.
        /// </summary>
        private static string Shipped(string program)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(ConfigurationTests).Assembly.Location), program, "Configuration.xml");
        }

        /// <summary>
        /// The grid finds the XSD through xsi:noNamespaceSchemaLocation and offers its enumerations,
        /// so each one must list the generated enum's values in its order (Level is cast to int).
        /// </summary>
        [Theory]
        [InlineData("PelrevanCONEXAGAP")]
        [InlineData("PelrevanCONEXAGP")]
        public void ShippedXmlValidatesAgainstItsXsdWhoseEnumerationsMatchTheClasses(string program)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Shipped(program));
            // The schema path comes from xsi:noNamespaceSchemaLocation, resolved relative to the
            // XML file's own folder.
            string xsd = Path.Combine(Path.GetDirectoryName(Shipped(program)), document.DocumentElement.GetAttribute("noNamespaceSchemaLocation", XmlSchema.InstanceNamespace));
            document.Schemas.Add(null, xsd);
            // With no handler, Validate throws on the first schema error, and that fails the test.
            document.Validate(null);

            Assert.DoesNotContain("appinfo", File.ReadAllText(xsd));
            Type[] enums = { typeof(XSD.PelrevanCONEXAGPConfigurationLoggingConfigurationLevel), typeof(XSD.PelrevanCONEXAGPConfigurationModelsInstrumentInfoCommunicationChannel),
                typeof(XSD.Instrument), typeof(XSD.Direction), typeof(XSD.Orientation), typeof(XSD.KeyLabel), typeof(XSD.MouseParametersMouseButton), typeof(XSD.MouseParametersMouseEvent) };
            XNamespace xs = XmlSchema.Namespace;
            foreach (XElement restriction in XDocument.Load(xsd).Descendants(xs + "restriction"))
            {
                // Ancestors() starts at the parent, so this is the name of the nearest named
                // simpleType or element around the restriction.
                string name = restriction.Ancestors().Attributes("name").First().Value;
                // Single throws unless exactly one listed enum ends with that name; "Level", for
                // example, matches only the LoggingConfigurationLevel enum.
                Type type = enums.Single(t => t.Name.EndsWith(name));
                // Expected values are the literal fields in declaration order, each taken as its
                // XmlEnum name or, without one, its field name.
                Assert.Equal(type.GetFields().Where(f => f.IsLiteral).Select(f => f.GetCustomAttributes(typeof(XmlEnumAttribute), false).Cast<XmlEnumAttribute>().Select(a => a.Name).DefaultIfEmpty(f.Name).First()),
                    restriction.Elements(xs + "enumeration").Select(e => (string)e.Attribute("value")));
            }
        }

        [Fact]
        public void ConvertMouseConfigurationCarriesTheSevenActionsOver()
        {
            ConfigurationManager manager = ConfigurationManager.GetInstance();
            manager.loadConfiguration(Shipped("PelrevanCONEXAGAP"));
            Pelrevan.CONEXAGAP.AppletToolBox.MouseConfiguration m = manager.ConvertMouseConfiguration(manager.Config.MouseConfiguration);

            var actions = new[] { m.EnterPositionTracking, m.ExitPositionTracking, m.SelectXaxis, m.SelectYaxis, m.IncreaseSensibility, m.DecreaseSensibility, m.MemorizeCurrentPosition };
            // Pairs are in the order of the actions array above, each as "MouseButton MouseEvent".
            Assert.Equal("Left Click,Right DoubleClick,Left DoubleClick,Right Click,None Wheelup,None Wheeldown,Middle Click",
                string.Join(",", actions.Select(a => a.MouseButton + " " + a.MouseEvent)));
            Assert.All(actions, a => Assert.True(a.MouseButtonSpecified && a.MouseEventSpecified));
            // The joystick actions are left without their Specified flags set.
            Assert.False(m.EnterPositionJoystick.MouseButtonSpecified || m.ExitPositionJoystick.MouseEventSpecified);
        }
    }
}
