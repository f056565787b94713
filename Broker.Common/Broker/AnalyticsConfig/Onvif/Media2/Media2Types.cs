namespace Broker.AnalyticsConfig.Onvif.Media2 {
    using System.Xml.Serialization;
    
    
    /// <remarks>tr2:Capabilities2; no member is read.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class Capabilities2 {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class ConfigurationRef {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Type { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Token { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class MediaProfile {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public ConfigurationSet Configurations { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @fixed { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fixedSpecified { get; set; }
    }
    
    /// <remarks>tr2:ConfigurationSet; only the video source is read.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class ConfigurationSet {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public VideoSourceConfiguration VideoSource { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ConfigurationEntity {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int UseCount { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoSourceConfiguration : ConfigurationEntity {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string SourceToken { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public IntRectangle Bounds { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class IntRectangle {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int x { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int y { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int width { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int height { get; set; }
    }
    
    // Configurations the port lists or sets; only the token of the analytics one is read.
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoAnalyticsConfiguration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoder2Configuration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioSourceConfiguration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoder2Configuration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class MetadataConfiguration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioOutputConfiguration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioDecoderConfiguration : ConfigurationEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class Mask : ConfigurationEntity { }
    
    // Option, mode and OSD types of the port that the code never reads, and the port's
    // [ServiceKnownType] entries.
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoSourceConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class VideoEncoder2ConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioSourceConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioEncoder2ConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class MetadataConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class AudioOutputConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class OSDConfiguration { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class OSDConfigurationOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class MaskOptions { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class EncoderInstanceInfo { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/media/wsdl")]
    public partial class VideoSourceMode { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class DeviceEntity { }
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ReceiverConfiguration { }
}
