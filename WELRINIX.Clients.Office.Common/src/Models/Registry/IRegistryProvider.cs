namespace WELRINIX.Clients.Office.Common.Models.Registry {
    // Don't declare as interface ComVisible(true)
    public interface IRegistryProvider {
        // Don't use dynamic but instead object
        object GetValue(string keyName, string valueName, object defaultValue);
        /// <summary>
        /// valueType is a raw integer. Callers must pass the registry value kind the implementation
        /// expects.
        /// </summary>
        void SetValue(string keyName, string valueName, object value, int valueType);
    }
}
