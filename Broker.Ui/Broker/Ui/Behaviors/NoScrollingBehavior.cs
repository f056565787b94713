/*
 * Keeps an element from handling mouse-wheel input itself: the preview event is marked handled,
 * and a copy is re-raised as MouseWheel on the element's parent, so scrolling passes outward to
 * enclosing controls.
 */
namespace Broker.Ui.Behaviors
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Media;

    using Microsoft.Xaml.Behaviors;

    internal class NoScrollingBehavior : Behavior<UIElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PreviewMouseWheel += PreviewMouseWheel;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseWheel -= PreviewMouseWheel;
            base.OnDetaching();
        }

        private void PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            e.Handled = true;
            MouseWheelEventArgs e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            e2.RoutedEvent = UIElement.MouseWheelEvent;
            e2.Source = sender;
            // Uses the logical parent, or the visual parent when the sender has no logical parent
            // or is not a FrameworkElement; if that parent is not a UIElement, the copy is
            // dropped.
            var parent = ((sender as FrameworkElement)?.Parent ?? VisualTreeHelper.GetParent((DependencyObject)sender)) as UIElement;
            parent?.RaiseEvent(e2);
        }
    }
}
