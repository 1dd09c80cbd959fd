using System.Linq;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using MITEZA.OfficeToolsManagerApi;
using MITEZA.WordOfficeToolsManagerApi;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.Word
{
    // What the Office Tools Manager shows for Word (MITEZA.WordOfficeToolsManagerApi over MITEZA.OfficeToolsManagerApi): Word's QuickKeys with their captions and
    // categories, from Word's default bindings.
    [Collection("WordTools")]
    public class WordOfficeToolsManagerTests
    {
        [Fact]
        public void WordsQuickKeysAreListedWithTheirCaptionsCategoriesAndDefaultKeys()
        {
            SettingsHost.Start();
            // The adapter is disposed in finally, even when an assert fails.
            var adapter = (OfficeToolsManagerAdapter)WordOfficeToolsManagerAdapterFactory.Instance.CreateAdapter();
            try
            {
                var superscript = adapter.GetQuickKeys().Single(q => q.CommandId == WordCommandIds.NativeSuperscript);

                Assert.Equal(ResourceStrings.Word_OfficeToolsManager_NativeSuperscript, superscript.Caption);
                // Category is a set of flags, so the test checks that WordTools is set rather than
                // testing for equality.
                Assert.True(superscript.Category.HasFlag(QuickKeyCategoryIds.WordTools));
                // Superscript's default is "CS-Oemplus", where subscript's default is "C-Oemplus".
                Assert.Equal("CS-Oemplus", adapter.DefaultKeyBindings[WordCommandIds.NativeSuperscript].KeyMask);
            }
            finally
            {
                adapter.Dispose();
            }
        }
    }
}
