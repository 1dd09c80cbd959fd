using System.Collections.Generic;
using System.Drawing;

namespace FENDALIO.Interfaces.Word
{
    /// <summary>
    /// The colour lists the Word document tools offer: font and fill colours, and the highlight
    /// palette, whose entries carry their Word colour index.
    /// </summary>
    public class DocumentColorSet
    {
        public List<Color> FontColors { get; set; } = new List<Color>();
        public List<Color> FillColors { get; set; } = new List<Color>();
        public List<WordHighlightColor> HighlightColors { get; set; } = new List<WordHighlightColor>();
    }

    /// <summary>
    /// A highlight colour with its index in Word's highlight palette (WdColorIndex).
    /// </summary>
    public class WordHighlightColor
    {
        public WordHighlightColor(int index, Color color)
        {
            Index = index;
            Color = color;
        }

        public int Index { get; private set; }
        public Color Color { get; private set; }
    }
}
