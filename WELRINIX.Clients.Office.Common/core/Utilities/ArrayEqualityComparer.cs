using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Utilities
{
    /// <summary>
    /// Compares arrays by their elements, so two arrays with equal items in the same order are equal.
    /// </summary>
    public class ArrayEqualityComparer<T> : IEqualityComparer<T[]>
    {
        private readonly IEqualityComparer<T> elementComparer = EqualityComparer<T>.Default;

        public bool Equals(T[] x, T[] y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }
            if (x == null || y == null || x.Length != y.Length)
            {
                return false;
            }
            for (int i = 0; i < x.Length; i++)
            {
                if (!elementComparer.Equals(x[i], y[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public int GetHashCode(T[] obj)
        {
            if (obj == null)
            {
                return 0;
            }
            unchecked
            {
                int hash = 17;
                foreach (var item in obj)
                {
                    hash = hash * 31 + (item == null ? 0 : elementComparer.GetHashCode(item));
                }
                return hash;
            }
        }
    }
}
