/*
 * Shows Windows Forms message boxes owned by an Office window. A static constructor picks the
 * default title once, from the plugin type. Each call wraps MessageBox.Show in a parameterless
 * delegate, passes it to MainUiThreadInvoker.Default.Invoke and casts the returned object to
 * DialogResult. The ShowPure overloads use the caller's caption unchanged. The Show overloads use
 * the default title alone, or put it in front of the caller's caption.
 */
using System.Windows.Forms;
using FENDALIO.Localization;
using FENDALIO.UIHelper;
using FENDALIO.Utilities.Helper;
using LanbeLio.Client;
using FENDALIO.WindowsHelper;

// PLEASE DO NOT CALL System.Windows.Forms.MessageBox() directly from the plugin code.
namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    public class OfficeMessageBox
    {
        /// <summary>
        /// Set only by the static constructor, so it is filled before any Show overload reads it,
        /// and every Show overload shares it.
        /// </summary>
        private static string TITLE;

        /// <summary>
        /// Checks Excel, then PowerPoint, then Word. The first match sets the localized plugin name
        /// and returns early.
        /// </summary>
        static OfficeMessageBox()
        {
            if (RegistryOfficeSettings.Default.PluginType == FENDALIO.Utilities.Enums.OfficeApplicationId.Excel)
            {
                TITLE = LocalString.Get("Excel_General_PluginName");
                return;
            }
            if (RegistryOfficeSettings.Default.PluginType == FENDALIO.Utilities.Enums.OfficeApplicationId.PowerPoint)
            {
                TITLE = LocalString.Get("PowerPoint_General_PluginName");
                return;
            }
            if (RegistryOfficeSettings.Default.PluginType == FENDALIO.Utilities.Enums.OfficeApplicationId.Word)
            {
                TITLE = LocalString.Get("Word_General_PluginName");
                return;
            }

            // Any other plugin type falls through to the general plugin name.
            TITLE = LocalString.Get("General_General_PluginName");
        }

        /// <summary>
        /// The caption is used as given, and the default title is not added.
        /// </summary>
        public static DialogResult ShowPure(string text, string caption)
        {
            return (DialogResult) MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, caption);
            }));
        }

        public static DialogResult ShowPure(string text, string caption, MessageBoxButtons buttons)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show( OfficeApplicationWindow.Default, text, caption, buttons);
            }));
        }

        public static DialogResult ShowPure(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, caption, buttons, icon);
            }));
        }

        /// <summary>
        /// The default title is the whole caption.
        /// </summary>
        public static DialogResult Show(string text)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE);
            }));
        }

        public static DialogResult Show(string text, string caption)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                // With caption "Save", the box is titled with the default title followed by " -
                // Save".
                return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE + " - " + caption);
            }));
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, bool showInTaskBar = false)
        {
            // The owner is chosen before the invoke, outside the delegate. With showInTaskBar the
            // box is owned by DesktopWindow.Default instead of the Office window. The cast gives
            // both branches of the conditional the common type IWin32Window.
            var parent = showInTaskBar ? DesktopWindow.Default : (IWin32Window) OfficeApplicationWindow.Default;
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(parent, text, TITLE, buttons);
            }));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE + " - " + caption, buttons);
            }));
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE, buttons, icon);
            }));
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE + " - " + caption, buttons, icon);
            }));
        }

        /// <summary>
        /// This is the only overload that sets the default button, and it uses the default title
        /// with no caption.
        /// </summary>
        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return (DialogResult)MainUiThreadInvoker.Default.Invoke(new MessageBoxShowDelegate(delegate()
            {
                return MessageBox.Show(OfficeApplicationWindow.Default, text, TITLE, buttons, icon, defaultButton);
            }));
        }

        /// <summary>
        /// Its shape, no arguments and a DialogResult result, lets each anonymous method above
        /// convert to it. Invoke's result is cast back to DialogResult.
        /// </summary>
        private delegate DialogResult MessageBoxShowDelegate();
    }
}
