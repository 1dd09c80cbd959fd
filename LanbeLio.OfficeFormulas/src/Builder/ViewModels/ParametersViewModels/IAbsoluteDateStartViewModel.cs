namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// The start date of an absolute date range; its own type, so a selection migrates only
    /// between start dates.
    /// </summary>
    public interface IAbsoluteDateStartViewModel : IDateViewModel
    {
    }
}
