/*
 * Every insert, remove, replace, move and clear goes through OnDispatcher. It hops to the chosen
 * dispatcher with a synchronous Invoke and then runs the change under a lock, so bound views see
 * each change on their own thread. AddOrUpdate uses the same path, so its search and its add or
 * update run together.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace Broker.Common.Types
{
    /// <summary>
    /// An ObservableCollection that may be changed from any thread: changes run on the dispatcher
    /// of the thread that created it, one at a time.
    /// </summary>
    public class SafeObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// This is the application's dispatcher when an Application exists; otherwise it is the
        /// dispatcher of the thread that constructs the collection.
        /// </summary>
        private readonly Dispatcher _dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
        private readonly object _lock = new object();

        public void AddOrUpdate(Func<T, bool> predicate, Func<T> constructor, Action<T> update)
        {
            OnDispatcher(() =>
            {
                var existing = this.FirstOrDefault(predicate);
                if (existing != null)
                {
                    update(existing);
                }
                else
                {
                    Add(constructor());
                }
            });
        }

        protected override void InsertItem(int index, T item) => OnDispatcher(() => base.InsertItem(index, item));

        protected override void RemoveItem(int index) => OnDispatcher(() => base.RemoveItem(index));

        protected override void SetItem(int index, T item) => OnDispatcher(() => base.SetItem(index, item));

        protected override void MoveItem(int oldIndex, int newIndex) => OnDispatcher(() => base.MoveItem(oldIndex, newIndex));

        protected override void ClearItems() => OnDispatcher(() => base.ClearItems());

        private void OnDispatcher(Action action)
        {
            if (!_dispatcher.CheckAccess())
            {
                // Invoke blocks the caller until the change finishes; the repeated call then
                // passes CheckAccess and takes the lock.
                _dispatcher.Invoke(() => OnDispatcher(action));
                return;
            }

            // Monitor locks are re-entrant, so the Add inside AddOrUpdate can take this lock again
            // on the same thread.
            lock (_lock)
            {
                action();
            }
        }
    }
}
