using System.Windows.Controls;

namespace MITEZA.StylesAndCyclesUi.Shared
{
	/// <summary>
	/// Interaction logic for StylePreview.xaml
	/// </summary>
	public partial class StylePreview : UserControl
	{
		/// <summary>
		/// Code-behind only; the preview content comes from the bound view model.
		/// </summary>
		public StylePreview()
		{
			InitializeComponent();
		}
	}
}
