/*
 * Names the sort column choices: none, or the name, key or type column.
 */
namespace MITEZA.StylesAndCyclesUi.ManageCycles
{
    internal enum SortColumn
    {
        None,
        Name,
        Key,
        Type
    }
}
