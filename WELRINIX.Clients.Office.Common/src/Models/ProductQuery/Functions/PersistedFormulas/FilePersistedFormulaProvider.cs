/*
 * Loads a saved user-defined formula from a JSON file on disk. The folder is taken from the office
 * settings folder entry "queryDirectory", then from the legacy settings provider, and last from a
 * fixed path under the user's documents folder. The formula file is named after the formula and
 * carries a fixed extension. Any exception is passed to HandleException and the caller gets null.
 */
using System;
using System.IO;

using Microsoft.Practices.Unity;

using WELRINIX.Clients.Office.Common.LegacyStorage;
using WELRINIX.Services.Common.Client.DataContract;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedFormulas {
	public class FilePersistedFormulaProvider : IPersistedFormulaProvider {
		private readonly ISettingsProvider provider = new SettingsProvider();

		private const string OfficeFormulaFileExtension = "snlfrm";

		/// <summary>
		/// Set by the Unity container under the registration name settings\office when it builds
		/// this object.
		/// </summary>
		[Dependency("settings\\office")]
		public WELRINIX.Clients.Office.Common.Storage.Folder.StorageFolder OfficeSettingsFolder { get; set; }

		/// <summary>
		/// Resolved again on every read, so a changed setting takes effect on the next load. An
		/// empty value at any stage falls through to the next source.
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

		public UserDefinedFormulaData LoadFormula(string formulaName) {
			try {
				var savedQueryPath = this.SavedQueryPath;
				if (string.IsNullOrEmpty(savedQueryPath)) {
					return null;
				}

				// For a formula named "Growth" this gives "<folder>\Growth.snlfrm".
				var formulaFilePath = Path.Combine(savedQueryPath, string.Format("{0}.{1}", formulaName, OfficeFormulaFileExtension));

				if (File.Exists(formulaFilePath)) {
					using (var streamReader = File.OpenText(formulaFilePath)) {
						var queryJson = streamReader.ReadToEnd();
						var result = JsonUtilities.ParseJson<UserDefinedFormulaData>(queryJson);
						// The name asked for replaces any name stored in the file.
						result.Name = formulaName;
						return result;
					}
				}
			} catch (Exception exception) {
				exception.HandleException(false, true);
			}

			// Reached when the file does not exist or when loading threw.
			return null;
		}
	}
}
