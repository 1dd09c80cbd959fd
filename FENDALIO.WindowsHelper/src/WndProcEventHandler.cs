/*
 * Callback for a window message, passed by reference along with a handled flag.
 */
using System.Windows.Forms;

namespace FENDALIO.WindowsHelper
{
	public delegate void WndProcEventHandler(ref Message m, ref bool handled);
}
