/*
 * Maps an ObjectLineCounter XML element in the urn:schemas-dranetia-com:onvif:advanced_analytics:1
 * namespace to objects that XmlSerializer reads and writes. ObjectLineCounterItem is the root. Its
 * StartPoint and EndPoint become child elements that hold ObjectLineCounterPoint coordinates, its
 * EventTrigger becomes a child element that holds ObjectLineCounterEventTrigger, and its other
 * properties become attributes on the root element. Every property only stores and returns its
 * backing field, so no value is checked or converted in these classes.
 */
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Dranetia.Types.AnalyticTypes
{
    /// <summary>
    /// XmlRoot lets a document whose root element is ObjectLineCounter be read straight into this
    /// class. AnonymousType keeps the type from appearing as a separately named type in a generated
    /// schema.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ObjectLineCounter", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("ObjectLineCounter", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterItem {
        
        /// <summary>
        /// These three fields back properties with no XmlAttribute mark, so they are written as
        /// child elements named StartPoint, EndPoint and EventTrigger. A null value leaves its
        /// element out.
        /// </summary>
        private ObjectLineCounterPoint startPointField;
        
        private ObjectLineCounterPoint endPointField;
        
        private ObjectLineCounterEventTrigger eventTriggerField;
        
        private string friendlyNameField;
        
        private string objectTypeField;
        
        private string idField;
        
        /// <summary>
        /// Enabled is a byte, so its attribute text must parse as a whole number from 0 to 255.
        /// Text such as true makes deserialization fail.
        /// </summary>
        private byte enabledField;
        
        /// <summary>
        /// Severity is a ushort, so its attribute holds a whole number from 0 to 65535.
        /// </summary>
        private ushort severityField;
        
        private string typeField;
        
        private string leftLabelField;
        
        private string rightLabelField;
        
        public ObjectLineCounterPoint StartPoint {
            get {
                return this.startPointField;
            }
            set {
                this.startPointField = value;
            }
        }
        
        public ObjectLineCounterPoint EndPoint {
            get {
                return this.endPointField;
            }
            set {
                this.endPointField = value;
            }
        }
        
        public ObjectLineCounterEventTrigger EventTrigger {
            get {
                return this.eventTriggerField;
            }
            set {
                this.eventTriggerField = value;
            }
        }
        
        /// <summary>
        /// A null string attribute is left out on write, and a missing attribute leaves the
        /// property null on read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FriendlyName {
            get {
                return this.friendlyNameField;
            }
            set {
                this.friendlyNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObjectType {
            get {
                return this.objectTypeField;
            }
            set {
                this.objectTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <summary>
        /// Value-type attributes such as Enabled and Severity have no Specified companion, so they
        /// are always written, even when they are 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LeftLabel {
            get {
                return this.leftLabelField;
            }
            set {
                this.leftLabelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RightLabel {
            get {
                return this.rightLabelField;
            }
            set {
                this.rightLabelField = value;
            }
        }
    }

    /// <summary>
    /// XmlType gives no name here, so the type is known only through the StartPoint and EndPoint
    /// elements that use it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterPoint {
        
        private double xField;
        
        private double yField;
        
        /// <summary>
        /// Doubles are written with XmlConvert's culture-invariant format, so 0.25 appears as 0.25
        /// whatever the machine's locale.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }

    /// <summary>
    /// MaximumCountThreshold and EventWindowSeconds are child elements of EventTrigger, while
    /// Enabled is an attribute on it.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterEventTrigger {
        
        private uint maximumCountThresholdField;
        
        private uint eventWindowSecondsField;
        
        /// <summary>
        /// XmlSerializer pairs this flag with EventWindowSeconds by its Specified name. When the
        /// flag is false, the EventWindowSeconds element is not written. On read, the flag is set
        /// true only if the element was present, which tells an absent window apart from a window
        /// of 0 seconds.
        /// </summary>
        private bool eventWindowSecondsFieldSpecified;
        
        private byte enabledField;
        
        /// <summary>
        /// MaximumCountThreshold has no Specified flag, so it is always written and reads as 0 when
        /// the element is absent.
        /// </summary>
        public uint MaximumCountThreshold {
            get {
                return this.maximumCountThresholdField;
            }
            set {
                this.maximumCountThresholdField = value;
            }
        }
        
        public uint EventWindowSeconds {
            get {
                return this.eventWindowSecondsField;
            }
            set {
                this.eventWindowSecondsField = value;
            }
        }
        
        /// <summary>
        /// XmlIgnore stops the flag itself from being written as an element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EventWindowSecondsSpecified {
            get {
                return this.eventWindowSecondsFieldSpecified;
            }
            set {
                this.eventWindowSecondsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
    }
}
