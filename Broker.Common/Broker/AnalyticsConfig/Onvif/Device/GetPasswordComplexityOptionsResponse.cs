using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace Broker.AnalyticsConfig.Onvif.Device
{
    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "GetPasswordComplexityOptionsResponse", WrapperNamespace = "http://www.onvif.org/ver10/device/wsdl", IsWrapped = true)]
    public class GetPasswordComplexityOptionsResponse
    {
        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 0)]
        public IntRange MinLenRange;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 1)]
        public IntRange UppercaseRange;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 2)]
        public IntRange NumberRange;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 3)]
        public IntRange SpecialCharsRange;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 4)]
        public bool BlockUsernameOccurrenceSupported;

        [MessageBodyMember(Namespace = "http://www.onvif.org/ver10/device/wsdl", Order = 5)]
        public bool PolicyConfigurationLockSupported;

        public GetPasswordComplexityOptionsResponse()
        {
        }

        public GetPasswordComplexityOptionsResponse(IntRange MinLenRange, IntRange UppercaseRange, IntRange NumberRange, IntRange SpecialCharsRange, bool BlockUsernameOccurrenceSupported, bool PolicyConfigurationLockSupported)
        {
            this.MinLenRange = MinLenRange;
            this.UppercaseRange = UppercaseRange;
            this.NumberRange = NumberRange;
            this.SpecialCharsRange = SpecialCharsRange;
            this.BlockUsernameOccurrenceSupported = BlockUsernameOccurrenceSupported;
            this.PolicyConfigurationLockSupported = PolicyConfigurationLockSupported;
        }
    }
}
