#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PelrevanCONEXAGPConfigurationModelsInstrumentInfoCommunicationChannel {
        
        USB,
    }
}

#pragma warning restore 1591
