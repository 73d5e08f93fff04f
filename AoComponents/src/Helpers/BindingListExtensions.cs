/*
 * Bulk add, remove, edit and sync helpers for BindingList that work item by item through Add,
 * Remove and the indexer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace AoComponents.Helpers
{
    public static class BindingListExtensions
    {
        /// <summary>
        /// Returns the same sequence it was given, so a deferred query runs again if the caller
        /// enumerates the result.
        /// </summary>
        public static IEnumerable<T> AddTo<T>(this IEnumerable<T> self, IBindingList collection)
        {
            self.ForEach(item => collection.Add(item));
            return self;
        }

        public static void AddRange<T>(this BindingList<T> self, IEnumerable<T> items)
        {
            items.ForEach(it => self.Add(it));
        }        

        public static void RemoveItemsWhere<T>(this BindingList<T> self, Func<T, bool> filter)
        {
            // Matches are copied to an array first because removing from the list while
            // enumerating it would throw. Each Remove deletes the first equal item, so duplicates
            // go once per copy.
            T[] itemsToRemove = self.Where(filter).ToArray();
            foreach (var item in itemsToRemove)
                self.Remove(item);
        }

        public static void EditItemsWhere<T>(this BindingList<T> self, Func<T, bool> filter, Func<T, T> mapper)
        {
            for (int i = 0; i < self.Count; i++)
            {
                T originalItem = self[i];
                if(filter(originalItem))
                {
                    T editedItem = mapper(originalItem);                    
                    self[i] = editedItem;
                    // Raises a change notification for that position so bound controls show the
                    // replaced item.
                    self.ResetItem(i);
                }
            }
        }

        /// <summary>
        /// Realiza la operacion de añadir items de <paramref name="source"/> que no estén y borrar
        /// items que no están en <paramref name="source"/>. No añade items que son iguales utilizando
        /// el equality comparer por defecto
        /// </summary>
        public static void AddAndRemoveItems<T>(this BindingList<T> self, IEnumerable<T> source, IEqualityComparer<T> comparer = null)
        {
            // Example: self holding a and b with source b and c first drops a, then adds c,
            // leaving b and c. Items are compared with the given comparer or the default one.
            comparer = comparer ?? EqualityComparer<T>.Default;
            self.RemoveItemsWhere(ex => !source.Contains(ex, comparer));
            source.Where(ex => !self.Contains(ex, comparer)).AddTo(self);
        }
    }
}
