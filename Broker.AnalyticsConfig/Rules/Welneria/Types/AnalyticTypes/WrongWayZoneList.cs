/*
 * Lets XmlSerializer read and write a list of wrong way zone definitions in the advanced analytics
 * namespace. WrongWayZoneList is the root and holds each WrongWayZoneItem as a repeated child. An
 * item keeps its identity and thresholds as attributes, its outline as a wrapped list of points
 * and its expected direction as a child element. WrongWayZonePoint and WrongWayZoneDirection carry
 * the coordinates, and the direction also carries an angle. Nothing here validates the values.
 */
using System;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes {
    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("WrongWayZoneList", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("WrongWayZoneList", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable=false)]
    public class WrongWayZoneList {
        
        /// <summary>
        /// The XmlElement mapping places zones directly under the root as repeated WrongWayZone
        /// elements, with no wrapper element.
        /// </summary>
        private WrongWayZoneItem[] _wrongWayZoneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("WrongWayZone")]
        public WrongWayZoneItem[] WrongWayZone {
            get {
                return this._wrongWayZoneField;
            }
            set {
                this._wrongWayZoneField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("WrongWayZone", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlTypeAttribute("WrongWayZone", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZoneItem {
    
        /// <summary>
        /// The fields are alphabetical, but the serializer writes child elements in property order,
        /// so Quadrilateral comes before Direction.
        /// </summary>
        private WrongWayZoneDirection _directionField;
    
        /// <summary>
        /// As a byte, Enabled is written and read as a number such as 0 or 1.
        /// </summary>
        private byte _enabledField;
    
        private string _friendlyNameField;
    
        private string _idField;
    
        /// <summary>
        /// A ushort attribute, so only whole values from 0 to 65535 parse, as with Severity.
        /// </summary>
        private ushort _minTriggerAngleField;
    
        private string _objectTypeField;
    
        /// <summary>
        /// The XmlArrayItem mapping gives a wrapped list: one Quadrilateral element holding a Point
        /// element per entry, and IsNullable false keeps null entries from being written as nil
        /// elements. Nothing here checks that there are four points.
        /// </summary>
        private WrongWayZonePoint[] _quadrilateralField;
    
        private ushort _severityField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public WrongWayZonePoint[] Quadrilateral {
            get {
                return this._quadrilateralField;
            }
            set {
                this._quadrilateralField = value;
            }
        }
    
        /// <remarks/>
        public WrongWayZoneDirection Direction {
            get {
                return this._directionField;
            }
            set {
                this._directionField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FriendlyName {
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
                return this._severityField;
            }
            set {
                this._severityField = value;
            }
        }
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort MinTriggerAngle {
            get {
                return this._minTriggerAngleField;
            }
            set {
                this._minTriggerAngleField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Point", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZonePoint {
        
        /// <summary>
        /// Named Point by its XmlType to match the item elements inside Quadrilateral, with x and y
        /// held as double attributes.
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
    [System.Xml.Serialization.XmlRootAttribute("Direction", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlTypeAttribute("Direction", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZoneDirection {
        /// <summary>
        /// Angle, x and y are all attributes of the Direction element, and the XmlRoot mapping also
        /// lets a direction be serialized on its own.
        /// </summary>
        private ushort _angleField;
        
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Angle {
            // Angle is a ushort, so a negative or fractional angle in the XML fails to parse.
            get {
                return this._angleField;
            }
            set {
                this._angleField = value;
            }
        }
    }
}
