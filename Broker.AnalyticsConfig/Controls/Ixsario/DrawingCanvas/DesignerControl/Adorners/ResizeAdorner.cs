/*
 * Places a ResizeChrome control in the adorner layer over a designer item and stretches it across
 * the item's arranged bounds. The chrome is the adorner's only visual child, exposed through
 * VisualChildrenCount and GetVisualChild so that WPF renders and hit-tests it. Its DataContext is
 * the adorned item, so its template bindings resolve against that item.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl.Adorners
{
    public class ResizeAdorner : Adorner
    {
        private readonly ResizeChrome _chrome;
        private readonly VisualCollection _visuals;

        public ResizeAdorner(ContentControl designerItem)
            : base(designerItem)
        {
            _chrome = new ResizeChrome();
            _visuals = new VisualCollection(this) { _chrome };
            _chrome.DataContext = designerItem;
        }

        protected override int VisualChildrenCount
        {
            get { return _visuals.Count; }
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _chrome.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }        
    }

    public class ResizeChrome : Control
    {
        static ResizeChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeChrome), new FrameworkPropertyMetadata(typeof(ResizeChrome)));
        }
    }
}
