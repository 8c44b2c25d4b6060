using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml;
using Pelrevan.Common.XmlViewer;
using Xunit;

namespace Pelrevan.Tests
{
    public class XmlGridTests
    {
        /// <summary>
        /// Loads a settings file that names its schema into XmlGrid as the applets do, edits a value
        /// through the grid's root node (each edit marks the document changed), tries a value the
        /// schema refuses, and saves.
        /// </summary>
        [Fact]
        public void GridEditsValidatesAndSavesSettingsFile()
        {
            string file = WriteSettings(Named + "<Level>3</Level></Settings>");

            using (XmlGrid grid = new XmlGrid(file))
            {
                XmlGridNode root = grid.XmlGridDocument.RootNode;
                PropertyDescriptor level = TypeDescriptor.GetProperties(root)["Level"];
                level.SetValue(root, "4");
                Assert.False(XmlGridNode.updateSave);
                level.SetValue(root, "5");
                Assert.False(XmlGridNode.updateSave);
                Assert.Equal("5", level.GetValue(root));

                Assert.Equal(new[] { "Value not validated!" }, Dismissed(() => level.SetValue(root, "9")));
                Assert.Equal("5", level.GetValue(root));

                grid.BtnSave_Click();
            }
            XmlDocument saved = new XmlDocument();
            saved.Load(file);
            Directory.Delete(Path.GetDirectoryName(file), true);
            Assert.Equal("5", saved.DocumentElement["Level"].InnerText);
        }

        /// <summary>
        /// A profile the schema refuses (an unknown element) or that names no schema is shown with
        /// its error in a message box, and saves; a file that does not load leaves nothing to save.
        /// </summary>
        [Fact]
        public void GridShowsAndSavesAFileItCannotValidate()
        {
            foreach (string content in new[] { Named + "<Level>3</Level><Note>old profile</Note></Settings>",
                "<Settings><Level>3</Level></Settings>" })
            {
                string file = WriteSettings(content);
                XmlGrid grid = null;
                Assert.Equal(new[] { "Schema Validation Check" }, Dismissed(() => grid = new XmlGrid(file)));
                grid.XmlGridDocument.RootNode.XmlNode["Level"].InnerText = "5";
                grid.BtnSave_Click();
                grid.Dispose();
                Assert.Contains("<Level>5</Level>", File.ReadAllText(file));

                File.WriteAllText(file, "<Settings>");
                Dismissed(() => grid = new XmlGrid(file));
                grid.BtnSave_Click();
                grid.Dispose();
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }

        /// <summary>
        /// A file that names its schema's namespace and location apart by a line break is validated
        /// against that schema.
        /// </summary>
        [Fact]
        public void GridFindsTheSchemaOfANamespacedFile()
        {
            string file = WriteSettings("<Settings xmlns=\"urn:settings\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                "xsi:schemaLocation=\"urn:settings\n    Settings.xsd\"><Level>3</Level></Settings>",
                Schema.Replace("<xs:schema ", "<xs:schema targetNamespace=\"urn:settings\" elementFormDefault=\"qualified\" "));
            XmlGrid grid = null;
            Assert.Empty(Dismissed(() => grid = new XmlGrid(file)));
            Assert.Equal(typeof(int), TypeDescriptor.GetProperties(grid.XmlGridDocument.RootNode)["Level"].PropertyType);
            grid.Dispose();
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        /// <summary>
        /// The grid's numeric editor opens on a value above the schema's maximum (a file the schema
        /// refuses is shown) and gives the value back as text, as the grid reads and converts it.
        /// </summary>
        [Fact]
        public void GridEditorOpensOnAValueOutsideTheSchemaRange()
        {
            string file = WriteSettings(Named + "<Level>150</Level></Settings>");
            XmlGrid grid = null;
            Dismissed(() => grid = new XmlGrid(file));
            XmlGridNode root = grid.XmlGridDocument.RootNode;
            PropertyDescriptor level = TypeDescriptor.GetProperties(root)["Level"];
            UITypeEditor editor = (UITypeEditor) level.GetEditor(typeof(UITypeEditor));
            Assert.Equal("150", editor.EditValue(null, new DropDownService(), level.GetValue(root)));
            grid.Dispose();
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        /// <summary>
        /// An element whose annotation holds an appinfo beside its documentation is described with
        /// that documentation; a comment in the file is a node like the others.
        /// </summary>
        [Fact]
        public void GridDescribesAnnotatedElementOfACommentedFile()
        {
            string file = WriteSettings(Named + "<!-- tuned --><Axis><Level>3</Level></Axis></Settings>",
                "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Settings\"><xs:complexType><xs:sequence>" +
                "<xs:element name=\"Axis\"><xs:annotation><xs:appinfo>grid</xs:appinfo><xs:documentation>Axis settings.</xs:documentation>" +
                "</xs:annotation><xs:complexType><xs:sequence><xs:element name=\"Level\" type=\"xs:int\"/></xs:sequence></xs:complexType>" +
                "</xs:element></xs:sequence></xs:complexType></xs:element></xs:schema>");
            using (XmlGrid grid = new XmlGrid(file))
            {
                XmlGridNode root = grid.XmlGridDocument.RootNode;
                Assert.Contains("Axis settings.", TypeDescriptor.GetProperties(root)["Axis"].Description);
                Assert.True(root.ChildNodes[0].IsText);
            }
            Directory.Delete(Path.GetDirectoryName(file), true);
        }

        private const string Named = "<Settings xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
            "xsi:noNamespaceSchemaLocation=\"Settings.xsd\">";

        private const string Schema = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"Settings\"><xs:complexType><xs:sequence>" +
            "<xs:element name=\"Level\"><xs:simpleType><xs:restriction base=\"xs:int\"><xs:maxInclusive value=\"6\"/></xs:restriction>" +
            "</xs:simpleType></xs:element></xs:sequence></xs:complexType></xs:element></xs:schema>";

        /// <summary>
        /// Writes Settings.xsd (by default Schema) and a Settings.xml with the given content into a
        /// new folder; returns the XML file's path.
        /// </summary>
        private static string WriteSettings(string content, string schema = Schema)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Settings.xsd"), schema);
            string file = Path.Combine(folder, "Settings.xml");
            File.WriteAllText(file, content);
            return file;
        }

        /// <summary>
        /// Runs the action while a timer closes, from inside their modal loop, the message boxes it
        /// shows; returns their captions.
        /// </summary>
        private static List<string> Dismissed(Action action)
        {
            List<string> captions = new List<string>();
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    captions.Add(form.Text);
                    form.BeginInvoke(new MethodInvoker(form.Close));
                }
            };
            closer.Start();
            action();
            closer.Dispose();
            return captions;
        }

        /// <summary>
        /// The grid's drop-down service as an editor gets it; the drop-down closes at once.
        /// </summary>
        private class DropDownService : IServiceProvider, IWindowsFormsEditorService
        {
            public object GetService(Type serviceType) { return this; }
            public void DropDownControl(Control control) { }
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) { return DialogResult.OK; }
        }
    }
}
