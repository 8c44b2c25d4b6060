/*
 * Turns a grid node into its summary text when the grid asks for a string. It uses an attribute
 * value named by the schema type's appinfo, else the type name in parentheses, else an empty
 * string. Other target types go to the expandable base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;

namespace Pelrevan.Common.XmlViewer
{
	internal class XmlGridNodeConverter : ExpandableObjectConverter 
	{
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType) 
		{
			if (destType != typeof(string))
			{
				return base.ConvertTo(context, culture, value, destType);
			}

			XmlGridNode node = value as XmlGridNode;

			if (node != null)
			{
				XmlSchemaElement schemaElement = node.SchemaElement;
				if (schemaElement != null)
				{
					XmlSchemaType schemaType = schemaElement.ElementSchemaType;

					if (schemaType != null)
					{
						XmlSchemaAnnotation annotation = schemaType.Annotation;
						if (annotation != null && annotation.Items != null && annotation.Items.Count > 0)
						{
							foreach (XmlSchemaObject item in annotation.Items)
							{
								XmlSchemaAppInfo appInfo = item as XmlSchemaAppInfo;
								if (appInfo != null && appInfo.Markup != null)
								{
									foreach (XmlNode appNode in appInfo.Markup)
									{
										// Each markup node's trimmed text names an attribute, so
										// the text " id " with id="7" on the node gives "(7)".
										string attributeName = appNode.Value.Trim();

										//works for lists of attributes; if no attributes are found the loop body just will not execute
										if (attributeName.Length > 0)
										{
											XmlAttribute joinAttribute = node.XmlNode.Attributes[attributeName];

											if (null != joinAttribute)
											{
												return "(" + joinAttribute.Value + ")";
											}
										}
									}
									// Only the first appinfo that has markup is searched, and if
									// none of its names match, the type name is used.
									break;
								}
							}
						}

						if (schemaType != null)
						{
							// An anonymous type has a null Name, which gives "()".
							return "(" + schemaType.Name + ")";
						}
					}
				}
			}

			return String.Empty;
		}
	}
}
