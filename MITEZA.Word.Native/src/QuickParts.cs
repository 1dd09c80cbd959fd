using Microsoft.Office.Interop.Word;

namespace MITEZA.Word.Native
{
    /// <summary>
    /// The export of MITEZA.Word.Native.dll that the Word linking calls, over the Word object model:
    /// reads the selection's document and range, the fields, content controls and bookmarks, and the
    /// start and end of each of their ranges.
    /// </summary>
    public static class QuickParts
    {
        /// <summary>
        /// Returns 0 when the selection lies inside a field result, a content control or a bookmark
        /// (a quick part), otherwise 1.
        /// </summary>
        public static int CheckIfSelectionIsQuickPartMember(Selection selection)
        {
            Range selectionRange = selection.Range;
            int start = selectionRange.Start;
            int end = selectionRange.End;
            Document document = selection.Document;

            Fields fields = document.Fields;
            for (int i = 1; i <= fields.Count; i++)
            {
                Range fieldRange = fields[i].Result;
                if (fieldRange != null && fieldRange.Start <= start && end <= fieldRange.End)
                    return 0;
            }

            ContentControls contentControls = document.ContentControls;
            for (int i = 1; i <= contentControls.Count; i++)
            {
                Range controlRange = contentControls[i].Range;
                if (controlRange.Start <= start && end <= controlRange.End)
                    return 0;
            }

            foreach (Bookmark bookmark in document.Bookmarks)
            {
                if (bookmark.Start <= start && end <= bookmark.End)
                    return 0;
            }

            return 1;
        }
    }
}
