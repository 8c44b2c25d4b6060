#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MouseParameters : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MouseParametersMouseButton mouseButtonField;
        
        private bool mouseButtonFieldSpecified;
        
        private MouseParametersMouseEvent mouseEventField;
        
        private bool mouseEventFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MouseParametersMouseButton MouseButton {
            get {
                return this.mouseButtonField;
            }
            set {
                this.mouseButtonField = value;
                this.RaisePropertyChanged("MouseButton");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MouseButtonSpecified {
            get {
                return this.mouseButtonFieldSpecified;
            }
            set {
                this.mouseButtonFieldSpecified = value;
                this.RaisePropertyChanged("MouseButtonSpecified");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MouseParametersMouseEvent MouseEvent {
            get {
                return this.mouseEventField;
            }
            set {
                this.mouseEventField = value;
                this.RaisePropertyChanged("MouseEvent");
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MouseEventSpecified {
            get {
                return this.mouseEventFieldSpecified;
            }
            set {
                this.mouseEventFieldSpecified = value;
                this.RaisePropertyChanged("MouseEventSpecified");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MouseParametersMouseButton {
        
        None,
        
        Left,
        
        Right,
        
        Middle,
        
        XButton1,
        
        XButton2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum MouseParametersMouseEvent {
        
        None,
        
        Click,
        
        [System.Xml.Serialization.XmlEnumAttribute("Double-Click")]
        DoubleClick,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wheel down")]
        Wheeldown,
        
        [System.Xml.Serialization.XmlEnumAttribute("Wheel up")]
        Wheelup,
        
        Down,
        
        Up,
    }
}

#pragma warning restore 1591
