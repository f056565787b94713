/*
 * Moves region-of-interest data between an ONVIF ROI object and the UI's WPF points and
 * IxsarioModel. The getters read the main Region, treat each Rods entry as a separate exclusion
 * polygon, and return the prohibited angle only when it is flagged as specified. SetTavgUiValues
 * first clears all three fields. It then fills the region from the first counterflow, which also
 * supplies the angle, or failing that from the first plain region, and adds one Rods entry per
 * exclusion region. Angles are converted between the counterflow convention and the stored
 * prohibited-angle convention.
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

    internal static class OnvifRoiExtensions
    {
        public static IReadOnlyList<Point> GetZone(this OnvifRoi self)
        {

            if (self.IsValid())
            {
                var results = new List<Point>();
                results.AddRange(self.Region.OrEmpty().Select(x =>
                   {
                       return new Point(x.X, x.Y);
                   }));
                
                return results;
            }
            
            return Array.Empty<Point>();

        }

        public static IReadOnlyList<IReadOnlyList<Point>> GetExclusionZones(this OnvifRoi self)
        {
            if (self.IsValid())
            {
                // Exclusion zones keep the order of Rods, and each one becomes its own point list.
                var results = new List<List<Point>>();
                foreach (var rod in self.Rods.OrEmpty())
                {
                    var zone = new List<Point>();
                    foreach (var pt in rod.Point)
                    {
                        zone.Add(new Point(pt.X, pt.Y));
                    }

                    results.Add(zone);
                }

                return results;
            }

            return Array.Empty<IReadOnlyList<Point>>();
        }
        public static short? GetProhibitedAngle(this OnvifRoi self)
        {
            // The angle is returned only when ProhibitedAngleSpecified is set, so a stored value
            // with the flag cleared still yields null.
            if (self.IsValid() && self.ProhibitedAngleSpecified)
            {
                return self.ProhibitedAngle;
            }
            return null;
        }
        public static void SetTavgUiValues(this OnvifRoi self, IxsarioModel model)
        {
            if (!self.IsValid() || !model.IsValid())
            {
                return;
            }
            // Resetting all three fields first means a model with no counterflows, regions or
            // exclusion regions clears any values from an earlier call.
            self.ProhibitedAngleSpecified = false;
            self.Region = Array.Empty<RoiPoint>();
            self.Rods = Array.Empty<Rods>();
            // A counterflow takes precedence over a plain region, and only the first of each
            // collection is used.
            if (model.Counterflows.Any())
            {
                self.ProhibitedAngleSpecified = true;
                // The counterflow angle is converted, e.g. 270 becomes 90, 90 becomes -90 and 180
                // stays 180.
                self.ProhibitedAngle = FromCounterflowAngle((short)model.Counterflows.First().Angle);
                self.Region = model.Counterflows.First().Region.OrEmpty().Select(x =>
                    {
                        return new RoiPoint()
                        {
                            X = x.X,
                            Y = x.Y,
                        };
                    })
                    .ToArray()
                    .ToArray();
            }
            else
            {
                if (model.Regions.Any())
                {
                    self.Region = model.Regions.First().Region.OrEmpty().Select(x =>
                        {
                            return new RoiPoint()
                            {
                                X = x.X,
                                Y = x.Y,
                            };
                        })
                        .ToArray()
                        .ToArray();
                }
            }

            // Each exclusion region becomes its own Rods entry, kept in the model's order.
            if (model.ExRegions.Any())
            {
                foreach (var exPts in model.ExRegions)
                {
                    var newRod = new Rods()
                    {
                        Point = exPts.ExRegion.OrEmpty().Select(x =>
                            {
                                return new RoiPoint()
                                {
                                    X = x.X,
                                    Y = x.Y,
                                };
                            })
                            .ToArray()
                            .ToArray()
                    };

                    // Append plus ToArray rebuilds the array on every pass, so the order follows
                    // ExRegions.
                    self.Rods = self.Rods.Append(newRod).ToArray();
                }
            }
        }
        private static IReadOnlyList<Point> ReversePoints(Point start, Point end)
        {
            return new[]
                {
                    end, 
                    start
                };
        }
        private static short ToCounterflowAngle(short angle)
        {
            // Zero and negative angles are negated, e.g. -90 becomes 90. Positive angles are taken
            // from 360, e.g. 90 becomes 270.
            if (angle <= 0)
            {
                return (short) (angle * -1);
            }
            return (short)(360 - angle);
        }
        private static short FromCounterflowAngle(short counterflowAngle)
        {
            // Angles from 180 upward map to 360 minus the angle, e.g. 270 becomes 90. Smaller
            // angles are negated, e.g. 90 becomes -90.
            if (counterflowAngle >= 180)
            {
                return (short)(360 - counterflowAngle);
            }
            return (short) (counterflowAngle * -1);
        }
    }
}
