using MITEZA.PowerPointLayoutUi.Shared;
using System.Windows.Controls;

namespace MITEZA.PowerPointLayoutUi.CopyPaste
{
    #region UX

    /// <summary>
    /// <para>Represents the Copy Paste view inside the <c>MITEZA.PowerPointLayoutUi</c> library.</para>
    /// </summary>
    /// <version>1.0</version>
    /// <created>2018-03-30</created>
    /// <modified>2018-03-30</modified>
    public partial class CopyPasteView : UserControl
    {
        #region CNSTR | DFLT

        /// <summary>
        /// <para>Constructs a new instance of the <see cref="CopyPasteView"/> class.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public CopyPasteView() : base()
        {
            // -- We need this guy here to make the UX work! (You heard me.)
            InitializeComponent();
        }

        #endregion CNSTR | DFLT
    }

    #endregion UX
}
