namespace XSD {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.Serializable()]
    public enum Orientation {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Inverse,
    }
}
