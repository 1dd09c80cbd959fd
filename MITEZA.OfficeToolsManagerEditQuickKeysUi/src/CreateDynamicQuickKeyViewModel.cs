/*
 * Sets up the quick-key editor to create a key for a custom cycle. It wraps the cycle's model in a
 * new QuickKeyViewModel for the base editor, and switches the editor into cycle creation mode,
 * which selects the creation footer buttons instead of the standard ones.
 */
using MITEZA.OfficeToolsManagerBaseUi.SharedViewModels;
using MITEZA.PubSub;
using FENDALIO.Interfaces;
using MITEZA.OfficeToolsManagerBaseUi.SharedBaseViewModels;

namespace MITEZA.OfficeToolsManagerEditQuickKeysUi
{
   public class CreateDynamicQuickKeyViewModel : EditQuickKeyViewModel
   {
       private CustomCycleViewModel _cycleVM;

      public CreateDynamicQuickKeyViewModel(CustomCycleViewModel cycle,
                                            IOfficeToolsManagerAdapter adapter,
                                            PubSubManager navigator,
                                            CloseDelegate onClose) :
      base(new QuickKeyViewModel(cycle.Model), adapter, navigator, onClose)
      {
         _cycleVM = cycle;
      }

      public override bool IsCycleCreationMode
      {
         get
         {
            return true;
         }
      }
   }
}
