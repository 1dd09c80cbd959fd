/*
 * Sends a keystroke string to the active application through Windows Forms SendKeys after clearing
 * the thread's keyboard state. Failures are logged, not thrown.
 */
using System;
using FENDALIO.ExcelWrappers;
using MITEZA.Localization;
using FENDALIO.Linking;
using FENDALIO.Settings;
using FENDALIO.Automation;
using FENDALIO.Logging;
using FENDALIO.Utilities;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using MITEZA.ExcelAutomation;

namespace MITEZA.ExcelAutomation
{

    public class ExcelFunctionalitySendKeys
    {
        Application _app;
        private string keyStroke;

        public ExcelFunctionalitySendKeys(ExcelAutomationContext context, string keyStroke)
        {
            _app = context.ExcelApplication;
            this.keyStroke = keyStroke;
        }
        public void Execute()
        {
            Logger.Default.Info("Implementing KeyStroke using SendKeys : " + keyStroke);

            try
            {
                // A zeroed 256-entry state marks every key as up, so no key is treated as pressed
                // while the string is sent.
                User32.SetKeyboardState(new byte[256]);
                // SendWait blocks until the sent keystrokes have been processed.
                System.Windows.Forms.SendKeys.SendWait(keyStroke);
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Failed to execute KeyStroke using SendKeys : " + keyStroke + ex.Message);
            }
        }
    }
}
