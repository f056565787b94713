// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): behaviors and the Interaction attached collections.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }

        void Attach(DependencyObject dependencyObject);

        void Detach();
    }

    /// <summary>Common attach/detach logic; Freezable so bindings in XAML see the host's DataContext.</summary>
    public abstract class AttachedObjectBase : Freezable, IAttachedObject
    {
        private readonly Type _associatedType;

        internal AttachedObjectBase(Type associatedType)
        {
            _associatedType = associatedType;
        }

        protected DependencyObject AssociatedObject { get; private set; }

        DependencyObject IAttachedObject.AssociatedObject => AssociatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
                return;
            if (AssociatedObject != null)
                throw new InvalidOperationException($"{GetType().Name} is already attached to another object.");
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"{GetType().Name} cannot be attached to {dependencyObject.GetType().Name}.");
            AssociatedObject = dependencyObject;
            AttachParts();
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null)
                return;
            OnDetaching();
            DetachParts();
            AssociatedObject = null;
        }

        /// <summary>Attaches owned parts (a trigger's actions) even when OnAttached is overridden.</summary>
        internal virtual void AttachParts()
        {
        }

        internal virtual void DetachParts()
        {
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior : AttachedObjectBase
    {
        internal Behavior(Type associatedType) : base(associatedType)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>Attaches its items to the collection's host as they are added and detaches removed ones.</summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> _attached = new();
        private DependencyObject _associatedObject;

        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnItemsChanged;
        }

        DependencyObject IAttachedObject.AssociatedObject => _associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            // Attaching to a second host simply moves the items in this stub.
            // Microsoft.Xaml.Behaviors instead throws InvalidOperationException when the
            // collection is already attached to a different object.
            _associatedObject = dependencyObject;
            Sync();
        }

        public void Detach()
        {
            _associatedObject = null;
            Sync();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Sync();

        private void Sync()
        {
            // Except drops repeats, so an instance added twice is attached once and raises no
            // error. Microsoft.Xaml.Behaviors throws InvalidOperationException when the same
            // instance is added to the collection a second time.
            var wanted = _associatedObject == null ? new List<T>() : this.ToList();
            foreach (var item in _attached.Except(wanted).ToList())
            {
                item.Detach();
                _attached.Remove(item);
            }

            foreach (var item in wanted.Except(_attached).ToList())
            {
                item.Attach(_associatedObject);
                _attached.Add(item);
            }
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior>
    {
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }

    public static class Interaction
    {
        // Registered under other names so XAML fills the collections through the getters.
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null, OnCollectionChanged));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null, OnCollectionChanged));

        public static BehaviorCollection GetBehaviors(DependencyObject obj) => GetOrCreate<BehaviorCollection>(obj, BehaviorsProperty);

        public static TriggerCollection GetTriggers(DependencyObject obj) => GetOrCreate<TriggerCollection>(obj, TriggersProperty);

        private static T GetOrCreate<T>(DependencyObject obj, DependencyProperty property) where T : class, new()
        {
            if (obj.GetValue(property) is not T collection)
            {
                collection = new T();
                obj.SetValue(property, collection);
            }

            return collection;
        }

        private static void OnCollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (e.OldValue as IAttachedObject)?.Detach();
            (e.NewValue as IAttachedObject)?.Attach(d);
        }
    }
}
