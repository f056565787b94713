/*
 * Draws a ResizeChrome over a designer item by hosting it as the adorner's only visual child and
 * bound to the item. VisualChildrenCount and GetVisualChild expose the chrome to WPF, and
 * ArrangeOverride sizes it to the adorned bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    /// <summary>
    /// Custom Resize adorner class
    /// </summary>
    public class ResizeAdorner : Adorner
    {
        #region Fields
        readonly VisualCollection _visuals;
        readonly ResizeChrome _chrome;
        #endregion

        protected override int VisualChildrenCount => _visuals.Count;

        public ResizeAdorner(ContentControl designerItem)
            : base(designerItem)
        {
            _chrome = new ResizeChrome();
            _visuals = new VisualCollection(this);
            _visuals.Add(_chrome);
            // The chrome's DataContext is the adorned item, so its template can bind to that item.
            _chrome.DataContext = designerItem;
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
}
