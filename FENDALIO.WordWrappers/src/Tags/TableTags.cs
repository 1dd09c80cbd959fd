/*
 * Reuses RangeTags' bookmark scheme for a table range with "_CIQTB" and "TB" markers, so the
 * inherited SetObjectTagId writes bookmarks in this form. Reading caches the first id found, until
 * ResetObjectTagId clears it. Unlike RangeTags, the scan applies no start or end filter. Dispose
 * releases the table range it was given.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.WordWrappers.Tags
{
    internal class TableTags : RangeTags
    {

        #region Constructor, Properties/Fields

        /// <summary>
        /// Same object passed to the base constructor; this class holds it so Dispose can release
        /// it.
        /// </summary>
        private readonly RangeWrapper _tableRange;

        public TableTags(RangeWrapper range, CustomDocumentPropertiesWrapper documentProperties) : base(range, documentProperties)
        {
            _tableRange = range;
        }

        protected override string ObjectTagIdPrefix => "_CIQTB";

        protected override string ObjectTagIdSuffix => "TB";

        #endregion Constructor, Properties/Fields

        private string _objectTagId;
        public override string ObjectTagId
        {
            get
            {
                // Null means either not yet looked up or nothing found, so a table with no id
                // bookmark is scanned again on each read.
                if (_objectTagId == null)
                {
                    _objectTagId = GetObjectTagIdFromRangeBookmarks();
                }

                return _objectTagId;
            }
        }

        public override void ResetObjectTagId()
        {
            // The next ObjectTagId read scans the bookmarks again.
            _objectTagId = null;
        }

        public override void Dispose()
        {
            // Released before base.Dispose.
            _tableRange?.Dispose();
            base.Dispose();
        }

        private string GetObjectTagIdFromRangeBookmarks()
        {
            using (var bookmarks = _tableRange.Bookmarks)
            {
                var originalShowHiddenValue = bookmarks.ShowHidden;
                try
                {
                    bookmarks.ShowHidden = true;
                    foreach (var bookmark in bookmarks)
                    {
                        using (bookmark)
                        {
                            string bookmarkTagId;
                            // Returns the first bookmark name that parses as an id.
                            if (TryGetObjectTagId(bookmark.Name, out bookmarkTagId))
                                return bookmarkTagId;
                        }
                    }
                }
                finally
                {
                    bookmarks.ShowHidden = originalShowHiddenValue;
                }
            }

            return null;
        }
    }
}
