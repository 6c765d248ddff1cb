/*
 * Filters a sequence lazily, keeping only the first element for each key that keySelector returns,
 * in source order.
 */
using System;
using System.Collections.Generic;

namespace IxraTia.Sante.Extensions
{
    public static class LinqExtension
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                              Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already present, so every later element with
                // that key is skipped.
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
