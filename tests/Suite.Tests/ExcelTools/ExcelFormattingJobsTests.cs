using System.Collections.Generic;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.ExcelAutomation;
using MITEZA.ExcelFormattingApi;
using MITEZA.Notification;
using MITEZA.StylesAndCyclesApi;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.ExcelTools
{
    /// <summary>
    /// Tests in this collection never run in parallel with any other collection.
    /// </summary>
    [CollectionDefinition("ExcelUndoStack", DisableParallelization = true)]
    public class ExcelUndoStackCollection
    {
    }

    // The Excel tools' commands as the Excel command executor runs them, on the Excel stand-in.
    // Zoom puts its step on the multi-step undo stack, and auto-colour on entry reads the core
    // settings; both are process-wide, so these run alone.
    [Collection("ExcelUndoStack")]
    public class ExcelFormattingJobsTests
    {
        // the user answers "yes" to the no-undo and large-selection prompts
        private class UserSaysYes : PromptManager
        {
            public override bool WarnAboutNoUndo() { return true; }
            public override bool WarnAboutLargeSelectionSize() { return true; }
        }

        /// <summary>
        /// Each test gets a fresh application and workbook. The selection is made before the
        /// context, which answers yes to every prompt.
        /// </summary>
        private static void OnSheet(string selection, System.Action<Application, Worksheet, ExcelAutomationContext> use)
        {
            SettingsHost.Start();
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var range = sheet.GetRange(selection))
                {
                    range.Select();
                }
                use(app, sheet, new ExcelAutomationContext(app, new UserSaysYes()));
            }
        }

        private static void Set(Worksheet sheet, string address, object value)
        {
            using (var cell = sheet.GetRange(address))
            {
                cell.Value2 = value;
            }
        }

        private static T Read<T>(Worksheet sheet, string address, System.Func<Range, T> read)
        {
            using (var cell = sheet.GetRange(address))
            {
                return read(cell);
            }
        }

        private static int FontRgb(Worksheet sheet, string address)
        {
            // The mask drops the alpha byte, e.g. opaque blue 0xFF0000FF becomes 0x0000FF.
            return Read(sheet, address, c => { using (var font = c.Font) { return font.Color.ToArgb() & 0xFFFFFF; } });
        }

        private static void Select(Worksheet sheet, string address)
        {
            using (var cell = sheet.GetRange(address))
            {
                cell.Select();
            }
        }

        [Fact]
        public void NavigationAndViewCommandsMoveToTheLastSheetZoomAndToggleGridlines()
        {
            OnSheet("A1", (app, sheet, context) =>
            {
                using (var book = sheet.Workbook)
                using (var sheets = book.Worksheets)
                using (var last = sheets.AddEmptySheetAtEnd())
                {
                    // The first sheet is activated again, so landing on the last sheet is the
                    // command's doing.
                    sheet.Activate();
                    // The name is read while the wrapper is still open.
                    string lastName = last.Name;

                    new LastSheetAutomationAction(context).Execute();
                    using (var active = app.GetActiveWorksheet())
                    {
                        Assert.Equal(lastName, active.Name);
                    }
                }

                using (var window = app.GetActiveWindow())
                {
                    double zoom = window.Zoom;
                    bool gridlines = window.DisplayGridlines;

                    new IncreaseZoomAutomationAction(context).Execute();
                    new ToggleGridlinesAutomationAction(context).Execute();

                    Assert.True(window.Zoom > zoom);
                    Assert.Equal(!gridlines, window.DisplayGridlines);
                }
            });
        }

        [Fact]
        public void InsertingARowAboveTheSelectionMovesItsValuesDownAndHidingHidesIt()
        {
            OnSheet("A2", (app, sheet, context) =>
            {
                Set(sheet, "A2", "second");

                // A row is inserted above A2, so "second" moves to A3 and A2 is left empty.
                new InsertRowColumnCommand(context, RangeType.Row).Invoke();
                Assert.Equal("second", Read(sheet, "A3", c => c.Value2));
                Assert.Null(Read(sheet, "A2", c => c.Value2));

                // The hide command works on the selection, which now holds the moved value.
                Select(sheet, "A3");
                new HideRowColumnCommand(context, RangeType.Row).Invoke();
                Assert.True(Read(sheet, "A3", c => { using (var row = c.EntireRow) { return row.Hidden; } }));
            });
        }

        [Fact]
        public void NumberFormattingShiftsDecimalsButLeavesDatesAndTogglesLeaderDots()
        {
            OnSheet("A1:A3", (app, sheet, context) =>
            {
                Set(sheet, "A1", 1.5);
                Set(sheet, "A2", -3.0);
                Set(sheet, "A3", 45000.0);
                using (var a3 = sheet.GetRange("A3")) { a3.NumberFormat = "d-mmm-yy"; }

                // With false, each number is multiplied by ten (1.5 becomes 15, -3 becomes -30),
                // while the date-formatted 45000 is left as is.
                new ShiftDecimalCommand(context, false).Invoke();

                Assert.Equal(15.0, Read(sheet, "A1", c => c.Value2));
                Assert.Equal(-30.0, Read(sheet, "A2", c => c.Value2));
                Assert.Equal(45000.0, Read(sheet, "A3", c => c.Value2));

                Select(sheet, "B1");
                using (var b1 = sheet.GetRange("B1")) { b1.NumberFormat = "0.00"; }
                new LeaderDotsCommand(context, "LeaderDots", "FORMATTING").Invoke();
                // The first press writes all four sections and appends "*." to each one.
                Assert.Equal("0.00*.;-0.00*.;0.00*.;@*.", Read(sheet, "B1", c => c.NumberFormat));
                new LeaderDotsCommand(context, "LeaderDots", "FORMATTING").Invoke();
                // The second press strips the dots but keeps the four-section form; it does not
                // restore "0.00".
                Assert.Equal("0.00;-0.00;0.00;@", Read(sheet, "B1", c => c.NumberFormat));
            });
        }

        [Fact]
        public void ACustomCycleAppliesItsFirstStepAndASecondPressTheNext()
        {
            var cycle = new FormatCycle
            {
                Name = "MyPercentCycle",
                FormatCycleSteps = new List<FormatCycleStep>
                {
                    new FormatCycleStep("0%", new FormatChangesList { FormatChanges = new List<FormatChange> { new FormatChange("NumberFormat", "0%") } }, true, false),
                    new FormatCycleStep("0.0%", new FormatChangesList { FormatChanges = new List<FormatChange> { new FormatChange("NumberFormat", "0.0%") } }, true, false)
                }
            };
            OnSheet("C3", (app, sheet, context) =>
            {
                var press = new RangeFormatCycleAutomationAction(context, "MyPercentCycle", "FORMATTING", cycle);

                // The first press on an unformatted cell applies the first step.
                press.Execute();
                Assert.Equal("0%", Read(sheet, "C3", c => c.NumberFormat));
                // A second press on the same cell moves on to the next step.
                press.Execute();
                Assert.Equal("0.0%", Read(sheet, "C3", c => c.NumberFormat));
            });
        }

        [Fact]
        public void ACycleStepThatChangesTheCaseAndSetsBoldDoesBoth()
        {
            var cycle = new FormatCycle
            {
                Name = "MyCaseCycle",
                FormatCycleSteps = new List<FormatCycleStep>
                {
                    new FormatCycleStep("Upper bold", new FormatChangesList { FormatChanges = new List<FormatChange> { new FormatChange("CharacterCase", "Uppercase"), new FormatChange("Bold", "true") } }, true, false)
                }
            };
            OnSheet("D4", (app, sheet, context) =>
            {
                Set(sheet, "D4", "net revenue");

                // The single step makes both changes to the cell: the case and the bold.
                new RangeFormatCycleAutomationAction(context, "MyCaseCycle", "FORMATTING", cycle).Execute();

                Assert.Equal("NET REVENUE", Read(sheet, "D4", c => c.Value2));
                Assert.Equal(true, Read(sheet, "D4", c => { using (var font = c.Font) { return font.Bold; } }));
            });
        }

        [Fact]
        public void AutoColourOfTheSelectionColoursInputsPartialInputsAndFormulasApart()
        {
            OnSheet("A1:A3", (app, sheet, context) =>
            {
                Set(sheet, "A1", 5.0);
                using (var a2 = sheet.GetRange("A2")) { a2.SetFormula("=A1*2"); }
                using (var a3 = sheet.GetRange("A3")) { a3.SetFormula("=SUM(A1:A2)"); }

                // The action colours with the settings held by ExcelMiCycleManager.
                new AutoColorSelectionAutomationAction(context, "AutoColorSelection", "FORMATTING", ExcelMiCycleManager.Instance.AutoColorSettings).Execute();

                // the default settings: inputs blue, formulas black, a formula with a typed number purple
                Assert.Equal(0x0000FF, FontRgb(sheet, "A1"));
                // "=A1*2" contains the typed number 2, so it counts as a partial input. The SUM
                // refers only to cells, so it stays black.
                Assert.Equal(0x800080, FontRgb(sheet, "A2"));
                Assert.Equal(0x000000, FontRgb(sheet, "A3"));
            });
        }

        [Fact]
        public void AutoColourOnEntryColoursAValueAsItIsTyped()
        {
            OnSheet("B2", (app, sheet, context) =>
            {
                // Both settings are process-wide, so they are saved here and restored in finally.
                bool onEntry = CoreSettings.Instance.AutoColorOnEntryEnabled;
                bool noUndoWarning = CoreSettings.Instance.IsUndoWarningDisabled;
                // Hooks go on before the manager starts, and in finally they go off after it is
                // disposed.
                app.EnableWrapperEventHooks(250);
                AutoColorOnEntryManager.Initialize(app);
                try
                {
                    CoreSettings.Instance.AutoColorOnEntryEnabled = true;
                    CoreSettings.Instance.IsUndoWarningDisabled = true;

                    Set(sheet, "B2", 42.0);

                    // A typed number is an input, so it turns blue.
                    Assert.Equal(0x0000FF, FontRgb(sheet, "B2"));
                }
                finally
                {
                    AutoColorOnEntryManager.Instance.Dispose();
                    app.DisableWrapperEventHooks();
                    CoreSettings.Instance.AutoColorOnEntryEnabled = onEntry;
                    CoreSettings.Instance.IsUndoWarningDisabled = noUndoWarning;
                }
            });
        }

        [Fact]
        public void ConditionalWrappingWrapsFormulasInIfErrorAndLeavesValues()
        {
            OnSheet("A1:A2", (app, sheet, context) =>
            {
                using (var a1 = sheet.GetRange("A1")) { a1.SetFormula("=B1/C1"); }
                Set(sheet, "A2", 7.0);

                // The pattern "IFERROR({0}" and the value "0" give =IFERROR(B1/C1,"0"). A cell
                // without a formula is left alone.
                new ConditionalWrappingCommand(context, "IFERROR({0}", "0", "ConditionalWrappingIfError", "FORMULAS").Invoke();

                Assert.Equal("=IFERROR(B1/C1,\"0\")", Read(sheet, "A1", c => c.Formula));
                Assert.Equal(7.0, Read(sheet, "A2", c => c.Value2));
            });
        }

        [Fact]
        public void ConditionalWrappingTakesItsOwnIfWrapOffAgainAndLeavesTextAsTyped()
        {
            OnSheet("A1:A2", (app, sheet, context) =>
            {
                using (var a1 = sheet.GetRange("A1")) { a1.SetFormula("=B1/C1"); }
                // The apostrophe makes Excel keep "007" as text.
                Set(sheet, "A2", "'007");

                new ConditionalWrappingCommand(context, "ISERROR({0})", "N/A", "ConditionalWrappingIsError", "FORMULAS").Invoke();
                // The ISERROR pattern wraps the formula whole: =IF(ISERROR(B1/C1),"N/A",B1/C1).
                Assert.Equal("=IF(ISERROR(B1/C1),\"N/A\",B1/C1)", Read(sheet, "A1", c => c.Formula));

                // a second press takes the wrap off again, and the text cell keeps its leading zeros
                new ConditionalWrappingCommand(context, "ISERROR({0})", "N/A", "ConditionalWrappingIsError", "FORMULAS").Invoke();
                Assert.Equal("=B1/C1", Read(sheet, "A1", c => c.Formula));
                Assert.Equal("007", Read(sheet, "A2", c => c.Value2));
            });
        }

        [Fact]
        public void TheMultiStepUndoTakesBackAToolsZoom()
        {
            OnSheet("A1", (app, sheet, context) =>
            {
                using (var window = app.GetActiveWindow())
                {
                    double zoom = window.Zoom;
                    new IncreaseZoomAutomationAction(context).Execute();
                    // This confirms the zoom really changed, so the undo below has a step to take
                    // back.
                    Assert.NotEqual(zoom, window.Zoom);

                    new ExecuteUndoCustomAutomationAction(context, "ExcelMultiStepUndo", "PRODUCTIVITY").Execute();
                    Assert.Equal(zoom, window.Zoom);
                }
            });
        }
    }
}
