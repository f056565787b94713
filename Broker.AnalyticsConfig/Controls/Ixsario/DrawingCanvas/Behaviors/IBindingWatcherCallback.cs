using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Behaviors
{
    /// <summary>
    /// Represents a callback that is called from <see cref="BindingWatcher" />
    /// when a BindingWatcher is attached to an object and a change happens on the
    /// target property.
    /// </summary>
    public interface IBindingWatcherCallback
    {
        /// <summary>
        /// Used to notify when the <see cref="BindingWatcher.ToWatchProperty" /> is changed
        /// on the target.
        /// </summary>
        /// <param name="sender">The object where the change occured.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> of the change.</param>
        void BindingToWatchChanged(object sender, DependencyPropertyChangedEventArgs e);
    }
}
