using System.Windows.Controls;

namespace MITEZA.ScenariosUi.CreateScenario
{
   /// <summary>
   /// Interaction logic for CreateScenarioView.xaml
   /// </summary>
   public partial class CreateScenarioView : UserControl
   {
      /// <summary>
      /// Code-behind only loads the XAML; all state and commands live in the view model.
      /// </summary>
      public CreateScenarioView()
      {
         InitializeComponent();
      }
   }
}
