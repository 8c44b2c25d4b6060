#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PelrevanCONEXAGPConfigurationLoggingConfigurationLevel {
        
        Trace,
        
        Detail,
        
        [System.Xml.Serialization.XmlEnumAttribute("Equipment Message")]
        EquipmentMessage,
        
        Info,
        
        Warning,
        
        Error,
        
        [System.Xml.Serialization.XmlEnumAttribute("Critical Errror")]
        CriticalErrror,
    }
}

#pragma warning restore 1591
