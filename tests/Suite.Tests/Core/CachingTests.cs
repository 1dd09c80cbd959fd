using System.Threading;
using FENDALIO.Caching;
using MITEZA.Caching;
using Xunit;

namespace Suite.Tests.Core
{
    public class CachingTests
    {
        [Fact]
        public void FullCacheDropsTheOldestButReplacingAKeyDropsNothing()
        {
            // FENDALIO.WordLinking WordUtils keeps "document has linked objects" per document name
            var cache = new SimpleCache<string, bool>(2, 0);
            cache.Add("a.docx", true);
            cache.Add("b.docx", false);
            // Adding an existing key replaces its value without counting as a new entry, so a.docx
            // stays the oldest.
            cache.Add("b.docx", true);
            bool value;
            // A hit does not refresh a.docx; adding c.docx still evicts it.
            Assert.True(cache.TryGetItem("a.docx", out value));
            cache.Add("c.docx", false);
            Assert.False(cache.TryGetItem("a.docx", out value));
            Assert.True(cache.TryGetItem("b.docx", out value));
            Assert.True(value);
            Assert.Equal(2, cache.Count);
        }

        [Fact]
        public void ExpiredItemIsAMissAndLeavesTheCache()
        {
            var cache = new SimpleCache<string, bool>(5, 50);
            cache.Add("a.docx", true);
            // Sleeping 120 ms, well past the 50 set, keeps timer resolution from making the test
            // flaky.
            Thread.Sleep(120);
            bool value;
            Assert.False(cache.TryGetItem("a.docx", out value));
            // On a miss the out value is reset to default(bool), false.
            Assert.False(value);
            Assert.Equal(0, cache.Count);
        }

        [Theory]
        [InlineData(CacheScope.SessionCacheScope, true)]
        [InlineData(CacheScope.Global, true)]
        [InlineData(CacheScope.PureFunction, false)]
        public void OnlyPureFunctionScopeNeedsNoSession(CacheScope scope, bool requiresSession)
        {
            // FENDALIO.Settings IOfficeSettingsProvider: [Cached(CacheScope.SessionCacheScope, CacheModuleId.FendalioOfficeSettings)]
            var attribute = new CachedAttribute(scope, CacheModuleId.FendalioOfficeSettings);
            Assert.Equal(requiresSession, attribute.RequiresSession);
        }
    }
}
