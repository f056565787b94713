// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): triggers and the command action.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace Microsoft.Xaml.Behaviors
{
    public abstract class TriggerAction : AttachedObjectBase
    {
        protected TriggerAction() : base(typeof(DependencyObject))
        {
        }

        /// <summary>
        /// This stub always passes the call on to Invoke. In Microsoft.Xaml.Behaviors, CallInvoke
        /// skips any action whose IsEnabled is false, a property this stub does not have.
        /// </summary>
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    /// <summary>Holds actions attached to the trigger's host and invokes them when the trigger fires.</summary>
    [ContentProperty("Actions")]
    public abstract class TriggerBase : AttachedObjectBase
    {
        private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
            "Actions", typeof(TriggerActionCollection), typeof(TriggerBase), new PropertyMetadata(null));

        public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

        internal TriggerBase(Type associatedType) : base(associatedType)
        {
            SetValue(ActionsPropertyKey, new TriggerActionCollection());
        }

        public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

        internal override void AttachParts() => Actions.Attach(AssociatedObject);

        internal override void DetachParts() => Actions.Detach();

        /// <summary>
        /// The actions run without a PreviewInvoke event first, so nothing can cancel them.
        /// Microsoft.Xaml.Behaviors raises PreviewInvoke before invoking and stops when a handler
        /// sets Cancelling.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
                action.CallInvoke(parameter);
        }
    }

    /// <summary>Listens to the CLR event named by GetEventName on the host and invokes the actions.</summary>
    public abstract class EventTriggerBase : TriggerBase
    {
        private static readonly MethodInfo HandlerMethod =
            typeof(EventTriggerBase).GetMethod(nameof(OnSourceEvent), BindingFlags.Instance | BindingFlags.NonPublic);

        private EventInfo _event;
        private Delegate _handler;
        private object _source;

        internal EventTriggerBase(Type sourceType) : base(sourceType)
        {
        }

        protected abstract string GetEventName();

        protected virtual void OnEvent(EventArgs eventArgs) => InvokeActions(eventArgs);

        protected override void OnAttached()
        {
            base.OnAttached();
            // Here the event source is always the trigger's own host. Microsoft.Xaml.Behaviors
            // also lets SourceName or SourceObject point the trigger at another element.
            _source = AssociatedObject;
            _event = _source.GetType().GetEvent(GetEventName())
                     ?? throw new ArgumentException($"{_source.GetType().Name} has no event '{GetEventName()}'.");
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, HandlerMethod);
            _event.AddEventHandler(_source, _handler);
        }

        protected override void OnDetaching()
        {
            if (_handler != null)
                _event.RemoveEventHandler(_source, _handler);
            _handler = null;
            base.OnDetaching();
        }

        private void OnSourceEvent(object sender, EventArgs eventArgs) => OnEvent(eventArgs);
    }

    public abstract class EventTriggerBase<T> : EventTriggerBase where T : class
    {
        protected EventTriggerBase() : base(typeof(T))
        {
        }
    }

    public class EventTrigger : EventTriggerBase<object>
    {
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            nameof(EventName), typeof(string), typeof(EventTrigger), new PropertyMetadata("Loaded"));

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        protected override string GetEventName() => EventName;
    }

    /// <summary>Runs Command with CommandParameter, or with the event args when PassEventArgsToCommand is set.</summary>
    public sealed class InvokeCommandAction : TriggerAction
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction), new PropertyMetadata(null));

        public static readonly DependencyProperty PassEventArgsToCommandProperty = DependencyProperty.Register(
            nameof(PassEventArgsToCommand), typeof(bool), typeof(InvokeCommandAction), new PropertyMetadata(false));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool PassEventArgsToCommand
        {
            get => (bool)GetValue(PassEventArgsToCommandProperty);
            set => SetValue(PassEventArgsToCommandProperty, value);
        }

        protected override void Invoke(object parameter)
        {
            var argument = CommandParameter ?? (PassEventArgsToCommand ? parameter : null);
            if (AssociatedObject != null && Command?.CanExecute(argument) == true)
                Command.Execute(argument);
        }
    }
}
