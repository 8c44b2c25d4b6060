/*
 * Lets a PropertyGrid value be chosen only from a fixed list of strings given at construction.
 * Both support flags return true, so the grid offers that list and accepts nothing outside it.
 */
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.ComponentModel;

namespace Pelrevan.Common.XmlViewer
{
	internal class EnumConverter : TypeConverter
	{
		private string[] _enumObjects;

		public EnumConverter(string[] enumObjects)
		{
			_enumObjects = enumObjects;
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{ 
			return new StandardValuesCollection(_enumObjects);
		}
	}
}
