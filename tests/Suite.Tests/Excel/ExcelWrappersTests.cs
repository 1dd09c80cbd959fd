/*
 * Tests the Excel wrappers as the tools use them. The tests cover values and formulas through save
 * and reopen, binding to a running Excel, nested selection operations, cell walks with
 * ProperEnumerate, auto-colouring by cell kind, sheet protection, error-value wrapping and legend
 * entries. The workbook tests open a fresh application, workbook and sheet through NewExcel and
 * dispose every wrapper with using blocks, taking each range in its own short block.
 * LegendEntryStandIn and LegendEntriesStandIn implement the interop legend interfaces over plain
 * arrays, so the legend wrapper runs without a chart.
 */
using System.Collections.Generic;
using System.Drawing;
using FENDALIO.ExcelWrappers;
using FENDALIO.ExcelWrappers.Utils;
using Xunit;

namespace Suite.Tests.Excel
{
    // The Excel wrappers over the Excel stand-in, as the tools reach them.
    public class ExcelWrappersTests
    {
        private static Application NewExcel()
        {
            return Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application());
        }

        [Fact]
        public void ValuesAndFormulasWrittenThroughARangeReadBackAfterSavingAndOpening()
        {
            // A GUID-named file in the temp folder, deleted after the checks.
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + ".xlsx");
            using (var app = NewExcel())
            using (var books = app.Workbooks)
            {
                using (var book = books.AddNewBook())
                using (var sheet = book.ActiveSheet)
                {
                    using (var a1 = sheet.GetRange("A1"))
                    {
                        a1.Value2 = 21.0;
                    }
                    using (var b1 = sheet.GetRange("B1"))
                    {
                        b1.SetFormula("=A1*2");
                    }
                    book.SaveAs(path);
                    // Close(false) closes without saving again, so the reopen below reads only
                    // what SaveAs wrote.
                    book.Close(false);
                }

                using (var book = books.Open(path))
                using (var sheet = book.ActiveSheet)
                using (var a1 = sheet.GetRange("A1"))
                using (var b1 = sheet.GetRange("B1"))
                {
                    Assert.Equal(21.0, a1.Value2);
                    // Formula returns the text as written, while A1's Value2 comes back as the
                    // double 21.0.
                    Assert.Equal("=A1*2", b1.Formula);
                }
            }
            System.IO.File.Delete(path);
        }

        [Fact]
        public void BindingToARunningExcelWhenNoneRunsGivesNull()
        {
            // The test expects null when no Excel instance is running.
            Assert.Null(Application.BindToRunningApplication());
        }

        [Fact]
        public void ASelectionOperationNestedInAnotherLetsLaterOnesOnOtherThreadsRun()
        {
            // The inner call returns 1 and the outer one adds 1, giving 2; a nested call on the
            // same thread must not wait on the outer one.
            Assert.Equal(2, Application.ExecuteSelectionOperation(() => Application.ExecuteSelectionOperation(() => 1) + 1));

            // This runs on a pool thread after the nested calls have finished, and Result blocks
            // until it returns 3, so anything the earlier calls left held would hang here.
            int fromOtherThread = System.Threading.Tasks.Task.Run(() => Application.ExecuteSelectionOperation(() => 3)).Result;
            Assert.Equal(3, fromOtherThread);
        }

        [Fact]
        public void TheCellWalkVisitsTheUsedRangeRowByRowAndStopsWhenAsked()
        {
            using (var app = NewExcel())
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var cells = sheet.GetRange("A1:B2"))
                {
                    // One 2x2 array write fills A1:B2, so the used range is exactly A1:B2.
                    cells.Value2 = new object[,] { { "a", "b" }, { "c", "d" } };
                }

                var visited = new List<string>();
                using (var used = sheet.UsedRange)
                {
                    used.ProperEnumerate((cell, state, formula, value, row, col) =>
                    {
                        // Row and column are 1-based, so A1 gives "a11" and B1 gives "b12"; the
                        // walk finishes row 1 before moving to row 2.
                        visited.Add(value + row + col);
                        return true;
                    });
                }
                Assert.Equal(new[] { "a11", "b12", "c21", "d22" }, visited);

                visited.Clear();
                using (var used = sheet.UsedRange)
                {
                    used.ProperEnumerate((cell, state, formula, value, row, col) =>
                    {
                        visited.Add(value);
                        // Returning false at "b" stops the walk, so "c" and "d" are never visited.
                        return value != "b";
                    });
                }
                Assert.Equal(new[] { "a", "b" }, visited);
            }
        }

        [Fact]
        public void TheCellWalkSkipsEmptyFormulasWhenAskedAndMergedCellsBeyondTheFirst()
        {
            using (var app = NewExcel())
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var a1 = sheet.GetRange("A1"))
                {
                    a1.Value2 = "x";
                }
                using (var merged = sheet.GetRange("A2:B2"))
                {
                    // After the merge, B2 lies inside the merged cell anchored at A2.
                    merged.MergeCells = true;
                }

                var visited = new List<string>();
                using (var block = sheet.GetRange("A1:B2"))
                {
                    block.ProperEnumerate((cell, state, formula, value, row, col) =>
                    {
                        visited.Add("" + row + col);
                        return true;
                    }, true, false, true);
                }
                Assert.Equal(new[] { "11" }, visited);

                visited.Clear();
                using (var block = sheet.GetRange("A1:B2"))
                {
                    block.ProperEnumerate((cell, state, formula, value, row, col) =>
                    {
                        visited.Add("" + row + col);
                        return true;
                    });
                }
                // With the default flags the empty cells are visited, but B2, inside the merge
                // anchored at A2, is not, which leaves "11", "12" and "21".
                Assert.Equal(new[] { "11", "12", "21" }, visited);
            }
        }
            [Fact]
        public void AutoColourPaintsInputsFormulasAndSheetLinksAndLeavesIgnoredKindsAlone()
        {
            using (var app = NewExcel())
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var cells = sheet.GetRange("A1:D1"))
                {
                    // One kind per cell from A1 to D1: a constant, a formula, a link to another
                    // sheet and a link on the same sheet.
                    cells.SetFormulas(new object[,] { { "5", "=SUM(A1:A1)", "=Sheet2!A1", "=A1" } });
                }

                // Colours go in as OLE colour values, and the checks compare the font colours read
                // back as ARGB.
                var settings = new Range.AutoColorSettingsArgs
                {
                    InputsColor = ColorTranslator.ToOle(Color.Blue),
                    FormulasColor = ColorTranslator.ToOle(Color.Black),
                    OtherWorksheetLinksColor = ColorTranslator.ToOle(Color.Green),
                    IgnoreSameWorksheetLinks = true,
                    SameWorksheetLinksColor = ColorTranslator.ToOle(Color.Red)
                };
                using (var cells = sheet.GetRange("A1:D1"))
                {
                    cells.DoAutoColorRangeCommand(settings);
                }

                Assert.Equal(Color.Blue.ToArgb(), FontColor(sheet, "A1"));
                Assert.Equal(Color.Black.ToArgb(), FontColor(sheet, "B1"));
                Assert.Equal(Color.Green.ToArgb(), FontColor(sheet, "C1"));
                // D1 holds a same-sheet link and IgnoreSameWorksheetLinks is set, so it must not
                // get the red meant for such links.
                Assert.NotEqual(Color.Red.ToArgb(), FontColor(sheet, "D1"));
            }
        }

        [Fact]
        public void DeletingCellsOfAProtectedSheetFailsAndKeepsThem()
        {
            using (var app = NewExcel())
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                using (var a1 = sheet.GetRange("A1"))
                {
                    a1.Value2 = "kept";
                }
                sheet.ProtectAllowingFormattingCells(false);
                using (var a1 = sheet.GetRange("A1"))
                {
                    Assert.Throws<System.Runtime.InteropServices.COMException>(() => a1.Delete());
                    // The value is read through the same wrapper after the failed delete, which
                    // shows that the cell was left untouched.
                    Assert.Equal("kept", a1.Value2);
                }
            }
        }

        [Fact]
        public void ASingleExcelErrorValueComesBackWrapped()
        {
            // as FENDALIO.Linking RangeInfo wraps the Value2 of a one-cell range
            object wrapped = ExcelCvErrWrapper.WrapExcelCvErrors((int)ExcelCvErrWrapper.CvErrorType.ErrNA);
            // The wrapped value must be an ErrorWrapper whose ErrorCode equals the integer that
            // was passed in.
            Assert.Equal((int)ExcelCvErrWrapper.CvErrorType.ErrNA, Assert.IsType<System.Runtime.InteropServices.ErrorWrapper>(wrapped).ErrorCode);
        }

        // a chart legend's entries as Excel hands them out (the stand-in draws no charts)
        private class LegendEntryStandIn : Microsoft.Office.Interop.Excel.LegendEntry
        {
            /// <summary>
            /// Delete sets this field, so the test can see which entry the wrapper reached.
            /// </summary>
            public bool Deleted;
            public Microsoft.Office.Interop.Excel.Font Font { get { return null; } }
            public Microsoft.Office.Interop.Excel.ChartFormat Format { get { return null; } }
            public object Delete() { Deleted = true; return null; }
        }

        private class LegendEntriesStandIn : Microsoft.Office.Interop.Excel.LegendEntries
        {
            public LegendEntryStandIn[] Entries = { new LegendEntryStandIn(), new LegendEntryStandIn() };
            public int Count { get { return Entries.Length; } }
            /// <summary>
            /// Item is 1-based like Excel's collections, so index 1 returns the first array
            /// element.
            /// </summary>
            public Microsoft.Office.Interop.Excel.LegendEntry Item(object index) { return Entries[(int)index - 1]; }
            public System.Collections.IEnumerator GetEnumerator() { return Entries.GetEnumerator(); }
        }

        [Fact]
        public void ALegendEntryTakenByItsZeroBasedIndexCanBeDeleted()
        {
            var legendEntries = new LegendEntriesStandIn();
            // The wrapper's Item takes a zero-based index, so Item(1) must reach the second entry,
            // which Excel numbers 2.
            using (var entries = LegendEntries.CreateWrapper(legendEntries))
            using (var second = entries.Item(1))
            {
                second.Delete();
            }
            Assert.True(legendEntries.Entries[1].Deleted);
        }

        private static int FontColor(Worksheet sheet, string address)
        {
            using (var cell = sheet.GetRange(address))
            using (var font = cell.Font)
            {
                return font.Color.ToArgb();
            }
        }
    }
}
