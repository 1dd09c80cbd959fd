/*
 * Enumerates library views by explicit numeric value; the last four names are aliases that share
 * earlier values, and no member uses 9.
 */
namespace FENDALIO.Interfaces.Empower
{
    public enum LibraryView
    {
        Favorites = 0,
        Presentations = 1,
        NewPresentation = 2,
        Slides = 3,
        TextElement = 4,
        Charts = 5,
        Tables = 6,
        Icons = 7,
        Images = 8,
        FullLibrary = 10,
        Goto = 11,
        /// <summary>
        /// Aliases compare equal to their targets, so ToString on such a value may return either
        /// name.
        /// </summary>
        EmpowerPresentations = Presentations,
        TextElements = TextElement,
        AdvancedLibrary = FullLibrary,
        LibraryGoTo = Goto
    }
}
