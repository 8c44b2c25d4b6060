/*
 * Exposes one XML attribute as an editable grid property, taking its default, fixed value,
 * annotation and facets from the schema attribute that the node's schema info held at
 * construction. An edit is written into the node, and then the node is validated against the
 * document's schemas. A validation error shows a message and restores the old text, while a value
 * that passes raises ModifiedEv. SetFixedValue sets the flag that makes SetValue refuse every
 * edit.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;

namespace Pelrevan.Common.XmlViewer
{
	internal class XmlAttributePropertyDescriptor: XmlGridSimpleNodeGenericPropertyDescriptor
	{
		public delegate void ModifiedEventHandler(object sender, ModifiedEvent ev);
		public event ModifiedEventHandler ModifiedEv;

		private bool restrictedValue;

		XmlSchemaAttribute _schemaAttribute;

		private XmlSchemaAttribute SchemaAttribute
		{
			get
			{
				return _schemaAttribute;
			}
		}

		protected override XmlSchemaObjectCollection Restrictions
		{
			get
			{
				try
				{
					// Content that is not a restriction casts to null, and the resulting
					// NullReferenceException, like one from a missing schema attribute or type,
					// yields null, meaning no facets.
					return (SchemaAttribute.AttributeSchemaType.Content as XmlSchemaSimpleTypeRestriction).Facets;
				}
				catch (NullReferenceException)
				{
					return null;
				}
			}
		}

		protected override string DefaultValue
		{
			get
			{
				if (SchemaAttribute == null)
				{
					return null;
				}

				return SchemaAttribute.DefaultValue;
			}
		}

		protected override string FixedValue
		{
			get
			{
				if (SchemaAttribute == null)
				{
					return null;
				}

				return SchemaAttribute.FixedValue;
			}
		}

		protected override  XmlSchemaAnnotation Annotation
		{
			get
			{
				if (SchemaAttribute == null)
				{
					return null;
				}

				return SchemaAttribute.Annotation;
			}
		}

		public XmlAttributePropertyDescriptor(XmlNode node) : base(node) 
		{
			_schemaAttribute = node.SchemaInfo.SchemaAttribute;
		}

		public override object GetValue(object component) 
		{
			return XmlNode.Value;
		}

		public override void SetValue(object component, object Value) 
		{
			if (restrictedValue)
			{
				MessageBox.Show("You have no rights to modify this configuration parameter");
				return;
			}

			// keep the old value if an exception is raised
			string lastValue = XmlNode.Value;

			// inform catcher that all is well
			bool ret = true;

			if (PropertyType != typeof(bool))
			{
				XmlNode.Value = Value.ToString();
			}
			else 
			{
				// Booleans are written in lowercase, so True becomes true, the form that XML
				// Schema's boolean type accepts.
				XmlNode.Value = Value.ToString().ToLower();
			}
		
			
			String xmlString = ((XmlGridNode) component).InnerXmlNode.OuterXml;

			// reading from document doesn't validate node if other part of document is invalid 
			try
			{
				// An InvalidOperationException is ignored and the new value stays, so only a
				// schema validation error reverts the edit and skips ModifiedEv.
				XmlNode.OwnerDocument.Validate(null, XmlNode);
			}
			catch (InvalidOperationException)
			{
			}
			catch (XmlSchemaValidationException exc)
			{
				MessageBox.Show(exc.Message, "Value not validated!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				XmlNode.Value = lastValue;
				ret = false;
			}

			if (ret == false) return; // setValue failed

			ModifiedEv(this, new ModifiedEvent());
		}

		public override bool IsReadOnly 
		{
			get 
			{
				if (SchemaAttribute == null)
				{
					return base.IsReadOnly;
				}
				// An attribute whose schema gives a fixed value is read-only, and one with no
				// schema info falls back to the base rule.
				return SchemaAttribute.FixedValue != null;
			}
		}
		
		public void SetFixedValue(bool value, String groups)
		{
			restrictedValue = value;
			descr.Groups = groups;
			
		}
	}
}
