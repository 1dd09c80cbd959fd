/*
 * Base form exposing a browser that only derived forms can assign.
 */
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Common.Views
{

    public class BrowserForm : Form, IBrowserProvider
    {
        /// <summary>
        /// Stays null unless a derived class sets it.
        /// </summary>
        public IBrowser Browser { get; protected set; }
    }
}
