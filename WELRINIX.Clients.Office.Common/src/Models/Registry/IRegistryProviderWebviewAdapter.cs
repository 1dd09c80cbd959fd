/*
 * Registry access for a web view, in both callback and direct forms.
 */
namespace WELRINIX.Clients.Office.Common.Models.Registry  {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("B23A2B90-8A66-413A-B19A-33A1F81DB55B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRegistryProviderWebviewAdapter {
        void GetValueAsync(string keyName, string valueName, object defaultValue, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// Returns a string, so a value of any registry type comes back to the caller as text.
        /// </summary>
        string GetValue(string keyName, string valueName, object defaultValue);
        void SetValueAsync(string keyName, string valueName, object value, int valueType, string callbackId, string doneMethod, string errorMethod);
        /// <summary>
        /// Returns nothing, so a failed write can reach the caller only as an exception.
        /// </summary>
        void SetValue(string keyName, string valueName, object value, int valueType);
    }
}
