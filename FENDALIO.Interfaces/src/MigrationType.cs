/*
 * Five values, Null 0 to Macro 4. Every later name aliases one of them, for example QCLCycle ==
 * Cycle == 2.
 */
namespace FENDALIO.Interfaces
{
    public enum MigrationType
    {
        Null = 0,
        QuickKey = 1,
        Cycle = 2,
        Style = 3,
        Macro = 4,
        Unknown = Null,
        QCLKeyMask = QuickKey,
        QCLCycle = Cycle,
        QCLStyle = Style,
        QCLCustomMacro = Macro
    }       
}
