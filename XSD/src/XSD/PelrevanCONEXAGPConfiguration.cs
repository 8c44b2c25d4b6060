#pragma warning disable 1591

namespace XSD {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class PelrevanCONEXAGPConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private PelrevanCONEXAGPConfigurationInstrumentInformation instrumentInformationField;
        
        private PelrevanCONEXAGPConfigurationLoggingConfiguration loggingConfigurationField;
        
        private PelrevanCONEXAGPConfigurationModels modelsField;
        
        private MouseConfiguration mouseConfigurationField;
        
        private PelrevanCONEXAGPConfigurationTrackingConfiguration trackingConfigurationField;
        
        private PelrevanCONEXAGPConfigurationJoggingConfiguration joggingConfigurationField;
        
        private PelrevanCONEXAGPConfigurationMemorizedPositionRollingBuffer memorizedPositionRollingBufferField;
        
        private PelrevanCONEXAGPConfigurationDiagnostics diagnosticsField;
        
        public PelrevanCONEXAGPConfigurationInstrumentInformation InstrumentInformation {
            get {
                return this.instrumentInformationField;
            }
            set {
                this.instrumentInformationField = value;
                this.RaisePropertyChanged("InstrumentInformation");
            }
        }
        
        public PelrevanCONEXAGPConfigurationLoggingConfiguration LoggingConfiguration {
            get {
                return this.loggingConfigurationField;
            }
            set {
                this.loggingConfigurationField = value;
                this.RaisePropertyChanged("LoggingConfiguration");
            }
        }
        
        public PelrevanCONEXAGPConfigurationModels Models {
            get {
                return this.modelsField;
            }
            set {
                this.modelsField = value;
                this.RaisePropertyChanged("Models");
            }
        }
        
        public MouseConfiguration MouseConfiguration {
            get {
                return this.mouseConfigurationField;
            }
            set {
                this.mouseConfigurationField = value;
                this.RaisePropertyChanged("MouseConfiguration");
            }
        }
        
        public PelrevanCONEXAGPConfigurationTrackingConfiguration TrackingConfiguration {
            get {
                return this.trackingConfigurationField;
            }
            set {
                this.trackingConfigurationField = value;
                this.RaisePropertyChanged("TrackingConfiguration");
            }
        }
        
        public PelrevanCONEXAGPConfigurationJoggingConfiguration JoggingConfiguration {
            get {
                return this.joggingConfigurationField;
            }
            set {
                this.joggingConfigurationField = value;
                this.RaisePropertyChanged("JoggingConfiguration");
            }
        }
        
        public PelrevanCONEXAGPConfigurationMemorizedPositionRollingBuffer MemorizedPositionRollingBuffer {
            get {
                return this.memorizedPositionRollingBufferField;
            }
            set {
                this.memorizedPositionRollingBufferField = value;
                this.RaisePropertyChanged("MemorizedPositionRollingBuffer");
            }
        }
        
