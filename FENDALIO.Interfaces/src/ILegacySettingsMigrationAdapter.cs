namespace FENDALIO.Interfaces
{
	//note: it is uncessary to add the ServiceContract attribute to an interface for a class to implement it
	public interface ILegacySettingsMigrationAdapter
	{
		/// <summary>
		/// The enum allows the user to accept, refuse or defer migration with Later.
		/// </summary>
		void MigrateLegacySettings(MigrateSettingsEnum acceptSettingsMigration);

		/// <summary>
		/// Takes the quick keys that could not be migrated as a JSON string.
		/// </summary>
		void ExportUnsupportedQuickKeys(string unsupportedQuickKeysJson);
	}
}
