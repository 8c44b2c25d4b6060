/*
 * Gathers schema facts about one configuration node and formats them as the multi-line tooltip
 * text in the property grid. Descriptors fill the setters, and ToString reads the getters. Every
 * getter except Groups replaces an unset value with the shared Not Applicable text.
 */
namespace Pelrevan.Common.XmlViewer
{
	internal class XmlNodeDescription
	{
		/// <summary>
		/// Shared placeholder that each getter returns for an unset field.
		/// </summary>
		static string _na = "Not Applicable";
		string _dataType ;
		string _isReadOnly ;
		string _configName ;
		string _minValue ;
		string _maxValue ;
		string _fixedValue ;
		string _defaultValue ;
		string _documentation ;
		string _enumValues ;
		string _groups;

		public string DataType
		{
			get {return (_dataType==null)? _na : _dataType;}
			set {_dataType = value;}
		}
		
		public string ConfigName
		{
			get {return (_configName==null)? _na : _configName;}
		}

		/// <summary>
		/// Unlike the other getters, this one returns null when unset, so ToString shows an empty
		/// groups line.
		/// </summary>
		public string Groups
		{
			get { return _groups; }
			set { _groups = value; }
		}

		public string Documentation
		{
			get {return (_documentation==null)? _na : _documentation;}
			set {_documentation = value;}
		}
		
		public string EnumValues
		{
			get {return (_enumValues==null)? _na : _enumValues;}
			set {_enumValues = value;}
		}
		
		public string DefaultValue
		{
			get {return (_defaultValue==null)? _na : _defaultValue;}
			set {_defaultValue = value;}
		}

		public string FixedValue
		{
			get {return (_fixedValue==null)? _na : _fixedValue;}
			set {_fixedValue = value;}
		}

		public string MinValue
		{
			get {return (_minValue==null)? _na : _minValue;}
			set {_minValue = value;}
		}
		
		public string MaxValue
		{
			get {return (_maxValue==null)? _na : _maxValue;}
			set {_maxValue = value;}
		}
		
		public string IsReadOnly
		{
			get {return (_isReadOnly==null)? _na : _isReadOnly;}
			set {_isReadOnly = value;}
		}

		/// <summary>
		/// The configuration name is set only here; it has no setter.
		/// </summary>
		public XmlNodeDescription(string configName)
		{
			_configName = configName;
		}

		public override string ToString()
		{
			// Builds ten lines, one per fact, each as "Label: value" separated by newlines.
			return "Configuration Name: " + ConfigName +
					"\nGroups allowed to modify: " + _groups +
					"\nDescription: " + Documentation +
					"\nDefault Value: " + DefaultValue +
					"\nIs ReadOnly Value: " + IsReadOnly +
					"\nFixed ReadOnly Value: " + FixedValue +
					"\nMinimum Value: " + MinValue +
					"\nMaximum Value: " + MaxValue +
					"\nValues allowed: " + EnumValues +
					"\nData Type: " + DataType ;
		}
	}
}
