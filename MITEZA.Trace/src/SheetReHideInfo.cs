/*
 * Restores a sheet to a stored earlier visibility and then disposes the sheet wrapper, so each
 * instance acts only once.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.ComWrappers;

namespace MITEZA.Trace
{
    public class SheetReHideInfo : IReHideInfo
    {
        private readonly Worksheet _sheet;
        private readonly OfficeWrapperEnums.ExcelSheetVisibility _oldVis;
        public SheetReHideInfo(Worksheet targetSheet,
            OfficeWrapperEnums.ExcelSheetVisibility oldVisibility)
        {
            _sheet = targetSheet;
            _oldVis = oldVisibility;
        }

        public void RehideRowsAndColumns()
        {
            if (_sheet != null)
            {
                _sheet.Visible = _oldVis;
                _sheet.Dispose();
            }
        }
    }
}
