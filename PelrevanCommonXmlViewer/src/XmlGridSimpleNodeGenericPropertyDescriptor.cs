/*
 * Wraps one XmlNode as a PropertyDescriptor so a PropertyGrid can show and edit it, taking its
 * type, editor, converter and tooltip text from schema data. The schema data comes from four
 * virtual hooks (Restrictions, DefaultValue, FixedValue, Annotation) that return null here, so
 * this class alone reports only name, type and read-only state until a subclass overrides them.
 * The facets from Restrictions feed the enum list used by Converter and Description, and the
 * min/max bounds used by GetEditor and Description. Any null reference met while reading schema
 * data is caught and replaced by a fallback.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;

namespace Pelrevan.Common.XmlViewer
{
	/// <summary>
	/// Property wrapper to display and edit the contents of any XmlNode in the propertyGrid control of .NET
	/// </summary>
	internal class XmlGridSimpleNodeGenericPropertyDescriptor : PropertyDescriptor
	{
		/// <summary>
		/// The wrapped node; every value, type and read-only answer is read from it.
		/// </summary>
		private XmlNode _xmlNode ;

		/// <summary>
		/// One description object per descriptor, overwritten field by field on each Description
		/// read.
		/// </summary>
		public XmlNodeDescription descr ;
		
		/// <summary>
		/// Facet collection of the node's simple type; null means no restrictions.
		/// </summary>
		protected virtual XmlSchemaObjectCollection Restrictions
		{
			get
			{
				return null;
			}
		}
		
		/// <summary>
		/// Returns null both when Restrictions is null and when no facet is an enumeration, so
		/// callers test for null and never for an empty array.
		/// </summary>
		private string[] EnumRestrictions
		{
			get
			{
				try
				{
					StringCollection enumRestrictions = new StringCollection() ;
					// A null Restrictions throws here, and the catch turns that into null.
					foreach (XmlSchemaFacet facet in Restrictions)
					{
						if (facet is XmlSchemaEnumerationFacet )
							enumRestrictions.Add( facet.Value ) ;
					}

					string[] enumStrings = null ;
					if (enumRestrictions.Count > 0)
					{
						enumStrings = new string[enumRestrictions.Count] ;
						enumRestrictions.CopyTo(enumStrings,0) ;
					}
					return enumStrings ;
				}
				catch (NullReferenceException)
				{
					return null ;
				}
			}
		}
		
		/// <summary>
		/// Null makes the description show its Not Applicable text.
		/// </summary>
		protected virtual string DefaultValue
		{
			get
			{
				return null ;
			}
		}

		protected virtual string FixedValue
		{
			get
			{
				return null ;
			}
		}

		/// <summary>
		/// Null makes Documentation throw on Items and return null.
		/// </summary>
		protected virtual XmlSchemaAnnotation Annotation
		{
			get
			{
				return null ;
			}
		}
		
		public XmlGridSimpleNodeGenericPropertyDescriptor(XmlNode node) : base(node.Name, null)
		{
			_xmlNode = node ;
			// The description's configuration name comes from DisplayName, so a Permission node
			// gets a single-space name.
			descr = new XmlNodeDescription(this.DisplayName) ;

		}
		
		public override string DisplayName
		{
			get
			{
				// A Permission node shows a single space as its grid label.
				if ( _xmlNode.Name == "Permission")
					return " " ;
				return _xmlNode.Name ;
			}
		}
		
		public override Type PropertyType
		{
			get
			{
				try
				{
					return _xmlNode.SchemaInfo.SchemaType.Datatype.ValueType ;
				}
				catch (NullReferenceException)
				{
					// Used when the node has no schema type or datatype.
					return typeof(string) ;
				}
			}
		}

		public XmlNode XmlNode
		{
			get { return _xmlNode ; }
		}
		
		public string Documentation
		{
			get
			{
				try
				{
					XmlSchemaObjectCollection ItemCollection = Annotation.Items ;
					string docu = null ;
					foreach (XmlSchemaObject ItemObject in ItemCollection)
					{
						XmlSchemaDocumentation DocuObject = ItemObject as XmlSchemaDocumentation;
						
						if ( DocuObject != null && DocuObject.Markup != null)
						{
							foreach (XmlNode Markup in DocuObject.Markup)
							{
								// Each markup node adds a new line indented by four spaces, with
								// tabs turned into two spaces. Appending to the null start works
								// because C# treats a null operand in string concatenation as
								// empty.
								docu += "\n    " + Markup.InnerText.Trim().Replace("\t","  ");
							}
						}
					}

					return docu ;
				}
				catch (NullReferenceException)
				{
					return null ;
				}
			}
		}

		public override string Description
		{
			get
			{
				// Fields are set again on every read, so the tooltip follows the node's current
				// read-only state.
				descr.DataType = this.PropertyType.Name ;
				descr.Documentation = this.Documentation ;
				descr.IsReadOnly = this.IsReadOnly.ToString() ;
				descr.FixedValue = this.FixedValue ;
				descr.DefaultValue = this.DefaultValue ;

				if (Restrictions != null && Restrictions.Count > 0)
				{
					string[] enumRestr = EnumRestrictions;
					if (enumRestr != null)
					{
						// Joins the values with commas, e.g. {"a","b","c"} becomes "a, b, c".
						string restrs = enumRestr[0] ;
						for (int i = 1; i < enumRestr.Length; i++)
						{
							restrs += ", " + enumRestr[i] ;
						}			
						descr.EnumValues = restrs ;
					}

					foreach (XmlSchemaFacet facet in Restrictions)
					{
						// An exclusive bound is shown as the bound plus or minus one, e.g.
						// minExclusive 0 appears as minimum 1.
						if (facet is XmlSchemaMinInclusiveFacet)
							descr.MinValue = facet.Value ;
						
						else if (facet is XmlSchemaMinExclusiveFacet)
							descr.MinValue = Convert.ToString(Convert.ToDecimal(facet.Value, CultureInfo.InvariantCulture) + 1) ;
						
						else if (facet is XmlSchemaMaxInclusiveFacet)
							descr.MaxValue = facet.Value ;
						
						else if (facet is XmlSchemaMaxExclusiveFacet)
							descr.MaxValue = Convert.ToString(Convert.ToDecimal(facet.Value, CultureInfo.InvariantCulture) - 1) ;
					}
				}

				return descr.ToString() ;
			}
		}
		
		public override object GetEditor(Type editorBaseType)
		{
			decimal min ;
			decimal max;
			Type myType = this.PropertyType ;
			
			// Strings, dates and other non-numeric types use the default editor.
			if (!myType.IsPrimitive && myType != typeof(decimal))
			{
				return base.GetEditor (editorBaseType);
			}

			// The default values for integral types are
			// the maximum possible values, hence range validation
			// is mostly done by the TypeDescriptor themself.
			if (myType == typeof(short))
			{
				min = new decimal(Int16.MinValue) ;
				max = new decimal(Int16.MaxValue);
			}
			else if (myType == typeof(int))
			{
				min = new decimal(Int32.MinValue) ;
				max = new decimal(Int32.MaxValue);
			}
			else if (myType == typeof(long))
			{
				min = new decimal(Int64.MinValue) ;
				max = new decimal(Int64.MaxValue);
			}
			else if (myType == typeof(Byte))
			{
				min = new decimal(0) ;
				max = new decimal(Byte.MaxValue);
			}
			else if (myType == typeof(UInt16))
			{
				min = new decimal(0) ;
				max = new decimal(UInt16.MaxValue);
			}
			else if (myType == typeof(UInt32))
			{
				min = new decimal(0) ;
				max = new decimal(UInt32.MaxValue);
			}
			else if (myType == typeof(UInt64))
			{
				min = new decimal(0) ;
				max = new decimal(UInt64.MaxValue);
			}
			else if (myType == typeof(decimal))
			{
				min = decimal.MinValue  ;
				max = decimal.MaxValue;
			}
			else
			{
				// Primitive types not listed above, such as bool, double or char, also use the
				// default editor.
				return base.GetEditor (editorBaseType);
			}

			// Schema facets (invariant numbers) narrow the type's full range. Exclusive bounds of
			// an integral type step by one, e.g. minExclusive 0 gives min 1; a decimal keeps the
			// bound, and the schema check on set refuses the bound itself.
			decimal step = (myType == typeof(decimal)) ? 0 : 1;
			if (Restrictions != null)
			{
				foreach (XmlSchemaFacet facet in Restrictions)
				{
					if (facet is XmlSchemaMinInclusiveFacet)
						min = Convert.ToDecimal(facet.Value, CultureInfo.InvariantCulture) ;

					else if (facet is XmlSchemaMinExclusiveFacet)
						min = Convert.ToDecimal(facet.Value, CultureInfo.InvariantCulture) + step;
					
					else if (facet is XmlSchemaMaxInclusiveFacet)
						max = Convert.ToDecimal(facet.Value, CultureInfo.InvariantCulture) ;
					
					else if (facet is XmlSchemaMaxExclusiveFacet)
						max = Convert.ToDecimal(facet.Value, CultureInfo.InvariantCulture) - step;
				}
			}

			// Don't bother with a min/max editor if we are off our bounds at all
			if (min > max)
				return new IntTypeEditor() ;

			// Example: an int with minInclusive 1 and maxExclusive 10 gets min 1 and max 9.
			return new IntTypeEditor(min, max) ;
		}

		public override TypeConverter Converter
		{
			get
			{
				// With enumeration facets, the grid offers a list limited to those values.
				string[] enumRestr = this.EnumRestrictions;
				if (enumRestr == null)
					return base.Converter;
				return new EnumConverter(enumRestr);
			}
		}

		/// <summary>
		/// Reset is not supported, as CanResetValue also reports.
		/// </summary>
		public override void ResetValue(object component)
		{
		}
		
		public override bool CanResetValue(object component)
		{
			return false;
		}

		/// <summary>
		/// Writes the text form of the value straight into the node, with no validation.
		/// </summary>
		public override void SetValue(object component, object value)
		{
			_xmlNode.Value = value.ToString() ;
		}

		/// <summary>
		/// Returns the node itself, not its text.
		/// </summary>
		public override object GetValue(object component)
		{
			return _xmlNode ;
		}

		public override Type ComponentType
		{
			get
			{
				return null ;
			}
		}

		/// <summary>
		/// Always true, so the grid treats the value as changed from its default.
		/// </summary>
		public override bool ShouldSerializeValue(object component)
		{
			return true ;
		}
		
		/// <summary>
		/// Read-only state follows the node itself.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return _xmlNode.IsReadOnly ;
			}
		}
	}
}
