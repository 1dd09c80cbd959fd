/*
 * Hosts the set scale dialog at a fixed 255 by 225 size and binds it to a SetScaleViewModel built
 * from the injected adapter factory. Disposing the host disposes that view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FENDALIO.Interfaces;
using MITEZA.OfficeUi.Core;

namespace MITEZA.PowerPointLayoutUi.Sizing.SetScale
{
	/// <summary>
	/// View for the set scale dialog
	/// </summary>
	public partial class SetScaleView : BaseOfficeWPFHost
	{
		private double _formWidth = 255;
		private double _formHeight = 225;

		/// <summary>
		/// Initialize a new instance of the <seealso cref="SetScaleView"/>
		/// </summary>
		public SetScaleView(IAdapterFactory<IPresentationToolsAdapter> adapterFactory)
		{
			InitializeComponent();

			this.FormSize = new Size(_formWidth, _formHeight);
			this.DataContext = new SetScaleViewModel(adapterFactory);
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
				// A click that cycles a three-state box to null is set back to unchecked, so the
				// box only moves between checked and unchecked.
				if(checkbox.IsChecked == null)
				{
					checkbox.IsChecked = false;
				}
			}
		}

		public override void Dispose()
		{
			// The DataContext is disposed only if it implements IDisposable.
			IDisposable disposable = this.DataContext as IDisposable;

			if(disposable != null)
			{
				disposable.Dispose();
				disposable = null;
			}
		}
	}
}
