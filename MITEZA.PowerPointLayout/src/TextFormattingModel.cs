/*
 * Groups the overflow, alignment and wrapping choices for text, using the two option enums
 * imported from FENDALIO.Interfaces.
 */
using FENDALIO.Interfaces;

namespace MITEZA.PowerPointLayout
{
    public class TextFormattingModel
    {
        public PptTextOverflowOptions textOverflowOption;
        public PptTextAlignmentOptions alignmentOption;
        public bool wrapText;
        
        /// <summary>
        /// Starts both options at none and wrapping off, so a new instance holds no chosen setting.
        /// </summary>
        public TextFormattingModel()
        {
            alignmentOption = PptTextAlignmentOptions.none;
            textOverflowOption = PptTextOverflowOptions.none;
            wrapText = false;
        }
    }
}
