using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Pelrevan.Common.XmlViewer;
using Xunit;

namespace Pelrevan.Tests
{
    public class XmlGridTests
    {
        /// <summary>
        /// Loads a settings file that names its schema into XmlGrid as the applets do, edits a value
        /// through the grid's root node, tries a value the schema refuses, and saves.
        /// </summary>
        [Fact]
        public void GridEditsValidatesAndSavesSettingsFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Settings.xsd"),
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Settings\"><xs:complexType><xs:sequence>" +
                "<xs:element name=\"Level\"><xs:simpleType><xs:restriction base=\"xs:int\"><xs:maxInclusive value=\"6\"/></xs:restriction>" +
                "</xs:simpleType></xs:element></xs:sequence></xs:complexType></xs:element></xs:schema>");
            string file = Path.Combine(folder, "Settings.xml");
            File.WriteAllText(file, "<Settings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                "xsi:noNamespaceSchemaLocation=\"Settings.xsd\"><Level>3</Level></Settings>");

            XmlGrid grid = new XmlGrid(file);
            XmlGridNode root = grid.XmlGridDocument.RootNode;
            PropertyDescriptor level = TypeDescriptor.GetProperties(root)["Level"];
            level.SetValue(root, "5");
            Assert.Equal("5", level.GetValue(root));

            // The refusal shows a message box; the timer closes it from inside its modal loop.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    form.BeginInvoke(new MethodInvoker(form.Close));
                }
            };
            closer.Start();
            level.SetValue(root, "9");
            closer.Dispose();
            Assert.Equal("5", level.GetValue(root));

            grid.BtnSave_Click();
            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            Directory.Delete(folder, true);
            Assert.Equal("5", saved.DocumentElement["Level"].InnerText);
        }
    }
}
