/*
 * Collects the overlays of one scene in five lists, one per overlay kind, and fixes the bounds
 * they are drawn within. The lists start empty and can't be replaced, only filled by callers.
 */
using System.Collections.Generic;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.Common.Extensions;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Types
{
    internal class IxsarioModel
    {
        /// <summary>
        /// Static bounds shared by all models: a 10000-by-10000 rectangle whose corner sits at the
        /// origin.
        /// </summary>
        static IxsarioModel() => MaxBounds = new Rect(new Size(10000, 10000));
        public IxsarioModel(Rect currentMaxBounds = default)
        {
            // When IsValid rejects the given rectangle, the model falls back to the static
            // MaxBounds.
            CurrentMaxBounds =
                currentMaxBounds.IsValid() ?
                    currentMaxBounds :
                MaxBounds;

            Beams = new List<IBeamOverlay>();
            Counterflows = new List<ICounterflowOverlay>();
            ExRegions = new List<IExRegionOverlay>();
            Regions = new List<IRegionOverlay>();
            Spots = new List<ISpotOverlay>();
        }

        public static Rect MaxBounds { get; }
        public Rect CurrentMaxBounds { get; }

        public List<IBeamOverlay> Beams { get; }
        public List<ICounterflowOverlay> Counterflows { get; }
        public List<IExRegionOverlay> ExRegions { get; }
        public List<IRegionOverlay> Regions { get; }
        public List<ISpotOverlay> Spots { get; }
    }
}
