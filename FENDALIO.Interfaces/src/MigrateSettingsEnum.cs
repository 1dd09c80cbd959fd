/*
 * Three values, False 0, True 1 and Later 2. The last three names alias them.
 */
namespace FENDALIO.Interfaces
{
    public enum MigrateSettingsEnum
    {
        False,
        True,
        Later,
        DeclineSettingsMigration = False,
        AcceptSettingsMigration = True,
        RemindmeInTheFuture = Later
    }
}
