using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.Storage
{
	/// <summary>
	/// Storage provider based on the system file API (non isolated file system).
	/// We are adding support for this API to better support the usage of non assembly level isolated APIs,
	/// for example, the .Net Res2Com dll (Microsoft inter-op tooling) uses an AppDomain level unload event to release resources
	/// resulting in failures when the plugin attempts to dispose of isolated file system resources.
	/// </summary>
	public class FileStorageProvider : IStorageProvider
	{
		#region Fields
		//// <remark>
		//// 0: default value from the isolation storage provider
		//// </remark>
		private const int storageFormat = 0;
		private bool disposed;
		private readonly string configurationName;
		private readonly CommonDomain domain;
		private readonly StorageLockManager storageLockManager;

		private readonly string appDataRootPath;
		private const string WelrinixOfficeSettingsRoot = @"WELRINIX\Office\Settings";
		#endregion

		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="FileStorageProvider"/> class.
		/// </summary>
		/// <param name="configurationName">The configuration name.</param>
		/// <param name="domain">The common domain.</param>
		public FileStorageProvider(string configurationName, CommonDomain domain)
		{
			this.configurationName = configurationName;
			this.domain = domain;
			storageLockManager = new StorageLockManager(enableLockTypeLogging: true);

			// StorageLocation resolves to <roaming
			// AppData>\WELRINIX\Office\Settings\<configurationName>.
			appDataRootPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

			// Must run after appDataRootPath is set, because a format mismatch calls Reset, which
			// reads StorageLocation.
			ValidateStorageFormat();
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="FileStorageProvider"/> class.
		/// </summary>
		~FileStorageProvider()
		{
			Dispose(false);
		}
		#endregion

		#region Implementation of IStorageProvider
		/// <summary>
		/// Gets the storage location.
		/// </summary>
		/// <value>The storage location.</value>
		public string StorageLocation => Path.Combine(appDataRootPath, WelrinixOfficeSettingsRoot, configurationName);

		/// <summary>
		/// Gets a StorageStreamWrapper for reading a file stream based on the name provided
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>A StorageStreamWrapper instance</returns>
		public StorageStreamWrapper GetReadStream(string name)
		{
			// A missing file pushes no stream, so the wrapper gets an empty stack instead of an
			// exception.
			var qualifiedName = GetQualifiedName(name);

			var streams = new Stack<Stream>();

			if (File.Exists(qualifiedName))
			{
				streams.Push(File.OpenRead(qualifiedName)); // apply caching stream, if necessary
			}

			return new StorageStreamWrapper(streams);
		}

		/// <summary>
		/// Gets a StorageStreamWrapper for writing to a file stream based on the name provided
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>
		/// A StorageStreamWrapper instance
		/// </returns>
		public StorageStreamWrapper GetWriteStream(string name)
		{
			var qualifiedName = GetQualifiedName(name);
			// Writes go to "<name>.temp". A leftover temp file from an interrupted write is
			// removed before a new one is created.
			var temporaryName = StringUtilities.Format("{0}.temp", qualifiedName);
			if (File.Exists(temporaryName))
			{
				File.Delete(temporaryName);
			}

			var streams = new Stack<Stream>();
			streams.Push(File.Create(temporaryName));

			// The real file changes only when the wrapper runs this callback. Leave sits in
			// finally so a failed swap still exits the critical operation.
			var callback = new Action(() =>
			{
				domain.EnterCriticalOperation();
				try
				{
					SwapTempFile(temporaryName, qualifiedName);
				}
				finally
				{
					domain.LeaveCriticalOperation();
				}
			});

			return new StorageStreamWrapper(streams, callback);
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
			return File.Exists(GetQualifiedName(name));
		}

		/// <summary>
		/// Deletes a stream
		/// </summary>
		/// <param name="name">The name.</param>
		public void DeleteStream(string name)
		{
			var qualifiedName = GetQualifiedName(name);
			if (File.Exists(qualifiedName))
			{
				File.Delete(qualifiedName);
			}
		}

		/// <summary>
		/// Creates a container
		/// </summary>
		/// <param name="name">The name.</param>
		public void CreateFolder(string name)
		{
			Directory.CreateDirectory(GetQualifiedName(name));
		}

		/// <summary>
		/// Deletes a container
		/// </summary>
		/// <param name="name">The name.</param>
		public void DeleteFolder(string name)
		{
			var qualifiedName = GetQualifiedName(name);
			try
			{
				// A folder that is already gone is not treated as an error.
				Directory.Delete(qualifiedName, true);
			}
			catch (DirectoryNotFoundException)
			{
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
			// Creating the folder first makes a new name return an empty array rather than
			// throwing DirectoryNotFoundException. Results are relative, e.g. name "Cache" and
			// file a.xml give "Cache\a.xml".
			CreateFolder(name);

			return Directory
				.GetFiles(GetQualifiedName(name))
				.Select(file => Path.Combine(name, Path.GetFileName(file)))
				.ToArray();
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
			// Removes every stream of this configuration only, not the whole Settings root.
			if (Directory.Exists(StorageLocation))
			{
				Directory.Delete(StorageLocation, true);
			}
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

		#region Custom dispose logic
		/// <summary>
		/// Dispose the storage provider.
		/// </summary>
		/// <param name="disposing">A boolean indicating if this method was called from the dispose or the finalize method.</param>
		protected virtual void Dispose(bool disposing)
		{
			// The lock manager is disposed only on an explicit Dispose. The finalizer path touches
			// no other managed objects.
			if (!disposed)
			{
				if (disposing)
				{
					storageLockManager.Dispose();
				}
			}

			disposed = true;
		}
		#endregion

		/// <summary>
		/// Gets the name qualified with the target configuration name.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns>The qualified name.</returns>
		private string GetQualifiedName(string name)
		{
			return Path.Combine(StorageLocation, name);
		}

		/// <summary>
		/// Validates the storage format.
		/// </summary>
		private void ValidateStorageFormat()
		{
			// A mismatch wipes this configuration's storage, then records the new format. A
			// missing value reads as 0, which equals storageFormat, so a first run does not reset.
			// The FileStorageFormat value is kept apart from the isolated provider's
			// StorageFormat.
			int cachedStorageFormat;
			string keyName = CommonUtilities.GetOfficeRegistryKeyName("Machine");

			using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadSubTree))
			{
				object value = key.GetValue("FileStorageFormat");
				cachedStorageFormat = value == null ? 0 : (int)value;
			}
			if (cachedStorageFormat != storageFormat)
			{
				Reset();

				using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
				{
					key.SetValue("FileStorageFormat", storageFormat);
				}
			}
		}

		/// <summary>
		/// Swaps the temp file.
		/// </summary>
		/// <param name="temporaryName">Temporary name of the file.</param>
		/// <param name="qualifiedName">The qualified name.</param>
		private void SwapTempFile(string temporaryName, string qualifiedName)
		{
			// The target is deleted first because File.Move fails when the destination exists. If
			// the delete fails, it is wrapped in ApplicationException and the temp file is left in
			// place.
			if (File.Exists(qualifiedName))
			{
				try
				{
					File.Delete(qualifiedName);
				}
				catch (System.Exception e)
				{
					throw new System.ApplicationException(StringUtilities.Format("Unable to swap file {0}", qualifiedName), e);
				}
			}

			// increase the delay each attempt
			int currentDelay = 50;
			// remain true while we want to try again
			bool retry = false;
			// move attempts
			int attempts = 0;
			// the exception to wrap if needed
			Exception moveException = null;

			// Up to 3 move attempts on IOException, sleeping 50 ms and then 100 ms between them,
			// 150 ms in all. Other exception types propagate at once.
			do
			{
				try
				{
					File.Move(temporaryName, qualifiedName);
					retry = false;
				}
				catch (IOException err)
				{
					moveException = err;
					retry = ++attempts < 3;
					if (retry)
					{
						// give the system a chance to release the copy lock
						System.Threading.Thread.Sleep(currentDelay);
						currentDelay = currentDelay * 2;
					}
				}
			}
			while (retry);

			// attempts reaches 3 only when all three moves failed.
			if (attempts >= 3)
			{
				throw new ApplicationException("Max move attempts exceeded", moveException);
			}
		}
	}
}
