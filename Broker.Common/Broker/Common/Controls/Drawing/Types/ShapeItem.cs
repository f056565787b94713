/*
 * Base for overlay shapes. Each shape carries an id, a visibility flag, and two idle timers driven
 * by DelayEviction. The hide timer calls its callback after every quiet period. The eviction timer
 * calls its callback once, after the first quiet period. Subclasses call DelayEviction when their
 * geometry changes, so a shape that keeps getting updates is never hidden or evicted.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Prism.Mvvm;
using static Broker.Common.Types.Const;
namespace Broker.Common.Controls.Drawing.Types;

public abstract class ShapeItem : BindableBase, IEquatable<ShapeItem>, IDisposable
{
    private Subject<ShapeItem> _hideSubject;
    private IDisposable _hideSubscription;
    private Subject<ShapeItem> _evictionSubject;
    private IDisposable _evictionSubscription;

    private bool _isVisible;
    protected bool _isDisposed;

    protected ShapeItem(string id)
    {
        _isVisible = true;
        Id = id;
    }

    public string Id { get; }

    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }

    /// <summary>
    /// Equality and hashing include IsVisible, so toggling visibility changes both.
    /// </summary>
    public override int GetHashCode() => HashCodeHelper.Combine(Id, IsVisible);

    public override bool Equals(object obj) => Equals(obj as ShapeItem);

    public bool Equals(ShapeItem other) => EqualityHelper.EqualsAll(
        this,
        other,
        x => x?.Id,
        x => x?.IsVisible
    );

    /// <summary>
    /// Throttle fires the callback only once no DelayEviction call has arrived for idleTimeout,
    /// which defaults to one second. It fires again after each later burst of updates. Calling this
    /// again replaces the previous subject.
    /// </summary>
    public virtual void SetupHideCallback(Action<ShapeItem> callback, TimeSpan idleTimeout = default)
    {
        if (!idleTimeout.IsValid())
            idleTimeout = TimeSpan.FromSeconds(1.0);

        _hideSubscription?.Dispose();
        _hideSubject?.Dispose();
        _hideSubject = new();
        _hideSubscription = _hideSubject
            .Throttle(idleTimeout)
            .ObserveOnDispatcher()
            .Subscribe(callback, EmptyAction<Exception>())
            ;
        // Starts the countdown at once, so a shape that is never updated is still hidden after the
        // timeout.
        DelayEviction();
    }

    public virtual void SetupEvictionCallback(Action<ShapeItem> callback, TimeSpan idleTimeout = default)
    {
        if (!idleTimeout.IsValid())
            idleTimeout = TimeSpan.FromSeconds(1.0);

        _evictionSubscription?.Dispose();
        _evictionSubject?.Dispose();
        _evictionSubject = new();
        _evictionSubscription = _evictionSubject
            .Throttle(idleTimeout)
            .Take(1)
            .ObserveOnDispatcher()
            .Subscribe(callback, EmptyAction<Exception>())
            ;
        DelayEviction();
    }

    public void DelayEviction()
    {
        // Either subject may still be null if its setup method was never called.
        _hideSubject?.OnNext(this);
        _evictionSubject?.OnNext(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!_isDisposed)
        {
            if (disposing)
            {
                _hideSubscription?.Dispose();
                _hideSubject?.Dispose();
                _evictionSubscription?.Dispose();
                _evictionSubject?.Dispose();
            }

            _isDisposed = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
