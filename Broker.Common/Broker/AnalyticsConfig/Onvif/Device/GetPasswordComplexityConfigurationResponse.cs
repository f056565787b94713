using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Broker.AnalyticsConfig.Onvif.Device
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetPasswordComplexityConfigurationResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordComplexityConfigurationResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public int MinLen;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)]
        public int Uppercase;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 2)]
        public int Number;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 3)]
        public int SpecialChars;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 4)]
        public bool BlockUsernameOccurrence;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 5)]
        public bool PolicyConfigurationLocked;

        public GetPasswordComplexityConfigurationResponse()
        {
        }

        public GetPasswordComplexityConfigurationResponse(int MinLen, int Uppercase, int Number, int SpecialChars, bool BlockUsernameOccurrence, bool PolicyConfigurationLocked)
        {
            this.MinLen = MinLen;
            this.Uppercase = Uppercase;
            this.Number = Number;
            this.SpecialChars = SpecialChars;
            this.BlockUsernameOccurrence = BlockUsernameOccurrence;
            this.PolicyConfigurationLocked = PolicyConfigurationLocked;
        }
    }
}