        public PelrevanCONEXAGPConfigurationDiagnostics Diagnostics {
            get {
                return this.diagnosticsField;
            }
            set {
                this.diagnosticsField = value;
                this.RaisePropertyChanged("Diagnostics");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationInstrumentInformation : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int pollingIntervalField;
        
        private int nbDigitsField;
        
        public int PollingInterval {
            get {
                return this.pollingIntervalField;
            }
            set {
                this.pollingIntervalField = value;
                this.RaisePropertyChanged("PollingInterval");
            }
        }
        
        public int NbDigits {
            get {
                return this.nbDigitsField;
            }
            set {
                this.nbDigitsField = value;
                this.RaisePropertyChanged("NbDigits");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationLoggingConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private PelrevanCONEXAGPConfigurationLoggingConfigurationLevel levelField;
        
        private string logPathField;
        
        public PelrevanCONEXAGPConfigurationLoggingConfigurationLevel Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
                this.RaisePropertyChanged("Level");
            }
        }
        
        public string LogPath {
            get {
                return this.logPathField;
            }
            set {
                this.logPathField = value;
                this.RaisePropertyChanged("LogPath");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationModels : object, System.ComponentModel.INotifyPropertyChanged {
        
        private PelrevanCONEXAGPConfigurationModelsInstrumentInfo instrumentInfoField;
        
        public PelrevanCONEXAGPConfigurationModelsInstrumentInfo InstrumentInfo {
            get {
                return this.instrumentInfoField;
            }
            set {
                this.instrumentInfoField = value;
                this.RaisePropertyChanged("InstrumentInfo");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationModelsInstrumentInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string instrumentTypeField;
        
        private PelrevanCONEXAGPConfigurationModelsInstrumentInfoCommunicationChannel communicationChannelField;
        
        private Instrument xAxisField;
        
        private Instrument yAxisField;
        
        public string InstrumentType {
            get {
                return this.instrumentTypeField;
            }
            set {
                this.instrumentTypeField = value;
                this.RaisePropertyChanged("InstrumentType");
            }
        }
        
        public PelrevanCONEXAGPConfigurationModelsInstrumentInfoCommunicationChannel CommunicationChannel {
            get {
                return this.communicationChannelField;
            }
            set {
                this.communicationChannelField = value;
                this.RaisePropertyChanged("CommunicationChannel");
            }
        }
        
        public Instrument XAxis {
            get {
                return this.xAxisField;
            }
            set {
                this.xAxisField = value;
                this.RaisePropertyChanged("XAxis");
            }
        }
        
        public Instrument YAxis {
            get {
                return this.yAxisField;
            }
            set {
                this.yAxisField = value;
                this.RaisePropertyChanged("YAxis");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationTrackingConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private double startedSensibilityField;
        
        private double minimumAmplitudeXField;
        
        private double minimumAmplitudeYField;
        
        private double maximumAmplitudeXField;
        
        private double maximumAmplitudeYField;
        
        private double incrementalStepField;
        
        private Direction xDirectionField;
        
        private Direction yDirectionField;
        
        private Orientation orientationField;
        
        public double StartedSensibility {
            get {
                return this.startedSensibilityField;
            }
            set {
                this.startedSensibilityField = value;
                this.RaisePropertyChanged("StartedSensibility");
            }
        }
        
        public double MinimumAmplitudeX {
            get {
                return this.minimumAmplitudeXField;
            }
            set {
                this.minimumAmplitudeXField = value;
                this.RaisePropertyChanged("MinimumAmplitudeX");
            }
        }
        
        public double MinimumAmplitudeY {
            get {
                return this.minimumAmplitudeYField;
            }
            set {
                this.minimumAmplitudeYField = value;
                this.RaisePropertyChanged("MinimumAmplitudeY");
            }
        }
        
        public double MaximumAmplitudeX {
            get {
                return this.maximumAmplitudeXField;
            }
            set {
                this.maximumAmplitudeXField = value;
                this.RaisePropertyChanged("MaximumAmplitudeX");
            }
        }
        
        public double MaximumAmplitudeY {
            get {
                return this.maximumAmplitudeYField;
            }
            set {
                this.maximumAmplitudeYField = value;
                this.RaisePropertyChanged("MaximumAmplitudeY");
            }
        }
        
        public double IncrementalStep {
            get {
                return this.incrementalStepField;
            }
            set {
                this.incrementalStepField = value;
                this.RaisePropertyChanged("IncrementalStep");
            }
        }
        
        public Direction XDirection {
            get {
                return this.xDirectionField;
            }
            set {
                this.xDirectionField = value;
                this.RaisePropertyChanged("XDirection");
            }
        }
        
        public Direction YDirection {
            get {
                return this.yDirectionField;
            }
            set {
                this.yDirectionField = value;
                this.RaisePropertyChanged("YDirection");
            }
        }
        
        public Orientation Orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
                this.RaisePropertyChanged("Orientation");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationJoggingConfiguration : object, System.ComponentModel.INotifyPropertyChanged {
        
        private KeyLabel xKey1Field;
        
        private KeyLabel xKey2Field;
        
        private KeyLabel xKey3Field;
        
        private KeyLabel yKey1Field;
        
        private KeyLabel yKey2Field;
        
        private KeyLabel yKey3Field;
        
        private double accelerationStepField;
        
        private double deccelerationStepField;
        
        public KeyLabel XKey1 {
            get {
                return this.xKey1Field;
            }
            set {
                this.xKey1Field = value;
                this.RaisePropertyChanged("XKey1");
            }
        }
        
        public KeyLabel XKey2 {
            get {
                return this.xKey2Field;
            }
            set {
                this.xKey2Field = value;
                this.RaisePropertyChanged("XKey2");
            }
        }
        
        public KeyLabel XKey3 {
            get {
                return this.xKey3Field;
            }
            set {
                this.xKey3Field = value;
                this.RaisePropertyChanged("XKey3");
            }
        }
        
        public KeyLabel YKey1 {
            get {
                return this.yKey1Field;
            }
            set {
                this.yKey1Field = value;
                this.RaisePropertyChanged("YKey1");
            }
        }
        
        public KeyLabel YKey2 {
            get {
                return this.yKey2Field;
            }
            set {
                this.yKey2Field = value;
                this.RaisePropertyChanged("YKey2");
            }
        }
        
        public KeyLabel YKey3 {
            get {
                return this.yKey3Field;
            }
            set {
                this.yKey3Field = value;
                this.RaisePropertyChanged("YKey3");
            }
        }
        
        public double AccelerationStep {
            get {
                return this.accelerationStepField;
            }
            set {
                this.accelerationStepField = value;
                this.RaisePropertyChanged("AccelerationStep");
            }
        }
        
        public double DeccelerationStep {
            get {
                return this.deccelerationStepField;
            }
            set {
                this.deccelerationStepField = value;
                this.RaisePropertyChanged("DeccelerationStep");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationMemorizedPositionRollingBuffer : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int bufferDepthField;
        
        private string positionsField;
        
        public int BufferDepth {
            get {
                return this.bufferDepthField;
            }
            set {
                this.bufferDepthField = value;
                this.RaisePropertyChanged("BufferDepth");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Positions {
            get {
                return this.positionsField;
            }
            set {
                this.positionsField = value;
                this.RaisePropertyChanged("Positions");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class PelrevanCONEXAGPConfigurationDiagnostics : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int delayField;
        
        public int Delay {
            get {
                return this.delayField;
            }
            set {
                this.delayField = value;
                this.RaisePropertyChanged("Delay");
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
