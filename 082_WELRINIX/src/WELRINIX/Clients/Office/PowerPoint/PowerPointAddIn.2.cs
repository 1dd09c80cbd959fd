using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Clients.Office.PowerPoint.Models.Empower;
using WELRINIX.Clients.Office.PowerPoint.Resources;

namespace WELRINIX.Clients.Office.PowerPoint
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAddInBase))]
    public class PowerPointAddIn : AddInBase
    {
        private const string QUICKKEY_START = " (";
        private const string QUICKKEY_END = ") ";
        private const string NATIVE_FONT_ID = "Font";
        private const string EMPOWER_FONT_ID = "mioFontDropDown";
        private const string EMPOWER_FONT_COLOR_ID = "mioColorFontCorporate";
        private const string CUSTOM_FONT_COLOR_ID = "mioColorFontCustom";
        private const string EMPOWER_FILL_COLOR_ID = "mioColorFillCorporate";
        private const string CUSTOM_FILL_COLOR_ID = "mioColorFillCustom";
        private const string EMPOWER_LINE_COLOR_ID = "mioColorLineCorporate";
        private const string CUSTOM_LINE_COLOR_ID = "mioColorLineCustom";
        private const string EMPOWER_UPDATE_SHOWWIZARD_ID = "contentLibraryUpdate_ShowUpdateWizard";
        private const string EMPOWER_UPDATE_SHOWBAR_ID = "contentLibraryUpdate_ShowNotificationBar";
        private const string EMPOWER_UPDATE_NOUPDATE_ID = "contentLibraryUpdate_NoUpdateNotification";
        private const string EMPOWER_CUSTOMIZING_TOOL_ID = "contentLibraryCustomizingTool";
        private const string EMPOWER_LIBRARY_ID = "contentLibraryLibrary";
        private const string EMPOWER_SAVE_ID = "contentLibrarySave";
        private const string EMPOWER_UPDATES_ID = "contentLibraryUpdates";
        private const string EMPOWER_GOTO_ID = "contentLibraryGoTo";
        private const string EMPOWER_PRESENTATION_SETTINGS_ID = "contentLibraryPresentationSettings";
        private const string EMPOWER_FOOTER_ID = "contentLibraryFooter";

        private Dictionary<EmpowerConstants.UpdateNotificationMode, string> EmpowerUpdateEnumToControlIdMap =
            new Dictionary<EmpowerConstants.UpdateNotificationMode, string>
            {
                {EmpowerConstants.UpdateNotificationMode.ShowWizard, EMPOWER_UPDATE_SHOWWIZARD_ID},
                {EmpowerConstants.UpdateNotificationMode.ShowBar, EMPOWER_UPDATE_SHOWBAR_ID},
                {EmpowerConstants.UpdateNotificationMode.NoNotification, EMPOWER_UPDATE_NOUPDATE_ID}
            };

         public override object GetRibbonControlScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                string screenTipKey = officeModel.GetControl(control.Id).ScreentipName;
                // The screentip is the localised text for the control's screentip key followed by
                // any quick-key suffix, which may be empty.
                return officeModel.GetUserInterfaceElement(screenTipKey)+ GetScreenTipSuffix(control);
            }
            catch (Exception ex)
            {
                // Errors are handed to the shared handler and then rethrown, so Office still sees
                // the callback fail.
                ex.HandleException();
                throw;
            }
        }
        public override bool GetRibbonControlVisible([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
	    {
            IRibbonControl control = ribbonControl as IRibbonControl;
            if (control.Id == EMPOWER_CUSTOMIZING_TOOL_ID || control.Id == EMPOWER_LIBRARY_ID || control.Id == EMPOWER_SAVE_ID ||
                control.Id == EMPOWER_UPDATES_ID || control.Id == EMPOWER_GOTO_ID || control.Id == EMPOWER_PRESENTATION_SETTINGS_ID ||
                control.Id == EMPOWER_FOOTER_ID)
            {
                // These content-library buttons appear only in enterprise mode, and the base rule
                // must also allow them; either condition alone hides the button.
                return (officeModel as PowerPointModel).IsEmpowerInEnterpriseMode() && base.GetRibbonControlVisible(ribbonControl);

            }
            else
            {
                return base.GetRibbonControlVisible(ribbonControl);
            }
        }

        public override void OnRibbonAction2([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, bool pressed)
        {
            IRibbonControl control = ribbonControl as IRibbonControl;
            if (control.Id == EMPOWER_UPDATE_SHOWBAR_ID || control.Id == EMPOWER_UPDATE_SHOWWIZARD_ID ||
                control.Id == EMPOWER_UPDATE_NOUPDATE_ID)
            {
                // Every map entry is checked without a break, so the setting is applied once for
                // the one matching id. The control ids and map values have to stay in step or the
                // click does nothing besides the refresh.
                foreach (
                    KeyValuePair<EmpowerConstants.UpdateNotificationMode, string> pair in EmpowerUpdateEnumToControlIdMap)
                {
                    if (control.Id == pair.Value)
                    {
                        (officeModel as PowerPointModel).SetEmpowerUpdateSettings(pair.Key);
                    }
                }
                // Refresh after the setting changes so the three toggle buttons read the new state
                // through GetRibbonControlPressed, where exactly one shows as pressed.
                officeModel.UpdateControls();
            }
            else
            {
               // Clicks on any other control go to the single-argument base handler, so the
               // pressed flag is dropped for them.
               base.OnRibbonAction(ribbonControl);
            }
            
        }

        public override bool GetRibbonControlPressed([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            IRibbonControl control = ribbonControl as IRibbonControl;
            if (control.Id == EMPOWER_UPDATE_SHOWBAR_ID || control.Id == EMPOWER_UPDATE_SHOWWIZARD_ID ||
                control.Id == EMPOWER_UPDATE_NOUPDATE_ID)
            {
               EmpowerConstants.UpdateNotificationMode updatePref =  (officeModel as PowerPointModel).GetEmpowerUpdateSettings();
               // The lookup throws KeyNotFoundException if the model returns a mode that is
               // missing from the map, so a new UpdateNotificationMode value needs an entry there
               // too.
               return control.Id == EmpowerUpdateEnumToControlIdMap[updatePref];
            }
            else
            {
                return base.GetRibbonControlPressed(ribbonControl);
            }
            
        }
        public override object GetRibbonControlImage([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                string controlId = control.Id;
                // Colour dropdown buttons get a live four-square preview built from their current
                // palettes, and all other controls fall back to their configured image.
                switch (controlId)
                {
                    case EMPOWER_FONT_COLOR_ID:
                        return DrawColorPreviewImage((officeModel as PowerPointModel).GetEmpowerAllowedFontColors());
                    case CUSTOM_FONT_COLOR_ID:
                        return DrawColorPreviewImage((officeModel as PowerPointModel).GetCustomFontColors());
                    case EMPOWER_FILL_COLOR_ID:
                        return DrawColorPreviewImage((officeModel as PowerPointModel).GetEmpowerAllowedFillColors());
                    case CUSTOM_FILL_COLOR_ID:
                        return DrawColorPreviewImage((officeModel as PowerPointModel).GetCustomFillColors());
                    case EMPOWER_LINE_COLOR_ID:
                        return DrawColorPreviewImage((officeModel as PowerPointModel).GetEmpowerAllowedLineColors());
                    case CUSTOM_LINE_COLOR_ID:
                        return DrawColorPreviewImage((officeModel as PowerPointModel).GetCustomLineColors());
                    default:
                        string imageKey = officeModel.GetControl(control.Id).ImageName;
                        return GetImage(control, imageKey);
                }


            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        private stdole.IPictureDisp DrawColorPreviewImage(List<FormattingColor> colors)
        {
            if (colors == null)
            {
                colors = new List<FormattingColor>();
            }

            List<int> oleColors = new List<int>();
            foreach (FormattingColor color in colors)
            {
                // White entries are skipped so the preview shows only colours that stand out; a
                // list that is all white ends up as four padding squares.
                if (!color.IsWhite())
                {
                    oleColors.Add(color.OleColor);
                }
            }
            // Pad to exactly four entries so the four indexed reads below never go out of range;
            // -1 marks an empty square. Lists with more than four non-white colours only show the
            // first four, and an empty or null list draws four -1 squares.
            while (oleColors.Count < 4)
            {
                oleColors.Add(-1);
            }
            return new Common.Models.Modeling.RibbonImageDrawer().DrawFourSquareColorPalette(oleColors[0], oleColors[1], oleColors[2], oleColors[3]);
        }

        private string GetScreenTipSuffix(IRibbonControl control)
        {
            string quickKeyBinding = string.Empty;
            ActionDescriptor action = officeModel.GetAction(control);
            if (action != null)
            {
                string quickKeyId = action.QuickKeyId;
                if (quickKeyId != null)
                {
                    Dictionary<string, string> quickKeyBindings = officeModel.QuickKeyBindings;
                    // The suffix stays empty when there is no action, no quick key, no bindings or
                    // no entry for the key; an entry that is present but empty is returned
                    // unwrapped.
                    if (quickKeyBindings != null && quickKeyBindings.TryGetValue(quickKeyId, out quickKeyBinding))
                    {
                        if (!string.IsNullOrEmpty(quickKeyBinding))
                        {
                            // Example: binding "Ctrl+1" gives the suffix " (Ctrl+1) ", which is
                            // appended straight after the screentip text.
                            quickKeyBinding = QUICKKEY_START + quickKeyBinding + QUICKKEY_END;
                        }
                    }
                }
            }
            return quickKeyBinding;
        }

        private object GetImage(IRibbonControl control, string imageName)
        {
            // for controls which have the AllowDynamicImage flag set to true, image resource is set based on following conditions
            // 1. for the highlight links main button, the image reflects whether highlight links can be removed
            // 2. for paste group, set the image asper default paste preference
            bool imageShouldBeDynamic = false;
            ActionDescriptor action = officeModel.GetAction(control);
            if (action != null)
            {
                imageShouldBeDynamic = action.AllowDynamicImage;
                if (imageShouldBeDynamic)
                {
                    // Only the highlight-links button is special-cased by id; any other control
                    // with a dynamic image takes the paste-type image, whatever its id.
                    if (control.Id == "highlightLinksGroupMainButton")
                    {
                        // The main button's image follows whether the remove-highlights control is
                        // currently enabled.
                        bool removeHighlightLinksAbility = (officeModel as PowerPointModel).GetControlEnabled("removeHighlightLinksFromPresentation");
                        return GetImageAsPerHighlightLinksStatus(removeHighlightLinksAbility);
                    }
                    else
                    {
                        string defaultPasteType = (officeModel as PowerPointModel).GetDefaultPasteType();
                        return GetImageAsPerDefaultPasteType(defaultPasteType);
                    }
                }
            }

            // Reached when there is no action or the action does not allow a dynamic image.
            return officeModel.GetUserInterfaceElement(imageName);
        }

        private object GetImageAsPerDefaultPasteType(string defaultPasteType)
        {
            // These comparisons are against the enum names as strings and are case-sensitive, so
            // any other value, null included, falls through to the smart-paste image.
            if (defaultPasteType == PowerPointModel.DefaultPasteType.Picture.ToString())
            {
                return UserInterface.Paste_as_Picture_With_Link_32x32;
            }
            else if (defaultPasteType == PowerPointModel.DefaultPasteType.Table.ToString())
            {
                return UserInterface.Paste_as_Table_With_Link_32x32;
            }
            else if (defaultPasteType == PowerPointModel.DefaultPasteType.Text.ToString())
            {
                return UserInterface.Paste_as_Text_With_Link_32x32;
            }
            // otherwise default to smart paste
            return UserInterface.Paste_With_Link;
        }

        private object GetImageAsPerHighlightLinksStatus(bool removeHighlightLinkStatusFlag)
        {
            if (removeHighlightLinkStatusFlag)
            {
                return UserInterface.Highlight_Links_Main_BUtton_When_On;
            }
            else
            {
                return UserInterface.Highlight_Links_Main_BUtton;
            }
        }
        public override object GetDropdownItemCount([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                switch (control.Id)
                {
                    case EMPOWER_FONT_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetEmpowerAllowedFontNames());
                    case EMPOWER_FONT_COLOR_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetEmpowerAllowedFontColors());
                    case CUSTOM_FONT_COLOR_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetCustomFontColors());
                    case EMPOWER_FILL_COLOR_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetEmpowerAllowedFillColors());
                    case CUSTOM_FILL_COLOR_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetCustomFillColors());
                    case EMPOWER_LINE_COLOR_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetEmpowerAllowedLineColors());
                    case CUSTOM_LINE_COLOR_ID:
                        return CountNullableList((officeModel as PowerPointModel).GetCustomLineColors());
                    default:
                        // Controls that are not listed get zero items rather than an error.
                        return 0;
                }


            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// A null list counts as zero items, so the dropdown shows empty instead of failing.
        /// </summary>
        private int CountNullableList<T>(List<T> list)
        {
            if (list == null)
            {
                return 0;
            }

            return list.Count;
        }

        public override object GetDropdownItemLabel([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                string label = string.Empty;
                if (control.Id == EMPOWER_FONT_ID)
                {
                    List<string> names = (officeModel as PowerPointModel).GetEmpowerAllowedFontNames();
                    // Labels are shown only for the font dropdown; other ids and out-of-range
                    // indexes get an empty string, which RunFontAction reads as "no selection".
                    if (names != null && names.Count > 0 && index >= 0 && index < names.Count)
                    {
                        label = names[index];
                    }
                }
                return label;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        public override object GetDropdownItemScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                string label = string.Empty;
                switch (control.Id)
                {
                    case EMPOWER_FONT_COLOR_ID:
                        label = GetRGBRibbonLabel((officeModel as PowerPointModel).GetEmpowerAllowedFontColors(), index);
                        break;
                    case CUSTOM_FONT_COLOR_ID:
                        label = GetRGBRibbonLabel((officeModel as PowerPointModel).GetCustomFontColors(), index);
                        break;
                    case EMPOWER_FILL_COLOR_ID:
                        label = GetRGBRibbonLabel((officeModel as PowerPointModel).GetEmpowerAllowedFillColors(), index);
                        break;
                    case CUSTOM_FILL_COLOR_ID:
                        label = GetRGBRibbonLabel((officeModel as PowerPointModel).GetCustomFillColors(), index);
                        break;
                    case EMPOWER_LINE_COLOR_ID:
                        label = GetRGBRibbonLabel((officeModel as PowerPointModel).GetEmpowerAllowedLineColors(), index);
                        break;
                    case CUSTOM_LINE_COLOR_ID:
                        label = GetRGBRibbonLabel((officeModel as PowerPointModel).GetCustomLineColors(), index);
                        break;
                }
                return label;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Returns null (not empty) for a bad index. The channel names come from resources, e.g.
        /// "Red: 255, Green: 0, Blue: 0".
        /// </summary>
        private string GetRGBRibbonLabel(List<FormattingColor> colors, int index)
        {
            string label = null;
            if (colors != null && colors.Count > 0 && index >= 0 && index < colors.Count)
            {
                FormattingColor color = colors[index];
                label = string.Format("{0}: {1}, {2}: {3}, {4}: {5}", UserInterface.rgbColorRed, color.Red, UserInterface.rgbColorGreen, color.Green, UserInterface.rgbColorBlue, color.Blue);
            }
            return label;
        }

        public override object GetDropdownItemImage([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                stdole.IPictureDisp label = null;
                switch (control.Id)
                {
                    case EMPOWER_FONT_COLOR_ID:
                        label = GetColorImage((officeModel as PowerPointModel).GetEmpowerAllowedFontColors(), index);
                        break;
                    case CUSTOM_FONT_COLOR_ID:
                        label = GetColorImage((officeModel as PowerPointModel).GetCustomFontColors(), index);
                        break;
                    case EMPOWER_FILL_COLOR_ID:
                        label = GetColorImage((officeModel as PowerPointModel).GetEmpowerAllowedFillColors(), index);
                        break;
                    case CUSTOM_FILL_COLOR_ID:
                        label = GetColorImage((officeModel as PowerPointModel).GetCustomFillColors(), index);
                        break;
                    case EMPOWER_LINE_COLOR_ID:
                        label = GetColorImage((officeModel as PowerPointModel).GetEmpowerAllowedLineColors(), index);
                        break;
                    case CUSTOM_LINE_COLOR_ID:
                        label = GetColorImage((officeModel as PowerPointModel).GetCustomLineColors(), index);
                        break;
                }
                return label;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Returns null for a null list or an out-of-range index, which leaves that item without an
        /// image.
        /// </summary>
        private stdole.IPictureDisp GetColorImage(List<FormattingColor> colors, int index)
        {
            stdole.IPictureDisp image = null;
            if (colors != null && colors.Count > 0 && index >= 0 && index < colors.Count)
            {
                image = colors[index].GetImage();
            }
            return image;
        }

        public override bool GetEmpowerDropdownVisibility([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                // The null check below treats a null list and an empty list alike, as "no
                // corporate font".
                List<string> names = (officeModel as PowerPointModel).GetEmpowerAllowedFontNames();
                bool isEmpowerFontApplied = false;
                if (names != null && names.Count > 0)
                {
                    isEmpowerFontApplied = true;
                }
                // The native Font box and the corporate font dropdown are mutually exclusive. The
                // corporate one is shown only when the allowed font list has entries, and every
                // other control stays visible.
                if (control.Id == NATIVE_FONT_ID)
                {
                    return !isEmpowerFontApplied;
                }
                else if (control.Id == EMPOWER_FONT_ID)
                {
                    return isEmpowerFontApplied;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

       

        public override void OnDropdownAction([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, string selectedId, int selectedIndex)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                switch (control.Id)
                {
                    case EMPOWER_FONT_ID:
                        RunFontAction(ribbonControl, selectedIndex);
                        break;
                    case EMPOWER_FONT_COLOR_ID:
                        RunFontColorAction((officeModel as PowerPointModel).GetEmpowerAllowedFontColors(), selectedIndex, true);
                        break;
                    case CUSTOM_FONT_COLOR_ID:
                        RunFontColorAction((officeModel as PowerPointModel).GetCustomFontColors(), selectedIndex, false);
                        break;
                    case EMPOWER_FILL_COLOR_ID:
                        RunFillColorAction((officeModel as PowerPointModel).GetEmpowerAllowedFillColors(), selectedIndex, true);
                        break;
                    case CUSTOM_FILL_COLOR_ID:
                        RunFillColorAction((officeModel as PowerPointModel).GetCustomFillColors(), selectedIndex, false);
                        break;
                    case EMPOWER_LINE_COLOR_ID:
                        RunLineColorAction((officeModel as PowerPointModel).GetEmpowerAllowedLineColors(), selectedIndex, true);
                        break;
                    case CUSTOM_LINE_COLOR_ID:
                        RunLineColorAction((officeModel as PowerPointModel).GetCustomLineColors(), selectedIndex, false);
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        private void RunFontAction(object ribbonControl, int selectedIndex)
        {
            // This reuses the label callback, so a bad index gives an empty string and no font is
            // applied. The label is looked up again at selection time rather than taken from
            // selectedId.
            string fontName = GetDropdownItemLabel(ribbonControl, selectedIndex).ToString();
            if (fontName != string.Empty)
            {
                officeModel.InvokeEmpowerDropdownSetFontAction(fontName);
            }
        }

        private void RunFontColorAction(List<FormattingColor> fontColors, int selectedIndex, bool isEmpowerColor)
        {
            // Out-of-range or null input is ignored silently, because the ribbon may send an index
            // that no longer matches a list that has changed since the dropdown was built.
            if (fontColors != null && fontColors.Count > 0 && selectedIndex >= 0 && selectedIndex < fontColors.Count)
            {
                FormattingColor selectedColor = fontColors[selectedIndex];
                officeModel.InvokeEmpowerDropdownSetFontColorAction(selectedColor.OleColor, isEmpowerColor);
            }
        }

        private void RunFillColorAction(List<FormattingColor> fillColors, int selectedIndex, bool isEmpowerColor)
        {
            if (fillColors != null && fillColors.Count > 0 && selectedIndex >= 0 && selectedIndex < fillColors.Count)
            {
                FormattingColor selectedColor = fillColors[selectedIndex];
                // Fully transparent colours (Alpha 0) are applied the same way as explicit NoFill
                // entries.
                officeModel.InvokeEmpowerDropdownSetFillColorAction(selectedColor.OleColor, selectedColor.NoFill || selectedColor.Alpha == 0, isEmpowerColor);
            }
        }

        private void RunLineColorAction(List<FormattingColor> lineColors, int selectedIndex, bool isEmpowerColor)
        {
            if (lineColors != null && lineColors.Count > 0 && selectedIndex >= 0 && selectedIndex < lineColors.Count)
            {
                FormattingColor selectedColor = lineColors[selectedIndex];
                // Line colours follow the same no-fill rule as fill colours: NoFill or zero alpha
                // means no line.
                officeModel.InvokeEmpowerDropdownSetLineColorAction(selectedColor.OleColor, selectedColor.NoFill || selectedColor.Alpha == 0, isEmpowerColor);
            }
        }

        public override int GetDropdownSelectedIndex([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                IRibbonControl control = ribbonControl as IRibbonControl;
                List<FormattingColor> colors = null;
                switch (control.Id)
                {
                    case EMPOWER_FONT_ID:
                        return (officeModel as PowerPointModel).GetEmpowerFontIndex();
                    case EMPOWER_FONT_COLOR_ID:
                        colors = (officeModel as PowerPointModel).GetEmpowerAllowedFontColors();
                        return (officeModel as PowerPointModel).GetFontColorIndex(colors);
                    case CUSTOM_FONT_COLOR_ID:
                        colors = (officeModel as PowerPointModel).GetCustomFontColors();
                        return (officeModel as PowerPointModel).GetFontColorIndex(colors);
                    case EMPOWER_FILL_COLOR_ID:
                        colors = (officeModel as PowerPointModel).GetEmpowerAllowedFillColors();
                        return (officeModel as PowerPointModel).GetFillColorIndex(colors);
                    case CUSTOM_FILL_COLOR_ID:
                        colors = (officeModel as PowerPointModel).GetCustomFillColors();
                        return (officeModel as PowerPointModel).GetFillColorIndex(colors);
                    case EMPOWER_LINE_COLOR_ID:
                        colors = (officeModel as PowerPointModel).GetEmpowerAllowedLineColors();
                        return (officeModel as PowerPointModel).GetLineColorIndex(colors);
                    case CUSTOM_LINE_COLOR_ID:
                        colors = (officeModel as PowerPointModel).GetCustomLineColors();
                        return (officeModel as PowerPointModel).GetLineColorIndex(colors);
                    default:
                        // -1 is returned for ids that are not listed here; for colour lists, the
                        // model works out the index by matching the current selection's colour.
                        return -1;
                }



            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        public override bool GetDropdownEnabled([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                // A single model flag sets the enabled state for every dropdown routed here,
                // whatever the control id.
                return (officeModel as PowerPointModel).EnableEmpowerFontDropdown();

            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

    }
}
