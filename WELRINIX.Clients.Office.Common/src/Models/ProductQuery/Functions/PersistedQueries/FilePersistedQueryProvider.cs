/*
 * Finds a saved query by name in one folder and tries several file formats in a fixed order: JSON
 * screen file, JSON project file, XML file, then data-source file. The folder is resolved the same
 * way as for saved formulas, from the settings folder, then the legacy provider, then a path under
 * the user's documents folder. Each lookup only checks that the file exists and wraps the name and
 * path in a query object; no file is read here. An exception in any lookup goes to
 * HandleException, and that format then counts as not found.
 */
using System;
using System.IO;

using Microsoft.Practices.Unity;

using WELRINIX.Clients.Office.Common.LegacyStorage;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries {
	public class FilePersistedQueryProvider : IPersistedQueryProvider {
		private readonly ISettingsProvider provider = new SettingsProvider();

		private const string OfficeScreenFileExtension = "snlscn";
		private const string OfficeProjectFileExtension = "snlprj";
		private const string SNLxlXmlFileExtension = "qrx";
		private const string SNLxlDataSourceFileExtension = "qry";

		[Dependency("settings\\office")]
		public WELRINIX.Clients.Office.Common.Storage.Folder.StorageFolder OfficeSettingsFolder { get; set; }

		/// <summary>
		/// Resolved again for every lookup. An empty value falls through to the next source.
		/// </summary>
		private string SavedQueryPath {
			get {
				var result = WELRINIX.Clients.Office.Common.Storage.Folder.StorageFolderUtilities.GetStoreItemValue(this.OfficeSettingsFolder, "queryDirectory", string.Empty);
				if (string.IsNullOrEmpty(result)) {
					result = this.provider.SavedQueryDirectoryPath;
				}
				if (string.IsNullOrEmpty(result)) {
					result = Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.Personal),
						"Contoso Research\\Contoso Desk\\Queries");
				}

				return result;
			}
		}

		/// <summary>
		/// The first format that yields an object wins. If a name has both a JSON and an XML file,
		/// the JSON file is used, and null is returned only when all four lookups fail.
		/// </summary>
		public IPersistedQuery LoadQuery(object site, string queryName) {
			var result = this.GetJsonFileQuery(site, queryName) as IPersistedQuery;
			if (result == null) {
				result = this.GetXmlFileQuery(site, queryName);
				if (result == null) {
					result = this.GetDataSourceFileQuery(site, queryName);
				}
			}

			return result;
		}

		private JsonFilePersistedQuery GetJsonFileQuery(object site, string queryName) {
			try {
				var savedQueryPath = this.SavedQueryPath;
				if (string.IsNullOrEmpty(savedQueryPath)) {
					return null;
				}

				// For "Banks" the candidates are "Banks.snlscn" and then "Banks.snlprj". The
				// screen file takes precedence when both exist.
				var screenFilePath = Path.Combine(savedQueryPath, string.Format("{0}.{1}", queryName, OfficeScreenFileExtension));
				var projectFilePath = Path.Combine(savedQueryPath, string.Format("{0}.{1}", queryName, OfficeProjectFileExtension));

				if (File.Exists(screenFilePath)) {
					// Only the path is passed on, so a file removed after this check is not
					// detected here.
					return new JsonFilePersistedQuery(queryName, screenFilePath);
				} else if (File.Exists(projectFilePath)) {
					return new JsonFilePersistedQuery(queryName, projectFilePath);
				}
			} catch (Exception exception) {
				exception.HandleException(false, true);
			}

			return null;
		}

		private XmlFilePersistedQuery GetXmlFileQuery(object site, string queryName) {
			try {
				var savedQueryPath = this.SavedQueryPath;
				if (string.IsNullOrEmpty(savedQueryPath)) {
					return null;
				}

				// For "Banks" this looks for "Banks.qrx".
				var xmlFilePath = Path.Combine(savedQueryPath, string.Format("{0}.{1}", queryName, SNLxlXmlFileExtension));

				if (File.Exists(xmlFilePath)) {
					return new XmlFilePersistedQuery(queryName, xmlFilePath);
				}
			} catch (Exception exception) {
				exception.HandleException(false, true);
			}

			return null;
		}

		private DataSourceFilePersistedQuery GetDataSourceFileQuery(object site, string queryName) {
			try {
				var savedQueryPath = this.SavedQueryPath;
				if (string.IsNullOrEmpty(savedQueryPath)) {
					return null;
				}

				// For "Banks" this looks for "Banks.qry", the last format tried.
				var dataSourceFilePath = Path.Combine(savedQueryPath, string.Format("{0}.{1}", queryName, SNLxlDataSourceFileExtension));

				if (File.Exists(dataSourceFilePath)) {
					return new DataSourceFilePersistedQuery(queryName, dataSourceFilePath);
				}
			} catch (Exception exception) {
				exception.HandleException(false, true);
			}

			return null;
		}
	}
}
