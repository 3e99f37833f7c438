namespace DormeRia.Framework.Common.Extensions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Extensions for working with LINQ.
    /// </summary>
    public static class Linq
    {
        /// <summary>
        /// Runs at once, unlike the iterators below. Uses the default comparer for TKey.
        /// </summary>
        public static Dictionary<TKey, TData> CreateIndex<TSource, TKey, TData>(
            this IEnumerable<TSource> source,
            Func<TSource, TKey> keySelector,
            Func<TSource, TData> dataSelector)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }

            if (dataSelector == null)
            {
                throw new ArgumentNullException("dataSelector");
            }

            var result = new Dictionary<TKey, TData>();
            foreach (var element in source)
            {
                var key = keySelector(element);
                var data = dataSelector(element);
                // Add instead of the indexer makes a duplicate key throw ArgumentException rather
                // than keep the last value; a null key throws ArgumentNullException.
                result.Add(key, data);
            }

            return result;
        }


        /// <summary>   Distinct by.</summary>        
        /// <param name="source">       Source for the.</param>
        /// <param name="keySelector">  The key selector.</param>
        /// <typeparam name="TSource">  Type of the source.</typeparam>
        /// <typeparam name="TKey">     Type of the key.</typeparam>
        /// <returns>   An enumerator that allows foreach to be used to process distinct by in this collection.</returns>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // This is an iterator, so these null checks run only when enumeration starts, not when
            // DistinctBy is called.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }

            var knownKeys = new HashSet<TKey>();
            foreach (var element in source)
            {
                // The first element for each key wins and source order is kept. A HashSet accepts
                // one null key, so all elements with a null key reduce to the first of them.
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }        

        /// <summary>
        /// Splits a collection of elements into chunks of elements.
        /// Inspired by MoreLinq https://code.google.com/p/morelinq/.
        /// </summary>
        /// <typeparam name="T">
        /// The type of the element
        /// </typeparam>
        /// <param name="collection">
        /// The <see cref="IEnumerable{T}"/> collection.
        /// </param>
        /// <param name="batchSize">
        /// The number of elements per batch.
        /// </param>
        /// <returns>
        /// A <see cref="IEnumerable{List{T}}"/>, where every element of it is a chunk of the <paramref name="collection"/> with size <paramref name="batchSize"/>.
        /// </returns>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> collection, int batchSize)
        {
            // As an iterator this check runs only on first enumeration.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // A negative batchSize throws ArgumentOutOfRangeException on first enumeration. With
            // zero, Count never equals batchSize after an Add, so all items come back as one
            // batch.
            var nextBatch = new List<T>(batchSize);

            foreach (var item in collection)
            {
                nextBatch.Add(item);

                // For example, 7 items with batchSize 3 give batches of 3, 3 and 1.
                if (nextBatch.Count == batchSize)
                {
                    yield return nextBatch;
                    // A new list is created instead of calling Clear, because the list just
                    // yielded belongs to the caller and must not change.
                    nextBatch = new List<T>(batchSize);
                }
            }

            // An empty source yields no batches at all, not one empty batch.
            if (nextBatch.Count > 0)
            {
                yield return nextBatch;
            }
        }
    }
}
