namespace Broker.Ui.Onvif.Analytics
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "ModifyAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
    public class ModifyAnalyticsModulesRequest
    {

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
        public string ConfigurationToken;

        [XmlElement("AnalyticsModule")]
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 1)]
        public Config[] AnalyticsModule;

        public ModifyAnalyticsModulesRequest()
        {
        }

        public ModifyAnalyticsModulesRequest(string ConfigurationToken, Config[] AnalyticsModule)
        {
            this.ConfigurationToken = ConfigurationToken;
            this.AnalyticsModule = AnalyticsModule;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]

    public class AnalyticsEnginePortClient : ClientBase<AnalyticsEnginePort>, AnalyticsEnginePort
    {
        public AnalyticsEnginePortClient()
        {
        }

        public AnalyticsEnginePortClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public AnalyticsEnginePortClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public AnalyticsEnginePortClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public AnalyticsEnginePortClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public Capabilities GetServiceCapabilities()
        {
            return base.Channel.GetServiceCapabilities();
        }

        public Task<Capabilities> GetServiceCapabilitiesAsync()
        {
            return base.Channel.GetServiceCapabilitiesAsync();
        }

        public SupportedAnalyticsModules GetSupportedAnalyticsModules(string ConfigurationToken)
        {
            return base.Channel.GetSupportedAnalyticsModules(ConfigurationToken);
        }

        public Task<SupportedAnalyticsModules> GetSupportedAnalyticsModulesAsync(string ConfigurationToken)
        {
            return base.Channel.GetSupportedAnalyticsModulesAsync(ConfigurationToken);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetAnalyticsModuleOptionsResponse AnalyticsEnginePort.GetAnalyticsModuleOptions(GetAnalyticsModuleOptionsRequest request)
        {
            return base.Channel.GetAnalyticsModuleOptions(request);
        }

        public ConfigOptions[] GetAnalyticsModuleOptions(XmlQualifiedName Type, string ConfigurationToken)
        {
            GetAnalyticsModuleOptionsRequest inValue = new GetAnalyticsModuleOptionsRequest();
            inValue.Type = Type;
            inValue.ConfigurationToken = ConfigurationToken;
            GetAnalyticsModuleOptionsResponse retVal = ((AnalyticsEnginePort)(this)).GetAnalyticsModuleOptions(inValue);
            return retVal.Options;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetAnalyticsModuleOptionsResponse> AnalyticsEnginePort.GetAnalyticsModuleOptionsAsync(GetAnalyticsModuleOptionsRequest request)
        {
            return base.Channel.GetAnalyticsModuleOptionsAsync(request);
        }

        public Task<GetAnalyticsModuleOptionsResponse> GetAnalyticsModuleOptionsAsync(XmlQualifiedName Type, string ConfigurationToken)
        {
            GetAnalyticsModuleOptionsRequest inValue = new GetAnalyticsModuleOptionsRequest();
            inValue.Type = Type;
            inValue.ConfigurationToken = ConfigurationToken;
            return ((AnalyticsEnginePort)(this)).GetAnalyticsModuleOptionsAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        CreateAnalyticsModulesResponse AnalyticsEnginePort.CreateAnalyticsModules(CreateAnalyticsModulesRequest request)
        {
            return base.Channel.CreateAnalyticsModules(request);
        }

        public void CreateAnalyticsModules(string ConfigurationToken, Config[] AnalyticsModule)
        {
            CreateAnalyticsModulesRequest inValue = new CreateAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            ((AnalyticsEnginePort)(this)).CreateAnalyticsModules(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<CreateAnalyticsModulesResponse> AnalyticsEnginePort.CreateAnalyticsModulesAsync(CreateAnalyticsModulesRequest request)
        {
            return base.Channel.CreateAnalyticsModulesAsync(request);
        }

        public Task<CreateAnalyticsModulesResponse> CreateAnalyticsModulesAsync(string ConfigurationToken, Config[] AnalyticsModule)
        {
            CreateAnalyticsModulesRequest inValue = new CreateAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            return ((AnalyticsEnginePort)(this)).CreateAnalyticsModulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        DeleteAnalyticsModulesResponse AnalyticsEnginePort.DeleteAnalyticsModules(DeleteAnalyticsModulesRequest request)
        {
            return base.Channel.DeleteAnalyticsModules(request);
        }

        public void DeleteAnalyticsModules(string ConfigurationToken, string[] AnalyticsModuleName)
        {
            DeleteAnalyticsModulesRequest inValue = new DeleteAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModuleName = AnalyticsModuleName;
            ((AnalyticsEnginePort)(this)).DeleteAnalyticsModules(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<DeleteAnalyticsModulesResponse> AnalyticsEnginePort.DeleteAnalyticsModulesAsync(DeleteAnalyticsModulesRequest request)
        {
            return base.Channel.DeleteAnalyticsModulesAsync(request);
        }

        public Task<DeleteAnalyticsModulesResponse> DeleteAnalyticsModulesAsync(string ConfigurationToken, string[] AnalyticsModuleName)
        {
            DeleteAnalyticsModulesRequest inValue = new DeleteAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModuleName = AnalyticsModuleName;
            return ((AnalyticsEnginePort)(this)).DeleteAnalyticsModulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetAnalyticsModulesResponse AnalyticsEnginePort.GetAnalyticsModules(GetAnalyticsModulesRequest request)
        {
            return base.Channel.GetAnalyticsModules(request);
        }

        public Config[] GetAnalyticsModules(string ConfigurationToken)
        {
            GetAnalyticsModulesRequest inValue = new GetAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            GetAnalyticsModulesResponse retVal = ((AnalyticsEnginePort)(this)).GetAnalyticsModules(inValue);
            return retVal.AnalyticsModule;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetAnalyticsModulesResponse> AnalyticsEnginePort.GetAnalyticsModulesAsync(GetAnalyticsModulesRequest request)
        {
            return base.Channel.GetAnalyticsModulesAsync(request);
        }

        public Task<GetAnalyticsModulesResponse> GetAnalyticsModulesAsync(string ConfigurationToken)
        {
            GetAnalyticsModulesRequest inValue = new GetAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            return ((AnalyticsEnginePort)(this)).GetAnalyticsModulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ModifyAnalyticsModulesResponse AnalyticsEnginePort.ModifyAnalyticsModules(ModifyAnalyticsModulesRequest request)
        {
            return base.Channel.ModifyAnalyticsModules(request);
        }

        public void ModifyAnalyticsModules(string ConfigurationToken, Config[] AnalyticsModule)
        {
            ModifyAnalyticsModulesRequest inValue = new ModifyAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            ((AnalyticsEnginePort)(this)).ModifyAnalyticsModules(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<ModifyAnalyticsModulesResponse> AnalyticsEnginePort.ModifyAnalyticsModulesAsync(ModifyAnalyticsModulesRequest request)
        {
            return base.Channel.ModifyAnalyticsModulesAsync(request);
        }

        public Task<ModifyAnalyticsModulesResponse> ModifyAnalyticsModulesAsync(string ConfigurationToken, Config[] AnalyticsModule)
        {
            ModifyAnalyticsModulesRequest inValue = new ModifyAnalyticsModulesRequest();
            inValue.ConfigurationToken = ConfigurationToken;
            inValue.AnalyticsModule = AnalyticsModule;
            return ((AnalyticsEnginePort)(this)).ModifyAnalyticsModulesAsync(inValue);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        GetSupportedMetadataResponse AnalyticsEnginePort.GetSupportedMetadata(GetSupportedMetadataRequest request)
        {
            return base.Channel.GetSupportedMetadata(request);
        }

        public MetadataInfo[] GetSupportedMetadata(XmlQualifiedName Type)
        {
            GetSupportedMetadataRequest inValue = new GetSupportedMetadataRequest();
            inValue.Type = Type;
            GetSupportedMetadataResponse retVal = ((AnalyticsEnginePort)(this)).GetSupportedMetadata(inValue);
            return retVal.AnalyticsModule;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<GetSupportedMetadataResponse> AnalyticsEnginePort.GetSupportedMetadataAsync(GetSupportedMetadataRequest request)
        {
            return base.Channel.GetSupportedMetadataAsync(request);
        }

        public Task<GetSupportedMetadataResponse> GetSupportedMetadataAsync(XmlQualifiedName Type)
        {
            GetSupportedMetadataRequest inValue = new GetSupportedMetadataRequest();
            inValue.Type = Type;
            return ((AnalyticsEnginePort)(this)).GetSupportedMetadataAsync(inValue);
        }
    }
}
