using System.Drawing;
using System.IO;
using FENDALIO.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using Microsoft.Office.Core.StandIn;
using MITEZA.WordDocumentTools;
using MITEZA.WordDocumentToolsApi;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.Word
{
    // The Word tools' singletons (command router, adapter factories, text format manager) are one per
    // process and the router runs only signed in: the Word tools' tests run alone.
    [CollectionDefinition("WordTools", DisableParallelization = true)]
    public class WordToolsCollection
    {
    }

    // The Document Tools pane's services (MITEZA.WordDocumentToolsApi) as the pane reaches them: the adapter the factory hands out
    // over the Word the tools started on, each edit run as an automation action on the stand-in's document.
    // The factory and the text format manager are one per process, so these run alone.
    [Collection("WordTools")]
    public class DocumentToolsAdapterTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts a Word of its own.
        /// </summary>
        private readonly Microsoft.Office.Interop.Word.Application _word = new Microsoft.Office.Interop.Word.Application();

        private ApplicationWrapper StartWith(string text)
        {
            // The settings host is started first, because the command router runs only signed in.
            SettingsHost.Start();
            var app = ApplicationWrapper.CreateWrapper(_word);
            using (var documents = app.Documents)
            using (documents.AddNewDocument())
            using (var selection = app.Selection)
            {
                selection.TypeText(text);
            }
            // as the Word API does at start
            DocumentToolsAdapterFactory.Instance.Initialize(app);
            // The text format manager is bound to the same Word as the adapter factory.
            TextFormatManager.Instance.Initialize(app);
            return app;
        }

        private static void Select(ApplicationWrapper app, int start, int end)
        {
            using (var selection = app.Selection)
            {
                selection.SetRange(start, end);
            }
        }

        [Fact]
        public void SpacingButtonsSetTheSelectedParagraphAndAlignmentRunsWordsOwnCommand()
        {
            using (var app = StartWith("First paragraph"))
            {
                // Characters 0 to 5 cover "First".
                Select(app, 0, 5);
                var adapter = DocumentToolsAdapterFactory.Instance.CreateAdapter();

                adapter.SetOnePointFiveLineSpacing();
                adapter.SetParagraphBeforeValue(12);
                adapter.SetParagraphAfterValue(6);
                adapter.AlignCenter();

                // Line spacing and before and after each went through their own call.
                Assert.Equal(WordLineSpacing.wdLineSpace1pt5, adapter.GetLineSpacingRule());
                // each side set alone leaves the other as it was
                Assert.Equal(12f, adapter.GetParagraphBeforeValue());
                Assert.Equal(6f, adapter.GetParagraphAfterValue());
                Assert.Equal(WordIdMso.AlignCenter, ((CommandBarsStandIn)_word.CommandBars).ExecutedMso[0]);
            }
        }

        [Fact]
        public void AStoredFormatIsAppliedOnlyInThePartsTheApplySettingsChoose()
        {
            using (var app = StartWith("Title and body"))
            {
                // Characters 0 to 5 cover "Title".
                Select(app, 0, 5);
                using (var selection = app.Selection)
                using (var font = selection.Font)
                {
                    // In Word's object model -1 means true and 0 false.
                    font.Bold = -1;
                    font.Size = 18;
                }
                var format = TextFormatManager.Instance.Capture();
                format.Name = "Word adapter title";
                TextFormatManager.Instance.SaveFormat(format);
                var adapter = DocumentToolsAdapterFactory.Instance.CreateAdapter();
                // Only the font size is applied from a stored format, not the rest of the font:
                // the target gets 18 pt but stays not bold.
                adapter.SetApplySettings("{\"Font\":false,\"FontSize\":true}");

                // Characters 10 to 14 cover "body".
                Select(app, 10, 14);
                using (var selection = app.Selection)
                using (var font = selection.Font)
                {
                    font.Bold = 0;
                    font.Size = 11;
                }
                adapter.ApplyTextFormatByName("Word adapter title");

                using (var document = app.ActiveDocument)
                using (var body = document.Range(10, 14))
                using (var font = body.Font)
                {
                    Assert.Equal(18f, font.Size);
                    Assert.Equal(0, font.Bold);
                }
                // The factory and the text format manager are one per process, so the saved format
                // is removed before other tests run.
                TextFormatManager.Instance.DeleteSavedFormat("Word adapter title");
            }
        }

        [Fact]
        public void TheSelectedPictureGrowsAndShrinksByFivePercentAStep()
        {
            string picture = Path.Combine(Path.GetTempPath(), "word-adapter-" + System.Guid.NewGuid().ToString("N") + ".png");
            // The asserts take 96 by 48 pixels as 72 by 36 pt, 0.75 pt per pixel.
            using (var bitmap = new Bitmap(96, 48))
            {
                bitmap.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            try
            {
                using (var app = StartWith("x"))
                {
                    using (var document = app.ActiveDocument)
                    using (var start = document.Range(0, 0))
                    using (var inlineShapes = document.InlineShapes)
                    using (inlineShapes.AddPicture(picture, false, true, start))
                    {
                    }
                    // Characters 0 to 1 cover the picture inserted at the start of the document.
                    Select(app, 0, 1);
                    var adapter = DocumentToolsAdapterFactory.Instance.CreateAdapter();

                    adapter.IncreaseShapeSize();
                    using (var document = app.ActiveDocument)
                    using (var inlineShapes = document.InlineShapes)
                    using (var shape = inlineShapes[0])
                    {
                        // One step up adds 5%: 36 × 1.05 = 37.8 pt, compared to 2 decimal places.
                        Assert.Equal(36f * 1.05f, shape.Height, 2);
                    }

                    adapter.DecreaseShapeSize();
                    using (var document = app.ActiveDocument)
                    using (var inlineShapes = document.InlineShapes)
                    using (var shape = inlineShapes[0])
                    {
                        // The step down takes 5% of the grown size, so it does not return to the
                        // start: 72 × 1.05 × 0.95 = 71.82 pt.
                        Assert.Equal(72f * 1.05f * 0.95f, shape.Width, 2);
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
