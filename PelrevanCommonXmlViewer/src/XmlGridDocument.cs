using System;
using System.Collections;			// ArrayList
using System.IO;
using System.Windows.Forms;

using System.Xml;
using System.Xml.Xsl;				// XML transform
using System.Xml.Schema;			// XmlSchema*
using System.Xml.Serialization;		// XmlSerializer

namespace Pelrevan.Common.XmlViewer
{
	public class XmlGridDocument
	{
		private System.Xml.XmlDocument _xmlDoc;
		private XmlGridNode _xmlRoot;
		private string _fileName;
		private string _validationErrors;

		#region (Method) XmlAgainstSchemaValidateErrorHandler
		/// <summary>
		/// Collects every validation error so that all of them are reported together.
		/// </summary>
		private void XmlAgainstSchemaValidateErrorHandler(object sender, ValidationEventArgs e) 
		{
			_validationErrors += "\n" + "[Error: " + e.Message + "]";
		}
		#endregion

		private void Clear()
		{
			_xmlDoc = null;
			_xmlRoot = null;
			_validationErrors = null;
		}

		// validate right away
		public XmlGridDocument(string fileName)
		{
			try
			{
				_fileName = fileName;
				_xmlDoc = new System.Xml.XmlDocument();
				if (_xmlDoc != null)
				{
					// No resolver, so loading does not fetch external DTDs or entities.
					_xmlDoc.XmlResolver = null;
					_xmlDoc.Load(fileName);
				}
			}
			catch (Exception exc)
			{
				Clear();

				MessageBox.Show("The XML document is not valid! " + exc.Message,
					"Schema Validation Check",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);

				return;
			}

			try
			{
				// get schema from XML and point to schema file

				XmlAttribute cfg = (XmlAttribute) _xmlDoc.DocumentElement.Attributes.GetNamedItem("xsi:schemaLocation");

				String xsdRelative; // relative file name (path) of XSD file
				if (cfg != null)
				{
					// schemaLocation holds pairs of namespace and location, apart by any white space;
					// the second item is the first schema's location.
					xsdRelative = cfg.Value.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries)[1];
				}
				else {	// knowledgeBase config files do not contain namespace and schemaLocation
					// When neither attribute exists, the catch below tells the user and the document
					// is shown unvalidated.
					XmlNode location = _xmlDoc.DocumentElement.Attributes.GetNamedItem("xsi:noNamespaceSchemaLocation");
					if (location == null) throw new XmlSchemaException("Xml file :" + fileName + " names no schema (xsi:noNamespaceSchemaLocation)");
					xsdRelative = location.Value;
				}

				Uri xsdUri = new Uri(xsdRelative, UriKind.RelativeOrAbsolute);
				if (xsdUri.IsAbsoluteUri && xsdUri.IsFile) xsdRelative = xsdUri.LocalPath;

				if (! Path.IsPathRooted(xsdRelative))
				{
					//relative path
					String oldCwd = Directory.GetCurrentDirectory();	//save current dir
					// Relative schema paths resolve against the XML file's folder, so the working
					// directory is switched and then restored.
					Directory.SetCurrentDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));

					xsdRelative = Path.GetFullPath(xsdRelative);

					Directory.SetCurrentDirectory(oldCwd);
				}

				StreamReader reader; 
				try // Validate only if no errors on file open
				{
					reader = new StreamReader(xsdRelative); 
				}
				catch (Exception Ex)
				{
					MessageBox.Show("XSD file error " + Ex.Message, "Setup Support", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				using(reader)
				{
					XmlSchema schema;
					try
					{
						schema = XmlSchema.Read(reader, null);
					}
					catch (Exception exc)
					{
						MessageBox.Show("Invalid XSD file - " + exc.Message,
							"Setup Support",
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);
						return;
					}

					//apply schema
					XmlSchemaSet schemaSet = new XmlSchemaSet();
					schemaSet.Add(schema);
					// Compiling fills in types and facets before the document is validated against
					// them.
					schemaSet.Compile();
					_xmlDoc.Schemas = schemaSet;
				}

				// validate XML against schema
				_xmlDoc.Validate(new ValidationEventHandler(this.XmlAgainstSchemaValidateErrorHandler));

				if (null != _validationErrors)
				{
					// Shown by the catch below; the document is kept, so it stays viewable and
					// savable even when it is invalid.
					throw new XmlSchemaValidationException("Xml file :" + fileName + " not validated due to: " + _validationErrors);
				}
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message, "Schema Validation Check", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally // if exception is observed!
			{
				// Always runs (a load failure has returned before), so the grid gets a root even
				// after a schema error.
				_xmlRoot = new XmlGridNode(_xmlDoc.DocumentElement);
			}
		}

		public void SaveToFile(string fileName) 
		{
			// Nothing to save when the file did not load.
			if (_xmlDoc != null) _xmlDoc.Save(fileName);
		}

		public void Save() 
		{
			// Nothing to save when the file did not load.
			if (_xmlDoc != null) _xmlDoc.Save(_fileName);
		}

		public XmlGridNode RootNode 
		{
			get
			{
				return _xmlRoot;
			}
		}

		public string FileName
		{
			get
			{
				return _fileName;
			}
		}
	}
}
