using Microsoft.Xaml.Behaviors;
using Dranetia.Phoenix.Common.Extensions;
using System.Windows;
using System.Windows.Input;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Behaviors;

namespace Dranetia.Phoenix.Common.Behaviors
{
    /// <summary>
    /// Behavior that watches for changes in a binding
    /// </summary>
    public class BindingWatcherBehavior : Behavior<DependencyObject>
    {
        /// <summary>
        /// Backing DependencyProperty for the <see cref="BindingToWatch"/>
        /// </summary>
        public static readonly DependencyProperty BindingToWatchProperty =
            DependencyProperty.Register(nameof(BindingToWatch),typeof(object),typeof(BindingWatcherBehavior),
                new FrameworkPropertyMetadata(BindingToWatchPropertyChanged));

        /// <summary>
        /// Backing DependencyProperty for the <see cref="Command"/>
        /// </summary>
        public static readonly DependencyProperty CommandProperty = 
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(BindingWatcherBehavior),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Value of the property being watched
        /// </summary>
        public object BindingToWatch
        {
            get { return GetValue(BindingToWatchProperty); }
            set { SetValue(BindingToWatchProperty, value); }
        }

        /// <summary>
        /// Event that fires when a property changes
        /// </summary>
        public event DependencyPropertyChangedEventHandler BindingPropertyChanged;

        /// <summary>
        /// Behavior to listen on a property and trigger an action on change.
        /// </summary>
        public BindingWatcherBehavior()
        {
        }

        /// <summary>
        /// Callback for attaching to a <see cref="DependencyObject"/>.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();
        }

        private static void BindingToWatchPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BindingWatcherBehavior)?.OnBindingToWatchPropertyChanged(d, e);
        }

        /// <summary>
        /// Command to execute when the bound value changes
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

       
        private void OnBindingToWatchPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (AssociatedObject as IBindingWatcherCallback)?.BindingToWatchChanged(d, e);
            BindingPropertyChanged?.Invoke(d, e);
            Command?.ExecuteIfCan(e);
        }
    }
}
