/*
 * Code-behind for the sizing control, whose check box click handler resets a null IsChecked to
 * false, so a click never leaves the box in the indeterminate state.
 */
using System.Windows;
using System.Windows.Controls;

namespace MITEZA.PowerPointLayoutUi.Sizing
{
	public partial class SizingView : UserControl
	{
		public SizingView()
		{
			InitializeComponent();
		}

		private void LockAspectRatioCheckBox_Click(object sender, RoutedEventArgs e)
		{
			PreventUserFromTriggeringIndeterminateState(e.Source);
		}

		private void PreventUserFromTriggeringIndeterminateState(object source)
		{
			CheckBox checkbox = source as CheckBox;

			if(checkbox != null)
			{
				if(checkbox.IsChecked == null)
				{
					checkbox.IsChecked = false;
				}
			}
		}
	}
}
