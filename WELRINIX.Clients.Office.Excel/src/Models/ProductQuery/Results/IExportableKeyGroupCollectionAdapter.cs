using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Represents a collection of key groups.
    /// </summary>
    [ComVisible(true), Guid("CF7F31BE-FE86-48BD-A550-D4D2E37795C9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExportableKeyGroupCollectionAdapter
    {
        /// <summary>
        /// Gets the number of key groups in the collection.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the number of keys currently selected.
        /// </summary>
        int SelectedCount { get; }

        /// <summary>
        /// Gets a hash of the key indexes in the collection
        /// </summary>
        string KeyIndexes { get; }

        /// <summary>
        /// Retrieves a range of keys, based on specification parameters.
        /// </summary>
        /// <param name="index">The start index of the keys to retrieve.</param>
        /// <param name="length">The number of keys to retrieve.</param>
        /// <param name="chunkSize">The method return value chunk size, in bytes.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void GetKeysAsync(int index, int length, int chunkSize, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Exports the current keys.
        /// </summary>
        /// <param name="optionsJson">The serialized export options.</param>
        /// <param name="callbackId">The correlation key to use in the JavaScript callback.</param>
        /// <param name="doneMethod">The name of the method on the window object to call when the execution completes successfully.</param>
        /// <param name="errorMethod">The name of the method on the window object to call when the execution terminates with an error.</param>
        void ExportAsync(string optionsJson, string callbackId, string doneMethod, string errorMethod);

        /// <summary>
        /// Moves a group within the collection.
        /// </summary>
        /// <param name="fromIndex">The index of the group to be moved.</param>
        /// <param name="toIndex">The index to which the group should be moved.</param>
        void Move(int fromIndex, int toIndex);

        /// <summary>
        /// Updates the selection of the requested key groups.
        /// </summary>
        /// <param name="keysJson">The keys to be modified.</param>
        /// <param name="add">True to add the key groups to the selection; false to remove the key groups from the selection.</param>
        void ChangeSelection(string keysJson, bool add);

        /// <summary>
        /// Updates the selection of all key groups.
        /// </summary>
        /// <param name="add">True to add all key groups to the selection; false to remove all key groups from the selection.</param>
        void ChangeAllSelections(bool add);
    }
}
