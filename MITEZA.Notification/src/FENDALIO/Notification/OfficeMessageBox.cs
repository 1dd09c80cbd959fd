/*
 * Shared front end for Windows Forms message boxes that keeps them owned by the host Office
 * window. A lazily created single instance computes a title from the configured plugin type and
 * recomputes it whenever the language changes. Show overloads always use that title and append the
 * caller's caption after a dash, while ShowPure overloads pass the caption through unchanged. The
 * first two ShowPure overloads run the box through MainUiThreadInvoker, and all others call
 * MessageBox.Show on the current thread.
 */
using System;
using System.Windows.Forms;
using FENDALIO.WindowsHelper;
using FENDALIO.UIHelper;
using MITEZA.Localization;
using FENDALIO.Settings;
using FENDALIO.Utilities.Helper;
using FENDALIO.Utilities;
using Enums = FENDALIO.Utilities.Enums;

namespace FENDALIO.Notification
{
    public class OfficeMessageBox : IDisposable
    {
        private delegate DialogResult MessageBoxShowDelegate();
        /// <summary>
        /// Plugin name shown in every Show caption; it is set in the constructor and again on each
        /// language change.
        /// </summary>
        private string TITLE;

        private static Lazy<OfficeMessageBox> _instance = new Lazy<OfficeMessageBox>(() => new OfficeMessageBox());
        public static OfficeMessageBox Instance => _instance.Value;

        /// <summary>
        /// The title is computed before subscribing, so it is ready for the first call even if no
        /// language event ever fires.
        /// </summary>
        private OfficeMessageBox()
        {
            UpdateMessageBoxTitle();
            CoreSettings.Instance.LanguageChangedEvent += OnLanguageChanged;
        }

        public DialogResult ShowPure(string text, string caption)
        {
            // Invoke returns object, so the box's result is cast back to DialogResult.
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(() =>
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, caption);
            }));
        }

        public DialogResult ShowPure(string text, string caption, MessageBoxButtons buttons)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(() =>
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, caption, buttons);
            }));
        }

        public DialogResult ShowPure(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(OfficeApplicationWindow.Default, text, caption, buttons, icon);
        }

        public DialogResult Show(string text)
        {
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE);
        }

        public DialogResult Show(string text, string caption)
        {
            // Example: a caption of Save produces the title followed by " - Save".
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE + " - " + caption);
        }

        /// <summary>
        /// Call it with showInTaskBar as True to own the message box by the desktop window
        /// instead of the Office application window.
        /// </summary>
        public DialogResult Show(string text, MessageBoxButtons buttons, bool showInTaskBar = false)
        {
            // Desktop ownership is the only difference between the two branches; the buttons and
            // title are the same.
            if (showInTaskBar)
            {
                return MessageBox.Show(DesktopWindow.Default, text, TITLE, buttons);
            }
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE, buttons);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE + " - " + caption, buttons);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE, buttons, icon);
        }

        public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE + " - " + caption, buttons, icon);
        }

        public DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE, buttons, icon, defaultButton);
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            UpdateMessageBoxTitle();
        }

        private void UpdateMessageBoxTitle()
        {
            // Picks the plugin-specific name for Excel, PowerPoint or Word and the general plugin
            // name for any other type; reading the resource strings again picks up the new
            // language.
            if (RegistryOfficeSettings.Default.PluginType == Enums.OfficeApplicationId.Excel) TITLE = ResourceStrings.Excel_General_PluginName;
            else if (RegistryOfficeSettings.Default.PluginType == Enums.OfficeApplicationId.PowerPoint) TITLE = ResourceStrings.PowerPoint_General_PluginName;
            else if (RegistryOfficeSettings.Default.PluginType == Enums.OfficeApplicationId.Word) TITLE = ResourceStrings.Word_General_PluginName;
            else TITLE = ResourceStrings.General_General_PluginName;
        }

        /// <summary>
        /// Only detaches the language handler. The singleton stays reachable through Instance, but
        /// its title no longer follows language changes.
        /// </summary>
        public void Dispose()
        {
            CoreSettings.Instance.LanguageChangedEvent -= OnLanguageChanged;
        }
    }
}
