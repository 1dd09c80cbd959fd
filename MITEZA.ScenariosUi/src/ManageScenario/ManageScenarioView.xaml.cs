/*
 * Code-behind for the scenario list. A mouse click inside an item's expander selects that list
 * item, and losing focus recolours the list's selection brush.
 */
using MITEZA.ScenariosUi;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MITEZA.ScenariosUi.ManageScenario
{
    public partial class ManageScenarioView : UserControl
    {
        public ManageScenarioView()
        {
            InitializeComponent();
        }

        #region Methods

        private void Expander_Click(object sender, MouseButtonEventArgs e)
        {
            DependencyObject ucParent = (DependencyObject)sender;

            // Walks up the visual tree from the clicked element to the ListBoxItem that contains
            // it. If no ListBoxItem is found, the loop ends at null and the handler returns
            // without changing the selection.
            while (ucParent != null && !(ucParent is ListBoxItem))
            {
                ucParent = VisualTreeHelper.GetParent(ucParent);
            }

            if (ucParent == null)
            {
                return;
            }

            int clickedIndex = this.scenarios.ItemContainerGenerator.IndexFromContainer(ucParent);
            // Assigns only when the index differs, so clicking the item that is already selected
            // raises no extra selection change.
            if (this.scenarios.SelectedIndex != clickedIndex)
            {
                this.scenarios.SelectedIndex = clickedIndex;
            }
        }

        /// <summary>
        /// Changes the Color of the SelectionColorKey brush in the list's resources to dark gray.
        /// The cast throws if that resource is not a SolidColorBrush.
        /// </summary>
        private void ListBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ((SolidColorBrush)scenarios.Resources["SelectionColorKey"]).Color = Colors.DarkGray;
        }
        #endregion
    }
}
