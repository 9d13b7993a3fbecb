/*
 * Collection helpers: flattening lists into one new list, and dictionary lookups that give a
 * fallback instead of throwing on a missing key.
 */
using System.Collections.Generic;
using System.Linq;

namespace utils.lang
{
    public static class LangExtensions
    {
        /// <summary>
        /// Joins the lists in order into a new list.
        /// </summary>
        public static List<T> Concat<T>(IEnumerable<List<T>> lists)
        {
            return lists.SelectMany(l => l).ToList();
        }

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static TValue GetOrNull<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key) where TValue : class
        {
            // The class constraint permits null, so a key stored with a null value looks the same
            // as a missing one.
            return dictionary.TryGetValue(key, out var value) ? value : null;
        }
    }
}
