/*
 * Keeps named data streams for one configuration in a per-user, per-assembly isolated store, which
 * roams unless the registry says otherwise. Each thread lazily opens its own store handle. Every
 * name is placed under a folder named after the configuration. Writes go to a ".temp" file, which
 * the wrapper's completion callback moves over the real file, with retries, inside a domain
 * critical operation. On construction, a format number kept in the registry is compared with the
 * class constant, and the whole store is wiped when they differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using Microsoft.Win32;
using WELRINIX.Clients.Office.Common.Utilities;

namespace WELRINIX.Clients.Office.Common.Storage
{
	/// <summary>
	/// Storage provider based on isolated storage
	/// </summary>
	[IsolatedStorageFilePermission(SecurityAction.Demand, UsageAllowed = IsolatedStorageContainment.AssemblyIsolationByUser)]
	public class IsolatedStorageProvider : IStorageProvider
	{
		#region Fields
		/// <summary>
		/// When the registry "StorageFormat" value differs from 10, the store is reset and 10 is
		/// written back. A missing value reads as 0, so the first run always resets.
		/// </summary>
		private const int storageFormat = 10;
		private bool disposed;
		/// <summary>
		/// Reads the store's root directory through a non-public field. If the field is absent this
		/// is null, and StorageLocation then returns null.
		/// </summary>
		private static FieldInfo rootFieldInfo = typeof(IsolatedStorageFile).GetField("m_RootDir", BindingFlags.Instance | BindingFlags.NonPublic);

		private readonly string configurationName;
		private readonly CommonDomain domain;
		private readonly StorageLockManager storageLockManager;
		/// <summary>
		/// Each thread builds its own store on its first access to Value, using the factory set in
		/// the constructor.
		/// </summary>
		private ThreadLocal<IsolatedStorageFile> file;
		#endregion

		#region Construction
		/// <summary>
		/// Initializes a new instance of the <see cref="IsolatedStorageProvider"/> class.
		/// </summary>
		/// <param name="configurationName">Name of the configuration.</param>
		/// <param name="domain">The domain.</param>
		public IsolatedStorageProvider(string configurationName, CommonDomain domain)
		{
			this.configurationName = configurationName;
			this.domain = domain;

			file = new ThreadLocal<IsolatedStorageFile>(() =>
			{
				// Only the Roaming bit can come from the registry. With no "StorageScope" value
				// the scope is User|Assembly|Roaming.
				int scope = (int)(IsolatedStorageScope.User | IsolatedStorageScope.Assembly) | (int)GetScope();

				if ((scope & (int)IsolatedStorageScope.Roaming) == (int)IsolatedStorageScope.Roaming)
				{
					// The Assert covers only the GetStore call made in this frame, and is made
					// only when a roaming store is requested.
					new IsolatedStorageFilePermission(PermissionState.Unrestricted) { UsageAllowed = IsolatedStorageContainment.AssemblyIsolationByRoamingUser }.Assert();
				}

				return IsolatedStorageFile.GetStore((IsolatedStorageScope)scope, null, null);
			});

			storageLockManager = new StorageLockManager(enableLockTypeLogging: true);

			// This must run last, because Reset uses file.Value.
			ValidateStorageFormat();
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="IsolatedStorageProvider"/> class.
		/// </summary>
		~IsolatedStorageProvider()
		{
			Dispose(false);
		}
		#endregion

		#region Isolated storage format
		private void ValidateStorageFormat()
		{
			int cachedStorageFormat;
			string keyName = CommonUtilities.GetOfficeRegistryKeyName("Machine");

			using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadSubTree))
			{
				object value = key.GetValue("StorageFormat");
				cachedStorageFormat = value == null ? 0 : (int)value;
			}

			if (cachedStorageFormat != storageFormat)
			{
				Reset();

				using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
				{
					key.SetValue("StorageFormat", storageFormat);
				}
			}
		}

		private IsolatedStorageScope GetScope()
		{
			string keyName = CommonUtilities.GetOfficeRegistryKeyName("Machine");
			IsolatedStorageScope scope;

			using (RegistryKey key = CommonUtilities.OpenOrCreateSubKey(Registry.CurrentUser, keyName, RegistryKeyPermissionCheck.ReadSubTree))
			{
				object value = key.GetValue("StorageScope");
				// A missing value defaults to Roaming. Any other stored bits are masked off on
				// return. For example, a stored 9 (User|Roaming) gives Roaming, and a stored 1
				// (User) gives None, which means a non-roaming store.
				scope = value == null ? IsolatedStorageScope.Roaming : (IsolatedStorageScope)value;
			}

			return scope & IsolatedStorageScope.Roaming;
		}
		#endregion

		#region Implementation of IStorageProvider

		private string GetQualifiedName(string name)
		{
			// Paths are relative to the store. For example, "Cache\a.xml" becomes
			// "<configurationName>\Cache\a.xml".
			return Path.Combine(configurationName, name);
		}
		
		public string StorageLocation
		{
			get
			{
				if (rootFieldInfo != null)
				{
					// Reading file.Value here creates this thread's store if it does not exist
					// yet.
					return Path.Combine(
						rootFieldInfo.GetValue(file.Value).ToString(),
						configurationName
						);
				}

				return null;
			}
		}

		public StorageStreamWrapper GetReadStream(string name)
		{
			var fileObject = file.Value;
			string qualifiedName = GetQualifiedName(name);

			Stack<Stream> streams = new Stack<Stream>();

			if (fileObject.FileExists(qualifiedName))
			{
				// A missing file leaves the stack empty, so callers get a wrapper with no stream
				// instead of an exception.
				streams.Push(fileObject.OpenFile(qualifiedName, FileMode.Open, FileAccess.Read, FileShare.Read));
			}

			return new StorageStreamWrapper(streams);
		}

		public StorageStreamWrapper GetWriteStream(string name)
		{
			var fileObject = file.Value;
			string qualifiedName = GetQualifiedName(name);

			// Any stale temp file is deleted first, because CreateNew throws if the file already
			// exists.
			var temporaryName = StringUtilities.Format("{0}.temp", qualifiedName);
			if (fileObject.FileExists(temporaryName))
			{
				fileObject.DeleteFile(temporaryName);
			}

			var streams = new Stack<Stream>();
			streams.Push(fileObject.OpenFile(temporaryName, FileMode.CreateNew, FileAccess.Write, FileShare.None));

			// The closure captures this thread's fileObject, so the swap uses the same store even
			// if the callback runs on another thread.
			var callback = new Action(() => {
				domain.EnterCriticalOperation();
				try
				{
					SwapTempFile(fileObject, temporaryName, qualifiedName);
				}
				finally
				{
					domain.LeaveCriticalOperation();
				}
			});

			return new StorageStreamWrapper(streams, callback);
		}

		public void DeleteStream(string name)
		{
			string qualifiedName = GetQualifiedName(name);
			var fileObject = file.Value;
			if (fileObject.FileExists(qualifiedName))
			{
				fileObject.DeleteFile(qualifiedName);
			}
		}

		public bool StreamExists(string name)
		{
			string qualifiedName = GetQualifiedName(name);
			return file.Value.FileExists(qualifiedName);
		}

		public void CreateFolder(string name)
		{
			string qualifiedName = GetQualifiedName(name);
			file.Value.CreateDirectory(qualifiedName);
		}

		public void DeleteFolder(string name)
		{
			var qualifiedName = GetQualifiedName(name);
			StorageUtilities.DeleteFolder(file.Value, qualifiedName);
		}

		public string[] GetFolderItems(string name)
		{
			CreateFolder(name);

			// GetFileNames returns bare file names. They are re-prefixed with the caller's name,
			// not the configuration folder, so the results can be passed straight back to the
			// other methods.
			var top = Path.Combine(GetQualifiedName(name), "*");
			return file.Value
				.GetFileNames(top)
				.Select(file => Path.Combine(name, file))
				.ToArray();
		}

		public IDisposable Lock(string name)
		{
			return storageLockManager.Lock(name);
		}

		public void Reset()
		{
			// Unlike the other methods, this path is not prefixed with configurationName.
			StorageUtilities.DeleteFolder(file.Value, string.Empty);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					file.Dispose();
					storageLockManager.Dispose();
				}
			}

			disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		private void SwapTempFile(IsolatedStorageFile file, string temporaryName, string qualifiedName)
		{
			// A failure to delete the target is wrapped with its path and is not retried.
			if (file.FileExists(qualifiedName))
			{
				try
				{
					file.DeleteFile(qualifiedName);
				}
				catch (System.Exception e)
				{
					throw new System.ApplicationException(StringUtilities.Format("Unable to swap isolated storage file {0}", qualifiedName), e);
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

			// Only IsolatedStorageException triggers a retry, and anything else propagates. Trace
			// of three failures: sleep 50 ms, sleep 100 ms, then the third failure sets attempts
			// to 3 and ends the loop without sleeping.
			do
			{
				try
				{
					file.MoveFile(temporaryName, qualifiedName);
					retry = false;
				}
				catch (IsolatedStorageException err)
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

			// attempts reaches 3 only when all three moves failed. The last exception becomes the
			// inner exception.
			if (attempts >= 3)
			{
				throw new ApplicationException("Max move attempts exceeded", moveException);
			}
		}

		#endregion
	}
}
