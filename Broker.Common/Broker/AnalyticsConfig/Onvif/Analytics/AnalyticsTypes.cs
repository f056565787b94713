namespace Broker.AnalyticsConfig.Onvif.Analytics {
    using System.Xml;
    using System.Xml.Serialization;
    
    
    /// <remarks>tt:Config; a rule or analytics module. The root name follows the tt:Rule documents the rule templates deserialize.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Rule", Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Config {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public ItemList Parameters { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public XmlQualifiedName Type { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ItemList {
        
        [System.Xml.Serialization.XmlElementAttribute("SimpleItem")]
        public ItemListSimpleItem[] SimpleItem { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ElementItem")]
        public ItemListElementItem[] ElementItem { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ItemListSimpleItem {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ItemListElementItem {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public XmlElement Any { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }
    }
    
    /// <remarks>tt:ConfigDescription; the description of a supported rule or analytics module.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ConfigDescription {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public ItemListDescription Parameters { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public XmlQualifiedName Name { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool @fixed { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fixedSpecified { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string maxInstances { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ItemListDescription {
        
        [System.Xml.Serialization.XmlElementAttribute("SimpleItemDescription")]
        public ItemListDescriptionSimpleItemDescription[] SimpleItemDescription { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ElementItemDescription")]
        public ItemListDescriptionElementItemDescription[] ElementItemDescription { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ItemListDescriptionSimpleItemDescription {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public XmlQualifiedName Type { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ItemListDescriptionElementItemDescription {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public XmlQualifiedName Type { get; set; }
    }
    
    /// <remarks>tt:ConfigOptions; the options of one parameter of a rule or module.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class ConfigOptions {
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public XmlElement Any { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public XmlQualifiedName RuleType { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public XmlQualifiedName Type { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SupportedRules {
        
        [System.Xml.Serialization.XmlElementAttribute("RuleContentSchemaLocation", DataType="anyURI")]
        public string[] RuleContentSchemaLocation { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("RuleDescription")]
        public ConfigDescription[] RuleDescription { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class SupportedAnalyticsModules {
        
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleContentSchemaLocation", DataType="anyURI")]
        public string[] AnalyticsModuleContentSchemaLocation { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModuleDescription")]
        public ConfigDescription[] AnalyticsModuleDescription { get; set; }
    }
    
    /// <remarks>tan:Capabilities; no member is read.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl")]
    public partial class Capabilities {
    }
    
    /// <remarks>tan:MetadataInfo; no member is read.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/wsdl")]
    public partial class MetadataInfo {
    }
    
    /// <remarks>tt:NTPInformation; the device service answers GetNTP with it, so a reply proves a login. No member is read.</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NTPInformation {
    }
}
