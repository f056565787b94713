/*
 * Maps a ZoneList XML root element in an analytics namespace to an array of zone items, so
 * XmlSerializer can read and write it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Broker.Ui.Rules.Welneria.Types.AnalyticTypes
{
    [Serializable]
    [DesignerCategory("code")]
    [XmlType("ZoneList", AnonymousType = true, Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1")]
    [XmlRoot("ZoneList", Namespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1", IsNullable = false)]
    public class ObjectInZoneList
    {
        private ObjectInZoneItem[] detectionZoneField;

        /// <summary>
        /// Each item is written as its own DetectionZone element directly under ZoneList, with no
        /// wrapping array element.
        /// </summary>
        [XmlElement("DetectionZone")]
        public ObjectInZoneItem[] DetectionZone
        {
            get => this.detectionZoneField;
            set => this.detectionZoneField = value;
        }
    }
}
