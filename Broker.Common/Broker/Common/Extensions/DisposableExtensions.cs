using System;
using System.Reactive.Disposables;

namespace Broker.Common.Extensions
{
    public static class DisposableExtensions
    {
        /// <summary>
        /// Adds the item to the composite, which disposes it with the rest; returns the item.
        /// </summary>
        public static T DisposeWith<T>(this T self, CompositeDisposable disposables)
            where T : IDisposable
        {
            disposables.Add(self);
            return self;
        }
    }
}
