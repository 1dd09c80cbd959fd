namespace MITEZA.ExcelFormatting
{
    /// <summary>
    /// The kind of value a number format section displays.
    /// </summary>
    public enum NumberType
    {
        NUMBER_TYPE,
        PERCENTAGE_TYPE,
        DATE_TIME_TYPE,
        TIME_TYPE,
        TEXT_TYPE
    }
}
