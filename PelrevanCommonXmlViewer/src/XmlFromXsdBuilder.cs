using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace Pelrevan.Common.XmlViewer
{
	/// <summary>
	/// Provides tools to create XmlNodes and XmlAttributes from there prototypes.
	/// </summary>
	/// <remarks>
	/// Prototypes are components of XmlSchemes that define the names and content of an xml project.
	/// This tool offers the ability to create complete xml structures from there prototypes while taking into
	/// account rules, default and fixed values and other facets that are described in the XmlSchemes.
	/// <para>
	/// All XmlNodes and XmlAttributes are created from the given owner xml document. To use the resulting nodes
	/// they probably have to be first inserted into the owner document.
	/// </para>
	/// </remarks>
	internal static class XmlFromXsdBuilder
	{
		/// <summary>
		/// Creates an XmlNode from a given XmlSchemaElement.
		/// </summary>
		/// <param name="ownerDoc">The document this XmlNode is created from.</param>
		/// <param name="parentNode">The parental XmlNode (its namespace is not used; the prototype's is.)</param>
		/// <param name="nodePrototype">The XmlSchemaElement which defines the xml element to create.</param>
		/// <returns>The created XmlNode.</returns>
		/// <seealso cref="BuildAttribute"/>
		public static XmlNode BuildNode(XmlDocument ownerDoc, XmlNode parentNode, XmlSchemaElement nodePrototype)
		{
			// The element takes the prototype's own namespace (empty for an unqualified local
			// element), whatever the parent's namespace.
			XmlNode OutputNode = ownerDoc.CreateNode(XmlNodeType.Element, nodePrototype.Name, nodePrototype.QualifiedName.Namespace);
			XmlSchemaComplexType NodeType = nodePrototype.ElementSchemaType as XmlSchemaComplexType ;
			
			// Simple-typed elements skip both steps and are returned with no attributes, children
			// or text.
			if (NodeType != null)
			{
				// first create necessary attributes
				foreach(XmlSchemaAttribute AttribPrototype in NodeType.AttributeUses.Values)
				{
					// Only required attributes are created; optional ones are left for the user to
					// add later.
					if (AttribPrototype.Use == XmlSchemaUse.Required)
					{
						XmlAttribute Attrib = XmlFromXsdBuilder.BuildAttribute(ownerDoc, AttribPrototype) ;
						OutputNode.Attributes.Append(Attrib) ;
					}
				}
				
				// second create all required child nodes
				XmlSchemaGroupBase NodeContent = NodeType.ContentTypeParticle as XmlSchemaGroupBase;
				if (NodeContent != null)
				{
					// Only element items are built; a nested group or wildcard in Items is passed
					// over. A choice builds its first element alternative only.
					foreach(XmlSchemaElement ElemProto in NodeContent.Items.OfType<XmlSchemaElement>())
					{
						// MinOccurs is a decimal: minOccurs="2" builds two copies, minOccurs="0"
						// builds none. Each copy recurses, so the schema must have no cycle of
						// required elements.
						for (int i = 0; i < ElemProto.MinOccurs; i++)
						{
							XmlNode ChildNode = XmlFromXsdBuilder.BuildNode(ownerDoc, OutputNode, ElemProto) ;
							OutputNode.AppendChild(ChildNode) ;
						}
						if (NodeContent is XmlSchemaChoice)
							break;
					}
				}
			}

			return OutputNode;
		}

		/// <summary>
		/// Creates an XmlAttribute from a given XmlSchemaAttribute.
		/// </summary>
		/// <param name="ownerDoc">The document this XmlAttribute is created from.</param>
		/// <param name="attribPrototype">The XmlSchemaAttribute which defines the xml attribute to create.</param>
		/// <returns>The created XmlAttribute.</returns>
		/// <seealso cref="BuildNode"/>
		public static XmlAttribute BuildAttribute(XmlDocument ownerDoc, XmlSchemaAttribute attribPrototype)
		{
			XmlAttribute OutputAttrib = ownerDoc.CreateAttribute(attribPrototype.Name);
			// A fixed value wins over both the default value and any facet.
			if (attribPrototype.FixedValue != null)
			{
				OutputAttrib.Value = attribPrototype.FixedValue;
			}
			else
			{
				OutputAttrib.Value = attribPrototype.DefaultValue;
				// Actually we should find the minInclusive, minExclusive facets first, then the maxInclusive,
				// maxExclusive facets and at last the length, minLength, maxLength facets.
				// However, this should not be necesary interpreting a valid xsd.
				try
				{
					// Built-in, list and union types have no restriction here, so myRestrictions
					// is null. The foreach then throws NullReferenceException, caught below, and
					// the default value stays.
					XmlSchemaSimpleTypeRestriction	myRestrictions = attribPrototype.AttributeSchemaType.Content as XmlSchemaSimpleTypeRestriction;
					// The first facet of a listed kind, in declaration order, decides the value
					// and replaces any default set above. With minInclusive 5 then maxInclusive 10
					// the value is "5". Facets of other kinds, such as pattern, are passed over.
					foreach (XmlSchemaFacet Rest in myRestrictions.Facets)
					{
						if ( Rest is XmlSchemaEnumerationFacet )
						{
							OutputAttrib.Value = Rest.Value;
							break;
						}
						else if (Rest is XmlSchemaNumericFacet )
						{
							// The length facets derive from XmlSchemaNumericFacet and yield that
							// many spaces, e.g. minLength 3 gives "   ". totalDigits and
							// fractionDigits match none of these, and the loop goes on.
							if (Rest is XmlSchemaMinLengthFacet)
							{
								OutputAttrib.Value = "".PadRight(Convert.ToInt32(Rest.Value));
								break;
							}
							if (Rest is XmlSchemaMaxLengthFacet)
							{
								OutputAttrib.Value = "".PadRight(Convert.ToInt32(Rest.Value));
								break;
							}
							if (Rest is XmlSchemaLengthFacet)
							{
								OutputAttrib.Value = "".PadRight(Convert.ToInt32(Rest.Value));
								break;
							}
						}
						else if (Rest is XmlSchemaMinInclusiveFacet)
						{
							OutputAttrib.Value = Rest.Value;
							break;
						}
						else if (Rest is XmlSchemaMinExclusiveFacet)
						{
							// Exclusive bounds step by one, e.g. minExclusive 4 gives "5" and
							// maxExclusive 10 gives "9".
							OutputAttrib.Value = Convert.ToString(Convert.ToDecimal(Rest.Value, CultureInfo.InvariantCulture) + 1, CultureInfo.InvariantCulture);
							break;
						}
						else if (Rest is XmlSchemaMaxInclusiveFacet)
						{
							OutputAttrib.Value = Rest.Value;
							break;
						}
						else if (Rest is XmlSchemaMaxExclusiveFacet)
						{
							OutputAttrib.Value = Convert.ToString(Convert.ToDecimal(Rest.Value, CultureInfo.InvariantCulture) - 1, CultureInfo.InvariantCulture);
							break;
						}
					}
				}
				catch (NullReferenceException)
				{
				}
				// This runs when there is no default and no facet matched. Booleans get "false"
				// and other CLR primitives get "0". String and decimal, which is not a CLR
				// primitive, stay empty.
				if (String.IsNullOrEmpty(OutputAttrib.Value))
				{
					Type attribType = attribPrototype.AttributeSchemaType.Datatype.ValueType ;
					if ( attribType == typeof(Boolean) )
						OutputAttrib.Value = "false" ;
					else if (attribType.IsPrimitive)
						OutputAttrib.Value = "0" ;
				}
			}

			return OutputAttrib;
		}
	}
}
