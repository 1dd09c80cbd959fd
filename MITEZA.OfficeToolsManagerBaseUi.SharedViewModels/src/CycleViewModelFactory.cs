/*
 * Picks the cycle view model type for a format cycle model by the model's runtime type.
 */
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;

namespace MITEZA.OfficeToolsManagerBaseUi.SharedViewModels
{
    public static class CycleViewModelFactory
    {
        public static ICycleViewModel CreateFromModel(IFormatCycle model, IStylesAndCyclesAdapter adapter)
        {
            ICycleViewModel result = null;
            CustomFormatCycle customCycle = model as CustomFormatCycle;
            FormatCycle cycle = model as FormatCycle;

            // The custom check comes first, so it wins for a model of both types. Any other model,
            // or null, yields null.
            if (customCycle != null)
            {
                result = new CustomCycleViewModel(customCycle, adapter);
            }
            else if (cycle != null)
            {
                result = new MiCycleViewModel(cycle, adapter);
            }
           
            return result;
        }
    }
}
