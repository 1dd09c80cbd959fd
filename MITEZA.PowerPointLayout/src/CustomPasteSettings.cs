/*
 * Flags, read from a JSON setting, that choose which parts CopyShapeManager.CustomPaste pastes;
 * when all are false it pastes everything instead.
 */
namespace MITEZA.PowerPointLayout
{
    public class CustomPasteSettings
    {
        public bool Top { get; set; }
        public bool Left { get; set; }
        public bool Bottom { get; set; }
        public bool Right { get; set; }
        public bool HorizontalMidpoint { get; set; }
        public bool VerticalMidpoint { get; set; }
        public bool Height { get; set; }
        public bool Width { get; set; }
        public bool Format { get; set; }
        public bool Color { get; set; }
        public bool Alignment { get; set; }
        public bool Margin { get; set; }
    }
}
