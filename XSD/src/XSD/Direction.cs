#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    public enum Direction {
        
        Normal,
        
        Inverse,
    }
}

#pragma warning restore 1591
