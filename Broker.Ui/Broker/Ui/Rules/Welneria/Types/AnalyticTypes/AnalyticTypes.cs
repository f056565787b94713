/*
 * Defines the XML shapes of three analytics rule configurations: detection zones with a polygon,
 * line counters with two end points and an event trigger, and wrong-way zones with a quadrilateral
 * and a direction. Each class is a plain property bag whose attributes tell XmlSerializer how to
 * read and write it, so element names, namespaces and the choice between XML attribute and child
 * element live in those attributes. Line counters and wrong-way zones also have list classes that
 * hold repeated items under one root. Nothing here checks values; ranges come only from the
 * property types.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Welneria.Types.AnalyticTypes
{
    /// <summary>
    /// The class maps to the DetectionZone element, not to an element named after the class.
    /// Renaming the class leaves the XML unchanged, but changing the XmlRoot or XmlType name does
    /// not.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlRoot("DetectionZone", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlType("DetectionZone", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectInZoneItem
    {
        private byte _enabledField;

        private string _friendlyNameField;

        private string _idField;

        private string _objectTypeField;

        private ObjectInZonePoint[] _polygonField;

        private ushort _sensitivityField;

        private ushort _severityField;

        /// <summary>
        /// Polygon is written as a wrapper element in the ONVIF schema namespace, holding one Point
        /// element per array entry, while the item's own attributes stay in the urn namespace. This
        /// matches the namespace that ObjectInZonePoint declares.
        /// </summary>
        [XmlArray(Namespace = "http://www.onvif.org/ver10/schema")]
        [XmlArrayItem("Point", IsNullable = false)]
        public ObjectInZonePoint[] Polygon
        {
            get { return _polygonField; }
            set { _polygonField = value; }
        }

        [XmlAttribute]
        public string FriendlyName
        {
            get { return _friendlyNameField; }
            set { _friendlyNameField = value; }
        }

        [XmlAttribute]
        public string ObjectType
        {
            get { return _objectTypeField; }
            set { _objectTypeField = value; }
        }

        [XmlAttribute]
        public string Id
        {
            get { return _idField; }
            set { _idField = value; }
        }

        /// <summary>
        /// Enabled is a byte, so it is written and read as a number such as 1, not as true or
        /// false; a value outside 0 to 255, or a word, fails deserialization.
        /// </summary>
        [XmlAttribute]
        public byte Enabled
        {
            get { return _enabledField; }
            set { _enabledField = value; }
        }

        /// <summary>
        /// Sensitivity and Severity are unsigned 16-bit, so each accepts 0 to 65535 and a negative
        /// value fails to parse.
        /// </summary>
        [XmlAttribute]
        public ushort Sensitivity
        {
            get { return _sensitivityField; }
            set { _sensitivityField = value; }
        }

        [XmlAttribute]
        public ushort Severity
        {
            get { return _severityField; }
            set { _severityField = value; }
        }
    }

    /// <summary>
    /// Coordinates are lower-case x and y attributes. This point type sits in the ONVIF schema
    /// namespace, unlike the line counter and wrong-way points, which use the urn namespace of the
    /// other types here.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    public class ObjectInZonePoint
    {
        private double _xField;

        private double _yField;

        [XmlAttribute("x")]
        public double X
        {
            get { return _xField; }
            set { _xField = value; }
        }

        [XmlAttribute("y")]
        public double Y
        {
            get { return _yField; }
            set { _yField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType("ObjectLineCounterList", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlRoot("ObjectLineCounterList", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable = false)]
    public class ObjectLineCounterList
    {
        private ObjectLineCounterItem[] _objectLineCounterField;

        /// <summary>
        /// XmlElement on the array writes each item directly as a repeated ObjectLineCounter child,
        /// with no wrapper element around them.
        /// </summary>
        [XmlElement("ObjectLineCounter")]
        public ObjectLineCounterItem[] ObjectLineCounter
        {
            get { return _objectLineCounterField; }
            set { _objectLineCounterField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType("ObjectLineCounter", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlRoot("ObjectLineCounter", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterItem
    {
        private byte _enabledField;

        private ObjectLineCounterPoint _endPointField;

        private ObjectLineCounterEventTrigger _eventTriggerField;

        private string _friendlyNameField;

        private string _idField;

        private string _leftLabelField;

        private string _objectTypeField;

        private string _rightLabelField;

        private ushort _severityField;

        private ObjectLineCounterPoint _startPointField;

        private string _typeField;

        /// <summary>
        /// StartPoint, EndPoint and EventTrigger carry no XML attribute marker, so each becomes a
        /// child element named after the property; the remaining properties are attributes on the
        /// ObjectLineCounter element.
        /// </summary>
        public ObjectLineCounterPoint StartPoint
        {
            get { return _startPointField; }
            set { _startPointField = value; }
        }

        public ObjectLineCounterPoint EndPoint
        {
            get { return _endPointField; }
            set { _endPointField = value; }
        }

        public ObjectLineCounterEventTrigger EventTrigger
        {
            get { return _eventTriggerField; }
            set { _eventTriggerField = value; }
        }

        [XmlAttribute]
        public string FriendlyName
        {
            get { return _friendlyNameField; }
            set { _friendlyNameField = value; }
        }

        [XmlAttribute]
        public string ObjectType
        {
            get { return _objectTypeField; }
            set { _objectTypeField = value; }
        }

        [XmlAttribute]
        public string Id
        {
            get { return _idField; }
            set { _idField = value; }
        }

        [XmlAttribute]
        public byte Enabled
        {
            get { return _enabledField; }
            set { _enabledField = value; }
        }

        [XmlAttribute]
        public ushort Severity
        {
            get { return _severityField; }
            set { _severityField = value; }
        }

        /// <summary>
        /// Type, LeftLabel and RightLabel are free strings, and this class enforces no set of
        /// allowed values.
        /// </summary>
        [XmlAttribute]
        public string Type
        {
            get { return _typeField; }
            set { _typeField = value; }
        }

        [XmlAttribute]
        public string LeftLabel
        {
            get { return _leftLabelField; }
            set { _leftLabelField = value; }
        }

        [XmlAttribute]
        public string RightLabel
        {
            get { return _rightLabelField; }
            set { _rightLabelField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterPoint
    {
        private double _xField;

        private double _yField;

        [XmlAttribute("x")]
        public double X
        {
            get { return _xField; }
            set { _xField = value; }
        }

        [XmlAttribute("y")]
        public double Y
        {
            get { return _yField; }
            set { _yField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectLineCounterEventTrigger
    {
        private byte _enabledField;

        private uint _eventWindowSecondsField;

        private bool _eventWindowSecondsFieldSpecified;

        private uint _maximumCountThresholdField;

        /// <summary>
        /// MaximumCountThreshold has no Specified partner, so it is always written, as 0 if never
        /// set.
        /// </summary>
        public uint MaximumCountThreshold
        {
            get { return _maximumCountThresholdField; }
            set { _maximumCountThresholdField = value; }
        }

        public uint EventWindowSeconds
        {
            get { return _eventWindowSecondsField; }
            set { _eventWindowSecondsField = value; }
        }

        /// <summary>
        /// XmlSerializer pairs this flag with EventWindowSeconds: the element is written only when
        /// the flag is true, and the flag is set to true when the element is read. Setting
        /// EventWindowSeconds to 30 without setting this flag leaves it out of the output, and
        /// XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        [XmlIgnore]
        public bool EventWindowSecondsSpecified
        {
            get { return _eventWindowSecondsFieldSpecified; }
            set { _eventWindowSecondsFieldSpecified = value; }
        }

        [XmlAttribute]
        public byte Enabled
        {
            get { return _enabledField; }
            set { _enabledField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType("WrongWayZoneList", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlRoot("WrongWayZoneList", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable = false)]
    public class WrongWayZoneList
    {
        private WrongWayZoneItem[] _wrongWayZoneField;

        /// <summary>
        /// As with the line counter list, items are repeated WrongWayZone children without a
        /// wrapper element.
        /// </summary>
        [XmlElement("WrongWayZone")]
        public WrongWayZoneItem[] WrongWayZone
        {
            get { return _wrongWayZoneField; }
            set { _wrongWayZoneField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType("WrongWayZone", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlRoot("WrongWayZone", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZoneItem
    {
        private WrongWayZoneDirection _directionField;

        private byte _enabledField;

        private string _friendlyNameField;

        private string _idField;

        private ushort _minTriggerAngleField;

        private string _objectTypeField;

        private WrongWayZonePoint[] _quadrilateralField;

        private ushort _severityField;

        /// <summary>
        /// Quadrilateral becomes a wrapper element holding Point children in the item's own
        /// namespace; the array length is not checked, so four points are not enforced here.
        /// </summary>
        [XmlArrayItem("Point", IsNullable = false)]
        public WrongWayZonePoint[] Quadrilateral
        {
            get { return _quadrilateralField; }
            set { _quadrilateralField = value; }
        }

        /// <summary>
        /// Direction is a child element whose x, y and Angle values are attributes, as declared in
        /// WrongWayZoneDirection.
        /// </summary>
        public WrongWayZoneDirection Direction
        {
            get { return _directionField; }
            set { _directionField = value; }
        }

        [XmlAttribute]
        public string FriendlyName
        {
            get { return _friendlyNameField; }
            set { _friendlyNameField = value; }
        }

        [XmlAttribute]
        public string ObjectType
        {
            get { return _objectTypeField; }
            set { _objectTypeField = value; }
        }

        [XmlAttribute]
        public string Id
        {
            get { return _idField; }
            set { _idField = value; }
        }

        [XmlAttribute]
        public byte Enabled
        {
            get { return _enabledField; }
            set { _enabledField = value; }
        }

        [XmlAttribute]
        public ushort Severity
        {
            get { return _severityField; }
            set { _severityField = value; }
        }

        /// <summary>
        /// MinTriggerAngle is unsigned 16-bit, so it cannot hold a negative angle, and no upper
        /// limit such as 360 is checked.
        /// </summary>
        [XmlAttribute]
        public ushort MinTriggerAngle
        {
            get { return _minTriggerAngleField; }
            set { _minTriggerAngleField = value; }
        }
    }

    /// <summary>
    /// XmlType names this type Point in the urn namespace, matching the item name that the
    /// Quadrilateral array uses.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType("Point", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZonePoint
    {
        private double _xField;

        private double _yField;

        [XmlAttribute("x")]
        public double X
        {
            get { return _xField; }
            set { _xField = value; }
        }

        [XmlAttribute("y")]
        public double Y
        {
            get { return _yField; }
            set { _yField = value; }
        }
    }

    [Serializable]
    [DesignerCategory("code")]
    [XmlType("Direction", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlRoot("Direction", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class WrongWayZoneDirection
    {
        private ushort _angleField;

        private double _xField;

        private double _yField;

        [XmlAttribute("x")]
        public double X
        {
            get { return _xField; }
            set { _xField = value; }
        }

        [XmlAttribute("y")]
        public double Y
        {
            get { return _yField; }
            set { _yField = value; }
        }

        /// <summary>
        /// Angle is a whole unsigned number, while X and Y are doubles, so a fractional angle
        /// cannot be stored.
        /// </summary>
        [XmlAttribute]
        public ushort Angle
        {
            get { return _angleField; }
            set { _angleField = value; }
        }
    }
}
