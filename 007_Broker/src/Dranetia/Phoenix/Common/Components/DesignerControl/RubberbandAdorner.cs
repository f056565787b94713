/*
 * Draws the selection rectangle while the mouse is dragged from a press on empty canvas space and
 * selects the items lying wholly inside it; it removes itself from the adorner layer on release.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    public class RubberbandAdorner : Adorner
    {
        private readonly DesignerCanvas _designerCanvas;
        private readonly Point? _startPoint;
        private readonly Canvas _adornerCanvas;
        private readonly Rectangle _rubberband;
        private readonly VisualCollection _visuals;

        public RubberbandAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint, Style rubberbandStyle)
            : base(designerCanvas)
        {
            _designerCanvas = designerCanvas;
            _startPoint = dragStartPoint;
            _rubberband = rubberbandStyle != null
                ? new Rectangle { Style = rubberbandStyle }
                : new Rectangle { Stroke = Brushes.LightSlateGray, StrokeThickness = 1, StrokeDashArray = new DoubleCollection { 2 } };
            _adornerCanvas = new Canvas { Background = Brushes.Transparent };
            _adornerCanvas.Children.Add(_rubberband);
            _visuals = new VisualCollection(this) { _adornerCanvas };
        }

        protected override int VisualChildrenCount => _visuals.Count;

        protected override Visual GetVisualChild(int index) => _visuals[index];

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _adornerCanvas.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _startPoint.HasValue)
            {
                if (!IsMouseCaptured)
                    CaptureMouse();

                var selection = new Rect(_startPoint.Value, e.GetPosition(this));
                Canvas.SetLeft(_rubberband, selection.Left);
                Canvas.SetTop(_rubberband, selection.Top);
                _rubberband.Width = selection.Width;
                _rubberband.Height = selection.Height;

                foreach (var item in _designerCanvas.Children.OfType<IDesignerItem>())
                    item.SetIsSelected(selection.Contains(new Rect(item.Left, item.Top, item.Element.ActualWidth, item.Element.ActualHeight)));
            }
            else if (IsMouseCaptured)
            {
                ReleaseMouseCapture();
            }

            e.Handled = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            if (IsMouseCaptured)
                ReleaseMouseCapture();

            AdornerLayer.GetAdornerLayer(_designerCanvas)?.Remove(this);
            e.Handled = true;
        }
    }
}
