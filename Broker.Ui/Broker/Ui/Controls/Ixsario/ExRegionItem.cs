/*
 * Models an exclusion region as a zone-shaped detection item and keeps the region capabilities
 * given at construction; the detection type is always None rather than chosen by the caller.
 */
namespace Broker.Ui.Controls.Ixsario
{
    using System.Collections.Generic;
    using System.Windows;
    using Overlays.Interfaces;
    using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels;

    internal class ExRegionItem : ObjectDetectionItemModel
    {
        #region Constructors

        /// <summary>
        /// Construct an instance of the given item.
        /// </summary>
        public ExRegionItem(ExRegionOverlayCaps capabilities, IList<Point> absolutePoints) : base(absolutePoints, ObjectShapeType.Zone, ObjectDetectionType.None)
        {
            Capabilities = capabilities;
        }

        #endregion

        #region Property

        public ExRegionOverlayCaps Capabilities { get; }

        #endregion
    }
}
