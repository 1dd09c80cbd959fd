namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Interface for a collection of key groups.
    /// </summary>
    public interface IKeyGroupCollection : IEnumerable<KeyGroup>, IDisposable
    {
        /// <summary>
        /// Gets the total count of row key groups.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the key indexes that are selected.
        /// </summary>
        int[] KeyIndexes { get; }

        /// <summary>
        /// Gets the selected count of row key groups.
        /// </summary>
        int SelectedCount { get; }

        /// <summary>
        /// Gets the <see cref="KeyGroup"/> at the specified index.
        /// </summary>
        /// <param name="index">The index for which to find the key group.</param>
        KeyGroup this[int index] { get; }

        /// <summary>
        /// Gets a range of key groups.
        /// </summary>
        /// <param name="index">Index of first key group.</param>
        /// <param name="length">Count of key groups to return in the list.</param>
        /// <returns>List of key groups.</returns>
        List<KeyGroup> GetRange(int index, int length);

        /// <summary>
        /// Moves a specified key group to a new position in the list.
        /// </summary>
        /// <param name="fromIndex">Index of the key group to move.</param>
        /// <param name="toIndex">Index for the move destination of the key group.</param>
        void Move(int fromIndex, int toIndex);

        /// <summary>
        /// Changes the selected state of specified key groups.
        /// </summary>
        /// <param name="keys">Keys whose key groups are to be changed.</param>
        /// <param name="add">Indicates whether the specified key groups are to be selected or deselected.</param>
        void ChangeSelection(object[] keys, bool add);

        /// <summary>
        /// Changes the selected state of all key groups.
        /// </summary>
        /// <param name="add">Indicates whether the specified key groups are to be selected or deselected.</param>
        void ChangeAllSelections(bool add);

        /// <summary>
        /// Appends a key group to the list.
        /// </summary>
        /// <param name="keyGroup">The key group to append.</param>
        void Add(KeyGroup keyGroup);
    }
}
