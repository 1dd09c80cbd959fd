/*
 * Serves the Excel ribbon callbacks for this add-in. On connection it hands the add-in object's
 * Object property the office model. It builds control screentips with an optional quick-key
 * suffix. It drives three custom colour dropdowns (font, fill and border). Each dropdown callback
 * matches the control Id against the three constants and fetches the matching FormattingColor list
 * from the ExcelModel. It then uses the item index to count, describe, draw, preselect or apply a
 * colour. Every ribbon callback that takes a control passes any exception to HandleException and
 * rethrows it with `throw;`, which keeps the original stack trace.
 */
using Microsoft.Office.Core;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Excel.Models;
using WELRINIX.Clients.Office.Excel.Resources;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using stdole;
using System;

namespace WELRINIX.Clients.Office.Excel
{
    /// <summary>
    /// Implements the common <c>IExtensibility</c> and <c>IRibbonExtensibility</c> interfaces
    /// and extends the common AddIn for Word, Excel, and PowerPoint.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(WELRINIX.Clients.Office.Common.IAddInBase))]
    [ProgId("MITEZA.Clients.Office.Excel.ManagedExcelAddIn")]
    public class ExcelAddIn : AddInBase
    {
        /// <summary>
        /// These wrap a non-empty quick-key binding so it can be appended straight after the
        /// screentip text. For example, "Ctrl+B" becomes " (Ctrl+B) ".
        /// </summary>
        private const string QUICKKEY_START = " (";
        private const string QUICKKEY_END = ") ";

        /// <summary>
        /// The MITEZA Excel shell reaches the add-in through its COM add-in object: the model.
        /// </summary>
        public override void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // After the base connection work, the COM add-in's Object is set to officeModel, so
            // COM code that reads COMAddIn.Object gets the model. addInInst must be a COMAddIn, or
            // the cast throws InvalidCastException.
            base.OnConnection(application, connectMode, addInInst, ref custom);
            ((COMAddIn)addInInst).Object = this.officeModel;
        }

        /// <summary>
        /// Each dropdown callback compares IRibbonControl.Id against these three ids. A control
        /// matching none of them gets 0 items, an empty screentip, a null image, a selected index
        /// of -1, or no action.
        /// </summary>
        private const string FONT_COLOR_ID = "mioColorFontCustom";
        private const string FILL_COLOR_ID = "mioColorFillCustom";
        private const string BORDER_COLOR_ID = "mioColorLineCustom";

        /// <summary>
        /// Gets and returns the screentip from a specified IRibbonControl object.
        /// </summary>
        /// <param name="ribbonControl">The IRibbonControl object.</param>
        /// <returns>The requested screentip.</returns>
        public override object GetRibbonControlScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                // If ribbonControl is not an IRibbonControl, control is null and control.Id
                // throws. The catch below then handles and rethrows that exception.
                IRibbonControl control = ribbonControl as IRibbonControl;
                WELRINIX.Clients.Office.Common.Models.Controls.IControlModel uiInfo = officeModel.GetControl(control.Id);
                string screenTipName = uiInfo.ScreentipName;
                // A null UI element makes ?.ToString() yield null, and string concatenation treats
                // null as empty. In that case the screentip is just the quick-key suffix.
                return officeModel.GetUserInterfaceElement(screenTipName)?.ToString() + GetScreenTipSuffix(control);
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Returns the wrapped binding when one exists and is non-empty. It returns the empty
        /// string when there is no action or no quick-key id. It returns the raw binding when the
        /// binding is empty. It returns null when the binding dictionary lacks the id, because
        /// TryGetValue sets its out argument to default on a miss.
        /// </summary>
        private string GetScreenTipSuffix(IRibbonControl control)
        {
            string quickKeyString = string.Empty;

            // A null descriptor or a null QuickKeyId skips the lookup, leaving the initial empty
            // string.
            ActionDescriptor ad = officeModel.GetAction(control);
            if (ad?.QuickKeyId != null)
            {
                Dictionary<string, string> quickKeyBindings = officeModel.QuickKeyBindings;
                if (quickKeyBindings != null && quickKeyBindings.TryGetValue(ad.QuickKeyId, out quickKeyString))
                {
                    // An empty binding means the key could not be mapped
                    if (!string.IsNullOrEmpty(quickKeyString))
                    {
                        // Only a non-empty binding is wrapped, so an empty one passes through
                        // unchanged and adds nothing to the screentip.
                        quickKeyString = QUICKKEY_START + quickKeyString + QUICKKEY_END;
                    }
                }
            }

            return quickKeyString;
        }

