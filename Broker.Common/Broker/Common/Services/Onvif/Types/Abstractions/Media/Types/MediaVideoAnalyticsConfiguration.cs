/*
 * Holds only the token of a video analytics configuration, which may be null.
 */
namespace Broker.Common.Services.Onvif.Types.Abstractions.Media.Types;

internal class MediaVideoAnalyticsConfiguration
{
    public string? Token { get; set; }
}
