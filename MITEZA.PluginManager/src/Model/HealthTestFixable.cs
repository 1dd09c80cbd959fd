/*
 * Values by which a health test states whether its failure can be fixed.
 */
namespace MITEZA.PluginManager.Model
{
    public enum HealthTestFixable
    {
        NOT_FIXABLE = 0,
        FIXABLE_BY_ADMIN = 1,
        FIXABLE = 2,
        DFIFAILED = 3
    }
}
