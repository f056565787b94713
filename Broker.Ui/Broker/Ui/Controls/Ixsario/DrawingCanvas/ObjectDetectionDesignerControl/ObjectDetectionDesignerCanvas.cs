/*
 * A designer canvas whose load and resize hooks do nothing. Item size is left to each item's own
 * points, and ObjectDetectionItem's ItemWidth and ItemHeight setters throw.
 */
using System.Windows;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionDesignerCanvas : DesignerCanvas
    {
        public override void OnItemLoaded(IDesignerItem item)
        {
        }

        protected override double SetWidth(IDesignerItem item, double width)
        {
            // Ignores the requested width and always returns NaN.
            return double.NaN;
        }

        protected override double SetHeight(IDesignerItem item, double height)
        {
            // Ignores the requested height and always returns NaN, as SetWidth does.
            return double.NaN;
        }

        public override void ResizeItem(IDesignerItem item, double? width, double? height)
        {
        }

        public override void ResizeItemFromLeft(IDesignerItem item, double width)
        {
        }

        public override void ResizeItemFromTop(IDesignerItem item, double height)
        {
        }
    }
}
