/*
 * Defines the fixed ribbon control ids and quick-key delimiters for the PowerPoint add-in, and
 * maps each content-library update-notification mode to the id of its ribbon control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Clients.Office.Common.Models.Formatting;
using WELRINIX.Clients.Office.PowerPoint.Resources;

namespace WELRINIX.Clients.Office.PowerPoint
{
    public partial class PowerPointAddIn : AddInBase
    {
        /// <summary>
        /// Together with QUICKKEY_END, this puts a key in parentheses: "Save" + " (" + "S" + ") "
        /// gives "Save (S) ", trailing space included.
        /// </summary>
        private const string QUICKKEY_START = " (";
        private const string QUICKKEY_END = ") ";
        private const string NATIVE_FONT_ID = "Font";
        private const string EMPOWER_FONT_ID = "mioFontDropDown";
        /// <summary>
        /// Font, fill and line colours each have a pair of ids: a corporate one and a custom one
        /// that differ only in their last word.
        /// </summary>
        private const string EMPOWER_FONT_COLOR_ID = "mioColorFontCorporate";
        private const string CUSTOM_FONT_COLOR_ID = "mioColorFontCustom";
        private const string EMPOWER_FILL_COLOR_ID = "mioColorFillCorporate";
        private const string CUSTOM_FILL_COLOR_ID = "mioColorFillCustom";
        private const string EMPOWER_LINE_COLOR_ID = "mioColorLineCorporate";
        private const string CUSTOM_LINE_COLOR_ID = "mioColorLineCustom";
        /// <summary>
        /// These three ids are the values of the map below, one for each notification mode.
        /// </summary>
        private const string EMPOWER_UPDATE_SHOWWIZARD_ID = "contentLibraryUpdate_ShowUpdateWizard";
        private const string EMPOWER_UPDATE_SHOWBAR_ID = "contentLibraryUpdate_ShowNotificationBar";
        private const string EMPOWER_UPDATE_NOUPDATE_ID = "contentLibraryUpdate_NoUpdateNotification";
        /// <summary>
        /// Ids for the content-library commands.
        /// </summary>
        private const string EMPOWER_CUSTOMIZING_TOOL_ID = "contentLibraryCustomizingTool";
        private const string EMPOWER_LIBRARY_ID = "contentLibraryLibrary";
        private const string EMPOWER_SAVE_ID = "contentLibrarySave";
        private const string EMPOWER_UPDATES_ID = "contentLibraryUpdates";
        private const string EMPOWER_GOTO_ID = "contentLibraryGoTo";
        private const string EMPOWER_PRESENTATION_SETTINGS_ID = "contentLibraryPresentationSettings";
        private const string EMPOWER_FOOTER_ID = "contentLibraryFooter";

        /// <summary>
        /// Turns a mode into its control id. A mode not listed here has no entry, so the indexer
        /// throws KeyNotFoundException and TryGetValue returns false. Going from a control id back
        /// to a mode needs a search of the values.
        /// </summary>
        private Dictionary<EmpowerConstants.UpdateNotificationMode, string> EmpowerUpdateEnumToControlIdMap =
            new Dictionary<EmpowerConstants.UpdateNotificationMode, string>
            {
                {EmpowerConstants.UpdateNotificationMode.ShowWizard, EMPOWER_UPDATE_SHOWWIZARD_ID},
                {EmpowerConstants.UpdateNotificationMode.ShowBar, EMPOWER_UPDATE_SHOWBAR_ID},
                {EmpowerConstants.UpdateNotificationMode.NoNotification, EMPOWER_UPDATE_NOUPDATE_ID}
            };

    }
}
