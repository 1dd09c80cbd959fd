/*
 * Gives the notification dialog a close command that takes the hosting window as its command
 * parameter and closes it.
 */
using MITEZA.OfficeUi.Commands;
using MITEZA.OfficeUi.Core;
using System.Windows.Input;

namespace MITEZA.EmpowerUi.Customization
{
    public class CustomizationNotificationViewModel
    {
        public CustomizationNotificationViewModel()
        {
            this.CloseCommand = new RelayCommand<BaseOfficeWPFHost>((o) => this.CloseWindow(o));
        }

        public ICommand CloseCommand { get; private set; }

        private void CloseWindow(BaseOfficeWPFHost window)
        {
            // A null parameter makes the command do nothing instead of throwing.
            if (window != null)
                window.Close();
        }
    }
}
