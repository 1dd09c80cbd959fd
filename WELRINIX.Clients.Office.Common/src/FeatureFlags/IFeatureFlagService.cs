/*
 * Managed-only contract, not exposed to COM, for feature flags: it is initialized with the Office
 * model and a login-session folder, and flags are read by key with a typed default.
 */
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Storage.Folder;

namespace WELRINIX.Clients.Office.Common.FeatureFlags
{
    public interface IFeatureFlagService
    {
        void Initialize(IOfficeModel model, StorageFolder loginSessionFolder);
        T GetFeatureFlag<T>(string flagKey, T defaultValue);
        void Dispose();
    }
}
