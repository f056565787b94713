/*
 * Describes one camera time-span search with a per-instance id.
 */
using System;

namespace Broker.Genetec.Services.ImageSearcher.Types;

public record VideoObject(Guid CameraId, DateTime StartTime, DateTime EndTime)
{
    /// <summary>
    /// Each new instance gets a fresh Guid, so requests with matching fields are unequal;
    /// with-copies keep the id.
    /// </summary>
    public Guid Id { get; } = Guid.NewGuid();
}
