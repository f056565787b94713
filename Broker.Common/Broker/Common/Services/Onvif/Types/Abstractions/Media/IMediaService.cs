using System.Threading.Tasks;
using Broker.Common.Services.Onvif.Types.Abstractions.Media.Types;

namespace Broker.Common.Services.Onvif.Types.Abstractions.Media;

/// <summary>
/// The media queries of one channel, answered by the newest media service version the camera offers.
/// </summary>
internal interface IMediaService
{
    Task<string> GetSnapshotUri();

    Task<string> GetFirstRtspUri();

    Task<MediaProfile> GetProfileForChannel();

    Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel();

    Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel();
}
