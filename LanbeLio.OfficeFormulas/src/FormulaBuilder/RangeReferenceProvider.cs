/*
 * Tracks a single current cell reference for the formula builder and reports each change through
 * CurrentReferenceChanged. The reference can be set in three ways: picked in a reference-edit
 * form, parsed from text, or followed from worksheet selection changes while IsActive is true. A
 * RangeReferenceConverter, when set, supplies the reference that new addresses are made relative
 * to, as well as the form's starting location. Dispose detaches the selection handler if it is
 * still attached.
 */
using LanbeLio.Client;
using LanbeLio.Excel;
using LanbeLio.OfficeFormula.UI.Windows.Behaviors;
using LanbeLio.OfficeFormula.UI.Windows.Converters;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using System;

namespace LanbeLio.OfficeFormulas.FormulaBuilder
{
    public class RangeReferenceProvider : IRangeReferenceProvider
    {
        private ICellReference _address = null;
        private bool _isActive = false;

        public RangeReferenceConverter Converter { get; set; }

        public string TitleBarText { get; set; }

        public event Action<ICellReference> CurrentReferenceChanged;

        public object TargetObject { get; set; }

        public ICellReference CurrentReference
        {
            get { return _address; }
            set
            {
                _address = value;

                // UI converters 
                if (Converter != null && _address != null)
                {
                    _address.RelativeToReference = Converter.RelativeToReference;
                }

                RaiseCurrentReferenceChanged();
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Subscribing only when the value actually changes keeps the handler from being
                // attached twice. Removal with a new delegate instance works because delegates
                // compare by target and method.
                if (_isActive != value)
                {
                    _isActive = value;

                    if (_isActive)
                    {
                        Addin.Default.AppEvents.SheetSelectionChangeEvent += new LanbeLio.Excel.ApplicationEvents.SheetSelectionChangeDelegate(App_SheetSelectionChange);
                    }
                    else
                    {
                        Addin.Default.AppEvents.SheetSelectionChangeEvent -= new LanbeLio.Excel.ApplicationEvents.SheetSelectionChangeDelegate(App_SheetSelectionChange);
                    }
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="callback"></param>
        public void AsyncGetReference(Action<IRangeReferenceProvider> callback)
        {
            ICellReference startLocation = null;
            if (Converter != null)
            {
                // The form opens at the converter's base reference when there is one; the cast
                // requires that reference to be an Address.
                startLocation = Converter.RelativeToReference;
            }
            var form = new refEditFrm((addr =>
            {
                // The picked address goes through the CurrentReference setter, so listeners are
                // notified before the caller's callback runs.
                CurrentReference = addr;
                callback.Invoke(this);

            }), true, (Address)startLocation);

            form.IsActive = true;
            if (!string.IsNullOrEmpty(TitleBarText))
            {
                form.Text = TitleBarText;
            }

            form.ShowOfficeForm();
        }

        public void ToggleCellFormat(string currentCellRef)
        {
            const bool DONT_LOG_ERROR = false;
            Address address;
            // Text that does not parse is ignored silently; on success the toggled address becomes
            // current and raises the change event.
            if (Address.TryParse(Addin.Default.GlobalApplicationWapper_DoNotDispose, currentCellRef, out address, DONT_LOG_ERROR))
            {
                address.ToggleCellFormat();
                CurrentReference = address;
            }
        }

        public bool TryParse(string cellRef, out ICellReference result)
        {
            Address addr;
            const bool DONT_LOG_ERROR = false;
            // Errors are not logged here, so callers can probe text freely; Parse builds on this
            // and throws ArgumentException instead.
            var success = Address.TryParse(Addin.Default.GlobalApplicationWapper_DoNotDispose,
            cellRef, out addr, DONT_LOG_ERROR);
            result = addr;
            return success;
        }

        public ICellReference Parse(string cellRef)
        {
            ICellReference result;
            if (TryParse(cellRef, out result))
            {
                return result;
            }
            else
            {
                throw new ArgumentException(String.Format("{0} is not a valid cell reference", cellRef));
            }
        }

        public void Dispose()
        {
            // Dispose detaches only when the handler is attached, mirroring the IsActive setter.
            if (_isActive)
            {
                Addin.Default.AppEvents.SheetSelectionChangeEvent -= new LanbeLio.Excel.ApplicationEvents.SheetSelectionChangeDelegate(App_SheetSelectionChange);
            }
        }

        private void RaiseCurrentReferenceChanged()
        {
            if (CurrentReferenceChanged != null)
            {
                CurrentReferenceChanged(_address);
            }
        }

        private void App_SheetSelectionChange(Worksheet sheet, Range range)
        {
            // Each selection change while active replaces the current reference with the newly
            // selected range.
            CurrentReference = new Address(range);
        }
    }
}
