/*
 * Camera login details that add the camera's Guid, and by default use TLS on port 443.
 */
using System;

using Broker.Common.Types;

namespace Broker.Common.Services.Elevate.Types;

public record CameraEndpointInfo2(string Host, string User, string Password, Guid CameraId, bool TlsEnabled = true, ushort Port = 443) : CameraEndpointInfo(Host, User, Password, TlsEnabled, Port)
{
    public Guid CameraId { get; init; } = CameraId;
}
