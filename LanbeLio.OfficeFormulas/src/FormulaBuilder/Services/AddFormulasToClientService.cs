/*
 * Writes a list of formulas into the worksheet range chosen in the output options, unless the
 * workbook is in cell edit mode, in which case it only shows a toast warning. Before parsing the
 * target address, it doubles apostrophes in the name of each worksheet of the active workbook
 * wherever that name appears in the address. It then hands the result to the application wrapper
 * to get a Range. While the formulas are written, calculation is set to manual through an
 * ExcelState pushed before the write and popped after it. Returns true only when SetFormulas
 * completes; an unparsable address shows a message box and returns false.
 */
using FENDALIO.Localization;
using LanbeLio.Excel;
using LanbeLio.OfficeFormula.UI.Windows.Forms;
using LanbeLio.OfficeFormulas.Builder.Services;
using LanbeLio.OfficeFormulas.Builder.ViewModels;
using LanbeLio.OfficeFormulas.FormulaBuilder.Util;
using FENDALIO.ExcelWrappers;
using FENDALIO.Notification.ToastNotification;
using System.Collections.Generic;

namespace LanbeLio.OfficeFormulas.FormulaBuilder.Services
{
    public class AddFormulasToClientService : IAddFormulasToClientService
    {

        public bool Add(IList<IFormula> formulasToAdd, IOutputOptionsViewModel outputOptionsViewModel)
        {
            bool retval=false;
            if(Addin.Default.ExcelInfo.isExcelEditMode())
            {
                ToastNotificationManager.Instance.Show(LocalString.Get("Excel_Status_EditModeAddFormulasWarning"));
            }
            else 
            {
                Range placementRange = null;

                var preformulaAddress = outputOptionsViewModel.FormulaLocation.ToString();

                var address = preformulaAddress;

                using (var whActiveWorkbook = Addin.Default.GlobalApplicationWapper_DoNotDispose.GetActiveWorkbook(false))
                {
                    using (var whWorksheets = whActiveWorkbook.Worksheets)
                    {
                        foreach (var whWorksheet in whWorksheets)
                        {
                            using (whWorksheet)
                            {
                                // Example: a sheet named Bob's Data becomes Bob''s Data, the
                                // escaped form Excel uses inside a quoted sheet reference. Each
                                // worksheet wrapper is disposed after its name is read.
                                address = address.Replace(whWorksheet.Name, whWorksheet.Name.Replace("'", "''"));
                            }
                        }
                    }
                }

                if (Addin.Default.GlobalApplicationWapper_DoNotDispose.TryParseAsRange(address, out placementRange))
                {
                    using (placementRange)
                    {
                        using (var whActiveWorkbook = Addin.Default.GlobalApplicationWapper_DoNotDispose.GetActiveWorkbook(false))
                        {
                            var excelState = new ExcelState(whActiveWorkbook);
                            excelState.Calculation = ExcelState.ExcelCalculationStatus.Manual;
                            excelState.ScreenUpdating = ExcelState.ExcelStatus.True;
                            // Pop runs in the finally block, so it pairs with this Push even when
                            // SetFormulas throws.
                            excelState.Push();
                            try
                            {
                                // Each formula is rendered with ToString(true), and the layout
                                // from the options sets how the list is arranged in the range.
                                placementRange.SetFormulas(formulasToAdd, ArrayLayoutConverter.Convert(outputOptionsViewModel.Layout), f => ((IFormula)f).ToString(true));
                                retval = true;
                                
                            }
                            finally
                            {
                                excelState.Pop();
                            }
                        }
                    }
                }
                else
                {
                    // The message shows the address as entered, before the apostrophes were
                    // escaped.
                    OfficeMessageBox.Show(string.Format(LocalString.Get("Excel_FormulaBuilder_InvalidOutputAddress"), preformulaAddress));
                }
            }

            return retval;
        }
    }
}
