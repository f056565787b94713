/*
 * Settable model of a media profile: token, name, fixed flag, and a video source configuration
 * that may be null.
 */
using System.Windows;

namespace Broker.Common.Services.Onvif.Types.Abstractions.Media.Types;

internal class MediaProfile
{
    public string?           Token                   { get; set; }
    public string?           Name                    { get; set; }
    public bool              IsFixed                 { get; set; }
    public MediaVideoSourceConfiguration? VideoSourceConfiguration { get; set; }
}
