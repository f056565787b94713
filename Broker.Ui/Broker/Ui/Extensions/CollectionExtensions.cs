/*
 * Appends items to an observable collection one at a time; a null collection is skipped and null
 * items add nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Broker.Ui.Extensions {
    internal static class CollectionExtensions {
        public static void AddRange<T>(this ObservableCollection<T> self, IEnumerable<T> items) {
            if (self.IsValid()) {
                foreach (var i in items.OrEmpty())
                    self.Add(i);
            }
        }
    }
}
