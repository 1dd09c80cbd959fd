/*
 * Answers PowerPoint ribbon callbacks for a COM-visible add-in whose default COM interface is
 * IAddInBase. Most callbacks cast the incoming object to IRibbonControl, switch on its Id, and
 * either answer from officeModel cast to PowerPointModel or defer to AddInBase. Each of the six
 * color dropdowns (an EMPOWER and a CUSTOM list for font, fill and line) has one model getter, and
 * the count, screentip, image, selected-index and action callbacks all call that same getter, so
 * an index means the same color everywhere. The three update-notification buttons act as one group
 * through EmpowerUpdateEnumToControlIdMap, built in the constructor. Callbacks with a try block
 * pass any exception to HandleException and then rethrow it to the ribbon caller.
 */
using Microsoft.Practices.Unity.InterceptionExtension;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Formatting;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.PowerPoint.Resources;
using WELRINIX.Clients.Office.Common.Models.Modeling;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;

namespace WELRINIX.Clients.Office.PowerPoint
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAddInBase))]
    public partial class PowerPointAddIn : AddInBase
    {
        /// <summary>
        /// Builds the one-to-one map between each update-notification mode and its ribbon button
        /// id. GetRibbonControlPressed reads it forward by mode, and OnRibbonAction2 scans it
        /// backward by id, so a mode must have an entry here for either callback to handle it.
        /// </summary>
        public PowerPointAddIn()
        {
            EmpowerUpdateEnumToControlIdMap = new Dictionary<EmpowerConstants.UpdateNotificationMode, string>
            {
                { EmpowerConstants.UpdateNotificationMode.ShowWizard, EMPOWER_UPDATE_SHOWWIZARD_ID },
                { EmpowerConstants.UpdateNotificationMode.ShowBar, EMPOWER_UPDATE_SHOWBAR_ID },
                { EmpowerConstants.UpdateNotificationMode.NoUpdate, EMPOWER_UPDATE_NOUPDATE_ID }
            };
        }

        /// <summary>
        /// The MITEZA PowerPoint shell reaches the add-in through its COM add-in object: the model.
        /// </summary>
        public override void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // The base connection handling runs first, and officeModel is published as the
            // COMAddIn's Object only after it returns, so the exposed value is whatever
            // officeModel holds once the base call has finished.
            base.OnConnection(application, connectMode, addInInst, ref custom);
            ((Microsoft.Office.Core.COMAddIn)addInInst).Object = this.officeModel;
        }

        /// <summary>
        /// Called by Ribbon Designer to get the screentip of a ribbon control. 
        /// </summary>
        public override object GetRibbonControlScreentip(
            [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                // The cast uses as, so the rest of the method relies on the ribbon always passing
                // an IRibbonControl.
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                // ScreentipName is a key rather than display text, and it is resolved through
                // GetUserInterfaceElement on the next lines.
                string screenTip = this.officeModel.GetControl(control.Id).ScreentipName;
                string screenTipSuffix = GetScreenTipSuffix(control);
                // The null-conditional ToString turns an unresolved element into null, which
                // string.Concat treats as empty, so the result is then just the quick-key suffix,
                // or an empty string if there is none.
                return string.Concat(officeModel.GetUserInterfaceElement(screenTip)?.ToString(), screenTipSuffix); 
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception, with its stack trace intact, after
                // HandleException has run; every callback below with a try block ends the same
                // way.
                ex.HandleException();
                throw;
            }
        }

        public override bool GetRibbonControlVisible(
            [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;

            // These seven controls are shown only when PowerPointModel reports enterprise mode and
            // the base rule also allows them; every other control uses the base rule alone.
            if (control.Id == EMPOWER_CUSTOMIZING_TOOL_ID || control.Id == EMPOWER_LIBRARY_ID || control.Id == EMPOWER_SAVE_ID
                || control.Id == EMPOWER_UPDATES_ID || control.Id == EMPOWER_GOTO_ID || control.Id == EMPOWER_PRESENTATION_SETTINGS_ID || control.Id == EMPOWER_FOOTER_ID)
            {
               return (officeModel as PowerPointModel).IsEmpowerInEnterpriseMode() && base.GetRibbonControlVisible(ribbonControl);
            }

            return base.GetRibbonControlVisible(ribbonControl);
        }

        public override void OnRibbonAction2(
                   [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, bool pressed)
        {
            Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;


            // The three update-mode buttons are handled entirely here and return early, so they
            // never reach base.OnRibbonAction; the mode is found by matching the clicked id
            // against the map values, not from the pressed argument.
            if (control.Id == EMPOWER_UPDATE_SHOWBAR_ID || control.Id == EMPOWER_UPDATE_SHOWWIZARD_ID || control.Id == EMPOWER_UPDATE_NOUPDATE_ID)
            {
                foreach (var item in EmpowerUpdateEnumToControlIdMap)
                {
                    if (control.Id == item.Value)
                    {
                        (officeModel as PowerPointModel).SetEmpowerUpdateSettings(item.Key);
                    }
                }
                // The three ids tested above are exactly the map's values, so exactly one entry
                // matches and one setting is stored before UpdateControls runs.
                this.officeModel.UpdateControls();
                return;
            }

            base.OnRibbonAction(ribbonControl);
        }

        public override bool GetRibbonControlPressed(
        [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;

            // Behaves like an option group, because only the id mapped to the stored mode compares
            // equal. For example, with ShowBar stored, the ShowBar button reports pressed and the
            // ShowWizard and NoUpdate buttons report not pressed.
            if(control.Id == EMPOWER_UPDATE_SHOWBAR_ID || control.Id == EMPOWER_UPDATE_SHOWWIZARD_ID || control.Id == EMPOWER_UPDATE_NOUPDATE_ID)
            {
                EmpowerConstants.UpdateNotificationMode settingModeSetting = (officeModel as PowerPointModel).GetEmpowerUpdateSettings();
                return control.Id == EmpowerUpdateEnumToControlIdMap[settingModeSetting];
            }

            return base.GetRibbonControlPressed(ribbonControl);
        }

        /// <summary>
        /// Called by Ribbon Designer to get the image of a ribbon control.
        /// </summary>
        public override object GetRibbonControlImage(
            [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;

                // Color dropdown buttons get a palette drawn from the list they open; every other
                // control falls back to the image named by its control definition.
                switch (control.Id)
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
                        // ImageName is a name that GetImage resolves through
                        // GetUserInterfaceElement, unless the control's action allows a dynamic
                        // image.
                        string image = this.officeModel.GetControl(control.Id).ImageName;
                        return GetImage(control, image);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Generates an image, a palette of different colored squares that corresponds to the colors in the passed in list.
        /// </summary>
        private stdole.IPictureDisp DrawColorPreviewImage(List<FormattingColor> colors)
        {
            // A null list is treated as empty, so the result is a palette of four -1 entries
            // rather than a NullReferenceException.
            if (colors == null)
            {
                colors = new List<FormattingColor>();
            }
            List<int> colorRGBValues = new List<int> { };
            // White colors are left out of the preview, so they never take one of the four
            // squares.
            foreach (FormattingColor color in colors)
            {
                if (!color.IsWhite())
                {
                    colorRGBValues.Add(color.OleColor);
                }
            }
            // Pads the list to four values with -1, and with more than four non-white colors only
            // the first four reach the drawer. For example, [white, red, blue] becomes
            // [red.OleColor, blue.OleColor, -1, -1].
            while (colorRGBValues.Count < 4)
            {
                colorRGBValues.Add(-1);
            }

            RibbonImageDrawer drawer = new RibbonImageDrawer();
            // A new RibbonImageDrawer is created on each call, and the values are passed in list
            // order, so the first non-white color fills the first square.
            return drawer.DrawFourSquareColorPalette(colorRGBValues[0], colorRGBValues[1], colorRGBValues[2], colorRGBValues[3]);
        }

        /// <summary>
        /// Gets the suffix to be appended to the screentip
        /// This string contains the quick keys of the action connected with the control
        /// </summary>
        /// <param name="control"> Ribbon Control</param>
        private string GetScreenTipSuffix(Microsoft.Office.Core.IRibbonControl control)
        {
            string quickKeyString = string.Empty;

            ActionDescriptor actionDescriptor = officeModel.GetAction(control);
            if (actionDescriptor != null && actionDescriptor.QuickKeyId != null)
            {
                Dictionary<string, string> quickKeyBindings = officeModel.QuickKeyBindings;
                // If the bindings exist but hold no entry for the id, TryGetValue sets
                // quickKeyString to null, so this method can return null as well as empty; the
                // screentip caller's string.Concat treats both as no suffix.
                if (quickKeyBindings != null && quickKeyBindings.TryGetValue(actionDescriptor.QuickKeyId, out quickKeyString)
                    && !string.IsNullOrEmpty(quickKeyString))
                {
                    // Only a non-empty binding is wrapped. A binding X becomes QUICKKEY_START
                    // followed by X followed by QUICKKEY_END.
                    quickKeyString = $"{QUICKKEY_START}{quickKeyString}{QUICKKEY_END}";
                }
            }
            return quickKeyString;
        }

        /// <summary>
        /// Get the ribbon control image. The image visibility is updated to match the current state.
        /// </summary>
        /// <param name="control"> The ribbon control</param>
        /// <param name="imageName"> The image name of the control</param>
        private object GetImage(Microsoft.Office.Core.IRibbonControl control, string imageName)
        {
            ActionDescriptor actionDescriptor = officeModel.GetAction(control);
            // Only actions marked AllowDynamicImage get a state-dependent image; all others get
            // the static image named by the control definition.
            if (actionDescriptor != null && actionDescriptor.AllowDynamicImage)
            {
                bool removeHighlightLinkStatusFlag = false; 
                // The highlight-links main button shows its "on" image while the
                // removeHighlightLinksFromPresentation control is enabled, so the enabled state of
                // that other control serves as the status flag.
                if (control.Id == "highlightLinksGroupMainButton")
                {
                    removeHighlightLinkStatusFlag = (officeModel as PowerPointModel).GetControlEnabled("removeHighlightLinksFromPresentation");
                    return GetImageAsPerHighlightLinksStatus(removeHighlightLinkStatusFlag);
                }
                
                // Any other dynamic-image control gets the icon for the model's current default
                // paste type.
                string defaultPasteType = (officeModel as PowerPointModel).GetDefaultPasteType();
                return GetImageAsPerDefaultPasteType(defaultPasteType);
            }
            return officeModel.GetUserInterfaceElement(imageName);
        }

        /// <summary>
        /// Gets image according to the default paste type passed to it.
        /// </summary>
        /// <param name="defaultPasteType">The defaultPasteType</param>
        /// <returns>Image as per the supplied default paste type</returns>
        private object GetImageAsPerDefaultPasteType(String defaultPasteType)
        {
            // The paste type arrives as a string and is compared with DefaultPasteType member
            // names, so it must match a name exactly, including case. Any other value, null
            // included, falls through to the generic Paste_With_Link image.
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
            return UserInterface.Paste_With_Link;
        }

        /// <summary>
        /// Gets image according to the highlight link status passed to it.
        /// </summary>
        /// <param name="removeHighlightLinkStatusFlag">Highlight link status</param>
        /// <returns>Image according to status passed to the function.</returns>
        private object GetImageAsPerHighlightLinksStatus(bool removeHighlightLinkStatusFlag)
        {
            // True selects the "on" variant of the highlight-links image, and false selects the
            // normal one.
            if (removeHighlightLinkStatusFlag)
            {
                return UserInterface.Highlight_Links_Main_BUtton_When_On;
            }
            return UserInterface.Highlight_Links_Main_BUtton;
        }

        /// <summary>
        /// Called by Ribbon Designer so it can ask the addin how many items should be in the drop-down. 
        /// ItemCount returns the number of allowed fonts or colors for the drop-down.
        /// </summary>
        /// <returns>ItemCount</returns>
        public override object GetDropdownItemCount([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                PowerPointModel powerPointModel = officeModel as PowerPointModel;
                // Each case counts the same list that the screentip, image and action callbacks
                // index into, so the indexes the ribbon requests stay in range.
                switch (control.Id)
                {
                    case EMPOWER_FONT_ID:
                        return CountNullableList(powerPointModel.GetEmpowerAllowedFontNames());
                    case EMPOWER_FONT_COLOR_ID:
                        return CountNullableList(powerPointModel.GetEmpowerAllowedFontColors());
                    case CUSTOM_FONT_COLOR_ID:
                        return CountNullableList(powerPointModel.GetCustomFontColors());
                    case EMPOWER_FILL_COLOR_ID:
                        return CountNullableList(powerPointModel.GetEmpowerAllowedFillColors());
                    case CUSTOM_FILL_COLOR_ID:
                        return CountNullableList(powerPointModel.GetCustomFillColors());
                    case EMPOWER_LINE_COLOR_ID:
                        return CountNullableList(powerPointModel.GetEmpowerAllowedLineColors());
                    case CUSTOM_LINE_COLOR_ID:
                        return CountNullableList(powerPointModel.GetCustomLineColors());
                    default:
                        // Any control outside these seven ids reports an empty dropdown.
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
        /// A null list and an empty list both count as 0, so a model with no configured list shows
        /// an empty dropdown instead of throwing.
        /// </summary>
        private int CountNullableList<T>(List<T> list)
        {
            if (list == null)
            {
                return 0;
            }
            return list.Count;
        }

        public override object GetDropdownItemLabel(
           [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                string fontName = string.Empty;
                // Only the EMPOWER font dropdown has text labels. Every other control, and any
                // index outside the font list, gets an empty string, which RunFontAction reads as
                // no selection.
                if (control.Id == EMPOWER_FONT_ID)
                {
                    List<string> fontNames = (officeModel as PowerPointModel).GetEmpowerAllowedFontNames();
                    // Bounds are checked first, so a negative or too-large index leaves the label
                    // empty instead of throwing.
                    if (fontNames != null && fontNames.Count > 0 && index >= 0 && index < fontNames.Count)
                    {
                        fontName = fontNames[index];
                    }
                }

                return fontName;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        public override object GetDropdownItemScreentip(
          [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                string screentip = string.Empty;
                // Color items are described by screentip rather than label. An unlisted control
                // returns an empty string, while an out-of-range index returns null from
                // GetRGBRibbonLabel.
                switch (control.Id)
                {
                    case EMPOWER_FONT_COLOR_ID:
                        screentip = GetRGBRibbonLabel((officeModel as PowerPointModel).GetEmpowerAllowedFontColors(), index);
                        break;
                    case CUSTOM_FONT_COLOR_ID:
                        screentip = GetRGBRibbonLabel((officeModel as PowerPointModel).GetCustomFontColors(), index);
                        break;
                    case EMPOWER_FILL_COLOR_ID:
                        screentip = GetRGBRibbonLabel((officeModel as PowerPointModel).GetEmpowerAllowedFillColors(), index);
                        break;
                    case CUSTOM_FILL_COLOR_ID:
                        screentip = GetRGBRibbonLabel((officeModel as PowerPointModel).GetCustomFillColors(), index);
                        break;
                    case EMPOWER_LINE_COLOR_ID:
                        screentip = GetRGBRibbonLabel((officeModel as PowerPointModel).GetEmpowerAllowedLineColors(), index);
                        break;
                    case CUSTOM_LINE_COLOR_ID:
                        screentip = GetRGBRibbonLabel((officeModel as PowerPointModel).GetCustomLineColors(), index);
                        break;
                }
                return screentip;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Gets the RGB description of the color at the given index.
        /// </summary>
        private string GetRGBRibbonLabel(List<FormattingColor> colors, int index)
        {
            String strColor = null;
            // The index is checked against the list before it is read, so a null list or an
            // out-of-range index yields null instead of an exception.
            if (colors != null && colors.Count > 0 && index >= 0 && index < colors.Count)
            {
                FormattingColor color = colors[index];
                // Produces each of the three channel names from the UserInterface resources
                // followed by its value. For example, Red 255, Green 128 and Blue 0 give "<red>:
                // 255, <green>: 128, <blue>: 0".
                strColor = $"{UserInterface.rgbColorRed}: {color.Red}, {UserInterface.rgbColorGreen}: {color.Green}, {UserInterface.rgbColorBlue}: {color.Blue}";
            }

            return strColor;
        }

        public override object GetDropdownItemImage(
          [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, int index)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                stdole.IPictureDisp image = null;

                // Each swatch comes from base.GetColorImage, with the same list and index the
                // count callback used. A control not listed here gets a null image.
                switch (control.Id)
                {
                    case EMPOWER_FONT_COLOR_ID:
                        image = base.GetColorImage((officeModel as PowerPointModel).GetEmpowerAllowedFontColors(), index);
                        break;
                    case CUSTOM_FONT_COLOR_ID:
                        image = base.GetColorImage((officeModel as PowerPointModel).GetCustomFontColors(), index);
                        break;
                    case EMPOWER_FILL_COLOR_ID:
                        image = base.GetColorImage((officeModel as PowerPointModel).GetEmpowerAllowedFillColors(), index);
                        break;
                    case CUSTOM_FILL_COLOR_ID:
                        image = base.GetColorImage((officeModel as PowerPointModel).GetCustomFillColors(), index);
                        break;
                    case EMPOWER_LINE_COLOR_ID:
                        image = base.GetColorImage((officeModel as PowerPointModel).GetEmpowerAllowedLineColors(), index);
                        break;
                    case CUSTOM_LINE_COLOR_ID:
                        image = base.GetColorImage((officeModel as PowerPointModel).GetCustomLineColors(), index);
                        break;
                }
                return image;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        public override bool GetEmpowerDropdownVisibility(
        [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                // Visibility depends only on whether the allowed-font list has entries, not on
                // which fonts it holds.
                List<string> fontNames = (officeModel as PowerPointModel).GetEmpowerAllowedFontNames();
                bool empowerDropdownEnabled = false;
                if (fontNames != null && fontNames.Count > 0)
                {
                    empowerDropdownEnabled = true;
                }

                // The native and EMPOWER font dropdowns are mutually exclusive. A non-empty
                // allowed-font list shows the EMPOWER dropdown and hides the native one, while a
                // null or empty list does the reverse; every other control stays visible.
                if (control.Id == NATIVE_FONT_ID)
                {
                    return !empowerDropdownEnabled;
                }
                else if (control.Id == EMPOWER_FONT_ID)
                {
                    return empowerDropdownEnabled;
                }

                return true;
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }



        public override void OnDropdownAction(
        [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl, string selectedId, int selectedIndex)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;
                // The selection is read from selectedIndex into the same list the count and
                // screentip callbacks used, not from selectedId. EMPOWER cases pass true for
                // isEmpowerColor and CUSTOM cases pass false.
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
            // Reads the font name through GetDropdownItemLabel, so the applied font is exactly the
            // label shown. An empty result from a bad index means no font is applied.
            string fontName = GetDropdownItemLabel(ribbonControl, selectedIndex).ToString();
            if (fontName != "")
            {
                officeModel.InvokeEmpowerDropdownSetFontAction(fontName);
            }
        }

        private void RunFontColorAction(List<FormattingColor> fontColors, int selectedIndex, bool isEmpowerColor)
        {
            // A null list or an out-of-range index does nothing; otherwise the color is handed to
            // the model as its OLE integer value.
            if (fontColors != null && fontColors.Count > 0 && selectedIndex >= 0 && selectedIndex < fontColors.Count)
            {
                FormattingColor color = fontColors[selectedIndex];
                officeModel.InvokeEmpowerDropdownSetFontColorAction(color.OleColor, isEmpowerColor);
            }
        }

        private void RunFillColorAction(List<FormattingColor> fillColors, int selectedIndex, bool isEmpowerColor)
        {
            if (fillColors != null && fillColors.Count > 0 && selectedIndex >= 0 && selectedIndex < fillColors.Count)
            {
                FormattingColor color = fillColors[selectedIndex];
                // A color flagged NoFill or with Alpha 0 is sent with the no-fill flag set. For
                // example, Alpha 0 on a white color still passes true, so full transparency wins
                // over the RGB value.
                officeModel.InvokeEmpowerDropdownSetFillColorAction(color.OleColor, color.NoFill || color.Alpha == 0, isEmpowerColor);
            }
        }

        private void RunLineColorAction(List<FormattingColor> lineColors, int selectedIndex, bool isEmpowerColor)
        {
            if (lineColors != null && lineColors.Count > 0 && selectedIndex >= 0 && selectedIndex < lineColors.Count)
            {
                FormattingColor color = lineColors[selectedIndex];
                // Line colors follow the same rule as fills: NoFill or a fully transparent alpha
                // sets the flag passed alongside the OLE color.
                officeModel.InvokeEmpowerDropdownSetLineColorAction(color.OleColor, color.NoFill || color.Alpha == 0, isEmpowerColor);
            }
        }

        public override int GetDropdownSelectedIndex(
          [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                Microsoft.Office.Core.IRibbonControl control = ribbonControl as Microsoft.Office.Core.IRibbonControl;

                List<FormattingColor> colors = null;
                // Font, fill and line colors each use their own index lookup on the model, given
                // the list shown in that dropdown; the font dropdown asks the model for its index
                // directly.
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
                        // Any other control reports -1 as its selected index.
                        return -1;
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
                throw;
            }
        }

        public override bool GetDropdownEnabled(
        [MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            try
            {
                // Every dropdown routed here gets the same enabled state, because the control id
                // is not examined.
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
