/*
 * Models a zone-shaped detection item of the caller's chosen detection type and keeps the region
 * capabilities passed in. It overrides no validation, so all shape checks come from
 * ObjectDetectionItemModel.
 */
namespace Broker.Ui.Controls.Ixsario
{
    using System.Collections.Generic;
    using System.Windows;
    using Overlays.Interfaces;
    using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels;

    internal class ZoneItem : ObjectDetectionItemModel
    {
        #region Constructors

        /// <summary>
        /// Construct an instance of the given item.
        /// </summary>
        public ZoneItem(RegionOverlayCaps capabilities, IList<Point> absolutePoints, ObjectDetectionType objectDetectionType) : base(absolutePoints, ObjectShapeType.Zone, objectDetectionType)
        {
            this.Capabilities = capabilities;
        }

        #endregion

        #region Property

        public RegionOverlayCaps Capabilities { get; }

        #endregion
    }
}
