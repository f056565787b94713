/*
 * Maps a zone-list XML document to objects through XmlSerializer. The ZoneList root holds repeated
 * DetectionZone entries, and each entry carries its polygon plus its scalar settings as
 * attributes. Element and attribute names come from the attributes on each type, not from the C#
 * member names.
 */
using System;
using System.Xml.Serialization;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes 
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("ZoneList", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("ZoneList", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable=false)]
    public class ObjectInZoneList : object
    {
        /// <summary>
        /// Null or empty writes no DetectionZone elements, and reading a document with none leaves
        /// this null rather than an empty array.
        /// </summary>
        private ObjectInZoneItem[] _detectionZoneField;

        /// <summary>
        /// The DetectionZone elements sit directly under ZoneList with no wrapper, one element per
        /// array item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DetectionZone")]
        public ObjectInZoneItem[] DetectionZone
        {
            get => _detectionZoneField;
            set => _detectionZoneField = value;
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("DetectionZone", AnonymousType=true, Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [System.Xml.Serialization.XmlRootAttribute("DetectionZone", Namespace="urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    public class ObjectInZoneItem : object
    {
        /// <summary>
        /// Written as a Polygon wrapper element in the ONVIF schema namespace, holding one Point
        /// child per item.
        /// </summary>
        private ObjectInZonePoint[] _polygonField;

        private string _friendlyNameField;

        private string _objectTypeField;

        private ushort _sensitivityField;

        private ushort _severityField;

        private string _idField;
        /// <summary>
        /// The value-type attributes below have no Specified companions, so they are always
        /// written; an unset one goes out as 0.
        /// </summary>
        private byte _enabledField;

        [System.Xml.Serialization.XmlArrayAttribute(Namespace="http://www.onvif.org/ver10/schema")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false)]
        public ObjectInZonePoint[] Polygon
        {
            get => _polygonField;
            set => _polygonField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FriendlyName
        {
            get => _friendlyNameField;
            set => _friendlyNameField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ObjectType
        {
            get => _objectTypeField;
            set => _objectTypeField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id
        {
            get => _idField;
            set => _idField = value;
        }

        /// <summary>
        /// Read and written as a number such as 0 or 1; a text value like "true" fails to
        /// deserialize.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte Enabled
        {
            get => _enabledField;
            set => _enabledField = value;
        }

        /// <summary>
        /// Attribute text must parse as a ushort (0–65535), or deserialization throws; Severity
        /// follows the same rule.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Sensitivity
        {
            get => _sensitivityField;
            set => _sensitivityField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort Severity
        {
            get => _severityField;
            set => _severityField = value;
        }
    }
}
