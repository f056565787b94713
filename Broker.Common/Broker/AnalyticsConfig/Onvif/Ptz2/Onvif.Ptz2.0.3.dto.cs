namespace Broker.AnalyticsConfig.Onvif.Ptz2
{
    using System.Xml;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/ptz/wsdl")]
    public partial class Capabilities : object, System.ComponentModel.INotifyPropertyChanged {
    
        private System.Xml.XmlElement[] anyField;
    
        private bool eFlipField;

        private bool eFlipFieldSpecified;

        private bool reverseField;

        private bool reverseFieldSpecified;

        private bool getCompatibleConfigurationsField;

        private bool getCompatibleConfigurationsFieldSpecified;

        private bool moveStatusField;

        private bool moveStatusFieldSpecified;

        private bool statusPositionField;

        private bool statusPositionFieldSpecified;

        private string[] moveAndTrackField;

        private System.Xml.XmlAttribute[] anyAttrField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]

        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
                this.RaisePropertyChanged("Any");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]

        public bool EFlip {
            get {
                return this.eFlipField;
            }
            set {
                this.eFlipField = value;
                this.RaisePropertyChanged("EFlip");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]

        public bool EFlipSpecified {
            get {
                return this.eFlipFieldSpecified;
            }
            set {
                this.eFlipFieldSpecified = value;
                this.RaisePropertyChanged("EFlipSpecified");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]

        public bool Reverse {
            get {
                return this.reverseField;
            }
            set {
                this.reverseField = value;
                this.RaisePropertyChanged("Reverse");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]

        public bool ReverseSpecified {
            get {
                return this.reverseFieldSpecified;
            }
            set {
                this.reverseFieldSpecified = value;
                this.RaisePropertyChanged("ReverseSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GetCompatibleConfigurations {
            get {
                return this.getCompatibleConfigurationsField;
            }
            set {
                this.getCompatibleConfigurationsField = value;
                this.RaisePropertyChanged("GetCompatibleConfigurations");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]

        public bool GetCompatibleConfigurationsSpecified {
            get {
                return this.getCompatibleConfigurationsFieldSpecified;
            }
            set {
                this.getCompatibleConfigurationsFieldSpecified = value;
                this.RaisePropertyChanged("GetCompatibleConfigurationsSpecified");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]

        public bool MoveStatus {
            get {
                return this.moveStatusField;
            }
            set {
                this.moveStatusField = value;
                this.RaisePropertyChanged("MoveStatus");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]

        public bool MoveStatusSpecified {
            get {
                return this.moveStatusFieldSpecified;
            }
            set {
                this.moveStatusFieldSpecified = value;
                this.RaisePropertyChanged("MoveStatusSpecified");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]

        public bool StatusPosition {
            get {
                return this.statusPositionField;
            }
            set {
                this.statusPositionField = value;
                this.RaisePropertyChanged("StatusPosition");
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]

        public bool StatusPositionSpecified {
            get {
                return this.statusPositionFieldSpecified;
            }
            set {
                this.statusPositionFieldSpecified = value;
                this.RaisePropertyChanged("StatusPositionSpecified");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] MoveAndTrack {
            get {
                return this.moveAndTrackField;
            }
            set {
                this.moveAndTrackField = value;
                this.RaisePropertyChanged("MoveAndTrack");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
                this.RaisePropertyChanged("AnyAttr");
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

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class PTZPresetTourPresetDetailOptionsExtension : object, System.ComponentModel.INotifyPropertyChanged {
    
        private System.Xml.XmlElement[] anyField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
                this.RaisePropertyChanged("Any");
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
