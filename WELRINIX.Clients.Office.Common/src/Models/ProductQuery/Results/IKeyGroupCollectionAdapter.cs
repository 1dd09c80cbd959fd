namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Results
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Adapter interface for a collection of key groups.
    /// </summary>
    [ComVisible(true)]
    [Guid("CF7F31BE-FE86-48BD-A550-D4D2E37795C9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IKeyGroupCollectionAdapter
    {
        /// <summary>
        /// Gets the total count of row key groups.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the total count of selected row key groups.
        /// </summary>
        int SelectedCount { get; }

        /// <summary>
        /// Gets the key indexes that are selected.
        /// </summary>
        string KeyIndexes { get; }

        /// <summary>
        /// Gets the keys for the key groups in a range.
        /// </summary>
        /// <remarks>Reduces cross-domain marshalling when using synchronous GetKeys method.</remarks>
        /// <param name="index">Index of first key group.</param>
        /// <param name="length">Count of key groups to return in the list.</param>
        /// <param name="chunkSize">Size of response page</param>
        /// <param name="callbackId">Optional id to pass to callback to manage response</param>
        /// <param name="doneMethod">Callback on completion, will be identified using 'method:' prefix</param>
        /// <param name="errorMethod">Callback on error, will be identified using 'method:' prefix</param>
        void GetKeysAsync(int index, int length, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Moves a specified key group to a new position in the list.
        /// </summary>
        /// <param name="fromIndex">Index of the key group to move.</param>
        /// <param name="toIndex">Index for the move destination of the key group.</param>
        void Move(int fromIndex, int toIndex);

        /// <summary>
        /// Changes the selected state of specified key groups.
        /// </summary>
        /// <param name="keysJson">JSON representation of keys whose key groups are to be changed.</param>
        /// <param name="add">Indicates whether the specified key groups are to be selected or deselected.</param>
        void ChangeSelection(string keysJson, bool add);

        /// <summary>
        /// Changes the selected state of all key groups.
        /// </summary>
        /// <param name="add">Indicates whether the specified key groups are to be selected or deselected.</param>
        void ChangeAllSelections(bool add);
    }
}
