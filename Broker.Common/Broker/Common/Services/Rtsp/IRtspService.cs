using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Services.Rtsp.Types;
using Broker.Media.Common;

namespace Broker.Common.Services.Rtsp;

public interface IRtspService
{
    event EventHandler<RtpData> RtpReceived;

    event EventHandler<bool> IsReceiving;

    bool IsStarted { get; }

    Task Start(RtspEndpointInfo info);

    Task Stop();

    Task<IReadOnlyList<MediaTrack>> GetTracks(RtspEndpointInfo info);

    /// <summary>
    /// The position and size of the image in the stream, read from its session description; an empty Rect when unknown.
    /// </summary>
    Task<Rect> GetBounds(RtspEndpointInfo endpointInfo);

    IObservable<string> GetMetadata(RtspEndpointInfo info);
}
