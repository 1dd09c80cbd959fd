/*
 * Fixed string keys that label groups of commands, from broad views such as all, favorites and
 * recent to feature areas like formatting, linking, auditing and charting. Every value spells its
 * own member name exactly, so the member name and the stored string can be used interchangeably
 * when matching.
 */
namespace FENDALIO.Interfaces
{
    public static class CommandCategory
    {
        public const string ALL = "ALL";
        public const string FAVORITES = "FAVORITES";
        public const string NATIVE = "NATIVE";
        public const string MI_TOOL = "MI_TOOL";
        public const string UNASSIGNED = "UNASSIGNED";
        public const string NATIVE_PROTECTED = "NATIVE_PROTECTED";
        public const string PRODUCTIVITY = "PRODUCTIVITY";
        public const string NAVIGATION_VIEW = "NAVIGATION_VIEW";
        public const string CELLS = "CELLS";
        public const string FORMATTING = "FORMATTING";
        public const string AUDITING = "AUDITING";
        public const string COPY_PASTE = "COPY_PASTE";
        public const string FORMULAS = "FORMULAS";
        public const string LINKING = "LINKING";
        public const string WORKBOOK = "WORKBOOK";
        public const string LAYOUT = "LAYOUT";
        public const string DATA = "DATA";
        public const string RECENT = "RECENT";
        public const string EDIT = "EDIT";
        public const string PRESENTATION = "PRESENTATION";
        public const string CATEGORY_MASK = "CATEGORY_MASK";
        public const string SETTINGS = "SETTINGS";
        public const string CHARTING = "CHARTING";
        public const string CORE = "CORE";
        public const string PERFORMANCE = "PERFORMANCE";        
        public const string DOCUMENT = "DOCUMENT";
        public const string CIQFORMULABUILDER = "CIQFORMULABUILDER";
        public const string CIQSCREENBUILDER = "CIQSCREENBUILDER";
        /// <summary>
        /// Unlike every other entry, this is a static field rather than a const, so it is read at
        /// run time, can be reassigned by any caller, and cannot be used as a switch case label or
        /// an attribute argument.
        /// </summary>
        public static string CONTENT_LIBRARY = "CONTENT_LIBRARY";
    }
}
