/*
 * Gives every camera-protocol service a random identifier fixed at construction, which ToString
 * returns, plus endpoint and TLS state that derived classes set.
 */
using Broker.Common.Services.Onvif.Types;

namespace Broker.Common.Services.Onvif;

public abstract class BaseOnvifService
{
    public Guid Id { get; } = Guid.NewGuid();
    
    public virtual bool IsEndpointInfoSet { get; protected set; }
    
    public virtual bool IsUsingTls { get; protected set; }

    protected virtual OnvifEndpointInfo EndpointInfo { get; set; }

    #region Overrides

    public override string ToString()
    {
        return Id.ToString();
    }

    #endregion
}
