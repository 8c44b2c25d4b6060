using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace Pelrevan.Common.XmlViewer
{
	/// <summary>
	/// Property wrapper to display and edit the contents of simple XmlNodes in the propertyGrid control of .NET
	/// </summary>
	internal class XmlGridSimpleNodePropertyDescriptor : XmlGridSimpleNodeGenericPropertyDescriptor
	{
		public delegate void ModifiedEventHandler(object sender, ModifiedEvent ev);
		public event ModifiedEventHandler ModifiedEv;

		XmlSchemaElement _schemaElement ;
		bool restrictedValue = false;

		protected override XmlSchemaObjectCollection Restrictions
		{
			get
			{
				try
				{
					// Facets exist only for elements whose type is a restricted simple type.
					// Otherwise a cast yields null, and each read logs a line to standard error.
					// Description reads this several times per call.
					return ((SchemaElement.ElementSchemaType as XmlSchemaSimpleType).Content as XmlSchemaSimpleTypeRestriction).Facets;
				}
				catch (NullReferenceException e)
				{
                    Console.Error.WriteLine("NullReferenceException: " + e.Message);
					return null ;
				}
			}
		}
		
		XmlSchemaElement SchemaElement
		{
			get { return _schemaElement ; }
		}
		
		protected override string DefaultValue
		{
			get
			{
				if (SchemaElement == null) return null ;
				return SchemaElement.DefaultValue ;
			}
		}

		protected override string FixedValue
		{
			get
			{
				if (SchemaElement == null) return null ;
				return SchemaElement.FixedValue ;
			}
		}

		protected override XmlSchemaAnnotation Annotation
		{
			get
			{
				if (SchemaElement == null) return null ;
				return SchemaElement.Annotation ;
			}
		}
		
		public XmlGridSimpleNodePropertyDescriptor(XmlNode node) : base(node)
		{
			// SchemaElement is null unless the document was validated against a schema; default,
			// fixed value and annotation are then null.
			_schemaElement = XmlNode.SchemaInfo.SchemaElement ;
		}

		public override object GetValue(object component)
		{
			return XmlNode.InnerText ;
		}

		public override void SetValue(object component, object Value)
		{
            // Set through SetFixedValue; blocks every edit, and no event is raised.
            if (restrictedValue)
			{
				MessageBox.Show("You have no rights to modify this configuration parameter");
				return;
			}

			string	oldValue = XmlNode.InnerText ;
			string	newValue = Value.ToString() ;
			bool	valueChanged = true ;

			// bool values come back as "True"/"False"; xs:boolean accepts only lowercase, so
			// "True" becomes "true".
			if ( PropertyType == typeof(bool) )
				newValue = newValue.ToLower() ;
			
			// Setting the node new contend will automatically validate the xml tree.
			// Unfortunatley assigning a invalid value will not result in an exception, but in a invalid
			// xmlNode (the value and all validation exceptions are stored in the xmlNode SchemaInfo).
			XmlNode.InnerText = newValue ;
			try
			{
				// With a null handler, validation errors throw XmlSchemaValidationException. An
				// InvalidOperationException is ignored and the new value is kept.
				XmlNode.OwnerDocument.Validate(null, XmlNode);
			}
			catch (InvalidOperationException)
			{
			}
			catch (XmlSchemaValidationException e)
			{
				MessageBox.Show(e.Message, "Value not validated!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				// The old text is restored without validating again.
				XmlNode.InnerText = oldValue ;
				valueChanged = false ;
			}

			// A rejected value leaves the node as it was, so no event is raised for it.
			if (!valueChanged)
				return;
			
			// Needs a subscriber; XmlGridNode.GetProperties always attaches one.
			ModifiedEv(this, new ModifiedEvent());
		}
		
		public override bool IsReadOnly
		{
			get
			{
				// With schema info, only a fixed value makes the property read-only.
				if (SchemaElement == null)
					return base.IsReadOnly;
				else
				{
					if (SchemaElement.FixedValue != null)
						return true ;
					return false;
				}
			}
		}

		public void SetFixedValue(bool value)
		{
			restrictedValue = value;
		}
	}
}
