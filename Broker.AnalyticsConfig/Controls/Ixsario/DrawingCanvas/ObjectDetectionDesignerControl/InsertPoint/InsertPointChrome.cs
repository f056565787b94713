/*
 * Shows insert-point items, each wrapped in an InsertPointLine container, using a default style
 * keyed to this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint
{
    public class InsertPointChrome : ItemsControl
    {
        static InsertPointChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InsertPointChrome), new FrameworkPropertyMetadata(typeof(InsertPointChrome)));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new InsertPointLine();
        }

        /// <summary>
        /// Items that already are InsertPointLine controls serve as their own containers.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is InsertPointLine;
        }
    }
}
