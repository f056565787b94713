/*
 * A shape item for a counter beam: built as an ObjectShapeType.Counter shape from absolute points,
 * it carries the beam capabilities and a direction type with change notification, and it never
 * allows overlay deletion.
 */
using System.Collections.Generic;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.Common.Extensions;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Items
{
    internal class CounterItem : ObjectDetectionItemModel
    {
        private CounterAnalyticType _counterType;

        public CounterItem(BeamOverlayCaps capabilities, IList<Point> absolutePoints, ObjectDetectionType objectDetectionType) : 
            base(absolutePoints, ObjectShapeType.Counter, objectDetectionType, 1d) => 
            Capabilities = capabilities;

        #region Properties

        public BeamOverlayCaps Capabilities { get; }

        public CounterAnalyticType CounterType
        {
            get => _counterType;
            // SetProperty notifies only when the value differs;
            // IxsarioControlModel.UpdateBeamDirectionType writes this property on every valid
            // counter.
            set => SetProperty(ref _counterType, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ignores the points and capabilities, so a counter beam always reports that it cannot be
        /// deleted.
        /// </summary>
        protected override void ValidateCanDeleteOverlay() => CanDeleteOverlay = false;

        #endregion
    }
}
