/*
 * Reads and writes registry values for script through callbacks. GetValueAsync takes a fallback
 * value and a chunk size; SetValueAsync takes an int value type.
 */
namespace WELRINIX.Clients.Office.Common.Models.Registry  {
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("21085D28-D59E-41F0-9A19-34D46E69085B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRegistryProviderAdapter {
        /// <summary>
        /// defaultValue is an object, so it crosses COM as a VARIANT and can be any scriptable
        /// type.
        /// </summary>
        void GetValueAsync(string keyName, string valueName, object defaultValue, int chunkSize, string callbackId, string doneMethod, string errorMethod);
        void SetValueAsync(string keyName, string valueName, object value, int valueType, string callbackId, string doneMethod, string errorMethod);
    }
}
