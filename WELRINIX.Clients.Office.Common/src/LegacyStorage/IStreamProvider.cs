using System.IO;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
	/// <summary>
	/// Implement to create a stream.
	/// </summary>
	public interface IStreamProvider
	{
		/// <summary>
		/// Returns a new stream each call; the caller disposes it.
		/// </summary>
		Stream OpenStream();
	}
}
