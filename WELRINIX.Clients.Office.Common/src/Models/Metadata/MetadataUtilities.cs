/*
 * Extension method that passes a name lookup on to the provider's own GetObject.
 */
namespace WELRINIX.Clients.Office.Common.Models.Metadata
{
    public static class MetadataUtilities
    {
        public static object GetObject(this IMetadataProvider provider, string name)
        {
            return provider.GetObject(name);
        }
    }
}
