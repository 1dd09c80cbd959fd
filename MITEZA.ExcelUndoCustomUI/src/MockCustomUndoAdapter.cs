/*
 * Returns fixed JSON arrays for both stacks, so the view model can fill its lists without any
 * other source.
 */
using FENDALIO.Interfaces;

namespace MITEZA.ExcelUndoCustomUI
{
    public class MockCustomUndoAdapter : ICustomUndoAdapter
    {
        public string GetRedoStack()
        {
            // Holds five entries, two of them with the same zoom text. Each object's
            // friendlyUndoName key supplies the FriendlyUndoName value.
            var json =
                "[{\"friendlyUndoName\":\"Window Zoom\"},{\"friendlyUndoName\":\"Window Zoom\"},{\"friendlyUndoName\":\"Font Color: 'Sheet1'!C4\"},{\"friendlyUndoName\":\"'there' in 'Sheet1'!C5\"},{\"friendlyUndoName\":\"'hello' in 'Sheet1'!C4\"}]";

            return json;
        }

        public string GetUndoStack()
        {
            // This is the same array as the redo stack, so both lists show identical entries.
            var json =
                "[{\"friendlyUndoName\":\"Window Zoom\"},{\"friendlyUndoName\":\"Window Zoom\"},{\"friendlyUndoName\":\"Font Color: 'Sheet1'!C4\"},{\"friendlyUndoName\":\"'there' in 'Sheet1'!C5\"},{\"friendlyUndoName\":\"'hello' in 'Sheet1'!C4\"}]";

            return json;
        }
    }
}
