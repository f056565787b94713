namespace Broker.AnalyticsConfig.Onvif.Analytics {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AnalyticsEnginePortClient : System.ServiceModel.ClientBase<AnalyticsEnginePort>, AnalyticsEnginePort {
        
        public AnalyticsEnginePortClient() {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsEnginePortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AnalyticsEnginePortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Broker.AnalyticsConfig.Onvif.Analytics.Capabilities GetServiceCapabilities() {
            return base.Channel.GetServiceCapabilities();
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.Capabilities> GetServiceCapabilitiesAsync() {
            return base.Channel.GetServiceCapabilitiesAsync();
        }
        
        public Broker.AnalyticsConfig.Onvif.Analytics.SupportedAnalyticsModules GetSupportedAnalyticsModules(string ConfigurationToken) {
            return base.Channel.GetSupportedAnalyticsModules(ConfigurationToken);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.SupportedAnalyticsModules> GetSupportedAnalyticsModulesAsync(string ConfigurationToken) {
            return base.Channel.GetSupportedAnalyticsModulesAsync(ConfigurationToken);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsResponse Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.GetAnalyticsModuleOptions(Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsRequest request) {
            return base.Channel.GetAnalyticsModuleOptions(request);
        }
        
        public Broker.AnalyticsConfig.Onvif.Analytics.ConfigOptions[] GetAnalyticsModuleOptions(System.Xml.XmlQualifiedName Type, string ConfigurationToken) {
            Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsRequest();
            inValue.Type = Type;
            inValue.ConfigurationToken = ConfigurationToken;
            Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsResponse retVal = ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).GetAnalyticsModuleOptions(inValue);
            return retVal.Options;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsResponse> Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.GetAnalyticsModuleOptionsAsync(Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsRequest request) {
            return base.Channel.GetAnalyticsModuleOptionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsResponse> GetAnalyticsModuleOptionsAsync(System.Xml.XmlQualifiedName Type, string ConfigurationToken) {
            Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModuleOptionsRequest();
            inValue.Type = Type;
            inValue.ConfigurationToken = ConfigurationToken;
            return ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).GetAnalyticsModuleOptionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesResponse Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.CreateAnalyticsModules(Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesRequest request) {
            return base.Channel.CreateAnalyticsModules(request);
        }
        
        public void CreateAnalyticsModules(string ConfigurationToken, Broker.AnalyticsConfig.Onvif.Analytics.Config[] AnalyticsModule) {
            Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesResponse retVal = ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).CreateAnalyticsModules(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesResponse> Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.CreateAnalyticsModulesAsync(Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesRequest request) {
            return base.Channel.CreateAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesResponse> CreateAnalyticsModulesAsync(string ConfigurationToken, Broker.AnalyticsConfig.Onvif.Analytics.Config[] AnalyticsModule) {
            Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.CreateAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            return ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).CreateAnalyticsModulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesResponse Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.DeleteAnalyticsModules(Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesRequest request) {
            return base.Channel.DeleteAnalyticsModules(request);
        }
        
        public void DeleteAnalyticsModules(string ConfigurationToken, string[] AnalyticsModuleName) {
            Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModuleName = AnalyticsModuleName;
            Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesResponse retVal = ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).DeleteAnalyticsModules(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesResponse> Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.DeleteAnalyticsModulesAsync(Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesRequest request) {
            return base.Channel.DeleteAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesResponse> DeleteAnalyticsModulesAsync(string ConfigurationToken, string[] AnalyticsModuleName) {
            Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.DeleteAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModuleName = AnalyticsModuleName;
            return ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).DeleteAnalyticsModulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesResponse Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.GetAnalyticsModules(Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesRequest request) {
            return base.Channel.GetAnalyticsModules(request);
        }
        
        public Broker.AnalyticsConfig.Onvif.Analytics.Config[] GetAnalyticsModules(string ConfigurationToken) {
            Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesResponse retVal = ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).GetAnalyticsModules(inValue);
            return retVal.AnalyticsModule;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesResponse> Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.GetAnalyticsModulesAsync(Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesRequest request) {
            return base.Channel.GetAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesResponse> GetAnalyticsModulesAsync(string ConfigurationToken) {
            Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.GetAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            return ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).GetAnalyticsModulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesResponse Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.ModifyAnalyticsModules(Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesRequest request) {
            return base.Channel.ModifyAnalyticsModules(request);
        }
        
        public void ModifyAnalyticsModules(string ConfigurationToken, Broker.AnalyticsConfig.Onvif.Analytics.Config[] AnalyticsModule) {
            Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesResponse retVal = ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).ModifyAnalyticsModules(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesResponse> Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.ModifyAnalyticsModulesAsync(Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesRequest request) {
            return base.Channel.ModifyAnalyticsModulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesResponse> ModifyAnalyticsModulesAsync(string ConfigurationToken, Broker.AnalyticsConfig.Onvif.Analytics.Config[] AnalyticsModule) {
            Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.ModifyAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            return ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).ModifyAnalyticsModulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataResponse Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.GetSupportedMetadata(Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataRequest request) {
            return base.Channel.GetSupportedMetadata(request);
        }
        
        public Broker.AnalyticsConfig.Onvif.Analytics.MetadataInfo[] GetSupportedMetadata(System.Xml.XmlQualifiedName Type) {
            Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataRequest();
            inValue.Type = Type;
            Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataResponse retVal = ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).GetSupportedMetadata(inValue);
            return retVal.AnalyticsModule;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataResponse> Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort.GetSupportedMetadataAsync(Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataRequest request) {
            return base.Channel.GetSupportedMetadataAsync(request);
        }
        
        public System.Threading.Tasks.Task<Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataResponse> GetSupportedMetadataAsync(System.Xml.XmlQualifiedName Type) {
            Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataRequest inValue = new Broker.AnalyticsConfig.Onvif.Analytics.GetSupportedMetadataRequest();
            inValue.Type = Type;
            return ((Broker.AnalyticsConfig.Onvif.Analytics.AnalyticsEnginePort)(this)).GetSupportedMetadataAsync(inValue);
        }
    }
}
