/*
 * Names the layout actions a paste can perform, from copying size and position to matching
 * dimensions, format, colour, alignment and margins. Values count up from zero in declaration
 * order, and the later members reuse earlier values instead of adding new ones.
 */
namespace MITEZA.PowerPointLayout
{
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
        PasteMargin,
        OnlySize,
        OnlyPosition,
        OnlyWidth,
        // Other spellings of the same activities, as the task pane adapter names them.
        SizeAndPosition = PasteSizeOrPosition,
        Size = PasteSize,
        TopAndLeft = PasteTopAndLeft,
        PositionMidpoint = PastePositionMidpoint,
        Top = PasteTop,
        VerticalMidpoint = PasteVerticalMidpoint,
        Bottom = PasteBottom,
        Left = PasteLeft,
        HorizontalMidpoint = PasteHorizontalMidpoint,
        Right = PasteRight,
        Height = PasteHeight,
        Width = PasteWidth,
        NativePowerPointFormat = PasteFormat,
        Alignment = PasteAlignment,
        Margin = PasteMargin
    }
}
