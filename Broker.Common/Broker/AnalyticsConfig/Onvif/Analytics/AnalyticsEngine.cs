using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
namespace Broker.AnalyticsConfig.Onvif.Analytics
{
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "ModifyAnalyticsModules", WrapperNamespace = "http://www.onvif.org/ver20/analytics/wsdl", IsWrapped = true)]
	public class ModifyAnalyticsModulesRequest
	{
		[MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 0)]
		public string ConfigurationToken;

		[MessageBodyMember(Namespace = "http://www.onvif.org/ver20/analytics/wsdl", Order = 1)]
		[XmlElement("AnalyticsModule")]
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

	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	public class AnalyticsEnginePortClient : ClientBase<AnalyticsEnginePort>, AnalyticsEnginePort
	{
		public AnalyticsEnginePortClient()
		{
		}

		public AnalyticsEnginePortClient(string endpointConfigurationName) : base(endpointConfigurationName)
		{
		}

		public AnalyticsEnginePortClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
		}

		public AnalyticsEnginePortClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
		{
		}

		public AnalyticsEnginePortClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
		{
		}

		public Capabilities GetServiceCapabilities()
		{
			return Channel.GetServiceCapabilities();
		}

		public Task<Capabilities> GetServiceCapabilitiesAsync()
		{
			return Channel.GetServiceCapabilitiesAsync();
		}

		public SupportedAnalyticsModules GetSupportedAnalyticsModules(string ConfigurationToken)
		{
			return Channel.GetSupportedAnalyticsModules(ConfigurationToken);
		}

		public Task<SupportedAnalyticsModules> GetSupportedAnalyticsModulesAsync(string ConfigurationToken)
		{
			return Channel.GetSupportedAnalyticsModulesAsync(ConfigurationToken);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetAnalyticsModuleOptionsResponse AnalyticsEnginePort.GetAnalyticsModuleOptions(GetAnalyticsModuleOptionsRequest request)
		{
			return Channel.GetAnalyticsModuleOptions(request);
		}

		public ConfigOptions[] GetAnalyticsModuleOptions(XmlQualifiedName Type, string ConfigurationToken)
		{
			GetAnalyticsModuleOptionsRequest request = new GetAnalyticsModuleOptionsRequest();
			request.Type = Type;
			request.ConfigurationToken = ConfigurationToken;
			return ((AnalyticsEnginePort)this).GetAnalyticsModuleOptions(request).Options;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<GetAnalyticsModuleOptionsResponse> AnalyticsEnginePort.GetAnalyticsModuleOptionsAsync(GetAnalyticsModuleOptionsRequest request)
		{
			return Channel.GetAnalyticsModuleOptionsAsync(request);
		}

		public Task<GetAnalyticsModuleOptionsResponse> GetAnalyticsModuleOptionsAsync(XmlQualifiedName Type, string ConfigurationToken)
		{
			GetAnalyticsModuleOptionsRequest request = new GetAnalyticsModuleOptionsRequest();
			request.Type = Type;
			request.ConfigurationToken = ConfigurationToken;
			return ((AnalyticsEnginePort)this).GetAnalyticsModuleOptionsAsync(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		CreateAnalyticsModulesResponse AnalyticsEnginePort.CreateAnalyticsModules(CreateAnalyticsModulesRequest request)
		{
			return Channel.CreateAnalyticsModules(request);
		}

		public void CreateAnalyticsModules(string ConfigurationToken, Config[] AnalyticsModule)
		{
			CreateAnalyticsModulesRequest request = new CreateAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			request.AnalyticsModule = AnalyticsModule;
			((AnalyticsEnginePort)this).CreateAnalyticsModules(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<CreateAnalyticsModulesResponse> AnalyticsEnginePort.CreateAnalyticsModulesAsync(CreateAnalyticsModulesRequest request)
		{
			return Channel.CreateAnalyticsModulesAsync(request);
		}

		public Task<CreateAnalyticsModulesResponse> CreateAnalyticsModulesAsync(string ConfigurationToken, Config[] AnalyticsModule)
		{
			CreateAnalyticsModulesRequest request = new CreateAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			request.AnalyticsModule = AnalyticsModule;
			return ((AnalyticsEnginePort)this).CreateAnalyticsModulesAsync(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		DeleteAnalyticsModulesResponse AnalyticsEnginePort.DeleteAnalyticsModules(DeleteAnalyticsModulesRequest request)
		{
			return Channel.DeleteAnalyticsModules(request);
		}

		public void DeleteAnalyticsModules(string ConfigurationToken, string[] AnalyticsModuleName)
		{
			DeleteAnalyticsModulesRequest request = new DeleteAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			request.AnalyticsModuleName = AnalyticsModuleName;
			((AnalyticsEnginePort)this).DeleteAnalyticsModules(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<DeleteAnalyticsModulesResponse> AnalyticsEnginePort.DeleteAnalyticsModulesAsync(DeleteAnalyticsModulesRequest request)
		{
			return Channel.DeleteAnalyticsModulesAsync(request);
		}

		public Task<DeleteAnalyticsModulesResponse> DeleteAnalyticsModulesAsync(string ConfigurationToken, string[] AnalyticsModuleName)
		{
			DeleteAnalyticsModulesRequest request = new DeleteAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			request.AnalyticsModuleName = AnalyticsModuleName;
			return ((AnalyticsEnginePort)this).DeleteAnalyticsModulesAsync(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetAnalyticsModulesResponse AnalyticsEnginePort.GetAnalyticsModules(GetAnalyticsModulesRequest request)
		{
			return Channel.GetAnalyticsModules(request);
		}

		public Config[] GetAnalyticsModules(string ConfigurationToken)
		{
			GetAnalyticsModulesRequest request = new GetAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			return ((AnalyticsEnginePort)this).GetAnalyticsModules(request).AnalyticsModule;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<GetAnalyticsModulesResponse> AnalyticsEnginePort.GetAnalyticsModulesAsync(GetAnalyticsModulesRequest request)
		{
			return Channel.GetAnalyticsModulesAsync(request);
		}

		public Task<GetAnalyticsModulesResponse> GetAnalyticsModulesAsync(string ConfigurationToken)
		{
			GetAnalyticsModulesRequest request = new GetAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			return ((AnalyticsEnginePort)this).GetAnalyticsModulesAsync(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		ModifyAnalyticsModulesResponse AnalyticsEnginePort.ModifyAnalyticsModules(ModifyAnalyticsModulesRequest request)
		{
			return Channel.ModifyAnalyticsModules(request);
		}

		public void ModifyAnalyticsModules(string ConfigurationToken, Config[] AnalyticsModule)
		{
			ModifyAnalyticsModulesRequest request = new ModifyAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			request.AnalyticsModule = AnalyticsModule;
			((AnalyticsEnginePort)this).ModifyAnalyticsModules(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<ModifyAnalyticsModulesResponse> AnalyticsEnginePort.ModifyAnalyticsModulesAsync(ModifyAnalyticsModulesRequest request)
		{
			return Channel.ModifyAnalyticsModulesAsync(request);
		}

		public Task<ModifyAnalyticsModulesResponse> ModifyAnalyticsModulesAsync(string ConfigurationToken, Config[] AnalyticsModule)
		{
			ModifyAnalyticsModulesRequest request = new ModifyAnalyticsModulesRequest();
			request.ConfigurationToken = ConfigurationToken;
			request.AnalyticsModule = AnalyticsModule;
			return ((AnalyticsEnginePort)this).ModifyAnalyticsModulesAsync(request);
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		GetSupportedMetadataResponse AnalyticsEnginePort.GetSupportedMetadata(GetSupportedMetadataRequest request)
		{
			return Channel.GetSupportedMetadata(request);
		}

		public MetadataInfo[] GetSupportedMetadata(XmlQualifiedName Type)
		{
			GetSupportedMetadataRequest request = new GetSupportedMetadataRequest();
			request.Type = Type;
			return ((AnalyticsEnginePort)this).GetSupportedMetadata(request).AnalyticsModule;
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		Task<GetSupportedMetadataResponse> AnalyticsEnginePort.GetSupportedMetadataAsync(GetSupportedMetadataRequest request)
		{
			return Channel.GetSupportedMetadataAsync(request);
		}

		public Task<GetSupportedMetadataResponse> GetSupportedMetadataAsync(XmlQualifiedName Type)
		{
			GetSupportedMetadataRequest request = new GetSupportedMetadataRequest();
			request.Type = Type;
			return ((AnalyticsEnginePort)this).GetSupportedMetadataAsync(request);
		}
	}
}
