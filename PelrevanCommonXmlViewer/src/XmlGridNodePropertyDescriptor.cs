using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Pelrevan.Common.XmlViewer
{
	/// <summary>
	/// Exposes one XML element as a single expandable grid property, named after the element and
	/// shown through the shared node converter.
	/// </summary>
	internal class XmlGridNodePropertyDescriptor : PropertyDescriptor 
	{
		private XmlGridNode _node;
		private static TypeConverter _converter = new XmlGridNodeConverter();

		public XmlGridNodePropertyDescriptor(XmlGridNode node) : base(node.XmlNode.Name, null) 
		{
			_node = node;
		}

		public override AttributeCollection Attributes 
		{
			get 
			{
				return new AttributeCollection(null);
			}
		}

		public override bool CanResetValue(object component) 
		{
			return true;
		}

		public override Type ComponentType 
		{
			get 
			{
				return null;
			}
		}

		public override string DisplayName 
		{
			get
			{
				return _node.XmlNode.Name;
			}
		}

		public override string Description 
		{
			get 
			{
				// Builds the grid help text from the element name, its schema type name and every
				// documentation text of its annotation; appinfo items are passed over.
				XmlNodeDescription descr = new XmlNodeDescription(DisplayName);
				XmlSchemaElement schemaElement = _node.SchemaElement;
				if (schemaElement != null && schemaElement.ElementSchemaType != null)
				{
					descr.DataType = schemaElement.ElementSchemaType.Name;
					if (schemaElement.Annotation != null)
					{
						string docs = null;
						foreach (XmlSchemaDocumentation doc in schemaElement.Annotation.Items.OfType<XmlSchemaDocumentation>())
						{
							foreach (XmlNode documentationNode in doc.Markup)
							{
								// Each documentation text starts on a new line, so the joined text
								// always begins with a line break.
								docs = docs + "\n" + documentationNode.InnerText.Trim();
							}
						}
						descr.Documentation = docs;
					}
				}
				return descr.ToString();
			}
		}

		public override object GetValue(object component) 
		{
			return _node;
		}

		public override bool IsReadOnly 
		{
			get 
			{
				return false;
			}
		}

		public override Type PropertyType 
		{
			get 
			{
				// Any missing link in the schema chain falls back to string, so elements without a
				// typed schema still show up as text.
				try
				{
					return _node.SchemaElement.SchemaType.Datatype.ValueType;
				}
				catch (NullReferenceException)
				{
					return typeof(string);
				}
			}
		}

		/// <summary>
		/// Reset and set do nothing; edits happen on the child descriptors, and the value returned
		/// is the node itself.
		/// </summary>
		public override void ResetValue(object component) 
		{
		}

		public override bool ShouldSerializeValue(object component) 
		{
			return true;
		}

		public override TypeConverter Converter
		{
			get
			{
				return _converter;
			}
		}

		public override void SetValue(object component, object value) 
		{
		}
	}

	// Sample TypeEditor displays a drop down as a NumericUpDown
	internal class IntTypeEditor : UITypeEditor 
	{
		private decimal _minVal;
		private decimal _maxVal;

		public IntTypeEditor()
		{
			_minVal = Decimal.MinValue;
			_maxVal = Decimal.MaxValue;
		}

		public IntTypeEditor(decimal minVal, decimal maxVal)
		{
			_maxVal = maxVal;
			_minVal = minVal;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) 
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value ) 
		{
			IWindowsFormsEditorService edSvc = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));

			if (edSvc == null) 
			{
				return value;
			}

			NumericUpDown numericUpDown = new NumericUpDown();

			// Convert.ToDecimal throws on a value that cannot be read as a number.
			decimal val = Convert.ToDecimal(value);

			// A bound that the value lies outside of is moved to the value, so a value of 150 with
			// a maximum of 100 gets a maximum of 150 and is shown as it is.
			numericUpDown.Maximum = Math.Max(_maxVal, val);
			numericUpDown.Minimum = Math.Min(_minVal, val);

			// Setting a value outside the control's current range throws, so the bounds above must
			// be set first.
			numericUpDown.Value = val;

			// Use the edSvc to show our forms control as the drop down.
			edSvc.DropDownControl(numericUpDown);

			// The edited value goes back as text, as the grid reads it, so that the grid converts
			// it to the property's type.
			string edited = numericUpDown.Value.ToString();
			numericUpDown.Dispose();
			return edited;
		}
	}
}
