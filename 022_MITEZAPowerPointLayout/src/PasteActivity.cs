namespace MITEZA.PowerPointLayout
{
    /// <summary>
    /// No explicit values are assigned, so each member's number follows its position; inserting or
    /// reordering members changes any stored or compared numbers.
    /// </summary>
    public enum PasteActivity
    {
        PasteSizeOrPosition,
        PasteAll,
        PasteSize,
        PasteTopAndLeft,
        PastePositionMidpoint,
        PasteTop,
        PasteVerticalMidpoint,
        PasteBottom,
        PasteLeft,
        PasteHorizontalMidpoint,
        PasteRight,
        PasteHeight,
        PasteWidth,
        MatchSize,
        MatchHeight,
        MatchWidth,
        PasteFormat,
        CustomPaste,
        PasteColor,
        PasteAlignment,
        PasteMargin
    }
}
