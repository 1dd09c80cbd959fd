/*
 * Reads and writes registry values by full key path, rejecting any path outside the add-ins' key
 * under the current user before touching the registry. Both methods call CheckKeyName first, so a
 * rejected path throws ArgumentException and nothing is read or written.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WELRINIX.Clients.Office.Common.Remote;


namespace WELRINIX.Clients.Office.Common.Models.Registry
{
    [SuppressMessage("Microsoft.Naming", "CA1712:DoNotPrefixEnumValuesWithTypeName", MessageId = "RegistryValueKind", Justification = "(PARTNER) Code is aligned with the Namespace")]
    public class RegistryProvider : RemoteObject, IRegistryProvider
    {
        public object GetValue(string keyName, string valueName, object defaultValue)
        {
            CheckKeyName(keyName);
            return Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);
        }

        public void SetValue(string keyName, string valueName, object value, int valueType)
        {
            CheckKeyName(keyName);
            // The integer maps onto RegistryValueKind by value, for example 1 becomes String;
            // Enum.ToObject does not check that the value is defined.
            var registryValueKind = (Microsoft.Win32.RegistryValueKind)Enum.ToObject(typeof(Microsoft.Win32.RegistryValueKind), valueType);
            Microsoft.Win32.Registry.SetValue(keyName, valueName, value, registryValueKind);
        }

        public RegistryProvider() : base(true)
        { }

        /// <summary>
        /// Pages reach this provider through the registry adapters, so only the add-ins' own key
        /// under the current user, where every caller keeps its values, and its subkeys are used.
        /// </summary>
        private static void CheckKeyName(string keyName)
        {
            string officeKeyName = Microsoft.Win32.Registry.CurrentUser.Name + @"\" + CommonUtilities.GetOfficeRegistryKeyName();
            // Adding a backslash to both sides makes the match end at a key boundary: a sibling
            // such as the key name plus "2" fails, while the key itself and its subkeys pass, in
            // any letter case.
            if (!(keyName + @"\").StartsWith(officeKeyName + @"\", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Only the add-ins' own registry key can be read or written.", nameof(keyName));
            }
        }
    }
}
