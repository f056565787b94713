/*
 * Its constructor only passes the typed log pipe to the BaseLogger base class, which supplies the
 * logging for this partial builder class.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types.Soap;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Ioc;
using ClientCredentials = Broker.Common.Services.Onvif.ClientServices.ClientCredentials;
using OnvifBinding = Broker.Common.Services.Onvif.Types.Soap.OnvifBinding;

namespace Broker.Common.Services.Onvif;

public partial class OnvifClientBuilder : BaseLogger<OnvifClientBuilder>
{
    public OnvifClientBuilder(ILogPipeService<OnvifClientBuilder> logger) : base(logger)
    {
    }
}
