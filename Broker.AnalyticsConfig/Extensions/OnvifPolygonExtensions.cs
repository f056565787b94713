/*
 * Converts an ONVIF polygon to WPF points and fills it from the first region or counterflow
 * overlay of an IxsarioModel. The Pelravel variant first fills the polygon in absolute coordinates
 * the same way, then rescales each point to ONVIF coordinates against the model's
 * CurrentMaxBounds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Extensions;

internal static class OnvifPolygonExtensions
{
    public static IReadOnlyList<Point> GetZone(this OnvifPolygon self)
    {
        if (!self.IsValid())
            return [];

        var zone = new List<Point>();

        zone.AddRange(self.Point.OrEmpty().Select(x => new Point(x.X, x.Y)));

        return [.. zone];
    }

    public static void SetTavgUiValues(this OnvifPolygon self, IxsarioModel model)
    {
        if (!self.IsValid() || !model.IsValid())
            return;

        // Cleared first so that a model with no regions and no counterflows leaves an empty
        // polygon rather than stale points.
        self.Point = [];

        // Regions take precedence over counterflows, and only the first overlay of either kind is
        // used.
        if (model.Regions.Any())
        {
            self.Point = model.Regions.First().Region.OrEmpty().Select(x => new PolygonPoint
            {
                X = (float)x.X,
                Y = (float)x.Y
            }).ToArray();
        }
        else if (model.Counterflows.Any())
        {
            self.Point = model.Counterflows.First().Region.OrEmpty().Select(x => new PolygonPoint
            {
                X = (float)x.X,
                Y = (float)x.Y
            }).ToArray();
        }
    }

    public static void SetPelravelUiValues(this OnvifPolygon self, IxsarioModel model)
    {
        if (!self.IsValid() || !model.IsValid())
            return;

        // Relies on the Tavg fill leaving absolute coordinates in Point, which the next step
        // converts; calling it after the conversion would apply the scaling twice.
        self.SetTavgUiValues(model);

        self.Point = self.Point.Select(x => new Point(x.X, x.Y))
            .Select(x => Const.AbsoluteToOnvifPoint(x, model.CurrentMaxBounds))
            .Select(x => new PolygonPoint
            {
                X = (float)x.X,
                Y = (float)x.Y
            }).ToArray();
    }
}
