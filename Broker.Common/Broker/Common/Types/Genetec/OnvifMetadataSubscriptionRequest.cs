/*
 * ONVIF proxy request whose required Action picks subscribe, unsubscribe or heartbeat for a
 * metadata subscription.
 */
using System;

namespace Broker.Common.Types.Genetec;

public class OnvifMetadataSubscriptionRequest : OnvifProxyRequest
{
    public required SubscriptionAction Action { get; init; }

    public enum SubscriptionAction
    {
        Subscribe,
        Unsubscribe,
        Heartbeat
    }

    public OnvifMetadataSubscriptionRequest() { }
}
