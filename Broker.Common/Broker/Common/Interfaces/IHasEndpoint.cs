/*
 * Optional endpoint address and credentials, with a flag reporting their validity.
 */
namespace Broker.Common.Interfaces {
    using System;

    public interface IHasEndpoint {
        bool IsValid { get; }
        Uri? EndpointAddress { get; }
        string? EndpointUsername { get; }
        string? EndpointPassword { get; }
    }
}
