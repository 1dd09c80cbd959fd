/*
 * Ordered list of KeyGroups with a set of selected key arrays and optional named lookup indexes.
 * Groups read and change their selection through ChangeSelection and HasSelection, so selection
 * follows key values, not list positions. The copy constructor clones each group into the new
 * collection with its selection. After DisposeManaged all lists are dropped, and members that call
 * GuardDispose throw a flagged ObjectDisposedException.
 */
using System;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results {
	using WELRINIX.Clients.Office.Common.Utilities;

	[Serializable]
	public class KeyGroupCollection : WELRINIX.Clients.Office.Common.Remote.RemoteObject, 
		IKeyGroupCollection, IEnumerable<KeyGroup> {

		private bool isDisposed;
		private List<KeyGroup> keyGroups;
		/// <summary>
		/// Compared with ArrayEqualityComparer. Sorting or moving groups does not touch this set.
		/// </summary>
		private HashSet<object[]> selectedKeys;

		protected List<KeyGroup> KeyGroups {
			get { return this.keyGroups; }
			set { this.keyGroups = value; }
		}

		public int SelectedCount {
			get {
				this.GuardDispose();
				return this.selectedKeys.Count;
			}
		}

		public int[] KeyIndexes { get; private set; }

		public ProductQueryResults Owner { get; private set; }

		/// <summary>
		/// The lease choice comes from the owner. The copy constructor below always passes true
		/// instead.
		/// </summary>
		public KeyGroupCollection(ProductQueryResults owner, int[] keyIndexes) : 
			base(owner.UseInfiniteLease) {
			this.Owner = owner;
			this.KeyIndexes = keyIndexes;
			this.keyGroups = new List<KeyGroup>();
			this.selectedKeys = new HashSet<object[]>(new ArrayEqualityComparer<object>());
		}
		/// <summary>
		/// KeyIndexes is shared with the source. Named indexes are not copied, so GetIndex on the
		/// copy throws until CreateIndex is called.
		/// </summary>
		public KeyGroupCollection(ProductQueryResults owner, KeyGroupCollection copyCollection) :
			base(true) {
			this.Owner = owner;
			this.KeyIndexes = copyCollection.KeyIndexes;
			this.keyGroups = new List<KeyGroup>(copyCollection.keyGroups.Count);
			// Must exist before the loop, because each new KeyGroup sets Selected on this
			// collection.
			this.selectedKeys = new HashSet<object[]>(new ArrayEqualityComparer<object>());
			foreach (var keyGroup in copyCollection.keyGroups) {
				var newKeyGroup = new KeyGroup(this, keyGroup);
				this.keyGroups.Add(newKeyGroup);
			}
		}

		protected void GuardDispose() {
			if (this.isDisposed) {
				var dispose = new ObjectDisposedException("KeyGroupCollection");
				// These data entries flag the exception for the error handler that receives it.
				dispose.Data.Add("SuppressAssertion", true);
				dispose.Data.Add("SuppressReport", true);
				throw dispose;
			}
		}

		public void Add(KeyGroup keyGroup) {
			this.GuardDispose();

			this.keyGroups.Add(keyGroup);
		}

		public void Add(IEnumerable<KeyGroup> keyGroups) {
			foreach (var keyGroup in keyGroups) {
				this.Add(keyGroup);
			}
		}

		/// <summary>
		/// The insert position counts after the removal. For example, [A, B, C] with Move(0, 2)
		/// removes A to give [B, C], then inserts at 2 to give [B, C, A].
		/// </summary>
		public void Move(int fromIndex, int toIndex) {
			this.GuardDispose();
			var keyGroup = this.keyGroups[fromIndex];
			this.keyGroups.RemoveAt(fromIndex);
			this.keyGroups.Insert(toIndex, keyGroup);
		}

		/// <summary>
		/// The length is cut to what remains. With 10 groups, GetRange(8, 5) returns 2 groups. An
		/// index past Count makes the count negative, and List.GetRange then throws.
		/// </summary>
		public List<KeyGroup> GetRange(int index, int length) {
			this.GuardDispose();
			int count = this.keyGroups.Count - index;
			return this.keyGroups.GetRange(index, Math.Min(length, count));
		}

		/// <summary>
		/// Adding a key that is already selected, or removing one that is not, changes nothing.
		/// </summary>
		public void ChangeSelection(object[] keys, bool add) {
			this.GuardDispose();
			if (add) {
				this.selectedKeys.Add(keys);
			} else {
				this.selectedKeys.Remove(keys);
			}
		}

		/// <summary>
		/// Selecting all adds every group's keys. Clearing also removes selected keys that match no
		/// group.
		/// </summary>
		public void ChangeAllSelections(bool add) {
			this.GuardDispose();
			if (add) {
				foreach (var keyGroup in this.keyGroups) {
					this.selectedKeys.Add(keyGroup.Keys);
				}
			} else {
				this.selectedKeys.Clear();
			}
		}

		public bool HasSelection(object[] keys) {
			this.GuardDispose();
			return this.selectedKeys.Contains(keys);
		}

		public void Sort(IComparer<KeyGroup> comparer) {
			this.GuardDispose();
			this.keyGroups.Sort(comparer);
		}

		private Dictionary<string, IDictionary<string, KeyGroup>> indexes = new Dictionary<string, IDictionary<string, KeyGroup>>();
		/// <summary>
		/// The index is a snapshot; groups added or sorted later are not reflected. When two groups
		/// give the same string, the later one replaces the earlier. A null string throws
		/// ArgumentNullException.
		/// </summary>
		public void CreateIndex(string name, Func<KeyGroup, string> accessor) {
			this.GuardDispose();
			var index = new SortedList<string, KeyGroup>(this.keyGroups.Count);
			foreach (var keyGroup in this.keyGroups) {
				index[accessor(keyGroup)] = keyGroup;
			}
			this.indexes[name] = index;
		}
		/// <summary>
		/// An unknown name throws KeyNotFoundException.
		/// </summary>
		public IDictionary<string, KeyGroup> GetIndex(string name) {
			this.GuardDispose();
			return this.indexes[name];
		}

		/// <summary>
		/// Changing the list while enumerating makes the enumerator throw.
		/// </summary>
		public IEnumerator<KeyGroup> GetEnumerator() {
			this.GuardDispose();
			return this.keyGroups.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}

		public int Count {
			get {
				this.GuardDispose();
				return this.keyGroups.Count;
			}
		}

		public KeyGroup this[int index] {
			get {
				this.GuardDispose();
				return this.keyGroups[index];
			}
		}

		/// <summary>
		/// Clears and drops indexes, selection and groups under a lock on this object. The disposed
		/// flag is set last, after which GuardDispose throws.
		/// </summary>
		public override void DisposeManaged() {
			base.DisposeManaged();
			lock (this) {
				if (this.indexes != null) {
					this.indexes.Clear();
					this.indexes = null;
				}
				if (this.selectedKeys != null) {
					this.selectedKeys.Clear();
					this.selectedKeys = null;
				}
				if (this.keyGroups != null) {
					this.keyGroups.Clear();
					this.keyGroups = null;
				}
			}
			this.isDisposed = true;
		}
	}
}
