/*
 * Adorns the DesignerCanvas for one rubber-band drag. The constructor wraps a Rectangle in a
 * private Canvas that becomes the adorner's only visual child. Mouse moves capture the mouse and
 * resize that rectangle from the fixed start point while updating every item's selection, and
 * mouse up releases capture and removes the adorner from the canvas' adorner layer.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl.Adorners
{
    /// <summary>
    /// Draws the selection rectangle while the mouse is dragged over the empty canvas and selects
    /// the items that lie wholly inside it; it removes itself when the button is released.
    /// </summary>
    public class RubberbandAdorner : Adorner
    {
        private readonly DesignerCanvas _designerCanvas;
        /// <summary>
        /// Canvas-relative start of the drag; while it is null, mouse moves draw nothing.
        /// </summary>
        private readonly Point? _startPoint;
        private readonly Canvas _adornerCanvas;
        private readonly Rectangle _rubberband;
        private readonly VisualCollection _visuals;

        public RubberbandAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint, Style rubberbandStyle)
            : base(designerCanvas)
        {
            _designerCanvas = designerCanvas;
            _startPoint = dragStartPoint;

            // A null style gives a 1-pixel dashed grey outline; a supplied style is applied to the
            // rectangle instead.
            _rubberband = rubberbandStyle is null
                ? new Rectangle { Stroke = Brushes.LightSlateGray, StrokeThickness = 1, StrokeDashArray = new DoubleCollection { 2 } }
                : new Rectangle { Style = rubberbandStyle };

            // The transparent background makes the whole adorner area hit-testable, so mouse
            // events over empty space reach the adorner.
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

                // A Rect built from two points orders the corners itself, so dragging up or left
                // from the start still gives a positive width and height.
                UpdateSelection(new Rect(_startPoint.Value, e.GetPosition(this)));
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

        /// <summary>
        /// Items are selected only when their whole bounds lie inside the band; an item the band
        /// only overlaps is deselected.
        /// </summary>
        private void UpdateSelection(Rect rubberband)
        {
            Canvas.SetLeft(_rubberband, rubberband.Left);
            Canvas.SetTop(_rubberband, rubberband.Top);
            _rubberband.Width = rubberband.Width;
            _rubberband.Height = rubberband.Height;

            foreach (IDesignerItem item in _designerCanvas.Children.OfType<IDesignerItem>())
            {
                var bounds = new Rect(item.Left, item.Top, item.Element.ActualWidth, item.Element.ActualHeight);
                item.SetIsSelected(rubberband.Contains(bounds));
            }
        }
    }
}
