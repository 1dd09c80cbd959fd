/*
 * Holds the auto-coloring options as eight ColorEntity properties and four bool flags. It has no
 * logic, validation or defaults, so every property starts at its type's default value until a
 * caller sets it.
 */
using FENDALIO.ExcelWrappers;

namespace MITEZA.StylesAndCycles
{
    public class AutoColorSettings
    {
        public ColorEntity PartialInputsColor { get; set; }

        public ColorEntity MELMEFENFunctionsColor { get; set; }

        public ColorEntity InputsColor { get; set; }

        public ColorEntity ExternalWorkbookLinksColor { get; set; }

        public ColorEntity OtherWorksheetLinksColor { get; set; }

        public ColorEntity SameWorksheetLinksColor { get; set; }

        public ColorEntity HyperlinksColor { get; set; }

        public ColorEntity FormulasColor { get; set; }

        /// <summary>
        /// The three Except flags and AutoColorCellsOnEntry are independent booleans, and nothing
        /// here links them to the color properties.
        /// </summary>
        public bool ExceptAutoColorText { get; set; }

        public bool ExceptAutoColorDates { get; set; }

        public bool ExceptAutoColorBulletsAndNumbering { get; set; }

        public bool AutoColorCellsOnEntry { get; set; }
    }
}
