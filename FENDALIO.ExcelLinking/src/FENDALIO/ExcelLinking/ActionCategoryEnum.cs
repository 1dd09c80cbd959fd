namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Usage tracking category of the Excel linking actions; the name is what is tracked.
    /// </summary>
    public enum ActionCategoryEnum
    {
        LINKING
    }
}
