/*
 * Treats two pairs as equal when their key sequences match element by element in order; the
 * KeyGroup in each pair is ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	public class EnumerableKeyGroupEqualityComparer : IEqualityComparer<Tuple<IEnumerable<object>, KeyGroup>> {
		public bool Equals(Tuple<IEnumerable<object>, KeyGroup> x, Tuple<IEnumerable<object>, KeyGroup> y) {
			return x.Item1.SequenceEqual(y.Item1);
		}

		public int GetHashCode(Tuple<IEnumerable<object>, KeyGroup> obj) {
			// Folds each key hash into the seed as (31 * current) ^ hash. A null key throws
			// NullReferenceException.
			return obj.Item1.Aggregate(-559038737, (current, k) => 31 * current ^ k.GetHashCode());
		}
	}
}
