using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Broker.AnalyticsConfig.Onvif.Device
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetPasswordHistoryConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordHistoryConfigurationResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public bool Enabled;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)]
        public int Length;

        public GetPasswordHistoryConfigurationResponse()
        {
        }

        public GetPasswordHistoryConfigurationResponse(bool Enabled, int Length)
        {
            this.Enabled = Enabled;
            this.Length = Length;
        }
    }
}
