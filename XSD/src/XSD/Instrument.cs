#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    public enum Instrument {
        
        [System.Xml.Serialization.XmlEnumAttribute("Instrument 1")]
        Instrument1,
        
        [System.Xml.Serialization.XmlEnumAttribute("Instrument 2")]
        Instrument2,
        
        None,
    }
}

#pragma warning restore 1591
