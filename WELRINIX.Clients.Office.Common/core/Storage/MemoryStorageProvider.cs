using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace WELRINIX.Clients.Office.Common.Storage
{
	/// <summary>
	/// Storage provider based on memory streams (no disk or isolated storage interaction)
	/// </summary>
	public class MemoryStorageProvider : IStorageProvider
	{
		#region Fields
		/// <summary>
		/// Keys are full stream names. Each completed write replaces the whole byte array for its
		/// key.
		/// </summary>
		private readonly Dictionary<string, byte[]> buffers;
		private readonly StorageLockManager storageLockManager;
		private bool disposed;
		#endregion

		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="MemoryStorageProvider"/> class.
		/// </summary>
		public MemoryStorageProvider()
		{
			buffers = new Dictionary<string, byte[]>();
			storageLockManager = new StorageLockManager(enableLockTypeLogging: false);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="MemoryStorageProvider"/> class.
		/// </summary>
		~MemoryStorageProvider()
		{
			Dispose(false);
		}
		#endregion

		#region IStorageProvider Members
		/// <summary>
		/// Gets the storage location.
		/// </summary>
		/// <value>The storage location.</value>
		public string StorageLocation
		{
			// Nothing is stored on disk, so there is no location to report.
			get { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Creates a container
		/// </summary>
		/// <param name="name">The name.</param>
		public void CreateFolder(string name)
		{
		}

		/// <summary>
		/// Deletes a container
		/// </summary>
		/// <param name="name">The name.</param>
		public void DeleteFolder(string name)
		{
		}

		/// <summary>
		/// Gets a StorageStreamWrapper for reading a memory stream based on the name provided
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>A StorageStreamWrapper instance</returns>
		public StorageStreamWrapper GetReadStream(string name)
		{
			lock (buffers)
			{
				var streams = new Stack<Stream>();

				byte[] buffer;
				if (buffers.TryGetValue(name, out buffer))
				{
					// The stream wraps the stored array. A later write swaps in a new array, so an
					// open reader keeps the old content.
					streams.Push(new MemoryStream(buffer));
				}

				return new StorageStreamWrapper(streams);
			}
		}

		/// <summary>
		/// Gets a StorageStreamWrapper for writing to a memory stream based on the name provided
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>A StorageStreamWrapper instance</returns>
		public StorageStreamWrapper GetWriteStream(string name)
		{
			lock (buffers)
			{
				var streams = new Stack<Stream>();

				MemoryStream stream = new MemoryStream();
				streams.Push(stream);

				// The bytes are published only when the wrapper runs this callback, so until then
				// StreamExists is false for a new name. ToArray copies, so later writes to the
				// stream do not alter what was stored.
				return new StorageStreamWrapper(streams, () =>
				{
					lock (buffers)
					{
						buffers[name] = stream.ToArray();
					}
				});
			}
		}

		/// <summary>
		/// Deletes a stream
		/// </summary>
		/// <param name="name">The name.</param>
		public void DeleteStream(string name)
		{
			lock (buffers)
			{
				buffers.Remove(name);
			}
		}

		/// <summary>
		/// Determines whether a stream exists
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		///   <c>true</c> if the specified stream exists, otherwise, <c>false</c>.
		/// </returns>
		public bool StreamExists(string name)
		{
			lock (buffers)
			{
				return buffers.ContainsKey(name);
			}
		}

		/// <summary>
		/// Gets a set of file names contained in a container
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		/// An array of file names
		/// </returns>
		public string[] GetFolderItems(string name)
		{
			// Backslashes are doubled for the regex, which matches direct children only. For
			// "Cache", "Cache\a.xml" matches but "Cache\sub\a.xml" does not.
			var keyBase = name.Replace(@"\", @"\\");
			var keyExpression = String.Format(@"^{0}\\[^\\]+$", keyBase);
			var keyEx = new Regex(keyExpression, RegexOptions.Compiled);
			lock (buffers)
			{
				return buffers.Keys.Where(s => keyEx.IsMatch(s)).ToArray();
			}
		}

		/// <summary>
		/// Creates a storage lock
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		/// An IDisposable wrapper around the storage lock
		/// </returns>
		public IDisposable Lock(string name)
		{
			return storageLockManager.Lock(name);
		}

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
		}

		#endregion

		#region Custom dispose logic
		/// <summary>
		/// Dispose the storage provider.
		/// </summary>
		/// <param name="disposing">A boolean indicating if this method was called from the dispose or the finalize method.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the lock manager needs releasing. The buffers are left for the garbage
			// collector.
			if (!disposed)
			{
				if (disposing)
				{
					storageLockManager.Dispose();
				}
			}

			disposed = true;
		}

		/// <summary>
		/// Dispose this instance.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion
	}
}
