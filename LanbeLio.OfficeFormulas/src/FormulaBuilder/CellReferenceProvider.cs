/*
 * Supplies cell references to the formula builder in three ways: by parsing typed text, by
 * toggling the reference style of typed text, and by picking cells in Excel. Cells are picked
 * either through a modal reference-edit form or by following live sheet selection changes while
 * IsActive is true. Every path that yields a reference assigns CurrentReference, which stamps the
 * converter's RelativeToReference onto it and then raises CurrentReferenceChanged. The add-in's
 * selection event subscription follows IsActive, so callers should switch IsActive off or call
 * Dispose when finished.
 */
using LanbeLio.Excel;
using LanbeLio.OfficeFormula.UI.Windows;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormula.UI.Windows.Converters;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using System;
using System.Windows.Forms;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class CellReferenceProvider : ICellReferenceProvider, IDisposable
    {
        ICellReference _address;
        bool _isActive;

        public CellReferenceConverter Converter { get; set; }

        public object TargetObject { get; set; }

        public ICellReference CurrentReference
        {
            get { return _address; }
            set
            {
                _address = value;
                if (Converter != null && _address != null)
                {
                    // The relative anchor is copied from the converter on every assignment, so a
                    // reference from any path carries the converter's current anchor. A null
                    // reference is still stored and still raises the event.
                    _address.RelativeToReference = Converter.RelativeToReference;
                }
                RaiseCurrentReferenceChanged();
            }
        }

        public event Action<ICellReference> CurrentReferenceChanged;

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // The equality check keeps the handler from being attached twice when IsActive is
                // set to true repeatedly; a second attachment would raise two change notifications
                // per selection.
                if (_isActive != value)
                {
                    _isActive = value;
                    if (_isActive)
                        Addin.Default.AppEvents.SheetSelectionChangeEvent += App_SheetSelectionChange;
                    else
                        Addin.Default.AppEvents.SheetSelectionChangeEvent -= App_SheetSelectionChange;
                }
            }
        }

        public void AsyncGetReference(Action<ICellReferenceProvider> callback)
        {
            ICellReference relative = null;
            if (Converter != null)
            {
                relative = Converter.RelativeToReference;
            }
            // The form's callback assigns CurrentReference before invoking the caller's callback,
            // so listeners and the caller see the new reference. The cast of relative to Address
            // throws if the converter's anchor is some other ICellReference type, and passes null
            // when there is no converter.
            new refEditFrm((Address addr) =>
            {
                CurrentReference = addr;
                callback(this);
            }, false, (Address)relative) { IsActive = true }.ShowOfficeForm();
        }

        public void ToggleCellFormat(string currentCellRef)
        {
            Address currentAddress = null;
            if (Address.TryParse(Addin.Default.GlobalApplicationWapper_DoNotDispose, currentCellRef, out currentAddress, true))
            {
                // The parsed address changes its own format and is then assigned, so listeners
                // receive the toggled reference. Unparseable text is ignored without raising
                // anything.
                currentAddress.ToggleCellFormat();
                CurrentReference = currentAddress;
            }
        }

        public bool TryParse(string cellRef, out ICellReference result)
        {
            Address temporaryAddress = null;
            var success = Address.TryParse(Addin.Default.GlobalApplicationWapper_DoNotDispose, cellRef, out temporaryAddress, true);
            result = temporaryAddress;
            return success;
        }

        public ICellReference Parse(string cellRef)
        {
            ICellReference result = null;
            if (TryParse(cellRef, out result))
                return result;
            // Unlike TryParse, invalid text throws rather than yielding null.
            throw new ArgumentException(cellRef + " is not a valid cell reference");
        }

        public void Dispose()
        {
            // The handler is detached only if it was attached.
            if (_isActive)
                Addin.Default.AppEvents.SheetSelectionChangeEvent -= App_SheetSelectionChange;
        }

        void RaiseCurrentReferenceChanged()
        {
            if (CurrentReferenceChanged != null)
            {
                CurrentReferenceChanged(_address);
            }
        }

        void App_SheetSelectionChange(Worksheet sheet, Range range)
        {
            // Each selection change on any sheet replaces the current reference with one built
            // from the selected range.
            CurrentReference = new Address(range);
        }
    }
}
