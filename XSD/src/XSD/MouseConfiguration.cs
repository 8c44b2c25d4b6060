#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class MouseConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private MouseParameters enterPositionTrackingField;
        
        private MouseParameters exitPositionTrackingField;
        
        private MouseParameters selectXaxisField;
        
        private MouseParameters selectYaxisField;
        
        private MouseParameters increaseSensibilityField;
        
        private MouseParameters decreaseSensibilityField;
        
        private MouseParameters memorizeCurrentPositionField;
        
        public MouseParameters EnterPositionTracking {
            get {
                return this.enterPositionTrackingField;
            }
            set {
                this.enterPositionTrackingField = value;
                this.RaisePropertyChanged("EnterPositionTracking");
            }
        }
        
        public MouseParameters ExitPositionTracking {
            get {
                return this.exitPositionTrackingField;
            }
            set {
                this.exitPositionTrackingField = value;
                this.RaisePropertyChanged("ExitPositionTracking");
            }
        }
        
        public MouseParameters SelectXaxis {
            get {
                return this.selectXaxisField;
            }
            set {
                this.selectXaxisField = value;
                this.RaisePropertyChanged("SelectXaxis");
            }
        }
        
        public MouseParameters SelectYaxis {
            get {
                return this.selectYaxisField;
            }
            set {
                this.selectYaxisField = value;
                this.RaisePropertyChanged("SelectYaxis");
            }
        }
        
        public MouseParameters IncreaseSensibility {
            get {
                return this.increaseSensibilityField;
            }
            set {
                this.increaseSensibilityField = value;
                this.RaisePropertyChanged("IncreaseSensibility");
            }
        }
        
        public MouseParameters DecreaseSensibility {
            get {
                return this.decreaseSensibilityField;
            }
            set {
                this.decreaseSensibilityField = value;
                this.RaisePropertyChanged("DecreaseSensibility");
            }
        }
        
        public MouseParameters MemorizeCurrentPosition {
            get {
                return this.memorizeCurrentPositionField;
            }
            set {
                this.memorizeCurrentPositionField = value;
                this.RaisePropertyChanged("MemorizeCurrentPosition");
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
}

#pragma warning restore 1591
