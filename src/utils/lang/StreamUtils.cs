/*
 * Filters lazily through LINQ Where, so the predicate runs only when the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace utils.lang
{
    public static class StreamUtils
    {
        public static IEnumerable<T> Filter<T>(IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Where(predicate);
        }
    }
}
