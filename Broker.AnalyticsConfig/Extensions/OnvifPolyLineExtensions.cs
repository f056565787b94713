/*
 * Converts an ONVIF polyline's points into WPF points, and fills a polyline from the first beam of
 * an IxsarioModel. GetZone copies each stored point into a new list. SetTavgUiValues writes the
 * first beam's two endpoints in reversed order. SetPelravelUiValues runs SetTavgUiValues first and
 * then rescales the points it wrote against the model's CurrentMaxBounds, so it relies on that
 * fill having already happened.
 */
namespace Broker.AnalyticsConfig.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
    using Broker.AnalyticsConfig.Controls.Ixsario.Types;
    using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
    using Broker.Common.Extensions;
    using Broker.Common.Services.Onvif.Types;
    using System.Windows;

    internal static class OnvifPolyLineExtensions
    {
        public static IReadOnlyList<Point> GetZone(this OnvifPolyline self)
        {
            if (self.IsValid())
            {
                var results = new List<Point>();
                results.AddRange(self.Points.OrEmpty().Select(x =>
                   {
                       return new Point(x.X, x.Y);
                   }));
                
                return results;
            }
            
            // A polyline that fails IsValid yields an empty list rather than null, so callers can
            // enumerate the result without a check.
            return Array.Empty<Point>();
        }
        public static void SetTavgUiValues(this OnvifPolyline self, IxsarioModel model)
        {
            if (!self.IsValid() || !model.IsValid())
            {
                return;
            }
            // Points is replaced before the beam check, so a model with no beams leaves an empty
            // list instead of the previous points.
            self.Points = new List<OnvifPoint>();
            if(model.Beams.Any())
            {
                var beam = model.Beams.First();
                // The endpoints are swapped: a beam with Start (10,20) and End (30,40) stores
                // (30,40) first and (10,20) second.
                var(start, end) = FromBeamStartEnd(beam.Start, beam.End);
                self.Points.AddRange(
                    new[]
                    {
                        new OnvifPoint()
                        {
                            X = start.X,
                            Y = start.Y
                        },
                        new OnvifPoint()
                        {
                            X = end.X,
                            Y = end.Y
                        }
                    });
            }
        }
        public static void SetPelravelUiValues(this OnvifPolyline self, IxsarioModel model)
        {
            
            if (!self.IsValid() || !model.IsValid())
            {
                return;
            }

            self.SetTavgUiValues(model);
            // Each point is turned into a WPF Point, converted by Const.AbsoluteToOnvifPoint with
            // the model's CurrentMaxBounds, and rebuilt as an OnvifPoint. ToList produces a new
            // list that replaces the one SetTavgUiValues just filled.
            self.Points = self.Points.Select(x =>
                {
                    return new Point(x.X, x.Y);
                })
                .Select(x => Const.AbsoluteToOnvifPoint(x, model.CurrentMaxBounds))
                .Select(x =>
                {
                    return new OnvifPoint()
                    {
                        X = x.X,
                        Y = x.Y
                    };
                }).ToList();
                                                   
        }
        private static (Point start, Point end) ToBeamStartEnd(Point start, Point end)
        {
            return (end, start);
        }
        /// <summary>
        /// Returns the pair swapped, so the beam's end becomes the polyline's first point.
        /// </summary>
        private static (Point start, Point end) FromBeamStartEnd(Point start, Point end)
        {
            return (end, start);
        }
    }
}
