using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl
{
    /// <summary>
    /// Represents an ObjectDesigner on the <see cref="IxsarioDesignerControl" />.
    /// </summary>
    public interface IDesignerItem
    {
        /// <summary>
        /// Whether the item is currently selected.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Left side of the item.
        /// </summary>
        double Left { get; }

        /// <summary>
        /// Top of item.
        /// </summary>
        double Top { get; }

        /// <summary>
        /// Whether the item has finished its loading.
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// Width of item.
        /// </summary>
        double ItemWidth { get; set; }

        /// <summary>
        /// Height of item.
        /// </summary>
        double ItemHeight { get; set; }

        /// <summary>
        /// The main element that represents the item.
        /// </summary>
        FrameworkElement Element { get; }

        /// <summary>
        /// The active DataContext (viewModel).
        /// </summary>
        object DataContext { get; }

        /// <summary>
        /// Tells the item to enter or leave the IsSelected visual state.
        /// </summary>
        /// <param name="value">Whether to enter or leave.</param>
        /// <param name="bringToFront">
        /// Optional parameter that indicates if the item should be
        /// brought on top of all other items in the IxsarioDesignerControl ZIndex.
        /// </param>
        void SetIsSelected(bool value, bool bringToFront = false);

        /// <summary>
        /// Brings the ObjectDesigner into view.
        /// </summary>
        void BringIntoView();
    }
}
