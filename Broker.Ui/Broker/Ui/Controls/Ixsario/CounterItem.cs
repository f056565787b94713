/*
 * Wraps a list of absolute points as a counter-shaped detection item. It keeps the beam
 * capabilities passed in and a counter analytic type that raises change notification through
 * SetProperty when assigned.
 */
namespace Broker.Ui.Controls.Ixsario
{
    using System.Collections.Generic;
    using System.Windows;
    using Overlays.Interfaces;
    using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels;

    internal class CounterItem : ObjectDetectionItemModel
    {
        #region Member Variables

        private CounterAnalyticType _counterType;

        #endregion

        #region Constructors

        public CounterItem(BeamOverlayCaps capabilities, IList<Point> absolutePoints, ObjectDetectionType objectDetectionType) : base(absolutePoints, ObjectShapeType.Counter, objectDetectionType)
        {
            // Capabilities is get-only, so the value set here stays fixed for the item's lifetime.
            this.Capabilities = capabilities;
        }

        #endregion

        #region Property

        public BeamOverlayCaps Capabilities { get; }

        public CounterAnalyticType CounterType
        {
            get => _counterType;
            set => this.SetProperty(ref _counterType, value);
        }

        #endregion
    }
}
