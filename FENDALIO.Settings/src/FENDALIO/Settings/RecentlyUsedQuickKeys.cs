/*
 * Pairs a command id with an Office application type string.
 */
namespace FENDALIO.Settings
{
    public class RecentlyUsedQuickKeys
    {
        public int CommandId { get; set; }
        public string OfficeApplicationType { get; set; }
    }
}
