/*
 * Names which color a picker edits: font, fill, border, or none.
 */
namespace FENDALIO.Interfaces
{
    public class ColorPickerStyles
    {
        public enum ColorPickerType
        {
            Font = 0, Fill = 1, Border = 2, None = 3
        }
    }
}
