/*
 * Holds a set of optional cell alignment values, each wrapped in an ISettable so a value can be
 * present but unset. The constructor gives every field a default value wrapped with false.
 * ToString reports only the fields marked as set, which gives a short summary of the settings in
 * use.
 */
using System.Collections.Generic;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.QuickKeysCycles
{
    public class CellAlignmentStyle : ICellAlignmentStyle
    {
        public ISettable<ExcelHAlign> HorizontalAlignment { get; set; }
        public ISettable<ExcelVAlign> VerticalAlignment { get; set; }
        public ISettable<int> Orientation { get; set; }
        public ISettable<int> Indent { get; set; }
        public ISettable<ExcelYesNoGuess> WrapText { get; set; }
        public ISettable<ExcelYesNoGuess> ShrinkToFit { get; set; }
        public ISettable<ExcelYesNoGuess> MergeCells { get; set; }
        public ISettable<TextDirection> TextDirection { get; set; }

        public CellAlignmentStyle()
        {
            // The second argument passed to WrapToISettable is false for all eight fields.
            HorizontalAlignment = SettableEx.WrapToISettable(ExcelHAlign.xlHAlignGeneral, false);
            VerticalAlignment = SettableEx.WrapToISettable(ExcelVAlign.xlVAlignJustify, false);
            WrapText = SettableEx.WrapToISettable(ExcelYesNoGuess.xlNo, false);
            ShrinkToFit = SettableEx.WrapToISettable(ExcelYesNoGuess.xlNo, false);
            MergeCells = SettableEx.WrapToISettable(ExcelYesNoGuess.xlNo, false);
            TextDirection = SettableEx.WrapToISettable(OfficeWrappers.OfficeWrapperEnums.TextDirection.Context, false);
            Orientation = SettableEx.WrapToISettable(default(int), false);
            Indent = SettableEx.WrapToISettable(default(int), false);
        }
        public override string ToString()
        {
            // When no field is set, the result is an empty string.
            List<string> pairs = new List<string>();
            // Orientation and Indent are created unset by the constructor, like the other fields.
            if (HorizontalAlignment.IsSet)
                pairs.Add(string.Format("Horiz: {0}", System.Enum.GetName(typeof (ExcelHAlign), HorizontalAlignment.Value)));
            // Enum.GetName returns null for a value with no defined name, and string.Format then
            // prints nothing after the label.
            if (VerticalAlignment.IsSet)
                pairs.Add(string.Format("Vert: {0}", System.Enum.GetName(typeof (ExcelVAlign), VerticalAlignment.Value)));
            // Indent is reported before Orientation, which is not the order of the declarations.
            if (Indent.IsSet)
                pairs.Add(string.Format("Indent: {0}", Indent.Value));
            if (Orientation.IsSet)
                pairs.Add(string.Format("Orient: {0}", Orientation.Value));
            // Only xlYes prints Y; any other value, including xlGuess, prints N.
            if (WrapText.IsSet)
                pairs.Add(string.Format("Wrap: {0}", WrapText.Value == ExcelYesNoGuess.xlYes ? "Y" : "N"));
            if (ShrinkToFit.IsSet)
                pairs.Add(string.Format("Shrink: {0}", ShrinkToFit.Value == ExcelYesNoGuess.xlYes ? "Y" : "N"));
            if (MergeCells.IsSet)
                pairs.Add(string.Format("Merge: {0}", MergeCells.Value == ExcelYesNoGuess.xlYes ? "Y" : "N"));
            if (TextDirection.IsSet)
                pairs.Add(string.Format("TxtDir: {0}", System.Enum.GetName(typeof (OfficeWrappers.OfficeWrapperEnums.TextDirection), TextDirection.Value)));
            // For example, a set xlHAlignGeneral alignment plus WrapText set to xlYes gives
            // "Horiz: xlHAlignGeneral,Wrap: Y".
            return string.Join(",", pairs);
        }
    }
}
