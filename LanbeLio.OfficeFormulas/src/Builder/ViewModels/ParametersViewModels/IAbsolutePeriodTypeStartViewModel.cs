namespace LanbeLio.OfficeFormulas.Builder.ViewModels.ParametersViewModels
{
    /// <summary>
    /// The start period of an absolute period range; its own type, so a selection migrates only
    /// between start periods.
    /// </summary>
    public interface IAbsolutePeriodTypeStartViewModel : IAbsolutePeriodTypeViewModel
    {
    }
}
