/*
 * Shows a fixed-size, topmost notification dialog titled with a localized customization string,
 * and gives it a view model whose close command shuts the dialog.
 */
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using System.Windows;

namespace MITEZA.EmpowerUi.Customization
{
    /// <summary>
    /// Interaction logic for CustomizationNotificationView.xaml
    /// </summary>
    public partial class CustomizationNotificationView : BaseOfficeWPFHost
    {
        private static readonly double _height = 166;
        private static readonly double _width = 470;

        public CustomizationNotificationView() : base(ResourceStrings.Empower_CustomizationTitle)
        {
            this.InitializeComponent();
            this.FormSize = new Size(_width, _height);
            this.ShowOnTop = true;
        }

        public static void ShowView()
        {
            // The using block disposes the host after ShowOfficeDialog returns, and DataContext is
            // set first so the dialog opens with its bindings in place.
            using (var view = new CustomizationNotificationView())
            {
                view.DataContext = new CustomizationNotificationViewModel();
                view.ShowOfficeDialog();
            }
        }
    }
}
