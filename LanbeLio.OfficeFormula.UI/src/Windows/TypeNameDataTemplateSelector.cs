/*
 * Picks a DataTemplate by looking up a resource keyed by the item's short type name.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanbeLio.OfficeFormula.UI.Windows
{
	public class TypeNameDataTemplateSelector : System.Windows.Controls.DataTemplateSelector
	{
		public TypeNameDataTemplateSelector()
		{

		}

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			FrameworkElement element = container as FrameworkElement;

			if (element != null && item != null)
			{
				Type type = item.GetType();
				// Type.Name omits the namespace. FindResource throws if no resource has that key,
				// and a resource that is not a template gives null.
				return element.FindResource(type.Name) as DataTemplate;
			}

			return null;
		}
	}
}
