/*
 * Searches an ItemsControl's Items in order for the first entry that is a T and satisfies pred. It
 * returns false, with foundItem left at default, when the control is null or nothing matches.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Broker.Common.Extensions
{
    public static class ItemsControlExtensions
    {
        public static bool TryFindItem<T>(this ItemsControl self, Predicate<T> pred, [NotNullWhen(true)] out T foundItem)
        {
            foundItem = default;

            if (!self.IsValid())
                return false;

            foreach (var item in self.Items)
            {
                // Null entries and entries of other types are skipped.
                if (item is T typedItem)
                {
                    if (pred(typedItem))
                    {
                        foundItem = typedItem;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
