/*
 * Provides eight horizontal alignment names as const strings. Consumers embed these values at
 * build time, so a changed value reaches them only after they are rebuilt.
 */
namespace FENDALIO.Interfaces
{
    public static class HorizontalAlignmentStyle
    {
        public const string CenterAcrossSelection = "CenterAcrossSelection";
        public const string Center = "Center";
        public const string AlignLeft = "AlignLeft";
        public const string AlignRight = "AlignRight";
        public const string Fill = "Fill";
        public const string Justify = "Justify";
        public const string Distributed = "Distributed";
        public const string General = "General";
    }
}
