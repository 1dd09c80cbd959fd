using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// Exposes the browser hosted by a form.
    /// </summary>
    public interface IBrowserProvider
    {
        IBrowser Browser { get; }
    }


    public class BrowserForm : Form, IBrowserProvider
    {
        public IBrowser Browser { get; protected set; }
    }
}
