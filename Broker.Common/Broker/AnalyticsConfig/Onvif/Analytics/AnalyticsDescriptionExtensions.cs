using System.Xml;
using System.Xml.Serialization;

namespace Broker.AnalyticsConfig.Onvif.Analytics
{
    // The tt:Extension elements of a rule description and of its parameter list: vendor defaults
    // and options that the analytics configuration reads.
    public partial class ConfigDescription
    {
        [XmlElement]
        public ConfigDescriptionExtension Extension { get; set; }
    }

    public partial class ItemListDescription
    {
        [XmlElement]
        public ItemListDescriptionExtension Extension { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ConfigDescriptionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ItemListDescriptionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }

    // The tt:Extension element of a MessageDescription (Description.cs); nothing reads it.
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MessageDescriptionExtension
    {
        [XmlAnyElement]
        public XmlElement[] Any { get; set; }
    }
}
