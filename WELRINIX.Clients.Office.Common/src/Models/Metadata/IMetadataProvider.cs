namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    /// <summary>
    /// One kind of metadata. The values come from the interception behaviours registered with the
    /// provider; the provider itself holds none.
    /// </summary>
    public interface IMetadataProvider
    {
        MetadataType Type { get; }

        void Initialize();

        object GetObject(string name);

        void Update(string key);

        void UpdateValue(string key, object value);
    }
}
