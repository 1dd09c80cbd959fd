using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace LanbeLio.Excel
{
    /// <summary>
    /// Excel's state and regional settings, as the formula add-in reads them.
    /// </summary>
    public class ExcelInfo
    {
        private readonly Application _application;

        public ExcelInfo(Application application)
        {
            _application = application;
        }

        public char ListSeparator
        {
            get { return _application.InternationaSeparators(ExcelInternationalSeparators.xlListSeparator)[0]; }
        }

        public char DecimalSeparator
        {
            get { return _application.InternationaSeparators(ExcelInternationalSeparators.xlDecimalSeparator)[0]; }
        }

        public char ThousandsSeparator
        {
            get { return _application.InternationaSeparators(ExcelInternationalSeparators.xlThousandsSeparator)[0]; }
        }

        /// <summary>
        /// True while the user is editing a cell, when Excel refuses changes to the sheet.
        /// </summary>
        public bool isExcelEditMode()
        {
            return _application.IsExcelEditMode;
        }
    }
}
