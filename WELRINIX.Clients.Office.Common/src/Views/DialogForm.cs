/*
 * A fixed-size dialog form that uses its designer-created caching browser control as its Browser
 * and can grey out the Close item of its system menu. The title passed to the constructor becomes
 * the window text.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WELRINIX.Clients.Office.Common.Interop;

namespace WELRINIX.Clients.Office.Common.Views
{
    public partial class DialogForm : BrowserForm, IBrowserProvider
    {
        private const int SC_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x1;
        private const int MF_ENABLED = 0x0;
        private const int MF_DISABLED = 0x2;

        public DialogForm(string title)
        {
            InitializeComponent();
            this.Browser = cachingWebBrowser;
            Text = title;
        }

        public void EnableCloseButton(bool enable)
        {
            // Reading Handle creates the native window if needed, so the system menu exists before
            // it is changed.
            if (this.Handle != IntPtr.Zero)
            {
                IntPtr hmenu = UnsafeNativeMethods.GetSystemMenu(new System.Runtime.InteropServices.HandleRef(this, this.Handle), false);

                // Disabling greys the item instead of only disabling it, so the close command also
                // looks inactive.
                if (enable)
                    UnsafeNativeMethods.EnableMenuItem(new HandleRef(this, hmenu), SC_CLOSE, MF_ENABLED);
                else
                    UnsafeNativeMethods.EnableMenuItem(new HandleRef(this, hmenu), SC_CLOSE, MF_GRAYED);
            }
        }
    }


}
