// The vendor's advanced privacy mask service (prefix msimedapm): removable masks that blur the
// objects of the listed classes inside the inclusion zones and outside the exclusion zones.
namespace Pelravel.Media {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.ralromex.com/onvif/media/advancedprivacymasks", ConfigurationName="Pelravel.Media.AdvancedPrivacyMask")]
    public interface AdvancedPrivacyMask {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/GetRemovableDynamicObjectMaskOptions", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        RemovableDynamicObjectMaskOptions GetRemovableDynamicObjectMaskOptions(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/GetRemovableDynamicObjectMaskOptions", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Options")]
        System.Threading.Tasks.Task<RemovableDynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptionsAsync(string ConfigurationToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/GetRemovableDynamicObjectMasks", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        GetRemovableDynamicObjectMasksResponse GetRemovableDynamicObjectMasks(GetRemovableDynamicObjectMasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/GetRemovableDynamicObjectMasks", ReplyAction="*")]
        System.Threading.Tasks.Task<GetRemovableDynamicObjectMasksResponse> GetRemovableDynamicObjectMasksAsync(GetRemovableDynamicObjectMasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/CreateRemovableDynamicObjectMask", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        string CreateRemovableDynamicObjectMask(RemovableDynamicObjectMask Mask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/CreateRemovableDynamicObjectMask", ReplyAction="*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="Token")]
        System.Threading.Tasks.Task<string> CreateRemovableDynamicObjectMaskAsync(RemovableDynamicObjectMask Mask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/SetRemovableDynamicObjectMask", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void SetRemovableDynamicObjectMask(RemovableDynamicObjectMask Mask);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ralromex.com/onvif/media/advancedprivacymasks/SetRemovableDynamicObjectMask", ReplyAction="*")]
        System.Threading.Tasks.Task SetRemovableDynamicObjectMaskAsync(RemovableDynamicObjectMask Mask);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRemovableDynamicObjectMasks", WrapperNamespace="http://www.ralromex.com/onvif/media/advancedprivacymasks", IsWrapped=true)]
    public partial class GetRemovableDynamicObjectMasksRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ralromex.com/onvif/media/advancedprivacymasks", Order=0)]
        public string ConfigurationToken;
        
        public GetRemovableDynamicObjectMasksRequest() {
        }
        
        public GetRemovableDynamicObjectMasksRequest(string ConfigurationToken) {
            this.ConfigurationToken = ConfigurationToken;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetRemovableDynamicObjectMasksResponse", WrapperNamespace="http://www.ralromex.com/onvif/media/advancedprivacymasks", IsWrapped=true)]
    public partial class GetRemovableDynamicObjectMasksResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.ralromex.com/onvif/media/advancedprivacymasks", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Masks")]
        public RemovableDynamicObjectMask[] Masks;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ralromex.com/onvif/media/advancedprivacymasks")]
    public partial class RemovableDynamicObjectMask {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public string ConfigurationToken { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public bool Enabled { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute("ClassFilter")]
        public string[] ClassFilter { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BlurIntensity { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string BlurRadius { get; set; }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Zone", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false, NestingLevel=1)]
        public Vector[][] InclusionZones { get; set; }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Zone", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", IsNullable=false, NestingLevel=1)]
        public Vector[][] ExclusionZones { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.ralromex.com/onvif/media/advancedprivacymasks")]
    public partial class RemovableDynamicObjectMaskOptions {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int MaxMasks { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int MaxInclusionZones { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int MaxExclusionZones { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int VertexLimit { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public IntRange BlurRadius { get; set; }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class IntRange {
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int Min { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public int Max { get; set; }
    }
    
    /// <remarks>tt:Vector; a zone vertex in ONVIF coordinates ([-1, 1], y up).</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class Vector {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float x { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xSpecified { get; set; }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float y { get; set; }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ySpecified { get; set; }
    }
}
