using System.Drawing;
using System.IO;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using MITEZA.WordDocumentTools;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.Word
{
    // The Document Tools engine (MITEZA.WordDocumentTools) on the Word stand-in's document, as the Document Tools adapter calls it.
    [Collection("WordTools")]
    public class DocumentToolsTests
    {
        private static ApplicationWrapper NewWordWithText(string text)
        {
            var app = ApplicationWrapper.CreateWrapper(new Microsoft.Office.Interop.Word.Application());
            using (var documents = app.Documents)
            using (documents.AddNewDocument())
            using (var selection = app.Selection)
            {
                selection.TypeText(text);
            }
            return app;
        }

        /// <summary>
        /// Positions count characters with the end left out, so Select(app, 8, 12) on "Heading body
        /// text" covers "body".
        /// </summary>
        private static void Select(ApplicationWrapper app, int start, int end)
        {
            using (var selection = app.Selection)
            {
                selection.SetRange(start, end);
            }
        }

        [Fact]
        public void CopiedFormatIsPastedOntoOtherText()
        {
            using (var app = NewWordWithText("Heading body text"))
            {
                Select(app, 0, 7);
                using (var selection = app.Selection)
                using (var font = selection.Font)
                {
                    // Word reads true as -1 for font flags, which is why -1 is set here and
                    // expected below.
                    font.Bold = -1;
                    font.Size = 20;
                }
                // The manager is one per process, so each test hands it its own application before
                // using it. The shared collection keeps these tests from running at the same time.
                TextFormatManager.Instance.Initialize(app);
                TextFormatManager.Instance.CopyFormat();

                Select(app, 8, 12);
                // The flags pick what is pasted: Format carries the bold and Size carries the 20
                // pt.
                TextFormatManager.Instance.ApplyCopiedFormat(PasteFormatOptions.Format | PasteFormatOptions.Size);

                using (var document = app.ActiveDocument)
                using (var body = document.Range(8, 12))
                using (var font = body.Font)
                {
                    Assert.Equal(-1, font.Bold);
                    Assert.Equal(20f, font.Size);
                }
                // The copied format stays available after a paste.
                Assert.True(TextFormatManager.Instance.CanPaste);
            }
        }

        [Fact]
        public void StoredFormatIsKeptInTheSettingsAndAppliedByName()
        {
            // Saved formats are kept in the settings, so the settings host has to be running
            // before SaveFormat.
            SettingsHost.Start();
            using (var app = NewWordWithText("Title and body"))
            {
                Select(app, 0, 5);
                using (var selection = app.Selection)
                using (var font = selection.Font)
                {
                    font.Italic = -1;
                    font.Size = 16;
                }
                var manager = TextFormatManager.Instance;
                manager.Initialize(app);
                var format = manager.Capture();
                format.Name = "Word test title";
                manager.SaveFormat(format);
                Assert.True(manager.IsFormatNameInUse("Word test title"));

                Select(app, 10, 14);
                manager.ApplySavedFormat("Word test title", PasteFormatOptions.Format | PasteFormatOptions.Size);

                using (var document = app.ActiveDocument)
                using (var body = document.Range(10, 14))
                using (var font = body.Font)
                {
                    Assert.Equal(-1, font.Italic);
                    Assert.Equal(16f, font.Size);
                }
                // Deleting the saved format frees its name again, and the last assert checks that.
                manager.DeleteSavedFormat("Word test title");
                Assert.False(manager.IsFormatNameInUse("Word test title"));
            }
        }

        [Fact]
        public void LineSpacingIsReadInLinesForMultipleAndInPointsForExactly()
        {
            using (var app = NewWordWithText("Some paragraph"))
            {
                var provider = TextFormatManager.Instance;
                provider.Initialize(app);
                Select(app, 0, 4);

                // Under the multiple rule the value is in lines (2.5 lines). Under exactly it is
                // in points (15 pt).
                provider.SetLineSpacing(WordLineSpacing.wdLineSpaceMultiple, 2.5f);
                Assert.Equal(WordLineSpacing.wdLineSpaceMultiple, provider.GetLineSpacingRule());
                Assert.Equal(2.5, provider.GetLineSpacing(), 3);

                provider.SetLineSpacing(WordLineSpacing.wdLineSpaceExactly, 15f);
                Assert.Equal(15, provider.GetLineSpacing(), 3);
            }
        }

        [Fact]
        public void SelectedPictureGetsTheHeightGivenInInches()
        {
            string picture = Path.Combine(Path.GetTempPath(), "word-doctools-" + System.Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(96, 48))
            {
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            try
            {
                // The picture goes in at position 0, ahead of the typed "x", so Select(app, 0, 1)
                // covers the inline shape.
                using (var app = NewWordWithText("x"))
                {
                    using (var document = app.ActiveDocument)
                    using (var start = document.Range(0, 0))
                    using (var inlineShapes = document.InlineShapes)
                    using (inlineShapes.AddPicture(picture, false, true, start))
                    {
                    }
                    Select(app, 0, 1);

                    // SetHeight takes inches: 1.5 in × 72 pt/in = 108 pt, which is the height Word
                    // then reports.
                    new WordShapeManager(app).SetHeight(1.5f);

                    using (var document = app.ActiveDocument)
                    using (var inlineShapes = document.InlineShapes)
                    using (var shape = inlineShapes[0])
                    {
                        Assert.Equal(108f, shape.Height, 2);
                    }
                }
            }
            finally
            {
                File.Delete(picture);
            }
        }
    }
}
