using System.IO;
using Microsoft.Practices.Unity.Utility;

namespace WELRINIX.Clients.Office.Common.LegacyStorage
{
	/// <summary>
	/// Represents an <see cref="IStreamProvider"/> that can provide
	/// streams from a file.
	/// </summary>
	public class FileStreamProvider : IStreamProvider
	{
		private string filePath;

		/// <summary>
		/// Initializes a new instance of the <see cref="FileStreamProvider"/> class.
		/// </summary>
		public FileStreamProvider(string filePath)
		{
			Guard.ArgumentNotNullOrEmpty(filePath, "filePath");
			this.filePath = filePath;
		}

		/// <summary>
		/// Opens and returns a <see cref="Stream"/> that can be used
		/// to read settings.
		/// </summary>
		/// <returns>
		/// A <see cref="Stream"/> used to read the settings. If no settings exist, <see langword="null"/> is returned instead.
		/// </returns>
		public Stream OpenStream()
		{
            // A missing file means no settings, signalled by null rather than an exception.
            if (!File.Exists(this.filePath))
            {
                return null;
            }
            return File.Open(filePath, FileMode.Open, FileAccess.Read);
        }
	}
}
