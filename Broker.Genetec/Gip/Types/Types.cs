/*
 * Immutable positional records carry camera search options, a video unit's authorization data and
 * per-camera live metadata; they compare by value, and search options default to ten cameras, no
 * name filter and a fixed manufacturer string.
 */
using System;
using System.Collections.Concurrent;

namespace Broker.Genetec.Services.Gip.Types
{
    /// <summary>
    /// Camera query options
    /// </summary>
    /// <param name="Count">Max camera count - default(10)</param>
    /// <param name="NameFilter">Camera name filter</param>
    public record CameraQueryOptions(ushort Count = 10, string? NameFilter = null, string Manufacturer = "Dranetia");

    /// <summary>
    /// SDK unit authorization info
    /// </summary>
    /// <param name="UnitId">Camera unit id</param>
    /// <param name="EndpointInfo">Camera endpoint info</param>
    /// <param name="Credentials">Unit credentials</param>
    public record SdkUnitAuth(Guid UnitId, Common.Types.CameraEndpointInfo EndpointInfo, global::Genetec.Sdk.Requests.RetrieveVideoUnitCredentials Credentials);

    /// <summary>
    /// Links metadata text to a camera id; Metadata is nullable, so readers must handle a missing
    /// value.
    /// </summary>
    public record LiveMetadataInfo(Guid CameraId, string? Metadata);
}
