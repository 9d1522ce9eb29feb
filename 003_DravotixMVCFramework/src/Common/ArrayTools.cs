using System.Collections.Generic;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Compares arrays element by element with a comparer.
    /// </summary>
    public static class ArrayTools<T>
    {
        /// <summary>
        /// True when both arrays have the same length and equal items at each index.
        /// </summary>
        public static bool CompareArrays(T[] array1, T[] array2, IComparer<T> comparer)
        {
            if (array1.Length != array2.Length)
            {
                return false;
            }
            for (int i = 0; i < array1.Length; i++)
            {
                if (comparer.Compare(array1[i], array2[i]) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when every item of subset is found in superset.
        /// </summary>
        public static bool IsSubset(T[] subset, T[] superset, IComparer<T> comparer)
        {
            return subset.Length <= superset.Length && GetSubsetDifferences(subset, superset, comparer).Count == 0;
        }

        /// <summary>
        /// The items of subset that are not found in superset, in subset's order.
        /// </summary>
        public static List<T> GetSubsetDifferences(T[] subset, T[] superset, IComparer<T> comparer)
        {
            List<T> differences = new List<T>();
            foreach (T item in subset)
            {
                bool found = false;
                foreach (T other in superset)
                {
                    if (comparer.Compare(item, other) == 0)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    differences.Add(item);
                }
            }
            return differences;
        }
    }
}
