/*
 * Five vertical alignment names as string constants, each value matching its identifier exactly.
 */
namespace FENDALIO.Interfaces
{
    public static class VerticalAlignmentStyle
    {
        public const string Top = "Top";
        public const string Center = "Center";
        public const string Bottom = "Bottom";
        public const string Justify = "Justify";
        public const string Distributed = "Distributed";
    }
}
