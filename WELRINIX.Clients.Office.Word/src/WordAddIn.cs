using Microsoft.Office.Core;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Modeling;
using WELRINIX.Clients.Office.Word.Models;
using WELRINIX.Clients.Office.Word.Resources;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Word
{
    /// <summary>
    /// The ProgId is the name the class registers under for COM. Changing it, or the default
    /// interface, changes how the add-in is created and called.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAddInBase))]
    [ProgId("MITEZA.Clients.Office.Word.ManagedWordAddIn")]
    public class WordAddIn : AddInBase
    {
        #region Constants

        /// <summary>
        /// The quick key text is wrapped with a leading and a trailing space. For example, "Ctrl+Q"
        /// becomes " (Ctrl+Q) ".
        /// </summary>
        private const string QUICKKEY_START = " (";
        private const string QUICKKEY_END = ") ";

        #endregion

        /// <summary>
        /// The MITEZA Word shell reaches the add-in through its COM add-in object: the model.
        /// </summary>
        public override void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            // The base connection runs first. The model it leaves in officeModel is then published
            // as the COM add-in's Object. The cast throws if addInInst is not a COMAddIn.
            base.OnConnection(application, connectMode, addInInst, ref custom);
            ((COMAddIn)addInInst).Object = this.officeModel;
        }

        #region IRibbonExtensibility Members

        /// <summary>
        /// Get Screentip of a Ribbon control
        /// </summary>
        /// <param name="ribbonControl">Control for which a Screentip is required</param>
        /// <returns>Screen Tip</returns>
        public override object GetRibbonControlScreentip([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            // Errors go to HandleException and are then rethrown, so this callback never returns a
            // fallback screentip.
            try
            {
                var control = ribbonControl as IRibbonControl;

                // Fetch screen tip name for the Ribbon Control
                string screentipName = officeModel.GetControl(control.Id).ScreentipName;

                // Fetch the screen tip for this control.
                return officeModel.GetUserInterfaceElement(screentipName) + GetScreenTipSuffix(control);
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Construct screen tip suffix.
        /// </summary>
        /// <param name="control">Control to build the screen tip.</param>
        /// <returns>Screen tip suffix.</returns>
        private string GetScreenTipSuffix(IRibbonControl control)
        {
            // Stays empty when the action or its quick key id is missing. When TryGetValue misses,
            // it sets quickKey to null, which the screentip concatenation treats as empty.
            string quickKey = string.Empty;
            //  retrieve action associated with this control
            var action = officeModel.GetAction(control);

            // has a quick key
            if (action?.QuickKeyId != null)
            {
                // A null bindings map means no suffix.
                var bindings = officeModel.QuickKeyBindings;
                // retrieve quick key text
                if (bindings != null && bindings.TryGetValue(action.QuickKeyId, out quickKey))
                {
                    // add start and end characters
                    if (!string.IsNullOrEmpty(quickKey))
                    {
                        // Only non-empty quick key text gets the brackets; an empty binding stays
                        // empty.
                        quickKey = QUICKKEY_START + quickKey + QUICKKEY_END;
                    }
                }
            }

            return quickKey;
        }

        /// <summary>
        /// Get Image of a Ribbon control at run time
        /// </summary>
        /// <param name="ribbonControl">Control for which a image is required</param>
        /// <returns>Image</returns>
        public override object GetRibbonControlImage([MarshalAs(UnmanagedType.IDispatch)] object ribbonControl)
        {
            // As with screentips, errors are handled and rethrown rather than replaced with a
            // default image.
            try
            {
                var control = ribbonControl as IRibbonControl;

                // Fetch image name for the Ribbon Control
                string imageName = officeModel.GetControl(control.Id).ImageName;

                // Fetch the image for this control.
                return GetImage(control, imageName);
            }
            catch (Exception e)
            {
                e.HandleException();
                throw;
            }
        }

        /// <summary>
        /// Get Image of a Ribbon control at run time, dynamically.
        /// </summary>
        /// <param name="control">Control whose image is to be fetched</param>
        /// <param name="imageName">Static image name</param>
        /// <returns>Image</returns>
        private object GetImage(IRibbonControl control, string imageName)
        {
            // retrieve action
            var action = officeModel.GetAction(control);

            // Actions that allow a dynamic image ignore imageName completely. Only the remaining
            // actions use the static name.
            if (action != null && action.AllowDynamicImage)
            {
                // highlight links in document tool i.e. paste with link main button
                if (control.Id == "highlightDocumentMainButton")
                {
                    // Whether the remove-highlight menu button is enabled decides which highlight
                    // image is shown.
                    bool removeHighlightStatus = ((officeModel as WordModel).GetControlEnabled("removeHighlightDocumentMenuButton"));
                    return GetImageAsPerHighlightLinksStatus(removeHighlightStatus);
                }

                // will be default paste type (Table, Picture or Text) image.
                string defaultPasteType = ((officeModel as WordModel).GetDefaultPasteType());
                // Every other dynamic-image control gets the image for the current default paste
                // type.
                return GetImageAsPerDefaultPasteType(defaultPasteType);
            }

            // Static path: the image name is looked up as a user interface element.
            return officeModel.GetUserInterfaceElement(imageName);
        }

        /// <summary>
        /// Get image as per the default paste type
        /// </summary>
        /// <returns>Ribbon image</returns>
        private object GetImageAsPerDefaultPasteType(string defaultPasteType)
        {
            // picture
            if (defaultPasteType == WordModel.DefaultPasteType.Picture.ToString())
            {
                // The paste type is compared with the enum member names, case-sensitively.
                // "Picture" matches here, but "picture" falls through to the generic paste image.
                return UserInterface.Paste_as_Picture_With_Link_32x32;
            }
            // table
            else if (defaultPasteType == WordModel.DefaultPasteType.Table.ToString())
            {
                return UserInterface.Paste_as_Table_With_Link_32x32;
            }
            // text
            else if (defaultPasteType == WordModel.DefaultPasteType.Text.ToString())
            {
                return UserInterface.Paste_as_Text_With_Link_32x32;
            }
            else
                return UserInterface.Paste_With_Link;
        }

        /// <summary>
        /// Get image as per the highlight links status
        /// </summary>
        /// <param name="removeHighlightLinkStatusFlag">when true, this shows the remove highlight Ui</param>
        /// <returns>Ribbon image</returns>
        private object GetImageAsPerHighlightLinksStatus(bool removeHighlightLinkStatusFlag)
        {
            // True shows the "on" image; false shows the standard highlight image.
            if (removeHighlightLinkStatusFlag)
            {
                return UserInterface.Highlight_Links_Main_BUtton_When_On;
            }
            return UserInterface.HighlightLinks;
        }

        #endregion
    }
}
