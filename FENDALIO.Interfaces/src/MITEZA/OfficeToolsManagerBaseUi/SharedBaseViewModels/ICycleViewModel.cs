/*
 * Exposes a read-only name for a cycle view model.
 */
namespace MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels
{
    public interface ICycleViewModel
    {
        string Name { get; }
    }
}
