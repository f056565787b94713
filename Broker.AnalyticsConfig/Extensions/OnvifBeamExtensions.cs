/*
 * Converts an ONVIF beam line into WPF points and writes the first beam overlay of an IxsarioModel
 * back into the beam. The overlay's endpoints are stored in reverse order, and directionality is
 * taken from the TavgPolyModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Extensions;

internal static class OnvifBeamExtensions
{
    public static IReadOnlyList<Point> GetPoints(this OnvifBeam self)
    {
        if (!self.IsValid())
            return [];

        var list = new List<Point>();
        foreach (var point in self.Line.OrEmpty())
            list.Add(new Point(point.X, point.Y));

        return list;
    }

    public static bool? IsDirectional(this OnvifBeam self)
    {
        // A null beam or a null IsDirectional flag both give false, so callers never get null.
        return self?.IsDirectional ?? false;
    }

    public static void SetTavgUiValues(this OnvifBeam self, IxsarioModel model, TavgPolyModel polyModel)
    {
        if (!self.IsValid() || !model.IsValid() || !polyModel.IsValid())
            return;

        // Only the first beam overlay is used; with none, the beam keeps its current line and
        // flag.
        var beamOverlay = model.Beams.FirstOrDefault();
        if (!beamOverlay.IsValid())
            return;

        // With Start (1,2) and End (3,4), Line becomes [(3,4), (1,2)].
        var reverse = ReversePoints(beamOverlay.Start, beamOverlay.End);
        self.IsDirectional = polyModel.BeamIsDirectional;
        self.Line = reverse.Select(x => new BeamPoint { X = x.X, Y = x.Y }).ToArray();
    }

    private static IReadOnlyList<Point> ReversePoints(Point start, Point end)
    {
        return [end, start];
    }
}
