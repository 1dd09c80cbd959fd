namespace LanbeLio.OfficeFormulas.Builder.ViewModels
{
    /// <summary>
    /// One row of the advanced section: up to two parameter views side by side.
    /// </summary>
    public class AdvancedSectionListItem<T>
    {
        public T Column1 { get; set; }

        public T Column2 { get; set; }
    }
}
