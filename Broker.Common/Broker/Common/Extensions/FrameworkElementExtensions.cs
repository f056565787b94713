using System.Windows;

namespace Broker.Common.Extensions
{
    public static class FrameworkElementExtensions
    {
        /// <summary>
        /// The size the element is rendered at.
        /// </summary>
        public static Size Size(this FrameworkElement self)
        {
            return new Size(self.ActualWidth, self.ActualHeight);
        }
    }
}
