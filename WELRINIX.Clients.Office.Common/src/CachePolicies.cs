using System.Net.Cache;

namespace WELRINIX.Clients.Office.Common
{
	/// <summary>
	/// Shared cache policies for web requests. The fields are static and not readonly, so any
	/// caller can replace them for the whole process.
	/// </summary>
	public static class CachePolicies
	{
		// Request uses cached content if available, even if allowed by attributes in header
		public static RequestCachePolicy CacheIfAvailable = new RequestCachePolicy(RequestCacheLevel.CacheIfAvailable);

		//Request will not check for or save new cache copies
		public static RequestCachePolicy NoCacheNoStore = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);

		//Request uses the cached copy only if it is still current on the server; otherwise the resource is downloaded and a new copy is added to cache
		public static RequestCachePolicy Revalidate = new RequestCachePolicy(RequestCacheLevel.Revalidate);
    }
}
