/*
 * Explicit values 0 to 4 keep each option's number fixed if members are reordered.
 */
namespace FENDALIO.Interfaces
{
	public enum LegacyMigrationOption
	{
		MigrationWithPrompt = 0,
		MigrationWithoutPrompt = 1,
		NoMigration = 2,
		Accept = 3,
		Always = 4
	}
}
