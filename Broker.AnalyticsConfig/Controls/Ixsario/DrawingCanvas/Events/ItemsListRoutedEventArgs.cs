using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events
{
    /// <summary>
    /// A <see cref="RoutedEventArgs"/> object with a list of items to be added.
    /// </summary>
    public class ItemsListRoutedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Constructs an instance of the <see cref="ItemsListRoutedEventArgs"/> class.
        /// </summary>
        public ItemsListRoutedEventArgs(RoutedEvent routedEvent, object source, IList items)
            : base(routedEvent, source)
        {
            Items = items;
        }

        /// <summary>
        /// List of items from the <see cref="RoutedEventArgs"/>.
        /// </summary>
        public IList Items { get; }
    }
}
