/*
 * Reads typed store items by name, optionally with a default, and writes item values.
 */
namespace MITEZA.Settings
{
    public interface IStaticStorageMethodsWrapper
    {
        TResult GetStoreItemValue<TResult>(string itemName, TResult defaultValue = default);
        void SetStoreItemValue(string itemName, object value);
        TResult GetStoreItemValue<TResult>(string key);
    }
}
