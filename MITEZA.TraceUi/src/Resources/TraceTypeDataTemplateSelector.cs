using System.Windows;
using System.Windows.Controls;

namespace MITEZA.TraceUi.Resources
{
    /// <summary>
    /// Selects a TraceTemplate based on which subclass of TraceViewModelBase has been set to the
    /// content control's DataContext.
    /// </summary>
    class TraceTypeDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement elem = container as FrameworkElement;

            // Any trace view model other than the precedents one gets the dependents template;
            // anything else gets no template.
            if ((elem != null) && (item != null) && (item is TraceViewModelBase))
            {
                if (item is TracePrecedentsViewModel)
                {
                    return elem.FindResource("PrecedentsTemplate") as DataTemplate;
                }
                else
                {
                    return elem.FindResource("DependentsTemplate") as DataTemplate;
                }
            }

            return null;
        }
    }
}
