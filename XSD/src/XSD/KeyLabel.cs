#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    public enum KeyLabel {
        
        A,
        
        B,
        
        C,
        
        D,
        
        E,
        
        F,
        
        G,
        
        H,
        
        I,
        
        J,
        
        K,
        
        L,
        
        M,
        
        N,
        
        O,
        
        P,
        
        Q,
        
        R,
        
        S,
        
        T,
        
        U,
        
        V,
        
        W,
        
        X,
        
        Y,
        
        Z,
    }
}

#pragma warning restore 1591
