/*
 * Lets XAML react whenever a bound value changes. The BindingToWatch dependency property carries
 * the value, and its change callback forwards each change to three listeners in turn. The
 * associated object is told first if it implements IBindingWatcherCallback, then
 * BindingPropertyChanged is raised, and then Command receives the change arguments through
 * ExecuteIfCan. WPF calls the callback only when the new value differs from the old one, so
 * setting an equal value notifies nobody.
 */
using System.Windows;
using System.Windows.Input;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Microsoft.Xaml.Behaviors;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Behaviors
{
    /// <summary>
    /// An attached behavior that can be attached to a dependency object in order to watch its value for changes.
    /// </summary>
    public class BindingWatcherBehavior : Behavior<DependencyObject>
    {
        // The binding to watch DependencyProperty
        public static readonly DependencyProperty BindingToWatchProperty = DependencyProperty.Register(
            "BindingToWatch", typeof(object), typeof(BindingWatcherBehavior),
            new FrameworkPropertyMetadata(null, BindingToWatchPropertyChanged));

        // Command to execute when the binding to watch property changed
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command",
            typeof(ICommand), typeof(BindingWatcherBehavior), new FrameworkPropertyMetadata(null));

        public event DependencyPropertyChangedEventHandler BindingPropertyChanged;

        protected override void OnAttached()
        {
            base.OnAttached();
        }

        /// <summary>
        /// Here d is the behavior itself, not the associated object, so the callback and the event
        /// handlers receive the behavior as sender, with the old and new values in e.
        /// </summary>
        private void OnBindingToWatchPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (AssociatedObject as IBindingWatcherCallback)?.BindingToWatchChanged(d, e);

            BindingPropertyChanged?.Invoke(d, e);
            Command?.ExecuteIfCan(e);
        }

        public object BindingToWatch
        {
            get => GetValue(BindingToWatchProperty);
            set => SetValue(BindingToWatchProperty, value);
        }

        private static void BindingToWatchPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BindingWatcherBehavior)?.OnBindingToWatchPropertyChanged(d, e);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
