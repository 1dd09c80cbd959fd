using System.Windows.Forms;

namespace LanbeLio.OfficeFormula.UI.Windows.Forms
{
    /// <summary>
    /// Delegates for handling window messages
    /// </summary>
    public delegate void WndProcDelegate(ref Message m);

    /// <summary>
    /// Returns a flag telling the caller whether the message was handled by the preprocessor.
    /// </summary>
    public delegate bool WndProcPreprocessorDelegate(ref Message m);
}
