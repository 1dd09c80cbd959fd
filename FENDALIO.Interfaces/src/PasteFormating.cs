/*
 * Five distinct paste modes with implicit values 0 to 4 and no aliases.
 */
namespace FENDALIO.Interfaces
{
    public enum PasteFormating
    {
		PasteValueAndNumber,
		PasteValuesAndColumnWidth,
		PasteFormulasAndColumnWidth,
		ColumnWidthsAndValues,
		PasteValueAndColumnWidth
    }
}
