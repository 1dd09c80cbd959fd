/*
 * Declares three wrap options, numbered 0 to 2 in declaration order.
 */
namespace MITEZA.OfficeToolsManagerQKSettingsUi.Excel.WrapIf
{
    public enum WrapIfEnum
    {
        WrapIsZero,
        WrapIfIsError,
        WrapIfError
    }
}
