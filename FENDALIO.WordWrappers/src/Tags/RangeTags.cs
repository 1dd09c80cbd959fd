/*
 * Stores a range's object id as a bookmark over that range, named with the "_CIQX" prefix and "X"
 * suffix. Reading walks the range's bookmarks and returns the first name that TryGetObjectTagId
 * accepts; writing adds a bookmark named with the given pattern. Both paths switch ShowHidden on
 * and restore the caller's setting in a finally block.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.WordWrappers.Tags
{
    internal class RangeTags : BaseTags
    {

        #region Constructor, Properties/Fields

        private RangeWrapper _range;

        public RangeTags(RangeWrapper range, CustomDocumentPropertiesWrapper documentProperties) : base(documentProperties)
        {
            _range = range;
        }

        protected override string ObjectTagIdPrefix => "_CIQX";

        protected override string ObjectTagIdSuffix => "X";

        #endregion Constructor, Properties/Fields

        public override string ObjectTagId
        {
            get
            {
                using (var bookmarks = _range.Bookmarks)
                {
                    var originalShowHiddenValue = bookmarks.ShowHidden;
                    try
                    {
                        string bookmarkTagId = null;
                        // Word hides bookmarks whose names begin with an underscore, as the prefix
                        // does, so they are only enumerated while ShowHidden is true.
                        bookmarks.ShowHidden = true;
                        foreach (var bookmark in bookmarks)
                        {
                            using (bookmark)
                            {
                                // Skips a bookmark that starts with the range but runs past its
                                // end, so the id of an enclosing object is not reported for this
                                // range; e.g. for range 10–20 a bookmark 10–50 is skipped, while
                                // 12–18 is checked.
                                if (bookmark.Start == _range.Start && bookmark.End > _range.End) continue;
                                // Check for character tags.
                                if (TryGetObjectTagId(bookmark.Name, out bookmarkTagId))
                                {
                                    return bookmarkTagId;
                                }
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

        protected override void SetObjectTagId(string tagIdPattern)
        {
            using (var bookmarks = _range.Bookmarks)
            {
                BookmarkWrapper bk = null;
                var originalShowHiddenValue = bookmarks.ShowHidden;
                try
                {
                    bookmarks.ShowHidden = true;
                    // Add names the new bookmark with the pattern and spans exactly this range; bk
                    // stays null if Add throws.
                    bk = bookmarks.Add(tagIdPattern, _range);
                }
                finally
                {
                    bk?.Dispose();
                    bookmarks.ShowHidden = originalShowHiddenValue;
                }
            }
        }
    }
}
