/*
 * Cycle view model for FormatCycle models with no behavior beyond the shared base; the factory
 * builds it for non-custom cycles.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public class MiCycleViewModel : CycleViewModelBase<FormatCycle>
    {
        public MiCycleViewModel(FormatCycle model, IStylesAndCyclesAdapter adapter) : base(model, adapter)
        {
        }
    }
}
