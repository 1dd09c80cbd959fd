/*
 * Connects the PowerPoint application to Empower. The constructor registers a ribbon-state
 * callback and the shared initialized-callback singleton through short-lived EmpowerBridge
 * instances, and Dispose unregisters both. Formatting commands are forwarded to automation
 * actions, with an isEmpower flag choosing the activity name and category. Queries first check
 * EmpowerInitializedCallback.Instance.EmpowerInitialized and a fresh bridge's readiness, then read
 * allowed formats, edition or update mode. Dropdown getters read the current font or colors from
 * the active selection and fall back to an empty string or null.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Automation;
using FENDALIO.Interfaces;
using FENDALIO.Interfaces.Empower;
using FENDALIO.Logging;
using FENDALIO.PowerPointWrappers;
using static FENDALIO.PowerPointWrappers.EnumsWrapper;
using FENDALIO.Settings;
using Newtonsoft.Json;
using MITEZA.Empower;
using MITEZA.PowerPointLayoutApi;
using EmpowerAllowedFormats = WELRINIX.Clients.Office.Common.Models.Formatting.AllowedFormats;

namespace MITEZA.EmpowerApi
{
    public class EmpowerAdapter : IDisposable
    {
        private ApplicationWrapper _app;
        /// <summary>
        /// Kept so that Dispose unregisters the same instance the constructor registered.
        /// </summary>
        private EmpowerRibbonStateCallback _ribbonStateCallback;

        public EmpowerAdapter(ApplicationWrapper app)
        {
            _app = app;

            // The callback must exist before registration; both registrations are skipped silently
            // when the bridge is not enabled at construction.
            _ribbonStateCallback = new EmpowerRibbonStateCallback();
            RegisterRibbonStateCallback();
            RegisterInitializedCallback();
        }

        private void RegisterRibbonStateCallback()
        {
            // Each call builds its own bridge and disposes it when the using block ends.
            using(EmpowerBridge empowerBridge = new EmpowerBridge(_app))
            {
                if (empowerBridge != null && empowerBridge.IsEnabled)
                {
                    empowerBridge.RegisterRibbonStateCallback(_ribbonStateCallback);
                }
            }
        }

        private void RegisterInitializedCallback()
        {
            using(EmpowerBridge empowerBridge = new EmpowerBridge(_app))
            {
                if (empowerBridge != null && empowerBridge.IsEnabled)
                {
                    // The initialized callback is a shared singleton, so every adapter registers
                    // the same instance; its EmpowerInitialized, edition and update mode feed the
                    // query methods below.
                    empowerBridge.RegisterInitializedCallback(EmpowerInitializedCallback.Instance);
                }
            }
        }

        public void EmpowerSetFont(string font)
        {
            // Runs the action at once; selection checks and undo handling happen inside
            // EmpowerSetFontAutomationAction.
            AutomationAction setFontAction = new EmpowerSetFontAutomationAction(_app, font);
            setFontAction.Execute();
        }

        /// <summary>
        /// Uses IsEmpowerReady, not the IsEnabled check used when registering callbacks.
        /// </summary>
        private bool IsEmpowerInitialized()
        {
            using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
            {
                if (empowerBridge != null && empowerBridge.IsEmpowerReady())
                {
                    return true;
                }
            }
            return false;
        }

        public void EmpowerSetFontColor(int oleColor, bool isEmpower)
        {
            // isEmpower only picks the activity name and category: Empower names under
            // CONTENT_LIBRARY, or plain names under FORMATTING. The action type and color are the
            // same either way.
            if (isEmpower)
            {
                AutomationAction setFontColorAction = new FontColorAutomationAction(_app, oleColor, "EmpowerSetFontColor", CommandCategory.CONTENT_LIBRARY);
                setFontColorAction.Execute();
            }
            else
            {
                AutomationAction setFontColorAction = new FontColorAutomationAction(_app, oleColor, "FontColor", "FORMATTING");
                setFontColorAction.Execute();
            }
        }

        /// <summary>
        /// isTransparent is passed to the fill action; the isEmpower naming split is the same as
        /// for font color.
        /// </summary>
        public void EmpowerSetFillColor(int oleColor, bool isTransparent, bool isEmpower)
        {
            if (isEmpower)
            {
                AutomationAction setFontColorAction = new FillColorAutomationAction(_app, oleColor, isTransparent, "EmpowerSetFillColor", CommandCategory.CONTENT_LIBRARY);
                setFontColorAction.Execute();
            }
            else
            {
                AutomationAction setFontColorAction = new FillColorAutomationAction(_app, oleColor, isTransparent, "FillColor", "FORMATTING");
                setFontColorAction.Execute();
            }
        }

        /// <summary>
        /// Line color goes through BorderColorAutomationAction, with the same transparency and
        /// naming rules as fill.
        /// </summary>
        public void EmpowerSetLineColor(int oleColor, bool isTransparent, bool isEmpower)
        {
            if (isEmpower)
            {
                AutomationAction setFontColorAction = new BorderColorAutomationAction(_app, oleColor, isTransparent, "EmpowerSetLineColor", CommandCategory.CONTENT_LIBRARY);
                setFontColorAction.Execute();
            }
            else
            {
                AutomationAction setFontColorAction = new BorderColorAutomationAction(_app, oleColor, isTransparent, "BorderColor", "FORMATTING");
                setFontColorAction.Execute();
            }
        }

        /// <summary>
        /// Returns the allowed font names sorted in place, or an empty list when Empower is not
        /// initialized, not ready, or returns no JSON. Example: a payload listing fonts B then A
        /// yields [A, B].
        /// </summary>
        public List<string> GetEmpowerAllowedFontNames()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized)
            {
                using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
                {
                    if (empowerBridge != null && empowerBridge.IsEmpowerReady())
                    {
                        var json =  empowerBridge.GetEmpowerAllowedFormats();
                        if (json != null)
                        {
                            // Json.NET maps the bridge's JSON onto the allowed-formats model.
                            var tempForm = JsonConvert.DeserializeObject<EmpowerAllowedFormats>(json);
                            tempForm.FontNames.Sort();
                            return tempForm.FontNames;
                        }
                    }
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// The edition cached in the singleton counts only while the bridge also reports ready;
        /// otherwise the result is false.
        /// </summary>
        public bool IsEmpowerInEnterpriseMode()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized)
            {
                using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
                {
                    if (empowerBridge != null && empowerBridge.IsEmpowerReady())
                    {
                        return EmpowerInitializedCallback.Instance.EmpowerEdition == Edition.Enterprise;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the cached mode without touching the bridge; before initialization, or when no
        /// mode was reported, AlertImmediately is returned.
        /// </summary>
        public UpdateNotificationMode GetEmpowerUpdateSettings()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized)
            {
                if (EmpowerInitializedCallback.Instance.UpdateNotificationMode.HasValue)
                {
                    return EmpowerInitializedCallback.Instance.UpdateNotificationMode.Value;
                }
            }
            return UpdateNotificationMode.AlertImmediately;
        }

        /// <summary>
        /// The cache is updated before Empower, so GetEmpowerUpdateSettings returns the new value
        /// without a bridge call. When the bridge is not ready, neither is changed.
        /// </summary>
        public void SetEmpowerUpdateSettings(UpdateNotificationMode setting)
        {
            using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
            {
                if(empowerBridge != null && empowerBridge.IsEmpowerReady())
                {
                    EmpowerInitializedCallback.Instance.UpdateNotificationMode = setting;
                    empowerBridge.SetUpdateNotificationMode(setting);
                }
            }
        }


        /// <summary>
        /// Returns the raw allowed-formats JSON, or null when Empower is not initialized, not
        /// ready, or returned null; GetEmpowerAllowedFontNames parses the same payload.
        /// </summary>
        public string GetEmpowerAllowedFormats()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized)
            {
                using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
                {
                    if (empowerBridge != null && empowerBridge.IsEmpowerReady())
                    {
                        var result = empowerBridge.GetEmpowerAllowedFormats();
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns an empty string when the dropdown is disabled, but null when it is enabled and
        /// the selection is not text, because GetFont returns null then.
        /// </summary>
        public string GetEmpowerDropdownSelection()
        {
            string result = "";
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized && EnableEmpowerFontDropdown())
            {

                using (DocumentWindowWrapper docWind = _app.ActiveWindow)
                {
                    using (SelectionWrapper selection = docWind.Selection)
                    {
                        result = GetFont(selection);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The color getters use the font dropdown's enable rule and return null when it is
        /// disabled or no value is found.
        /// </summary>
        public int? GetEmpowerFontColorDropdownSelection()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized && EnableEmpowerFontDropdown())
            {

                using (DocumentWindowWrapper docWind = _app.ActiveWindow)
                {
                    using (SelectionWrapper selection = docWind.Selection)
                    {
                        return GetFontColor(selection);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reports the first selected shape's fill color, under the same gating as the font color
        /// getter.
        /// </summary>
        public int? GetEmpowerFillColorDropdownSelection()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized && EnableEmpowerFontDropdown())
            {

                using (DocumentWindowWrapper docWind = _app.ActiveWindow)
                {
                    using (SelectionWrapper selection = docWind.Selection)
                    {
                        return GetFillColor(selection);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reports the first selected shape's line color, under the same gating as the font color
        /// getter.
        /// </summary>
        public int? GetEmpowerLineColorDropdownSelection()
        {
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized && EnableEmpowerFontDropdown())
            {

                using (DocumentWindowWrapper docWind = _app.ActiveWindow)
                {
                    using (SelectionWrapper selection = docWind.Selection)
                    {
                        return GetLineColor(selection);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only a plain text selection yields a font name; every other selection type gives null.
        /// </summary>
        private string GetFont(SelectionWrapper selection)
        {
            if (selection.Type == PPTSelectionType.ppSelectionText)
            {
                using (TextRangeWrapper textRange = selection.TextRange)
                {
                    using (FontWrapper font = textRange.Font)
                    {
                        return font.Name;
                    }
                }
            }
            return null; 
        }

        /// <summary>
        /// Returns the font color of the first shape in the range that has a text frame and skips
        /// shapes without one. A missing range, or a SmartArt range, gives null. Example: a
        /// selection of [picture, text box] returns the text box's font RGB.
        /// </summary>
        private int? GetFontColor(SelectionWrapper selection)
        {
            using (ShapeRangeWrapper shapes = GetShapeRange(selection))
            {
                if (shapes != null && shapes.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoSmartArt)
                {
                    for (int i = 0; i < shapes.Count; i++)
                    {
                        using (ShapeWrapper shape = shapes[i])
                        {
                            if (shape.HasTextFrame)
                            {
                                using (TextFrameWrapper textFrame = shape.TextFrame)
                                {
                                    using (TextRangeWrapper textRange = textFrame.TextRange)
                                    {
                                        using (FontWrapper font = textRange.Font)
                                        {
                                            using (ColorFormatWrapper color = font.Color)
                                            {
                                                // Returning from inside the nested using blocks
                                                // disposes each wrapper on the way out.
                                                return color.RGB;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Fill color looks only at shapes[0], so a multi-shape selection reports the first shape's
        /// value.
        /// </summary>
        private int? GetFillColor(SelectionWrapper selection)
        {
            using (ShapeRangeWrapper shapes = GetShapeRange(selection))
            {
                if (shapes != null && shapes.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoSmartArt)
                {
                    // An empty range falls through to null.
                    if (shapes.Count > 0)
                    {
                        using (ShapeWrapper shape = shapes[0])
                        {
                            using (FillFormatWrapper fillFormat = shape.Fill)
                            {
                                return fillFormat.ColorInt;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Line color uses the same first-shape rule as fill color and reads the line's foreground
        /// RGB.
        /// </summary>
        private int? GetLineColor(SelectionWrapper selection)
        {
            using (ShapeRangeWrapper shapes = GetShapeRange(selection))
            {
                if (shapes != null && shapes.Type != FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoSmartArt)
                {
                    if (shapes.Count > 0)
                    {
                        using (ShapeWrapper shape = shapes[0])
                        {
                            using (LineFormatWrapper lineFormat = shape.Line)
                            {
                                using (ColorFormatWrapper color = lineFormat.ForeColor)
                                {
                                    return color.RGB;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Prefers the child range, meaning shapes selected inside a group, over the top-level
        /// range, and returns null when the selection has no shapes. The caller disposes the
        /// result.
        /// </summary>
        private ShapeRangeWrapper GetShapeRange(SelectionWrapper selection)
        {
            ShapeRangeWrapper shapeRange = null;

            if (selection.HasShapeRange())
            {
                if (selection.HasChildShapeRange)
                {
                    shapeRange = selection.ChildShapeRange;
                }
                else
                {
                    shapeRange = selection.ShapeRange;
                }
            }
            return shapeRange;
        }

        /// <summary>
        /// True only when Empower is initialized, the user is logged in, the bridge is ready, and
        /// the selection can take a font. Any exception during these checks is logged and gives
        /// false.
        /// </summary>
        public bool EnableEmpowerFontDropdown()
        {
            bool result = false;
            if (EmpowerInitializedCallback.Instance.EmpowerInitialized)
            {
                try
                {
                    if (CoreSettings.Instance.IsLoggedIn && IsEmpowerInitialized())
                    {
                        result = IsSelectionValidForFontDropdown();
                    }
                }
                catch (Exception e)
                {
                    Logger.Default.Error(e);
                    return result;
                }
            }
            return result;
        }

        /// <summary>
        /// Text selections qualify directly. Shape selections qualify only if their TextRange can
        /// be fetched, and a throw from that probe means false. Slide selections and empty
        /// selections give false.
        /// </summary>
        private bool IsSelectionValidForFontDropdown()
        {
            bool result = false;
            using (DocumentWindowWrapper docWind = _app.ActiveWindow)
            {
                using (SelectionWrapper selection = docWind.Selection)
                {
                    PPTSelectionType type = GetIntendedSelectionType(selection);

                    if (type == PPTSelectionType.ppSelectionText)
                    {
                        result = true;
                    }
                    else if (type == PPTSelectionType.ppSelectionShapes)
                    {
                        try
                        {
                            // The TextRange is fetched only to test that it exists, and it is
                            // disposed immediately.
                            using (selection.TextRange)
                            {
                                result = true;
                            }
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A text selection counts as none when the application window is active and the pane is in
        /// outline view, so outline text does not enable the dropdowns.
        /// </summary>
        private PPTSelectionType GetIntendedSelectionType(SelectionWrapper selection)
        {
            PPTSelectionType result = selection.Type;
            using (DocumentWindowWrapper window = _app.ActiveWindow)
            {
                using (PaneWrapper pane = window.ActivePane)
                {
                    if (result == PPTSelectionType.ppSelectionText)
                    {
                        if (_app.IsWindowActive && pane.ViewType == PPTViewType.ppViewOutline)
                        {
                            result = PPTSelectionType.ppSelectionNone;
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Unregisters both callbacks through fresh bridges; if Empower is not enabled at disposal,
        /// neither is unregistered.
        /// </summary>
        public void Dispose()
        {
            UnregisterRibbonStateCallback();
            UnregisterInitializedCallback();
        }

        private void UnregisterRibbonStateCallback()
        {
            using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
            {
                if (empowerBridge != null && empowerBridge.IsEnabled)
                {
                    empowerBridge.UnregisterRibbonStateCallback(_ribbonStateCallback);
                }
            }
        }

        private void UnregisterInitializedCallback()
        {
            using (EmpowerBridge empowerBridge = new EmpowerBridge(_app))
            {
                if (empowerBridge != null && empowerBridge.IsEnabled)
                {
                    empowerBridge.UnregisterInitializedCallback(EmpowerInitializedCallback.Instance);
                }
            }
        }
    }
}
