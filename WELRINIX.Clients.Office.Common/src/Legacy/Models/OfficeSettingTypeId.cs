/*
 * Setting value kinds, numbered 0 to 7 by declaration order, Integer being the default.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum OfficeSettingTypeId
    {
        Integer,
        String,
        Boolean,
        ListOfString,
        Color,
        XML,
        DateTime,
        FilePathSetting
    }
}
