using System;

namespace Broker.Common.Services.Onvif.Types.Snapshots;

/// <summary>
/// Streams the JPEG images of a camera's snapshot URI until the subscription ends.
/// </summary>
public interface ISnapshotService
{
    IObservable<byte[]> GetSnapshots(OnvifEndpointInfo endpointInfo, string snapshotUri);
}
