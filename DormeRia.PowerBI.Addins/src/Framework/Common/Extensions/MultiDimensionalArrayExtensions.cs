/*
 * Sorts the rows of a two-dimensional array. Each row is copied into its own one-dimensional
 * array, LINQ orders those row arrays by a key taken from the whole row, and the sorted rows are
 * copied back into a new rectangular array, so the source is not changed.
 */
namespace DormeRia.Framework.Common.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class MultiDimensionalArrayExtensions
    {
        /// <summary>
        /// The key selector sees a full row; with row =&gt; row[0], {{3,9},{1,7}} becomes
        /// {{1,7},{3,9}}.
        /// </summary>
        public static T[,] OrderBy<T>(this T[,] source, Func<T[], T> keySelector)
        {
            return source.ConvertToSingleDimension().OrderBy(keySelector).ConvertToMultiDimensional();
        }

        public static T[,] OrderByDescending<T>(this T[,] source, Func<T[], T> keySelector)
        {
            return source.ConvertToSingleDimension().OrderByDescending(keySelector).ConvertToMultiDimensional();
        }

        private static IEnumerable<T[]> ConvertToSingleDimension<T>(this T[,] source)
        {
            for (var row = 0; row < source.GetLength(0); row++)
            {
                var values = new T[source.GetLength(1)];

                for (var col = 0; col < source.GetLength(1); col++)
                {
                    values[col] = source[row, col];
                }

                yield return values;
            }
        }

        private static T[,] ConvertToMultiDimensional<T>(this IEnumerable<T[]> source)
        {
            var sourceArray = source.ToArray();
            // The column count comes from the first row, which every row shares because they came
            // from one rectangular array; zero rows give a 0x0 result.
            var col = sourceArray.Length == 0 ? 0 : sourceArray[0].Length;
            var result = new T[sourceArray.Length, col];

            for (var row = 0; row < sourceArray.GetLength(0); row++)
            {
                for (var c = 0; c < col; c++)
                {
                    result[row, c] = sourceArray[row][c];
                }
            }

            return result;
        }
    }
}
