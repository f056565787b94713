/*
 * Maps the WrongWayZoneList XML document in the same advanced_analytics namespace to objects for
 * XmlSerializer. The list holds WrongWayZoneItem entries. Each item has a Quadrilateral of
 * WrongWayZonePoint coordinates and a WrongWayZoneDirection as child elements, and its name,
 * object type, id, enabled flag, severity and minimum trigger angle as attributes.
 * WrongWayZoneItem and WrongWayZoneDirection also carry their own XmlRoot, so either one can be
 * read or written as a document by itself. Every property only stores and returns its backing
 * field.
 */
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Dranetia.Types.AnalyticTypes
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("WrongWayZoneList", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("WrongWayZoneList", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable=false)]
    public class WrongWayZoneList {
        
        private WrongWayZoneItem[] wrongWayZoneField;
        
        /// <summary>
        /// XmlElement on an array writes each entry as a WrongWayZone element directly under the
        /// root, with no wrapper element. A list of three zones gives three sibling WrongWayZone
        /// elements, and a null or empty array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("WrongWayZone")]
        public WrongWayZoneItem[] WrongWayZone {
            get {
                return this.wrongWayZoneField;
            }
            set {
                this.wrongWayZoneField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("WrongWayZone", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("WrongWayZone", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZoneItem {
        
        /// <summary>
        /// Quadrilateral and Direction have no XmlAttribute mark, so they become child elements. A
        /// null value leaves its element out.
        /// </summary>
        private WrongWayZonePoint[] quadrilateralField;
        
        private WrongWayZoneDirection directionField;
        
        private string friendlyNameField;
        
        private string objectTypeField;
        
        private string idField;
        
        /// <summary>
        /// Enabled is a byte, so its attribute text must parse as a number from 0 to 255. Text such
        /// as true fails to deserialize.
        /// </summary>
        private byte enabledField;
        
        private ushort severityField;
        
        private ushort minTriggerAngleField;
        
        /// <summary>
        /// XmlArrayItem gives a Quadrilateral wrapper element with one Point element per array
        /// entry. IsNullable=false means null entries get no xsi:nil placeholder. The number of
        /// points is not checked here, so the array can hold any count.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public WrongWayZonePoint[] Quadrilateral {
            get {
                return this.quadrilateralField;
            }
            set {
                this.quadrilateralField = value;
            }
        }
        
        public WrongWayZoneDirection Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
        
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
        
        /// <summary>
        /// MinTriggerAngle is a ushort, so its attribute must be a whole number from 0 to 65535. A
        /// negative or fractional value fails to parse.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort MinTriggerAngle {
            get {
                return this.minTriggerAngleField;
            }
            set {
                this.minTriggerAngleField = value;
            }
        }
    }

    /// <summary>
    /// XmlType names this type Point, the same name that XmlArrayItem uses for the Quadrilateral
    /// entries.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Point", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZonePoint {
        
        private double xField;
        
        private double yField;
        
        /// <summary>
        /// The coordinates use XmlConvert's culture-invariant double format, so 0.5 is written as
        /// 0.5 under any locale.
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
    /// Direction keeps an x, y pair and an Angle, all as attributes on a single Direction element.
    /// XmlRoot also lets a bare Direction document be read into this class.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Direction", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("Direction", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZoneDirection {
        
        private double xField;
        
        private double yField;
        
        private ushort angleField;
        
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
        
        /// <summary>
        /// Angle is a ushort like MinTriggerAngle, so it is limited to whole numbers from 0 to
        /// 65535 and is always written, even when it is 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
    }
}
