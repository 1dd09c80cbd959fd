using System;
using FENDALIO.OfficeWrappers;
using LanbeLio.OfficeFormula.UI.Windows.Converters;

namespace LanbeLio.OfficeFormula.UI.Windows.Behaviors
{
    /// <summary>
    /// The cell counterpart of IRangeReferenceProvider; implementations are disposable and should
    /// be disposed once their target control goes away.
    /// </summary>
    public interface ICellReferenceProvider : IDisposable
    {
        /// <summary>
        /// The cell reference converter to use in this case
        /// </summary>
        CellReferenceConverter Converter { get; set; }

        /// <summary>
        /// The control that is the target of the property being updated
        /// </summary>
        object TargetObject { get; set; }

        /// <summary>
        /// The reference to be displayed
        /// </summary>
        ICellReference CurrentReference { get; set; }

        /// <summary>
        /// The event fired when CurrentReference is set with a different reference
        /// </summary>
        event Action<ICellReference> CurrentReferenceChanged;

        /// <summary>
        /// A Boolean value indicating whether the application is currently in Wait model (getting reference)
        /// </summary>
        bool IsActive { get; set; }

        /// <summary>
        /// Enters the AsyncWait model for a reference and then sets the callback function
        ///  indicating what to do when the reference is obtained.
        /// </summary>
        /// <param name="callback">Function to call when reference is actually returned</param>
        void AsyncGetReference(Action<ICellReferenceProvider> callback);

        /// <summary>
        /// This toggles the current cell reference between A1, $A1, A$1, and $A$1
        /// </summary>
        /// <param name="currentCellRef">The current cell reference</param>
        /// <remarks>
        /// This is due to the special case where we toggle the cell reference after the workflow already configured it
        /// </remarks>
        void ToggleCellFormat(string currentCellRef);

        /// <summary>
        /// Tries the parse.
        /// </summary>
        /// <param name="cellRef">The cell ref.</param>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        bool TryParse(string cellRef, out ICellReference result);

        /// <summary>
        /// Parses the specified cell ref.
        /// </summary>
        /// <param name="cellRef">The cell ref.</param>
        /// <returns></returns>
        ICellReference Parse(string cellRef);
    }
}
