using System.Collections.Generic;
using System.Linq;

namespace Broker.Common.Types
{
    /// <summary>
    /// Thread safe collection
    /// </summary>
    public class ConcurrentContainer<T>
    {
        private readonly Dictionary<int, T> _items = new Dictionary<int, T>();
        private readonly object _lock = new object();

        public void Add(int key, T value) 
        {
            lock (_lock)
            {
                _items[key] = value;
            }
        }

        /// <summary>
        /// Return the items and clear. If any new items are added while the container is being built,
        /// we can just wait for the next call to return the new items
        /// </summary>
        public IReadOnlyList<T> GetAndClear()
        {
            lock (_lock)
            {
                var r = _items.Values.ToList();
                _items.Clear();
                return r;
            }
        }
    }
}
