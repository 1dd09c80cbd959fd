using System.Windows.Controls;
using System.Windows;

namespace MITEZA.OfficeUi
{
    public class ComboBoxItemTemplateSelector : DataTemplateSelector
    {
        #region Properties

        /// <summary>
        /// Expected to be display for combobox selected item
        /// </summary>
        public DataTemplate SelectedItemTemplate { get; set; }

        /// <summary>
        /// Expected to be display for combobox items
        /// </summary>
        public DataTemplate ItemTemplate { get; set; }
        #endregion Properties

        #region Overrides
        /// <summary>
        /// Implementation of DataTemplateSelector override which will delegate
        /// a selection of Template based upon whether the display property (or item)
        /// is found within the ComboBoxItem tree.
        /// </summary>
        /// <param name="item">Super type to display property from combobox item list.</param>
        /// <param name="container">Container within which Template will apply.</param>
        /// <returns>
        /// One of two data templates; either the SelectedItemTemplate or the ItemTemplate.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items in the drop-down are inside a ComboBoxItem. The selection box content is not,
            // so it gets SelectedItemTemplate.
            if (UIHelper.GetVisualAncestor<ComboBoxItem>(container) == null)
            {
                return SelectedItemTemplate;
            }
            return ItemTemplate;
        }
        #endregion Overrides
    }
}
