using System;
using System.Xml;
using System.Xml.Schema;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pelrevan.Common.XmlViewer
{
	/// <summary>
	/// A component to display and edit xml trees as well as there subtrees and xml attributes in the .NET
	/// PropertyGrid control.
	/// </summary>
	/// <remarks>
	/// An XmlGridNode is the component to be set as SelectedObject in the propertyGrid control. All
	/// xml configurations available (Projects, Devices, Stages and Settings) are derived and opearted on by
	/// this type.
	/// <para>
	/// The XmlGridNode offers sets of PropertyDescriptors from which it can create PropertyGridItems for
	/// each child node or attribute. These PropertyDescriptors provide detailed informations on there
	/// xml node, from where the required Name, ValueType, value restrictions such as enumerations and
	/// minimum / maximum values and default values, not requierd xml attributes, the node description and
	/// more can be derived.
	/// </para>
	/// <para>
	/// The ToolTip Information comes from the XmlSchemaInfo which are available at every XmlNode.
	/// </para>
	/// </remarks>
	public class XmlGridNode : ICustomTypeDescriptor
	{
		/// <summary>
		/// Shared by all instances. Any modification sets it to false.
		/// </summary>
		public static bool updateSave = true;
		public delegate void ModifiedEventHandler(object sender, ModifiedEvent e);
		public delegate void UpdateButton();
		
		public static UpdateButton updateBtn;
		XmlNode _xmlNode ;
		XmlSchemaElement _schemaElement ;
		Collection<XmlGridNode> _childNodes ;

		public System.Xml.XmlNode InnerXmlNode
		{
			get { return _xmlNode ; }
		}
		
		public XmlSchemaElement SchemaElement
		{
			get { return _schemaElement ; }
		}
		
		public XmlNode XmlNode
		{
			get {return _xmlNode ;}
		}
		
		public Collection<XmlGridNode> ChildNodes
		{
			get {return _childNodes ;}
		}

		public bool IsLeaf
		{
			get
			{
				// A leaf is shown as one editable value: either no children and no attributes, or
				// exactly one text child. A leaf's attributes are not listed. Comment and
				// whitespace children also count as leaves, because their Attributes is null.
				return ((_childNodes.Count == 0) && ((XmlNode.Attributes == null) || (XmlNode.Attributes.Count == 0))) ||
						((_childNodes.Count == 1) && (_childNodes[0].XmlNode.NodeType == XmlNodeType.Text)) ;
			}
		}

		public bool IsText 
		{
			get
			{
				if (XmlNode.NodeType == XmlNodeType.Text)
					return true ;
				// Only Text nodes return early. Comment and whitespace nodes count as text, as in
				// IsLeaf, because their Attributes is null.
				return ((_childNodes.Count == 0) && ((XmlNode.Attributes == null) || (XmlNode.Attributes.Count == 0))) ;
			}
		}
		
		public XmlGridNode(XmlNode xmlNode)
		{
			_xmlNode = xmlNode ;
			// SchemaElement is null unless the document was validated against a schema.
			_schemaElement = _xmlNode.SchemaInfo.SchemaElement ;
			
			if (xmlNode.ChildNodes == null)
				return ;
			_childNodes = new Collection<XmlGridNode> () ;
			// Wraps the whole subtree eagerly, including text, whitespace and comment nodes.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				_childNodes.Add(new XmlGridNode(childNode)) ;
			}
		}

		public Type DisplayType
		{
			get
			{
				try
				{
                    XmlSchemaSimpleType SchemaSimple = SchemaElement.SchemaType as XmlSchemaSimpleType;
                    // An inline simple type declared on the element is used first, else the
                    // resolved type. Complex content has no Datatype; the NullReferenceException
                    // falls back to this class.
                    return (SchemaSimple != null ? SchemaSimple.Datatype : SchemaElement.ElementSchemaType.Datatype).ValueType;
                }
                catch (NullReferenceException)
				{
					return this.GetType() ;
				}
			}
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}
		
		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}
		
		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return TypeDescriptor.GetDefaultProperty(this, true);
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}
		
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return this ;
		}
		
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Attribute filters are ignored; the grid always gets the full set.
			return GetProperties();
		}

		public PropertyDescriptorCollection GetProperties()
		{
            bool fixedValue = false; string fixedValueName = "";
            PropertyDescriptorCollection propertyDescrs = new PropertyDescriptorCollection(null);
			if (_xmlNode.Attributes != null)
			{
				// Attributes of the document element are not listed. ParentNode must not be null,
				// so a detached node throws here.
				if (_xmlNode.ParentNode.NodeType != XmlNodeType.Document)
				{
					foreach (XmlAttribute attribute in _xmlNode.Attributes)
					{
                        // Permission attributes are never listed.
                        if (attribute.Name != "Permission")
                        {
                            XmlAttributePropertyDescriptor descr = new XmlAttributePropertyDescriptor(attribute);
                            descr.SetFixedValue(fixedValue, fixedValueName);
                            propertyDescrs.Add(descr);
                            // Every call builds fresh descriptors with fresh subscriptions.
                            descr.ModifiedEv += new XmlAttributePropertyDescriptor.ModifiedEventHandler(this.propertyDescr_ModifiedEv);
                        }
					}
				}
			}
			
			for (int i = 0; i < _childNodes.Count; i++)
			{
				// Leaves become editable value rows; other children become expandable rows that
				// wrap their XmlGridNode.
				if (_childNodes[i].IsLeaf)
				{
					XmlGridSimpleNodePropertyDescriptor simpleDescr = new XmlGridSimpleNodePropertyDescriptor(_childNodes[i].XmlNode) ;
                    if (fixedValue)
                        simpleDescr.SetFixedValue(fixedValue);
					propertyDescrs.Add(simpleDescr);
					simpleDescr.ModifiedEv += new XmlGridSimpleNodePropertyDescriptor.ModifiedEventHandler(this.simpleNodePropertyDescr_ModifiedEv);
				}
				else
				{
					propertyDescrs.Add(new XmlGridNodePropertyDescriptor(_childNodes[i]));
				}
			}
			return propertyDescrs;
		}
		
		private void simpleNodePropertyDescr_ModifiedEv(object sender, ModifiedEvent ev)
		{
			// Clears the shared static flag, as propertyDescr_ModifiedEv does.
			updateSave = false;
		}

		private void propertyDescr_ModifiedEv(object sender, ModifiedEvent ev)
		{
			updateSave = false;
		}

		public Type ComponentType
		{
			get
			{ return (typeof(XmlGridNode)); }
		}
	}
}
