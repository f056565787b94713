/*
 * Reads an ONVIF point as a WPF Point and copies the first spot overlay's position from an
 * IxsarioModel into the point.
 */
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Extensions;

internal static class OnvifPointExtensions
{
    public static Point? GetSpotPoint(this OnvifPoint self)
    {
        // An invalid point gives null, not the origin.
        if (!self.IsValid())
            return null;

        return new Point(self.X, self.Y);
    }

    public static void SetTavgUiValues(this OnvifPoint self, IxsarioModel model)
    {
        if (!self.IsValid() || !model.IsValid())
            return;

        // If there is no valid first spot, X and Y keep their previous values.
        var spotOverlay = model.Spots.FirstOrDefault();
        if (spotOverlay.IsValid())
        {
            self.X = spotOverlay.Spot.X;
            self.Y = spotOverlay.Spot.Y;
        }
    }
}
