/*
 * Modifier key combinations numbered 1 to 5; no member has the value 0, the default.
 */
namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    public enum KeyPrefix
    {
        CtrlAlt = 1,
        CtrlShft = 2,
        CtrlAltShft = 3,
        Ctrl = 4,
        AltShft = 5
    }
}
