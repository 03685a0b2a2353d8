/*
 * Extension methods on plain arrays for searching, finding the minimum or maximum, sorting in
 * place and projecting. Each walks the array with an index loop and calls the supplied delegate
 * per element.
 */
using System;
using System.Collections.Generic;

namespace Common
{
    public static class ArrayHelper
    {
        public static T Find<T>(this T[] array, Func<T, bool> condition)
        {
            for (var i = 0; i < array.Length; ++i)
            {
                if (condition(array[i]))
                {
                    return array[i];
                }
            }
            // No match returns the type's default, such as null for classes or 0 for int, which
            // can look the same as a real element.
            return default(T);
        }

        public static T[] FindAll<T>(this T[] array, Func<T, bool> condition)
        {
            List<T> r = new List<T>();
            for (var i = 0; i < array.Length; ++i)
            {
                if (condition(array[i]))
                {
                    r.Add(array[i]);
                }
            }
            return r.ToArray();
        }

        public static T GetMax<T, Q>(this T[] array, Func<T, Q> condition) where Q : System.IComparable
        {
            // Throws on an empty array. The strict comparison keeps the first of several equal
            // maxima, and the selector is called twice per step.
            T max = array[0];
            for (var i = 0; i < array.Length; ++i)
            {
                if (condition(max).CompareTo(condition(array[i])) < 0)
                {
                    max = array[i];
                }
            }
            return max;
        }

        public static T GetMin<T, Q>(this T[] array, Func<T, Q> condition) where Q : System.IComparable
        {
            // Same as GetMax with the comparison flipped: the first smallest element wins ties,
            // and an empty array throws.
            T min = array[0];
            for (int i = 0; i < array.Length; ++i)
            {
                if (condition(min).CompareTo(condition(array[i])) > 0)
                {
                    min = array[i];
                }
            }
            return min;
        }

        /// <summary>
        /// In-place ascending bubble sort; each pass bubbles the largest remaining key to the end.
        /// Swaps happen only on strictly greater keys, so equal keys keep their order. Example:
        /// [3,1,2] becomes [1,3,2] and then [1,2,3] in the first pass.
        /// </summary>
        public static void OrderBy<T, Q>(this T[] array, Func<T, Q> condition) where Q : System.IComparable
        {
            for (int i = 0; i < array.Length - 1; ++i)
            {
                for (int j = 0; j < array.Length - 1 - i; ++j)
                {
                    if (condition(array[j]).CompareTo(condition(array[j + 1])) > 0)
                    {
                        T temp = array[j];
                        array[j] = array[j + 1];
                        array[j + 1] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// The same bubble sort, but it swaps when the left key is smaller, so the largest keys
        /// come first.
        /// </summary>
        public static void OrderDescding<T, Q>(this T[] array, Func<T, Q> condition) where Q : System.IComparable
        {
            for (int i = 0; i < array.Length - 1; ++i)
            {
                for (int j = 0; j < array.Length - 1 - i; ++j)
                {
                    if (condition(array[j]).CompareTo(condition(array[j + 1])) < 0)
                    {
                        T temp = array[j];
                        array[j] = array[j + 1];
                        array[j + 1] = temp;
                    }
                }
            }
        }

        public static Q[] Select<T, Q>(this T[] array, Func<T, Q> condition)
        {
            // The result has the same length and order as the input.
            Q[] r = new Q[array.Length];
            for (var i = 0; i < array.Length; ++i)
            {
                r[i] = condition(array[i]);
            }
            return r;
        }
    }
}
