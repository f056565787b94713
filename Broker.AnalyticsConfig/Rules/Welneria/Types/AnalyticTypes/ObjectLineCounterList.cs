/*
 * Lets XmlSerializer read and write a list of line counter definitions in the advanced analytics
 * namespace. ObjectLineCounterList is the root element and holds each ObjectLineCounterItem as a
 * repeated child. An item keeps its settings as XML attributes, and its two endpoints and its
 * event trigger as child elements. ObjectLineCounterPoint supplies the coordinates, and
 * ObjectLineCounterEventTrigger the count and time window settings. The classes only hold values;
 * nothing here checks them.
 */
using System;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes {
    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ObjectLineCounterList", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("ObjectLineCounterList", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable=false)]
    public class ObjectLineCounterList {
        
        /// <summary>
        /// The XmlElement mapping on this array puts each entry directly under the root as a
        /// repeated ObjectLineCounter element, with no wrapping element around them.
        /// </summary>
        private ObjectLineCounterItem[] _objectLineCounterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ObjectLineCounter")]
        public ObjectLineCounterItem[] ObjectLineCounter {
            get {
                return this._objectLineCounterField;
            }
            set {
                this._objectLineCounterField = value;
            }
        }
    }
    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("ObjectLineCounter", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlTypeAttribute("ObjectLineCounter", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterItem {
    
        /// <summary>
        /// Enabled is a byte rather than a bool, so the attribute is read and written as a number
        /// such as 1 or 0; a value like true does not parse as a byte.
        /// </summary>
        private byte _enabledField;
    
        private ObjectLineCounterPoint _endPointField;
    
        private ObjectLineCounterEventTrigger _eventTriggerField;
    
        private string _friendlyNameField;
    
        private string _idField;
    
        private string _leftLabelField;
    
        private string _objectTypeField;
    
        private string _rightLabelField;
    
        private ushort _severityField;
    
        /// <summary>
        /// The fields are in alphabetical order, but the serializer works from the public
        /// properties below.
        /// </summary>
        private ObjectLineCounterPoint _startPointField;
    
        private string _typeField;
    
        /// <remarks/>
        public ObjectLineCounterPoint StartPoint {
            // Properties without an attribute mapping, here StartPoint, EndPoint and EventTrigger,
            // become child elements named after the property and are written in the order they are
            // declared.
            get {
                return this._startPointField;
            }
            set {
                this._startPointField = value;
            }
        }
    
        /// <remarks/>
        public ObjectLineCounterPoint EndPoint {
            get {
                return this._endPointField;
            }
            set {
                this._endPointField = value;
            }
        }
    
        /// <remarks/>
        public ObjectLineCounterEventTrigger EventTrigger {
            get {
                return this._eventTriggerField;
            }
            set {
                this._eventTriggerField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FriendlyName {
            // A null string property such as FriendlyName is left out of the output, not written
            // as an empty attribute.
            get {
                return this._friendlyNameField;
            }
            set {
                this._friendlyNameField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObjectType {
            get {
                return this._objectTypeField;
            }
            set {
                this._objectTypeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this._idField;
            }
            set {
                this._idField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Enabled {
            get {
                return this._enabledField;
            }
            set {
                this._enabledField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Severity {
            get {
                // A ushort limits Severity to 0 through 65535, and a larger value in the XML makes
                // deserialization fail.
                return this._severityField;
            }
            set {
                this._severityField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                // Type and ObjectType are separate plain strings, and their allowed values are not
                // checked here.
                return this._typeField;
            }
            set {
                this._typeField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LeftLabel {
            get {
                return this._leftLabelField;
            }
            set {
                this._leftLabelField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RightLabel {
            get {
                return this._rightLabelField;
            }
            set {
                this._rightLabelField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterPoint {
        
        /// <summary>
        /// The x and y doubles sit as attributes of the StartPoint or EndPoint element; the type
        /// has no root mapping, so it appears only nested inside an item.
        /// </summary>
        private double _xField;
        
        private double _yField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X {
            get {
                return this._xField;
            }
            set {
                this._xField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y {
            get {
                return this._yField;
            }
            set {
                this._yField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterEventTrigger {
    
        /// <summary>
        /// MaximumCountThreshold and EventWindowSeconds are child elements of the trigger, and
        /// Enabled is an attribute on it, stored as a byte like the item's flag.
        /// </summary>
        private byte _enabledField;
    
        private uint _eventWindowSecondsField;
    
        /// <summary>
        /// Follows the XmlSerializer Specified pattern: when false, EventWindowSeconds is left out
        /// on write, and on read it becomes true only if that element was present, so a zero window
        /// can be told apart from a missing one.
        /// </summary>
        private bool _eventWindowSecondsFieldSpecified;
    
        /// <summary>
        /// MaximumCountThreshold has no Specified partner, so it is always written, as 0 when never
        /// set.
        /// </summary>
        private uint _maximumCountThresholdField;
    
        /// <remarks/>
        public uint MaximumCountThreshold {
            get {
                return this._maximumCountThresholdField;
            }
            set {
                this._maximumCountThresholdField = value;
            }
        }
    
        /// <remarks/>
        public uint EventWindowSeconds {
            get {
                return this._eventWindowSecondsField;
            }
            set {
                this._eventWindowSecondsField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EventWindowSecondsSpecified {
            get {
                return this._eventWindowSecondsFieldSpecified;
            }
            set {
                this._eventWindowSecondsFieldSpecified = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Enabled {
            get {
                return this._enabledField;
            }
            set {
                this._enabledField = value;
            }
        }
    }
}
