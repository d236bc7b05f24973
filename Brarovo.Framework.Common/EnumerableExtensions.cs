/*
 * LINQ-style helpers for querying sequences and for replacing or removing items in collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brarovo.Framework.Common
{
    public static class EnumerableExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            // Any stops at the first element, so a long or lazy sequence is not enumerated in
            // full.
            return !source.Any();
        }

        /// <summary>The sequence followed by <paramref name="item"/>.</summary>
        public static IEnumerable<T> ContinueWith<T>(this IEnumerable<T> source, T item)
        {
            // Concat is deferred, so source is read only when the result is enumerated, and it is
            // read again on each enumeration.
            return source.Concat(new[] { item });
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static string Join(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            // The null test comes first, so a null source returns true instead of making Any
            // throw.
            return source == null || !source.Any();
        }

        /// <summary>Replaces the collection's content with <paramref name="items"/>.</summary>
        public static void Set<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // Items are copied before Clear, so passing a query over this same collection still
            // adds its old contents rather than nothing.
            var newItems = items.ToList();
            collection.Clear();
            newItems.ForEach(collection.Add);
        }

        /// <summary>Removes each of <paramref name="items"/> from the collection.</summary>
        public static void Remove<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // The copy lets items be a query over this collection without changing it during
            // enumeration. ICollection.Remove drops one occurrence per listed item.
            foreach (var item in items.ToList())
            {
                collection.Remove(item);
            }
        }
    }
}
