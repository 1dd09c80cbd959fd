/*
 * Tests the add-in's multi-step undo as it learns of changes through the wrappers' events. Each
 * test enables event hooks, initializes the UndoEventManager singleton on the application and
 * changes cell A1. It then takes the latest entry from the UndoStackManager singleton, runs its
 * undo and checks that A1 is back to "before". The finally blocks dispose the manager and disable
 * the hooks even when an assertion fails, because the singletons outlive the test. The shared
 * collection keeps tests that use them from running in parallel.
 */
using FENDALIO.ExcelWrappers;
using MITEZA.ExcelUndoCustom;
using Xunit;

namespace Suite.Tests.Excel
{
    // The add-in's multi-step undo (MITEZA.ExcelUndoCustom), fed by the wrappers' events from the Excel stand-in.
    [Collection("ExcelUndoStack")]
    public class ExcelUndoCustomTests
    {
        [Fact]
        public void AValueTypedOverASelectedCellIsRecordedAndUndone()
        {
            using (var app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application()))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                app.EnableWrapperEventHooks(250);
                UndoEventManager.Instance.Initialize(app);
                try
                {
                    using (var a1 = sheet.GetRange("A1"))
                    {
                        a1.Value2 = "before";
                        a1.Select();
                        a1.Value2 = "after";
                    }

                    // The cast yields null if the latest entry is not a BaseUndoObject, which the
                    // next assertion catches.
                    var undo = UndoStackManager.Instance.GetLatestUndo() as BaseUndoObject;
                    Assert.NotNull(undo);
                    undo.ExecuteUndo(app);

                    using (var a1 = sheet.GetRange("A1"))
                    {
                        Assert.Equal("before", a1.Value2);
                    }
                }
                finally
                {
                    UndoEventManager.Instance.Dispose();
                    app.DisableWrapperEventHooks();
                }
            }
        }

        [Fact]
        public void AValueTypedIntoTheActiveCellOfASelectionIsRecordedAsTyping()
        {
            var excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
            using (var app = Application.CreateWrapper(excel))
            using (var books = app.Workbooks)
            using (var book = books.AddNewBook())
            using (var sheet = book.ActiveSheet)
            {
                app.EnableWrapperEventHooks(250);
                UndoEventManager.Instance.Initialize(app);
                try
                {
                    using (var a1 = sheet.GetRange("A1"))
                    using (var cells = sheet.GetRange("A1:A3"))
                    {
                        a1.Value2 = "before";
                        cells.Select();
                        // Excel's own undo of the typing, which gives back the old value
                        excel.Macros["UndoTyping"] = args => { a1.Value2 = "before"; return null; };
                        // The undo label and the "UndoTyping" macro are registered before the
                        // write. The change is then expected to be recorded as typing, and its
                        // undo restores "before".
                        excel.OnUndo("Undo Typing", "UndoTyping");
                        a1.Value2 = "after";
                    }

                    var undo = UndoStackManager.Instance.GetLatestUndo() as BaseUndoObject;
                    // The friendly name begins with the word Typing followed by the new value in
                    // quotes.
                    Assert.StartsWith("Typing 'after'", undo.FriendlyUndoName);
                    undo.ExecuteUndo(app);

                    using (var a1 = sheet.GetRange("A1"))
                    {
                        Assert.Equal("before", a1.Value2);
                    }
                }
                finally
                {
                    UndoEventManager.Instance.Dispose();
                    app.DisableWrapperEventHooks();
                }
            }
        }
    }
}
