/*
 * Hooks a behaviors event trigger onto a WPF routed event of a framework element, so each time
 * that event is raised the trigger's actions run through OnEvent. The event is read from
 * RoutedEvent once, when the trigger attaches. The element and event actually subscribed are
 * remembered, so detaching removes exactly that handler even if RoutedEvent was changed after
 * attaching.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events
{
    /// <summary>
    /// An trigger wrapper for routed events.
    /// </summary>
    /// <remarks>
    /// Here's a link to Microsoft documentation <a
    /// href="https://docs.microsoft.com/en-us/dotnet/framework/wpf/advanced/routed-events-overview">Routed
    /// Events Overview</a>
    /// </remarks>
    public class RoutedEventTrigger : EventTriggerBase<DependencyObject>
    {
        private RoutedEvent routedEvent;
        /// <summary>
        /// Element that holds the handler; it is set only when a subscription was really made.
        /// </summary>
        private FrameworkElement attachedElement;
        /// <summary>
        /// Event that was subscribed, kept apart from RoutedEvent so a later change to RoutedEvent
        /// does not affect which handler gets removed.
        /// </summary>
        private RoutedEvent attachedEvent;

        /// <summary>
        /// Gets or sets the targeted routed event.
        /// </summary>
        public RoutedEvent RoutedEvent
        {
            get { return routedEvent; }
            set { routedEvent = value; }
        }

        /// <inheritdoc/>
        protected override string GetEventName()
        {
            return RoutedEvent.Name;
        }

        /// <inheritdoc/>
        protected override void OnAttached()
        {
            Behavior behavior = AssociatedObject as Behavior;
            FrameworkElement associatedElement = AssociatedObject as FrameworkElement;

            // When the trigger sits on a Behavior, the element is taken from that behavior's
            // associated object instead.
            if (behavior != null)
            {
                associatedElement = ((IAttachedObject)behavior).AssociatedObject as FrameworkElement;
            }

            if (associatedElement == null)
            {
                throw new ArgumentException("Routed Event trigger can only be associated to framework elements");
            }

            // With no RoutedEvent set, nothing is subscribed and both remembered fields stay null,
            // so OnDetaching skips removal.
            if (RoutedEvent != null)
            {
                associatedElement.AddHandler(RoutedEvent, new RoutedEventHandler(OnRoutedEvent));
                attachedElement = associatedElement;
                attachedEvent = RoutedEvent;
            }
        }

        /// <inheritdoc/>
        protected override void OnDetaching()
        {
            if (attachedElement != null && attachedEvent != null)
            {
                // A new delegate works here because delegates with the same target and method
                // compare equal.
                attachedElement.RemoveHandler(attachedEvent, new RoutedEventHandler(OnRoutedEvent));
            }

            attachedElement = null;
            attachedEvent = null;
            base.OnDetaching();
        }

        private void OnRoutedEvent(object sender, RoutedEventArgs args)
        {
            OnEvent(args);
        }
    }
}
