/*
 * Defines an automation action whose main task shows a message box with the current currency
 * setting.
 */
using System.Windows.Forms;
using FENDALIO.Settings;

namespace FENDALIO.Automation
{
    public class DisplayMessageAA : AutomationAction
    {
        public DisplayMessageAA() : base("DisplayMessageBox", "ALL")
        {
        }

        protected override void AutomationTask()
        {
            // Runs inside Execute, between the pre- and post-automation steps.
            MessageBox.Show("Current currency: "+CoreSettings.Instance.Currency);
        }
    }
}
