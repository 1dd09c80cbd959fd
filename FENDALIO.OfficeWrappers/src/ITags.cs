/*
 * Declares a name-to-string tag store in which TryGetTag reports presence and value in one call.
 */
namespace FENDALIO.OfficeWrappers
{
	public interface ITags
	{
		bool TryGetTag(string tagName, out string tagValue);
		string GetTag(string tagName);
		void SetTag(string tagName, string tagValue);
		bool ContainsTag(string tagName);
		void DeleteTag(string tagName);
	}
}
