// Stand-in for Prism's event aggregator (Prism is not served here).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    /// <summary>
    /// An event aggregator whose events hold subscribers strongly or weakly and dispatch them by
    /// ThreadOption. It differs from Prism in three places: when the synchronization context is
    /// set, how UIThread subscribers run when there is no context, and how many subscriptions
    /// unsubscribing by delegate removes.
    /// </summary>
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread,
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>One event object per event type. UIThread subscribers are posted to syncContext.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> events = new();

        // Read when an event is handed out; the host may replace it by reflection.
        private SynchronizationContext syncContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                    events[typeof(TEventType)] = existing = new TEventType();
                // The context is written on every call, so a replaced syncContext also reaches
                // events handed out earlier; Prism sets it only when it first creates the event.
                existing.SynchronizationContext = syncContext;
                return (TEventType)existing;
            }
        }
    }

    public sealed class SubscriptionToken : IDisposable
    {
        private Action<SubscriptionToken> _unsubscribe;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribe)
        {
            _unsubscribe = unsubscribe;
        }

        public void Dispose()
        {
            Interlocked.Exchange(ref _unsubscribe, null)?.Invoke(this);
        }
    }

    public abstract class EventBase
    {
        public SynchronizationContext SynchronizationContext { get; set; }

        public abstract void Unsubscribe(SubscriptionToken token);
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        private readonly List<Subscription> _subscriptions = new();

        public SubscriptionToken Subscribe(Action<TPayload> action) => Subscribe(action, ThreadOption.PublisherThread, false);

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            var subscription = new Subscription(action, threadOption, keepSubscriberReferenceAlive);
            lock (_subscriptions)
                _subscriptions.Add(subscription);
            return subscription.Token = new SubscriptionToken(Unsubscribe);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            // Removes every subscription of this delegate, while Prism removes only the first
            // match.
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => s.Matches(subscriber));
        }

        public override void Unsubscribe(SubscriptionToken token)
        {
            lock (_subscriptions)
                _subscriptions.RemoveAll(s => ReferenceEquals(s.Token, token));
        }

        public void Publish(TPayload payload)
        {
            var targets = new List<(Action<TPayload> Action, ThreadOption Option)>();
            lock (_subscriptions)
            {
                _subscriptions.RemoveAll(s => s.GetAction() == null);
                foreach (var subscription in _subscriptions)
                    if (subscription.GetAction() is { } live)
                        targets.Add((live, subscription.ThreadOption));
            }

            var context = SynchronizationContext;
            foreach (var (action, option) in targets)
            {
                switch (option)
                {
                    // With no SynchronizationContext, a UIThread subscriber runs on the publishing
                    // thread here, whereas Prism throws InvalidOperationException already at
                    // Subscribe.
                    case ThreadOption.UIThread when context != null:
                        context.Post(_ => action(payload), null);
                        break;
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => action(payload));
                        break;
                    default:
                        action(payload);
                        break;
                }
            }
        }

        /// <summary>Holds the subscriber strongly, or only weakly when it is not to be kept alive.</summary>
        private sealed class Subscription
        {
            private readonly Action<TPayload> _strong;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;

            public Subscription(Action<TPayload> action, ThreadOption threadOption, bool keepAlive)
            {
                ThreadOption = threadOption;
                _method = action.Method;
                if (keepAlive || action.Target == null)
                    _strong = action;
                else
                    _target = new WeakReference(action.Target);
            }

            public ThreadOption ThreadOption { get; }

            public SubscriptionToken Token { get; set; }

            public Action<TPayload> GetAction()
            {
                if (_strong != null)
                    return _strong;
                var target = _target.Target;
                return target == null ? null : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, _method);
            }

            public bool Matches(Action<TPayload> action) =>
                action != null && _method == action.Method && ReferenceEquals(_strong != null ? _strong.Target : _target.Target, action.Target);
        }
    }
}
