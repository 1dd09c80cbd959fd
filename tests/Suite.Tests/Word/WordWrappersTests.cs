using System.Drawing;
using System.IO;
using FENDALIO.WordWrappers;
using Xunit;
using WordFileFormat = FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordFileFormat;

namespace Suite.Tests.Word
{
    // The Word wrappers over the Word stand-in, as the tools reach them.
    public class WordWrappersTests
    {
        private static ApplicationWrapper NewWord()
        {
            return ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.Word.Application());
        }

        private static string TempFile(string extension)
        {
            // A new GUID in each name keeps runs from clashing on files, and finally blocks delete
            // them.
            return Path.Combine(Path.GetTempPath(), "pptword-" + System.Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void TextATableAndAPictureInsertedReadBackAfterSavingAndOpening()
        {
            string picture = TempFile(".png");
            string file = TempFile(".docx");
            using (var bitmap = new Bitmap(96, 48))
            {
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            try
            {
                using (var app = NewWord())
                {
                    using (var documents = app.Documents)
                    using (var document = documents.AddNewDocument())
                    {
                        using (var selection = app.Selection)
                        {
                            selection.TypeText("Revenue");
                            selection.TypeParagraph();
                        }
                        // "Revenue" is 7 characters and the paragraph mark is the 8th, so position
                        // 8 starts the empty second paragraph where the 2 x 3 table goes.
                        using (var end = document.Range(8, 8))
                        using (var tables = document.Tables)
                        using (var table = tables.Add(end, 2, 3))
                        using (var cell = table.Cell(1, 2))
                        using (var cellRange = cell.Range)
                        {
                            // Cell(1, 2) is row 1, column 2, counted from 1, while tables[0] and
                            // inlineShapes[0] count from 0.
                            cellRange.Text = "42";
                        }
                        using (var start = document.Range(0, 0))
                        using (var inlineShapes = document.InlineShapes)
                        using (var shape = inlineShapes.AddPicture(picture, false, true, start))
                        {
                            shape.AlternativeText = "chart of revenue";
                        }
                        document.SaveAs(file, WordFileFormat.wdFormatDocument);
                        // The document is closed without saving, so what is read back can only
                        // come from the saved file.
                        document.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges);
                    }

                    using (var documents = app.Documents)
                    using (var document = documents.Open(file, false))
                    using (var content = document.Content)
                    using (var tables = document.Tables)
                    using (var table = tables[0])
                    using (var cell = table.Cell(1, 2))
                    using (var cellRange = cell.Range)
                    using (var inlineShapes = document.InlineShapes)
                    using (var shape = inlineShapes[0])
                    {
                        Assert.Contains("Revenue", content.Text);
                        Assert.Equal(1, tables.Count);
                        // A cell's range text ends with "\r" after the content.
                        Assert.Equal("42\r", cellRange.Text);
                        Assert.Equal("chart of revenue", shape.AlternativeText);
                    }
                }
            }
            finally
            {
                File.Delete(picture);
                File.Delete(file);
            }
        }

        [Fact]
        public void EditsToASavedDocumentAreKeptWhenItIsClosedAskingToSaveThem()
        {
            string file = TempFile(".docx");
            try
            {
                using (var app = NewWord())
                {
                    using (var documents = app.Documents)
                    using (var document = documents.AddNewDocument())
                    {
                        // The document is saved while still empty, so the typed text can reach the
                        // file only through the close with wdSaveChanges.
                        document.SaveAs(file, WordFileFormat.wdFormatDocument);
                        using (var selection = app.Selection)
                        {
                            selection.TypeText("Revenue");
                        }
                        document.Close(Microsoft.Office.Interop.Word.WdSaveOptions.wdSaveChanges);
                    }

                    using (var documents = app.Documents)
                    using (var document = documents.Open(file, false))
                    using (var content = document.Content)
                    {
                        Assert.Contains("Revenue", content.Text);
                    }
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ABookmarkAddedOverARangeIsFoundAgainByNameAfterTextIsInsertedBeforeIt()
        {
            using (var app = NewWord())
            using (var documents = app.Documents)
            using (var document = documents.AddNewDocument())
            {
                using (var selection = app.Selection)
                {
                    selection.TypeText("Net income");
                }
                // Positions 4 to 10 of "Net income" are "income".
                using (var income = document.Range(4, 10))
                using (var bookmarks = document.Bookmarks)
                using (bookmarks.Add("_CIQX7X", income))
                {
                }
                using (var start = document.Range(0, 0))
                {
                    // Inserting "Q3 " at the start moves the bookmarked text to 7..13. The
                    // bookmark has to follow it and still read "income".
                    start.Text = "Q3 ";
                }

                using (var bookmarks = document.Bookmarks)
                using (var bookmark = bookmarks["_CIQX7X"])
                using (var range = bookmark.Range)
                {
                    Assert.True(bookmarks.Exists("_CIQX7X"));
                    Assert.Equal("income", range.Text);
                }
            }
        }

        [Fact]
        public void ATagLongerThanOneChunkSetOnARangeIsReadBackThroughAnotherWrapperOverTheSameText()
        {
            // At 450 characters the tag is longer than one chunk, and its two different halves
            // make a wrong join or order show.
            string linkInfo = new string('x', 250) + new string('y', 200);
            using (var app = NewWord())
            using (var documents = app.Documents)
            using (var document = documents.AddNewDocument())
            {
                using (var selection = app.Selection)
                {
                    selection.TypeText("Net income");
                }
                using (var income = document.Range(4, 10))
                {
                    income.Tags.SetTag("CIQLI", linkInfo);
                }

                // These are new wrappers over the same span, so the tag belongs to the text, not
                // to the wrapper that set it. "Net" at 0..3 does not overlap it and has no tag.
                using (var income = document.Range(4, 10))
                using (var other = document.Range(0, 3))
                {
                    Assert.Equal(linkInfo, income.Tags.GetTag("CIQLI"));
                    Assert.False(other.Tags.ContainsTag("CIQLI"));
                }
            }
        }

        [Fact]
        public void TypingIntoTheSelectionReachesTheSelectionChangeEvent()
        {
            using (var app = NewWord())
            using (var documents = app.Documents)
            using (documents.AddNewDocument())
            {
                int changes = 0;
                // The handler is hooked after the document is added, so only the typing is
                // counted: one TypeText, one event.
                app.SelectionChange += (sender, args) => changes++;

                using (var selection = app.Selection)
                {
                    selection.TypeText("x");
                }

                Assert.Equal(1, changes);
            }
        }
    }
}
