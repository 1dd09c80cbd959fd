/*
 * Colours cells by content type (inputs, formulas, functions, links, hyperlinks) using colours
 * taken from the enabled changes of a format cycle's first step. Subclasses choose which ranges to
 * colour by overriding GetListOfRangesForAutoColor. PreAutomationTasks must run first: it
 * validates the Excel state, resolves the selected range, checks protection, computes the range
 * list, builds the colour settings and snapshots undo steps. AutomationTask then runs the
 * auto-colour command on each range. TryRegisterUndoStep registers the collected snapshots, and
 * CleanUp disposes the window and selected range kept from PreAutomationTasks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using FENDALIO.Exceptions;
using FENDALIO.ExcelUndo;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using MITEZA.ExcelAutomation;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Settings;
using MITEZA.Localization;
using MITEZA.StylesAndCycles;
using Range = FENDALIO.ExcelWrappers.Range;

namespace MITEZA.StylesAndCyclesApi
{
    public class AutoColorAutomationAction : ExcelAutomationAction
    {
        /// <summary>
        /// Holds one range snapshot per coloured range, taken before any change so the whole run
        /// undoes as one step.
        /// </summary>
        private readonly UndoStepAggregate undoStepAggregate = new UndoStepAggregate();
        private readonly List<UndoStep> _autoColorUndo = new List<UndoStep>();
        private readonly FENDALIO.ExcelWrappers.Application _excelApplication;
        private Window _window;
        private Selection _selection;
        private bool _isUndoEnabled;
        private readonly string _undoText = ResourceStrings.Excel_Undo_AutoColor;
        /// <summary>
        /// Only changes whose Enabled flag is set are kept. Each Property name must be one of the
        /// eight content types handled in GetAutoColorSettingsFromRangeFormatSteps, or building the
        /// settings throws.
        /// </summary>
        private readonly List<FormatChange> _autoColorSteps = new List<FormatChange>();
        /// <summary>
        /// Assigned only when the range list has a first element; otherwise AutomationTask returns
        /// before reading it.
        /// </summary>
        private Range.AutoColorSettingsArgs _autoColorSettingsData;
        private IEnumerable<Range> _autoColorListOfRanges;
        private Range _originalRange;
        protected AutoColorAutomationAction(ExcelAutomationContext excelContext, string activityType, string category, FormatCycle cycle, bool runReadinessTest = true) : base(excelContext, activityType, category, runReadinessTest)
        {
            _excelApplication = excelContext.ExcelApplication;

            // With an empty cycle the step list stays empty, so every content type later falls
            // back to the placeholder colour.
            if (cycle.FormatCycleSteps.Count > 0)
            {
                _autoColorSteps = cycle.FormatCycleSteps[0].FormatChanges.FormatChanges.Where(x => x.Enabled).ToList();
            }
        }

        private IEnumerable<Range> _listOfRangesForAutoColor;

        /// <summary>
        /// Without an override this returns whatever the backing field already holds, which is null
        /// until assigned, so the action then finds no ranges and changes nothing.
        /// </summary>
        protected virtual IEnumerable<Range> GetListOfRangesForAutoColor(Range selection)
        {
            return _listOfRangesForAutoColor;
        }

        /// <summary>
        /// Each read calls the virtual method again and caches its result; PreAutomationTasks reads
        /// it once, after _originalRange is set.
        /// </summary>
        private IEnumerable<Range> ListOfRangesForAutoColor => _listOfRangesForAutoColor = GetListOfRangesForAutoColor(_originalRange);

        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            // Each check throws, ending the action before anything is captured or changed. The
            // no-undo prompt comes last, so the user is asked only after the earlier checks pass.
            if (!_excelApplication.HasActiveWorkbook())
            {
                throw new NoActiveWorkbookException();
            }

            if (!_excelApplication.TryGetSelection(out _selection))
            {
                throw new NoSelectionException(ResourceStrings.Excel_ShortCutKeys_NoSelection);
            }

            if (!_excelApplication.TryGetActiveWindow(out _window))
            {
                throw new NoActiveWindowException();
            }

            if (_excelApplication.IsExcelEditMode)
            {
                throw new ExcelInEditModeException();
            }

            if (!_automationContext.PromptManager.WarnAboutNoUndo())
            {
                throw new AutomationActionCanceledException();
            }

            // The selection wrapper is disposed as soon as its range is extracted; _originalRange
            // lives on and is disposed in CleanUp.
            using (_selection)
            {
                if (!_selection.TryGetRange(out _originalRange))
                {
                    throw new NotCellTypeException(ResourceStrings.Excel_ShortCutKeys_SelectionNotValid);
                }
            }

            // A clone is passed because the check disposes the range it receives, and
            // _originalRange is still needed to build the range list.
            CheckForProtectedWorkbookWorksheet(_originalRange.Clone());

            _autoColorListOfRanges = ListOfRangesForAutoColor;

            // Settings are built only when there is at least one range; a null list or a null
            // first element leaves them unset.
            if (_autoColorListOfRanges != null && _autoColorListOfRanges.FirstOrDefault() != null)
            {
                GetAutoColorSettingsData();
            }

            TryCreateUndoStep();
        }

        /// <summary>
        /// Workbook structure or window protection throws with a localised warning, while a
        /// protected worksheet throws a plain locked-range exception. The passed range and every
        /// wrapper obtained here are disposed on exit.
        /// </summary>
        private void CheckForProtectedWorkbookWorksheet(Range range)
        {
            using (range)
            using (var worksheet = range.Worksheet)
            using (var workbook = worksheet.Workbook)
            {
                if (workbook.IsStructureProtected || workbook.AreWindowsProtected)
                {
                    throw new SelectedRangeIsLockedException(ResourceStrings.Excel_ShortCutKeys_RunQuickKeyOnProtectedWorkbookWarning);
                }

                if (worksheet.IsProtected)
                {
                    using (worksheet.Protection)
                    {
                        throw new SelectedRangeIsLockedException();
                    }
                }
            }
        }

        protected override void TryCreateUndoStep()
        {
            // Stored so that TryRegisterUndoStep registers only when snapshots were taken under
            // the same condition.
            _isUndoEnabled = SingleStepUndoEnabled();

            if (_isUndoEnabled && _autoColorListOfRanges != null && _autoColorListOfRanges.FirstOrDefault() != null)
            {
                foreach (var range in _autoColorListOfRanges)
                {
                    undoStepAggregate.Add(RangeUndoStep.Create(range));
                }
            }
        }

        protected override void AutomationTask()
        {
            // Mirrors the guard in PreAutomationTasks, so _autoColorSettingsData is set whenever
            // the loop runs.
            if (_autoColorListOfRanges == null || _autoColorListOfRanges.FirstOrDefault() == null)
            {
                return;
            }

            // The workbook comes from the first range's sheet, and its pictures are unlinked for
            // the whole loop; the outer finally relinks them even if a range fails.
            using (var ws = _autoColorListOfRanges.First().Worksheet)
            using (var workbook = ws.Workbook)
            {
                workbook.UnlinkPictures();
                try
                {
                    foreach (var range in _autoColorListOfRanges)
                    {
                        // A failing range is logged and skipped so the others still get coloured.
                        // Each range is disposed right after use, so the list cannot be used again
                        // after this loop.
                        try
                        {
                            range.DoAutoColorRangeCommand(_autoColorSettingsData);
                        }
                        catch (Exception e)
                        {
                            Logger.Default.Error(e.Message + ": " + e.StackTrace.ToString());
                        }
                        finally
                        {
                            range.Dispose();
                        }
                    }
                }
                finally
                {
                    workbook.LinkPictures();
                }
            }
        }

        /// <summary>
        /// Each Ignore flag is true when its colour is Color.Empty, which holds for any content
        /// type the cycle step does not set. Colours go to Excel as OLE values, R + G*256 +
        /// B*65536: with Inputs set to "#0000FF", IgnoreInputs is false and InputsColor is
        /// 16711680.
        /// </summary>
        private Range.AutoColorSettingsArgs GetAutoColorSettingsData()
        {
            var autoColorSettings = GetAutoColorSettingsFromRangeFormatSteps();

            _autoColorSettingsData = new Range.AutoColorSettingsArgs
            {
                SkipText = autoColorSettings.ExceptAutoColorText,
                SkipDates = autoColorSettings.ExceptAutoColorDates,
                IgnorePartialInputs = autoColorSettings.PartialInputsColor.Color.IsEmpty,
                IgnoreMELMEFENFunctions = autoColorSettings.MELMEFENFunctionsColor.Color.IsEmpty,
                IgnoreInputs = autoColorSettings.InputsColor.Color.IsEmpty,
                IgnoreExternalWorkbookLinks = autoColorSettings.ExternalWorkbookLinksColor.Color.IsEmpty,
                IgnoreOtherWorksheetLinks = autoColorSettings.OtherWorksheetLinksColor.Color.IsEmpty,
                IgnoreSameWorksheetLinks = autoColorSettings.SameWorksheetLinksColor.Color.IsEmpty,
                IgnoreHyperlinks = autoColorSettings.HyperlinksColor.Color.IsEmpty,
                IgnoreFormulas = autoColorSettings.FormulasColor.Color.IsEmpty,
                PartialInputsColor = ColorTranslator.ToOle(autoColorSettings.PartialInputsColor.Color),
                MELMEFENFunctionsColor = ColorTranslator.ToOle(autoColorSettings.MELMEFENFunctionsColor.Color),
                InputsColor = ColorTranslator.ToOle(autoColorSettings.InputsColor.Color),
                ExternalWorkbookLinksColor = ColorTranslator.ToOle(autoColorSettings.ExternalWorkbookLinksColor.Color),
                OtherWorksheetLinksColor = ColorTranslator.ToOle(autoColorSettings.OtherWorksheetLinksColor.Color),
                SameWorksheetLinksColor = ColorTranslator.ToOle(autoColorSettings.SameWorksheetLinksColor.Color),
                HyperlinksColor = ColorTranslator.ToOle(autoColorSettings.HyperlinksColor.Color),
                FormulasColor = ColorTranslator.ToOle(autoColorSettings.FormulasColor.Color),
            };
            return _autoColorSettingsData;
        }

        /// <summary>
        /// Maps each step's Property name to a colour field; an unrecognised name throws with a
        /// localised message. The text, dates, bullets and on-entry flags are set inside the loop,
        /// so with no steps they keep their AutoColorSettings defaults.
        /// </summary>
        private AutoColorSettings GetAutoColorSettingsFromRangeFormatSteps()
        {
            var AutoColorSettings = new AutoColorSettings();
            // Placeholder with Color.Empty, which marks a content type as not to be coloured.
            var UnknowColorEntity = new ColorEntity(Color.Empty, ColorEntityType.NONE, 0.0);
            foreach (var autoColorSetting in _autoColorSteps)
            {
                switch (autoColorSetting.Property)
                {
                    case "Inputs":
                        AutoColorSettings.InputsColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "Formulas":
                        AutoColorSettings.FormulasColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "Functions":
                        AutoColorSettings.MELMEFENFunctionsColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "PartialInputs":
                        AutoColorSettings.PartialInputsColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "SameWorksheetLinks":
                        AutoColorSettings.SameWorksheetLinksColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "OtherWorksheetLinks":
                        AutoColorSettings.OtherWorksheetLinksColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "ExternalWorkbookLinks":
                        AutoColorSettings.ExternalWorkbookLinksColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    case "Hyperlinks":
                        AutoColorSettings.HyperlinksColor = ConvertHEXColorToColorObject(autoColorSetting.Value);
                        break;
                    default:
                        throw new AutomationActionException(string.Format(ResourceStrings.QuickKeys_InvalidCellType, autoColorSetting.Property));
                }

                AutoColorSettings.ExceptAutoColorText = CoreSettings.Instance.DontAutoColorText;
                AutoColorSettings.ExceptAutoColorDates = CoreSettings.Instance.DontAutoColorDates;
                AutoColorSettings.ExceptAutoColorBulletsAndNumbering = false;
                AutoColorSettings.AutoColorCellsOnEntry = false;
            }

            // Reflection replaces every property still null after the loop with the placeholder,
            // so GetAutoColorSettingsData can read .Color on each colour field without null
            // checks.
            foreach (PropertyInfo prop in AutoColorSettings.GetType().GetProperties())
            {
                if (prop.GetValue(AutoColorSettings, null) == null)
                {
                    prop.SetValue(AutoColorSettings, UnknowColorEntity, null);
                }
            }

            return AutoColorSettings;
        }

        /// <summary>
        /// ColorTranslator.FromHtml accepts "#RRGGBB" strings and colour names, so "#FF0000" gives
        /// red. A string it cannot parse throws out of PreAutomationTasks.
        /// </summary>
        private ColorEntity ConvertHEXColorToColorObject(string hexColorCode)
        {
            return new ColorEntity(ColorTranslator.FromHtml(hexColorCode), ColorEntityType.NORMAL, 1.0);
        }
        protected override void TryRegisterUndoStep()
        {
            // Uses the same condition as TryCreateUndoStep, so only a filled aggregate is
            // registered.
            if (_isUndoEnabled && _autoColorListOfRanges != null && _autoColorListOfRanges.FirstOrDefault() != null)
            {
                UndoService.RegisterUndoStep(_excelApplication, undoStepAggregate, _undoText, true);
            }
        }
        public override void CleanUp()
        {
            base.CleanUp();

            // Null-conditional because PreAutomationTasks can throw before these are assigned.
            _window?.Dispose();
            _originalRange?.Dispose();
        }
    }
}