        #region IRibbonDynamicMenuExtensibility Implementation

        /// <summary>
        /// Gets and returns the dynamic menu item count. The value can range from 0 (zero)
        /// to the number of dropdown items for the menu.
        /// </summary>
        /// <param name="ribbonControl">The IRibbonControl object.</param>
        /// <returns>The item count.</returns>
        public override object GetDropdownItemCount([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;

                // officeModel must be an ExcelModel in the colour branches. Otherwise the as-cast
                // gives null and the method call throws.
                switch (control.Id)
                {
                    case FONT_COLOR_ID:
                        return CountNullableList((officeModel as ExcelModel).GetCustomFontColors());

                    case FILL_COLOR_ID:
                        return CountNullableList((officeModel as ExcelModel).GetCustomFillColors());

                    case BORDER_COLOR_ID:
                        return CountNullableList((officeModel as ExcelModel).GetCustomLineColors());

                    default:
                        // Controls other than the three colour dropdowns report no items.
                        return 0;
                }
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// A null list counts as 0, so a model with no custom colours yields an empty dropdown
        /// rather than an exception.
        /// </summary>
        private int CountNullableList<T>(List<T> list)
        {
            if (list == null)
            {
                return 0;
            }

            return list.Count;
        }

        /// <summary>
        /// Don't show a label for dropdown items.
        /// <param name="ribbonControl">The IRibbonControl object.</param>
        /// <param name="index">An index as given by ribbonControlDropdown.ItemCount.</param>
        /// <returns>The requested label.</returns>
        /// </summary>
        public override object GetDropdownItemLabel([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                // The same empty label is returned for every control and index, so dropdown items
                // are described only by their image and screentip.
                return string.Empty;
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Gets and returns the screentip of a dropdown item from a specified IRibbonControl object.
        /// </summary>
        /// <param name="ribbonControl">The IRibbonControl object.</param>
        /// <param name="index">An index as given by ribbonControlDropdown.ItemCount.</param>
        /// <returns>The requested screentip.</returns>
        public override object GetDropdownItemScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                // An unknown control Id leaves this empty string. A known Id with an out-of-range
                // index gets null from GetRGBRibbonLabel instead.
                string ribbonLabel = string.Empty;

                switch (control.Id)
                {
                    case FONT_COLOR_ID:
                        ribbonLabel = GetRGBRibbonLabel((officeModel as ExcelModel).GetCustomFontColors(), index);
                        break;

                    case FILL_COLOR_ID:
                        ribbonLabel = GetRGBRibbonLabel((officeModel as ExcelModel).GetCustomFillColors(), index);
                        break;

                    case BORDER_COLOR_ID:
                        ribbonLabel = GetRGBRibbonLabel((officeModel as ExcelModel).GetCustomLineColors(), index);
                        break;
                }
                return ribbonLabel;
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Gets and returns a picture from a specified IRibbonControl object.
        /// </summary>
        /// <param name="ribbonControl">The IRibbonControl object.</param>
        /// <param name="index">An index as given by ribbonControlDropdown.ItemCount.</param>
        /// <returns>The requested picture.</returns>
        public override object GetDropdownItemImage([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                // Stays null for unknown control Ids; for known Ids the list and index go to
                // GetColorImage.
                IPictureDisp image = null;

                switch (control.Id)
                {
                    case FONT_COLOR_ID:
                        image = GetColorImage((officeModel as ExcelModel).GetCustomFontColors(), index);
                        break;

                    case FILL_COLOR_ID:
                        image = GetColorImage((officeModel as ExcelModel).GetCustomFillColors(), index);
                        break;

                    case BORDER_COLOR_ID:
                        image = GetColorImage((officeModel as ExcelModel).GetCustomLineColors(), index);
                        break;
                }
                return image;
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// This procedure is called when a dropdown item is selected.
        /// </summary>
        /// <param name="ribbonControl">The IRibbonControl object.</param>
        /// <param name="selectedId">The selected id.</param>
        /// <param name="selectedIndex">The selected index.</param>
        public override void OnDropdownAction([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, string selectedId, int selectedIndex)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;

                // selectedId is not used; the colour is picked purely by selectedIndex from the
                // same list that supplied the item count. The list must therefore be in the same
                // order as when the dropdown was filled.
                switch (control.Id)
                {
                    case FONT_COLOR_ID:
                        RunFontColorAction((officeModel as ExcelModel).GetCustomFontColors(), selectedIndex);
                        break;

                    case FILL_COLOR_ID:
                        RunFillColorAction((officeModel as ExcelModel).GetCustomFillColors(), selectedIndex);
                        break;

                    case BORDER_COLOR_ID:
                        RunBorderColorAction((officeModel as ExcelModel).GetCustomLineColors(), selectedIndex, isEmpowerColor: true);
                        break;
                }
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        private void RunFontColorAction(List<WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor> lineColors, int selectedIndex)
        {
            // Out-of-range or missing input is ignored silently. For example, with three colours
            // an index of 3 or -1 applies nothing.
            if (lineColors != null && lineColors.Count > 0 && (selectedIndex >= 0 && selectedIndex < lineColors.Count))
            {
                WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor rgb = lineColors[selectedIndex];
                // Only the selected colour's OleColor value is handed to the model's font-colour
                // action.
                officeModel.InvokeApplyCustomFontColorActionExcel(rgb.OleColor);
            }
        }

        private void RunFillColorAction(List<WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor> fillColors, int selectedIndex)
        {
            if (fillColors != null && fillColors.Count > 0 && (selectedIndex >= 0 && selectedIndex < fillColors.Count))
            {
                WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor rgb = fillColors[selectedIndex];
                // The same bounds rule as the font path applies; the fill action receives the
                // OleColor of the chosen entry.
                officeModel.InvokeApplyCustomFillColorActionExcel(rgb.OleColor);
            }
        }

        private void RunBorderColorAction(List<WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor> lineColors, int selectedIndex, bool isEmpowerColor)
        {
            if (lineColors != null && lineColors.Count > 0 && (selectedIndex >= 0 && selectedIndex < lineColors.Count))
            {
                WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor rgb = lineColors[selectedIndex];
                // The border action gets the entry's OleColor in the same way as the font and fill
                // actions.
                officeModel.InvokeApplyCustomBorderColorActionExcel(rgb.OleColor);
            }
        }

        #endregion IRibbonDynamicMenuExtensibility Implementation

        #region IRibbonDynamicComboBoxExtensibility Implementation

        /// <summary>
        /// Asks the ExcelModel which entry of the current custom list to show as selected. It
        /// passes in the same list the dropdown items were built from, so the returned position
        /// lines up with those items.
        /// </summary>
        public override int GetDropdownSelectedIndex([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                List<WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor> colors = null;

                switch (control.Id)
                {
                    case FONT_COLOR_ID:
                        colors = (officeModel as ExcelModel).GetCustomFontColors();
                        return (officeModel as ExcelModel).GetFontColorIndex(colors);

                    case FILL_COLOR_ID:
                        colors = (officeModel as ExcelModel).GetCustomFillColors();
                        return (officeModel as ExcelModel).GetFillColorIndex(colors);

                    case BORDER_COLOR_ID:
                        colors = (officeModel as ExcelModel).GetCustomLineColors();
                        return (officeModel as ExcelModel).GetBorderColorIndex(colors);


                    default:
                        // Non-colour controls report -1.
                        return -1;
                }
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Builds the per-item screentip from the colour's red, green and blue components, each
        /// preceded by its localized UserInterface name.
        /// </summary>
        private string GetRGBRibbonLabel(List<WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor> colors, int index)
        {
            string ribbonLabel = null;

            // A null or empty list, or an index outside 0..Count-1, leaves the label null.
            if (colors != null && colors.Count > 0 && (index >= 0 && index < colors.Count))
            {
                WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor rgb = colors[index];
                // If the three resource strings were Red, Green and Blue, a colour with components
                // 255, 128 and 0 would give "Red: 255, Green: 128, Blue: 0".
                ribbonLabel = string.Format("{0}: {1}, {2}: {3}, {4}: {5}",
                    UserInterface.rgbColorRed, rgb.Red, UserInterface.rgbColorGreen, rgb.Green, UserInterface.rgbColorBlue, rgb.Blue);
            }

            return ribbonLabel;
        }
        #endregion IRibbonDynamicComboBoxExtensibility Implementation
    }
}
