using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    /// <summary>
    /// Represents a collection of key groups.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IExportableKeyGroupCollectionWebviewAdapter
    {
        /// <summary>
        /// Exports the current keys.
        /// </summary>
        /// <param name="optionsJson">The serialized export options.</param>
        OfficeDocumentExportResultsWebviewAdapter Export(string optionsJson);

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
        string GetKeys(int index = 0, int? length = null);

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
