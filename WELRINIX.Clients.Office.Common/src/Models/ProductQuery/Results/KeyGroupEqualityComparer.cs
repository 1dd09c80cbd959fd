/*
 * Treats KeyGroups as equal when their Keys match in order, and hashes them with the same fold as
 * EnumerableKeyGroupEqualityComparer.
 */
using System.Collections.Generic;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	public class KeyGroupEqualityComparer : IEqualityComparer<KeyGroup> {
		public bool Equals(KeyGroup x, KeyGroup y) {
			return x.Keys.SequenceEqual(y.Keys);
		}

		public int GetHashCode(KeyGroup obj) {
			var hashCode = -559038737;
			foreach (object k in obj.Keys) {
				hashCode = 31 * hashCode ^ k.GetHashCode();
			}
			return hashCode;
		}
	}
}
