using System;
using System.Diagnostics.CodeAnalysis;
using WELRINIX.Clients.Office.Common.Remote;


namespace WELRINIX.Clients.Office.Common.Models.Registry
{
    [SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", MessageId = "RegistryValueKind", Justification = "(PARTNER) Code is aligned with the Namespace")]
    public class RegistryProvider : RemoteObject, IRegistryProvider
    {
        /// <summary>
        /// Registry.GetValue returns null if the key is missing and defaultValue if only the value
        /// is missing. keyName must begin with a valid root key name.
        /// </summary>
        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            return Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetValue(string keyName, string valueName, object value, int valueType)
        {
            // Any int is converted without range checks. For example, 1 gives String and 4 gives
            // DWord, and the value must then fit that kind.
            var registryValueKind = (Microsoft.Win32.RegistryValueKind)Enum.ToObject(typeof(Microsoft.Win32.RegistryValueKind), valueType);
            Microsoft.Win32.Registry.SetValue(keyName, valueName, value, registryValueKind);
        }

        public RegistryProvider() : base(true)
        { }
    }
}
