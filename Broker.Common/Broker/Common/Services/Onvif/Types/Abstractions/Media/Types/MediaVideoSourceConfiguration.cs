/*
 * Pairs a video source configuration token with its bounds as a Rect.
 */
using System.Windows;

namespace Broker.Common.Services.Onvif.Types.Abstractions.Media.Types;

internal class MediaVideoSourceConfiguration
{
    public string? Token { get; set; }
    public Rect    Bounds { get; set; }
}
