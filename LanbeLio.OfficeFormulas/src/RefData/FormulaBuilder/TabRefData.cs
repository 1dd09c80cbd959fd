using FENDALIO.IO;
using LanbeLio.Client;
using LanbeLio.Client.Permissions;
using static LanbeLio.Client.RefDataManager;
using LanbeLio.OfficeFormulas.Builder.Models;
using FENDALIO.Logging;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace LanbeLio.OfficeFormulas.RefData.FormulaBuilder
{
	/// <summary>
	/// Downloads RefData. If the data has already been downloaded to the file system, it is
	/// deserialized and returned to the Get function.
	/// </summary>
	public class TabRefData : BaseRefData<IList<Tab>>
	{
		/// <summary>
		/// Also used as the name of the shared lock; renaming it changes which lock processes
		/// contend on.
		/// </summary>
		private const string TAB_DATA_NAME = "tabs.bin";

		#region Private members
		private static string TabsDataPath
		{
			get { return Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, TAB_DATA_NAME); }
		}

		private static bool TabsDataExists
		{
			get { return File.Exists(TabsDataPath); }
		}

		private GlobalReaderWriterLock _readerWriter;
		#endregion

		#region Abstract Members
		/// <summary>
		/// Protect multiple threads from writing/reading the cached data.
		/// </summary>
		protected override GlobalReaderWriterLock ReaderWriterLock
		{
			get
			{
				if (_readerWriter == null)
				{
					// Created lazily and named after the cache file, so all readers and writers of
					// tabs.bin share one lock.
					_readerWriter = new GlobalReaderWriterLock(TAB_DATA_NAME, 1);
				}
				return _readerWriter;
			}
		}

		/// <summary>
		/// Determine whether the cached data is invalid.
		/// </summary>
		protected override bool CachedDataInvalid
		{
			get
			{
				// Unlike the metric tree cache, this one does not expire when the property
				// formulas expire.
				return !TabsDataExists
					|| CoreSettings.Instance.LegacyLanbeLioFormulasExpired
					|| OfficeItemPermissionManager.Default.CapabilitiesChanged;
			}
		}
		#endregion

		#region Base RefData Overides
		/// <summary>
		/// A forced refresh or an invalid cache downloads; otherwise the cache is read.
		/// </summary>
		protected override Task<IList<Tab>> GetRefDataImpl(bool force)
		{
			// No need to go through all operations at the async task when the cache is valid.
			// Attempt to get the cached data.
			if (!force && !CachedDataInvalid)
			{
				return Task<IList<Tab>>.Factory.StartNew(() =>
				{
					try
					{
						ReaderWriterLock.AcquireReaderLock();
						using (var fileStream = new FileStream(TabsDataPath, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
                            // Serialized as a concrete List, because the cached payload is read
                            // back as List<Tab>.
                            return Serializer.Deserialize<List<Tab>>(fileStream);
						}
					}
					catch (Exception x)
					{
						// A corrupt or unreadable file is deleted so the next call downloads
						// again; the exception is rethrown.
						Logger.Default.Error(x);
						// Delete cache file
						File.Delete(TabsDataPath);
						throw;
					}
					finally
					{
						ReaderWriterLock.ReleaseReaderLock();
					}
				});
			}

			// User needs to wait until data is synced
			// Cached data isn't valid anymore. Download new data.
			return Task<IList<Tab>>.Factory.StartNew(() =>
			{
				try
				{
					// Delete, download and write all happen under the writer lock, so readers
					// never see a partial file.
					ReaderWriterLock.AcquireWriterLock();
					// Delete the existing cache file.
					if (File.Exists(TabsDataPath))
					{
						File.Delete(TabsDataPath);
					}
					const ExcelLinkId PROD_ID_LANBELIO_OFFICE_FORMULAS = ExcelLinkId.LanbeLioOfficeFormulas;
					IList<Tab> tabList = DownloadRefData(PROD_ID_LANBELIO_OFFICE_FORMULAS, RequestType.TabList.ToString());

					// Store response to cache file
					using (var fileStream = new FileStream(TabsDataPath, FileMode.OpenOrCreate))
					{
						// The file was deleted above, so OpenOrCreate always writes into an empty
						// file.
						Serializer.Serialize(fileStream, tabList);
					}

					return tabList;
				}
				finally
				{
					ReaderWriterLock.ReleaseWriterLock();
				}
			});
		}
		#endregion

		#region RefData implementation
		protected override RefDataType RefDataType
		{
			get { return RefDataType.TabsBlob; }
		}

		public override DateTime GetRefDataModifiedDate()
		{
			if (!TabsDataExists)
			{
				// MinValue means no cached file exists yet.
				return DateTime.MinValue;
			}
			return File.GetLastWriteTimeUtc(TabsDataPath);
		}
		#endregion
    }
}
