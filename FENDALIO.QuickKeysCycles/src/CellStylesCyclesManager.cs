/*
 * Builds a catalogue of named cell styles, each tagged with a fixed id string, and keeps it in one
 * static list. InitProprietaryStyles assigns a new list and then fills it with Add calls, so list
 * order is the order of those calls. Most entries come from ProprietaryStyleFactory helpers that
 * each carry one aspect: a number format (optionally with a delegate that sets more fields), a
 * border set, an alignment, an underline or font colour, a font face name, or a row or column
 * size. The two composite entries near the end are built by hand: they start from
 * CellStyle.DefaultCellStyle, get several fields written, and go through CellStyle.CreateFrom into
 * a descriptor.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FENDALIO.QuickKeysCycles
{
    /// <summary>
    /// All state here is static, so any code that reads the field sees one shared catalogue rather
    /// than one per instance of the class.
    /// </summary>
    internal class CellStylesCyclesManager
    {
        /// <summary>
        /// Null until InitProprietaryStyles runs. After a run it holds the descriptors in the order
        /// they were added, mixing number-format, border, alignment, font, size and composite
        /// entries in one list with no grouping beyond that order.
        /// </summary>
        private static List<ProprietaryCellStyleDescriptor> _proprietaryCellStyles;

        /// <summary>
        /// Rebuilds the whole catalogue. Entries are grouped loosely by kind: number formats, then
        /// borders, alignments, more borders, underlines and font colours, more formats, font
        /// faces, sizes, and two full styles. A new style should go through the factory method that
        /// matches the single aspect it sets; a style that sets many fields at once follows the
        /// hand-built pattern near the end.
        /// </summary>
        private static void InitProprietaryStyles()
        {
            // A fresh list is assigned before any Add, so a second call discards the earlier
            // entries instead of appending a second copy of every style.
            _proprietaryCellStyles = new List<ProprietaryCellStyleDescriptor>();

            // Custom Yes/No/On/Off number formats
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("\"Yes\";\"ERROR\";\"No\";\"ERROR\"",
                "S&P MELMEFEN Yes/No", "C3E73855-5CEC-48A8-8180-D06110CE77AB"));
            // Each of these formats has four sections, positive;negative;zero;text, and every
            // section is a quoted literal, so the number itself never shows. Traced for this
            // entry: 1 or any other positive value shows Y, 0 shows N, -1 shows ERROR, and a text
            // value shows ERROR. They read as intended only on cells holding non-negative numbers.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("\"Y\";\"ERROR\";\"N\";\"ERROR\"",
                "S&P MELMEFEN Y/N", "BBFA0841-16B8-4CBA-8B3B-3B02CAD195BF"));
            // Same four-section layout as above with On for positive values and Off for zero;
            // negatives and text again print the ERROR literal.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("\"On\";\"ERROR\";\"Off\";\"ERROR\"",
                "S&P MELMEFEN On/Off", "2EFE6589-511A-4A9F-85C4-13B79750794A"));
            // Same layout with True for positive numbers and False for zero; the literal words
            // replace the displayed number in both cases.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("\"True\";\"ERROR\";\"False\";\"ERROR\"",
                "S&P MELMEFEN True/False", "2FFDC877-6BF7-4EB0-B4A2-3548C45F06B4"));
            // Same layout with Set and Not set; note that the display name capitalises the second
            // word differently from the literal the cell shows.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("\"Set\";\"ERROR\";\"Not set\";\"ERROR\"",
                "S&P MELMEFEN Set/Not Set", "A33E6682-F824-4CC9-BEB6-8FB9BB876F55"));
            // General is the built-in Excel format keyword, so this entry carries no custom
            // sections and hands display back to the default rules for numbers and text.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("General",
                "S&P MELMEFEN General Number Format", "8951DA51-90AA-4F99-8F93-5B4CE5A7074C"));

            // Number formats and styles
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("_(#,##0.0_)_%;(#,##0.0)_%;_(\"–\"_)_%;_(@_)_%",
                "S&P MELMEFEN 1 Dec Pct Hang", "FA00AAAC-3E1A-4620-9975-C3A8B8987DB7"));
            // In Excel formats, _( and _) reserve the width of a parenthesis and _% the width of a
            // percent sign without printing them. That padding lets a positive value line up with
            // a negative printed inside parentheses and with percent cells in the same column.
            // Traced: 1234.56 shows $1,234.6 with padding on both sides, -1234.56 shows
            // ($1,234.6), 0 shows a dash, and text is padded like the numbers. The entry above is
            // the same without the dollar sign.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("_($#,##0.0_)_%;($#,##0.0)_%;_(\"–\"_)_%;_(@_)_%",
                "S&P MELMEFEN USD 1 Dec Pct Hang", "1BF1FA80-4879-4C49-898C-0170DF273CB7"));
            // The x after the digits prints literally, so 2.345 shows 2.3x. Positive values get
            // parenthesis padding on the left and padding for a parenthesis and an apostrophe on
            // the right; negatives print as (2.3x) followed by two apostrophe widths, so both land
            // at the same right edge. Zero shows a dash and text is padded with _( and _%.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("_(0.0x_)_)_';_((0.0x)_'_';_(\"–\"_)_%;_(@_)_%",
                "S&P MELMEFEN Multiple 1 Dec Pct Hang", "C592F73A-A661-477A-AB60-C595842ABA36"));
            // Two-decimal twin of the entry above; 2.346 shows 2.35x and -2.346 shows (2.35x) with
            // the same padding scheme.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("_(0.00x_)_)_';_((0.00x)_'_';_(\"–\"_)_%;_(@_)_%",
                "S&P MELMEFEN Multiple 2 Dec Pct Hang", "BC2DD8C2-A04C-4A91-8762-576E8558A103"));
            // Align variant: only parenthesis padding is used, with no _% or _' widths, so
            // positives end one parenthesis width in from the edge and negatives print as (0.0x)
            // flush. Traced: 1.25 shows 1.3x with side padding, -1.25 shows (1.3x), 0 shows a
            // dash.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("_(0.0x_);(0.0x);_(\"–\"_);_(@_)",
                "S&P MELMEFEN Multiple 1 Dec Pct Align", "4642B7C9-A797-45C9-9A65-D11EDE888F15"));
            // Two-decimal twin of the align variant; 0.5 shows 0.50x padded, -0.5 shows (0.50x).
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("_(0.00x_);(0.00x);_(\"–\"_);_(@_)",
                "S&P MELMEFEN Multiple 2 Dec Pct Align", "563A882A-4AC0-4CB6-985D-DA348E56A11C"));
            // The bracketed tag [$$-409] puts a dollar sign before the digits and carries a locale
            // code that the format keeps as written. Sections are positive padded by _), negative
            // in parentheses, zero formatted like a positive, and text padded. Traced: 1234.56
            // shows $1,234.6 plus padding, -1234.56 shows ($1,234.6), and 0 shows $0.0 rather than
            // a dash.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("[$$-409]#,##0.0_);([$$-409]#,##0.0);[$$-409]#,##0.0_);@_)",
                "S&P MELMEFEN USD One Decimal", "CDB06008-D908-4860-8F17-A29327C1EA30"));
            // Uses exactly the same format string as the entry above but a different display name
            // and id, so the two are separate catalogue entries that display identically.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("[$$-409]#,##0.0_);([$$-409]#,##0.0);[$$-409]#,##0.0_);@_)",
                "S&P MELMEFEN US Dollar One Decimal Data", "A0AF8EE0-CF6E-41E7-AF42-055CA91BD3FD"));
            // Plain counterpart of the currency format with no symbol. Traced: 1234.56 shows
            // 1,234.6 with a trailing parenthesis-width pad, -0.04 rounds to (0.0), and 0 shows
            // 0.0 padded.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("#,##0.0_);(#,##0.0);#,##0.0_);@_)",
                "S&P MELMEFEN One Decimal Data", "E5CCF272-036D-441D-911D-FE375A9A6C73"));
            // The WithCoerce variant takes a fourth argument, a delegate that receives a
            // CellStyleData and writes more fields into it. Here the body sets right alignment, a
            // white fill, a black font, a thin continuous top line with the other sides cleared,
            // and bold off, on top of the currency format.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyleWithCoerce("[$$-409]#,##0.0_);([$$-409]#,##0.0);[$$-409]#,##0.0_);@_)", 
                "S&P MELMEFEN US Dollar One Decimal Data Total", "30427716-74E7-40D2-91B2-43510D948C78", delegate(CellStyleData d)
                {
                    // Alignment is wrapped with the literal true as second argument, as is every
                    // WrapToSettable call in the four delegates.
                    d.HorizontalAlignment = SettableEx.WrapToSettable(ExcelHAlign.xlHAlignRight, true);
                    // White fill: the three-argument FromArgb overload keeps alpha at 255.
                    // TintAndShade and ItemType are passed through exactly as written and match in
                    // all four delegates.
                    d.FillColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(255, 255, 255),
                            TintAndShade = 1.0,
                            ItemType = -3
                        }, true);
                    // Black font colour; its ItemType differs from the fill's, and both values are
                    // repeated verbatim across the four delegates, so a change here needs making
                    // in all of them to keep them matched.
                    d.FontColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(0, 0, 0),
                            TintAndShade = 1.0,
                            ItemType = 0
                        }, true);
                    // Bottom, left and right get no line and only the top gets a continuous line
                    // with a thin weight. This top rule is the single difference between the two
                    // Total delegates and the two Non-Total delegates further down.
                    d.BorderStyleBottom = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleLeft = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleRight = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleTop = ExcelLineStyle.xlContinuous;
                    d.BorderWeightTop = ExcelBorderWeight.xlThin;
                    // All four side flags are switched on, including the three sides given
                    // xlLineStyleNone, so the none style is part of the data for those sides
                    // rather than absent.
                    d.IsBottomBorderSet = true;
                    d.IsLeftBorderSet = true;
                    d.IsRightBorderSet = true;
                    d.IsTopBorderSet = true;
                    // Bold is stored explicitly as xlNo, so the style states non-bold instead of
                    // leaving boldness out.
                    d.Bold = SettableEx.WrapToSettable(ExcelYesNoGuess.xlNo, true);
                }));
            // Same delegate body as the entry above, paired with the format without the currency
            // tag; the name and id differ, the display layout matches apart from the dollar sign.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyleWithCoerce("#,##0.0_);(#,##0.0);#,##0.0_);@_)",
                "S&P MELMEFEN One Decimal Data Total", "664200CE-F101-4522-9633-0766D2A787A9", delegate(CellStyleData d)
                {
                    // Right alignment, white fill and black font match the currency Total delegate
                    // field for field.
                    d.HorizontalAlignment = SettableEx.WrapToSettable(ExcelHAlign.xlHAlignRight, true);
                    d.FillColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(255, 255, 255),
                            TintAndShade = 1.0,
                            ItemType = -3
                        }, true);
                    d.FontColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(0, 0, 0),
                            TintAndShade = 1.0,
                            ItemType = 0
                        }, true);
                    // Same border assignment as the currency Total: three sides cleared and a thin
                    // continuous top rule.
                    d.BorderStyleBottom = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleLeft = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleRight = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleTop = ExcelLineStyle.xlContinuous;
                    d.BorderWeightTop = ExcelBorderWeight.xlThin;
                    d.IsBottomBorderSet = true;
                    d.IsLeftBorderSet = true;
                    d.IsRightBorderSet = true;
                    d.IsTopBorderSet = true;
                    // Bold again stored as xlNo with the wrap flag true.
                    d.Bold = SettableEx.WrapToSettable(ExcelYesNoGuess.xlNo, true);
                }));
            // Non-Total currency variant: the delegate matches the Total one except that the top
            // side is also cleared and no top weight is assigned.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyleWithCoerce("[$$-409]#,##0.0_);([$$-409]#,##0.0);[$$-409]#,##0.0_);@_)",
                "S&P MELMEFEN US Dollar One Decimal Data Non-Total", "74ED8EB5-8C4D-473A-9B9D-5FE6EAE2B35D", delegate(CellStyleData d)
                {
                    // Alignment, fill and font values are the same as in the Total delegates.
                    d.HorizontalAlignment = SettableEx.WrapToSettable(ExcelHAlign.xlHAlignRight, true);
                    d.FillColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(255, 255, 255),
                            TintAndShade = 1.0,
                            ItemType = -3
                        }, true);
                    d.FontColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(0, 0, 0),
                            TintAndShade = 1.0,
                            ItemType = 0
                        }, true);
                    d.BorderStyleBottom = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleLeft = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleRight = ExcelLineStyle.xlLineStyleNone;
                    // The top is cleared as well, so none of the four sides draws a line, while
                    // all four flags below are still switched on.
                    d.BorderStyleTop = ExcelLineStyle.xlLineStyleNone;
                    d.IsBottomBorderSet = true;
                    d.IsLeftBorderSet = true;
                    d.IsRightBorderSet = true;
                    d.IsTopBorderSet = true;
                    // Bold stored as xlNo, as in every delegate in this file.
                    d.Bold = SettableEx.WrapToSettable(ExcelYesNoGuess.xlNo, true);
                }));
            // Non-Total plain variant, pairing the symbol-free one-decimal format with the same
            // all-sides-cleared delegate as the currency Non-Total entry.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyleWithCoerce("#,##0.0_);(#,##0.0);#,##0.0_);@_)",
                "S&P MELMEFEN One Decimal Data Non-Total", "749FA4B3-F277-4C69-8EE5-62BF177F04F0", delegate(CellStyleData d)
                {
                    // Field values below match the currency Non-Total delegate exactly.
                    d.HorizontalAlignment = SettableEx.WrapToSettable(ExcelHAlign.xlHAlignRight, true);
                    d.FillColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(255, 255, 255),
                            TintAndShade = 1.0,
                            ItemType = -3
                        }, true);
                    d.FontColor = SettableEx.WrapToSettable(
                        new ColorEntitySettingsData()
                        {
                            Color = Color.FromArgb(0, 0, 0),
                            TintAndShade = 1.0,
                            ItemType = 0
                        }, true);
                    d.BorderStyleBottom = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleLeft = ExcelLineStyle.xlLineStyleNone;
                    d.BorderStyleRight = ExcelLineStyle.xlLineStyleNone;
                    // Top cleared too, so this entry, like the currency Non-Total one, differs
                    // from its Total counterpart only on the top side.
                    d.BorderStyleTop = ExcelLineStyle.xlLineStyleNone;
                    d.IsBottomBorderSet = true;
                    d.IsLeftBorderSet = true;
                    d.IsRightBorderSet = true;
                    d.IsTopBorderSet = true;
                    // Bold stored as xlNo.
                    d.Bold = SettableEx.WrapToSettable(ExcelYesNoGuess.xlNo, true);
                }));
            // The currency tag is followed by a space, so the symbol sits apart from the digits.
            // Traced: 1234.56 shows the symbol, a space and 1,234.6 with padding, and -1234.56
            // shows the same inside parentheses.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("[$€-2] #,##0.0_);([$€-2] #,##0.0);[$€-2] #,##0.0_);@_)",
                "S&P MELMEFEN Euro One Decimal", "CB4A1951-9FAE-496F-91AB-4F4A11093E4B"));
            // Here the currency tag is attached directly to the digits with no space, otherwise
            // the same four-section layout as the dollar format.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("[$£-809]#,##0.0_);([$£-809]#,##0.0);[$£-809]#,##0.0_);@_)",
                "S&P MELMEFEN British Pound One Decimal", "5D762EF7-7AF6-4AAC-8FD6-A4A11EE33A80"));
            // Tag with a trailing space before the digits, in the same positive, negative, zero
            // and text layout as the other currency formats.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("[$¥-2] #,##0.0_);([$¥-2] #,##0.0);[$ ¥-2] #,##0.0_);@_)",
                "S&P MELMEFEN Yen One Decimal", "9BA4B02D-F538-47BE-9991-19CDEF26908F"));
            // Date formats: m is month, d is day and yy a two-digit year, applied to the date
            // serial in the cell.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("m/d/yy",
                "S&P MELMEFEN Date Short 1 (US)", "7389ECFE-F77E-436E-A170-950401165F91"));
            // Same order as above with a four-digit year.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("m/d/yyyy",
                "S&P MELMEFEN Date Short 2 (US)", "1B89465D-5D20-468C-B572-1D7C656DCE83"));
            // mmm prints the abbreviated month name, followed by a dash and a two-digit year.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("mmm-yy",
                "S&P MELMEFEN Date Month Year", "5095D54C-F401-4DA6-8201-CCA747751344"));
            // mmmm prints the full month name, then the day without padding and a four-digit year.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("mmmm d, yyyy",
                "S&P MELMEFEN Date Long", "3C9401A5-6407-4B51-8FC1-880D85EA6529"));
            // dddd prints the full weekday name and dd pads the day to two digits.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("dddd, mmmm dd, yyyy",
                "S&P MELMEFEN Date Full", "A30401DC-B013-4DAC-9F72-B60A49FC52B7"));
            // yyyy reads the cell as a date serial and shows only its year, unlike the four-digit
            // formats below that show the number itself.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("yyyy",
                "S&P MELMEFEN Year Only", "1AA0A95C-F9C2-46B4-A3F8-A705823FE7C0"));
            // The C# literal holds one backslash, which in the format escapes the letter so it
            // prints literally. 0000 pads the number to at least four digits. Traced: 42 shows
            // 0042A and 12345 shows 12345A; the value is never read as a date.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0000\\A",
                "S&P MELMEFEN Actual Year", "124198A2-0D97-415E-B539-09F4AE373416"));
            // Same padding rule with the letter P appended, so 42 shows 0042P.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0000\\P",
                "S&P MELMEFEN Projected Year", "7766DFC6-B472-4C88-BD52-C443698CE701"));
            // Same rule with E appended.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0000\\E",
                "S&P MELMEFEN Estimated Year", "1BA25C44-2FEC-47FF-B1FF-A116E474B779"));
            // Same rule with B appended.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0000\\B",
                "S&P MELMEFEN Budgeted Year", "4D6224A5-1887-4340-A928-A3156118D149"));
            // The percent sign multiplies by 100 before display. Traced: 0.126 shows 13% with
            // padding, -0.126 shows (13%), and 0 shows 0% padded.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0%_);(0%);0%_);@_)",
                "S&P MELMEFEN Percent None Decimal", "27FFC1D1-86C3-4CCC-9650-C7C847750575"));
            // One decimal: 0.1234 shows 12.3% and -0.1234 shows (12.3%).
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0.0%_);(0.0%);0.0%_);@_)",
                "S&P MELMEFEN Percent One Decimal", "31116055-A061-43BB-8C01-8653A70FADD3"));
            // Two decimals: 0.1234 shows 12.34% and -0.1234 shows (12.34%).
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0.00%_);(0.00%);0.00%_);@_)",
                "S&P MELMEFEN Percent Two Decimal", "9AE3C094-54D7-4B2B-8901-C5F5F7E8DE72"));

            // A border entry is a CellBorderStyle whose sides each hold a Settable wrapping a
            // BorderStyleItem with IsSet true; the factory turns the whole object into one
            // descriptor. Every side built in this file uses the same manual black ColorEntity
            // with 0 as its third argument.
            CellBorderStyle cellBorderStyle = new CellBorderStyle();
            // Solid box: all four sides are continuous with a thin weight.
            cellBorderStyle.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle.BorderLeft = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle.BorderRight = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            // The factory takes the border object together with the display name and id.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle, "S&P MELMEFEN Border Solid Box",
                "6A12E9BA-57F5-451B-9E25-2F34475FDD80"));

            // Dash box: same as the solid box except every side uses xlDash.
            CellBorderStyle cellBorderStyle2 = new CellBorderStyle();
            cellBorderStyle2.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDash,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle2.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDash,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle2.BorderLeft = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDash,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle2.BorderRight = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDash,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle2,
                "S&P MELMEFEN Border Dash Box", "737CF904-D1B9-4317-A4CB-3814B6815090"));

            // Double box: every side uses xlDouble with a thick weight.
            CellBorderStyle cellBorderStyle3 = new CellBorderStyle();
            cellBorderStyle3.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDouble,
                    BorderWeight = ExcelBorderWeight.xlThick
                },
                IsSet = true,
            };
            cellBorderStyle3.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDouble,
                    BorderWeight = ExcelBorderWeight.xlThick
                },
                IsSet = true,
            };
            cellBorderStyle3.BorderLeft = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDouble,
                    BorderWeight = ExcelBorderWeight.xlThick
                },
                IsSet = true,
            };
            cellBorderStyle3.BorderRight = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDouble,
                    BorderWeight = ExcelBorderWeight.xlThick
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle3,
                "S&P MELMEFEN Border Double Box", "162C9B39-048C-4572-938B-65A85EF2E73C"));

            // Solid bottom: only the bottom draws a thin continuous line. Top, left and right are
            // still marked set, carrying xlLineStyleNone with a medium weight, so the entry states
            // all four sides.
            CellBorderStyle cellBorderStyle4 = new CellBorderStyle();
            cellBorderStyle4.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem()
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle4.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle4.BorderLeft = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle4.BorderRight = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle4,
                "S&P MELMEFEN Border Solid Bottom", "BCFC9E03-F282-4AD8-910C-4D9A196DE9CB"));

            // Top and bottom both get a medium continuous line; left and right are marked set with
            // xlLineStyleNone.
            CellBorderStyle cellBorderStyle5 = new CellBorderStyle();
            cellBorderStyle5.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem()
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle5.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle5.BorderLeft = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle5.BorderRight = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle5,
                "S&P MELMEFEN Border Solid Top Bottom", "2F325950-8CF5-4C74-B301-799F93A0CB13"));

            // Border None: all four sides are marked set with xlLineStyleNone; the medium weight
            // is stored but paired with no line.
            CellBorderStyle cellBorderStyle6 = new CellBorderStyle();
            cellBorderStyle6.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem()
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle6.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle6.BorderLeft = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            cellBorderStyle6.BorderRight = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlLineStyleNone,
                    BorderWeight = ExcelBorderWeight.xlMedium
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle6, "S&P MELMEFEN Border None",
                "6CF7D3B6-6300-442B-9CE5-26366F0272C4"));

            // Alignment entries each assign one Settable on a fresh CellAlignmentStyle, either the
            // horizontal or the vertical one, and never touch the other axis in that object.
            CellAlignmentStyle cellAlignmentStyle = new CellAlignmentStyle();
            cellAlignmentStyle.HorizontalAlignment = new Settable<ExcelHAlign>()
            {
                Value = ExcelHAlign.xlHAlignCenterAcrossSelection,
                IsSet = true
            };
            // Centre across selection centres text over the selected cells without merging them.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle, "S&P MELMEFEN Center Across Selection", "7CA62A41-9186-4384-8B27-7D8C887D021A"));
            // Horizontal left alignment only.
            CellAlignmentStyle cellAlignmentStyle2 = new CellAlignmentStyle();
            cellAlignmentStyle2.HorizontalAlignment = new Settable<ExcelHAlign>()
            {
                Value = ExcelHAlign.xlHAlignLeft,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle2,
                "S&P MELMEFEN Left Aligned", "F9FCC66B-1411-4A37-A098-9CA3E7A0A641"));
            // Horizontal centre within the cell.
            CellAlignmentStyle cellAlignmentStyle3 = new CellAlignmentStyle();
            cellAlignmentStyle3.HorizontalAlignment = new Settable<ExcelHAlign>()
            {
                Value = ExcelHAlign.xlHAlignCenter,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle3,
                "S&P MELMEFEN Center Aligned", "7680C05E-B435-4256-9ECE-44F6DA03F41D"));
            // Horizontal right alignment.
            CellAlignmentStyle cellAlignmentStyle4 = new CellAlignmentStyle();
            cellAlignmentStyle4.HorizontalAlignment = new Settable<ExcelHAlign>()
            {
                Value = ExcelHAlign.xlHAlignRight,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle4,
                "S&P MELMEFEN Right Aligned", "2E7D21FD-EAFC-4DB6-93B7-826D633097B7"));
            // Horizontal justify.
            CellAlignmentStyle cellAlignmentStyle5 = new CellAlignmentStyle();
            cellAlignmentStyle5.HorizontalAlignment = new Settable<ExcelHAlign>()
            {
                Value = ExcelHAlign.xlHAlignJustify,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle5,
                "S&P MELMEFEN Justify", "455071FA-2EF2-4303-A2E5-FA4DCE72240C"));
            // From here the entries set only the vertical axis, starting with top.
            CellAlignmentStyle cellAlignmentStyle6 = new CellAlignmentStyle();
            cellAlignmentStyle6.VerticalAlignment = new Settable<ExcelVAlign>()
            {
                Value = ExcelVAlign.xlVAlignTop,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle6,
                "S&P MELMEFEN Align Top", "BFA1C2CE-B76E-4296-9B22-01F31144CEE7"));
            // Vertical centre.
            CellAlignmentStyle cellAlignmentStyle7 = new CellAlignmentStyle();
            cellAlignmentStyle7.VerticalAlignment = new Settable<ExcelVAlign>()
            {
                Value = ExcelVAlign.xlVAlignCenter,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle7,
                "S&P MELMEFEN Align Center", "A6052717-447B-4FD3-B63A-93087600C974"));
            // Vertical justify.
            CellAlignmentStyle cellAlignmentStyle8 = new CellAlignmentStyle();
            cellAlignmentStyle8.VerticalAlignment = new Settable<ExcelVAlign>()
            {
                Value = ExcelVAlign.xlVAlignJustify,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle8,
                "S&P MELMEFEN Align Justify", "C8E72491-4E69-4801-BF68-1C2E09B2CEDB"));
            // Vertical bottom, the last alignment entry.
            CellAlignmentStyle cellAlignmentStyle9 = new CellAlignmentStyle();
            cellAlignmentStyle9.VerticalAlignment = new Settable<ExcelVAlign>()
            {
                Value = ExcelVAlign.xlVAlignBottom,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateAlignmentStyle(cellAlignmentStyle9,
                "S&P MELMEFEN Align Bottom", "4C065D78-E12A-4BAD-937A-28188DB17FD5"));

            // Sum border: only top and bottom are assigned, thin continuous above and thick
            // continuous below; left and right stay as the new CellBorderStyle leaves them.
            CellBorderStyle cellBorderStyle7 = new CellBorderStyle();
            cellBorderStyle7.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle7.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThick
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle7, "S&P MELMEFEN Sum Border",
                "A8D24F9C-B7DE-4585-BD7F-43ECC748A2EC"));

            // Double-bottom sum: a thin continuous top and a thick double bottom, again with left
            // and right unassigned.
            CellBorderStyle cellBorderStyle8 = new CellBorderStyle();
            cellBorderStyle8.BorderTop = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlContinuous,
                    BorderWeight = ExcelBorderWeight.xlThin
                },
                IsSet = true,
            };
            cellBorderStyle8.BorderBottom = new Settable<IBorderStyleItem>()
            {
                Value = new BorderStyleItem
                {
                    BorderColorEntity = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual,
                        0),
                    BorderStyle = ExcelLineStyle.xlDouble,
                    BorderWeight = ExcelBorderWeight.xlThick
                },
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateBorderStyle(cellBorderStyle8,
                "S&P MELMEFEN Sum Border Double Bottom", "404DB1B4-A4CE-4EAB-A3E0-69A367FED259"));

            // Underline entries set only the Underline Settable on a fresh CellFontStyle.
            CellFontStyle cellFontStyle = new CellFontStyle();
            cellFontStyle.Underline = new Settable<ExcelUnderlineStyle>()
            {
                Value = ExcelUnderlineStyle.xlUnderlineStyleSingle,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle, "S&P MELMEFEN Single Underline", "B22E6DFE-AFFF-4F43-A8EE-65873B1ACB92"));
            // Accounting underline, a distinct Excel underline style from the single one above.
            CellFontStyle cellFontStyle2 = new CellFontStyle();
            cellFontStyle2.Underline = new Settable<ExcelUnderlineStyle>()
            {
                Value = ExcelUnderlineStyle.xlUnderlineStyleSingleAccounting,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle2,
                "S&P MELMEFEN Single Accounting Underline",
                "790A717A-FF45-40F2-93E3-7237B6274782"));
            // Explicit no-underline entry, stored as set with xlUnderlineStyleNone.
            CellFontStyle cellFontStyle3 = new CellFontStyle();
            cellFontStyle3.Underline = new Settable<ExcelUnderlineStyle>()
            {
                Value = ExcelUnderlineStyle.xlUnderlineStyleNone,
                IsSet = true
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle3, "S&P MELMEFEN No Underline",
                "382B6AB1-87B1-4352-BCC3-1D1976C7A96F"));


            // Colour entries set only the font colour, as a manual ColorEntity built with the
            // three-argument FromArgb, so alpha is 255 in each. This one is pure blue.
            CellFontStyle cellFontStyle4 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 0, 255), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle4, "S&P MELMEFEN Blue Font",
                "BC937F93-F496-4CE9-A19B-071D1BA01163"));
            // Green at half intensity on the green channel.
            CellFontStyle cellFontStyle5 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 128, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle5, "S&P MELMEFEN Green Font",
                "C10C8322-D211-45FC-BAEF-D30912C2816C"));
            // Pure red.
            CellFontStyle cellFontStyle6 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(255, 0, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle6, "S&P MELMEFEN Red Font",
                "FB0C20FE-FF41-40CD-BE72-D53339028A80"));
            // Dark purple built from red and blue channels only.
            CellFontStyle cellFontStyle7 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(102, 0, 102), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle7, "S&P MELMEFEN Purple Font",
                "6DFA52D3-0C31-45CF-8A3F-18D1E9F837CA"));
            // White font.
            CellFontStyle cellFontStyle8 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(255, 255, 255), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle8, "S&P MELMEFEN White Font",
                "C8DDB8FE-C869-48A3-B7EA-54DB74443B10"));
            // Black font.
            CellFontStyle cellFontStyle9 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle9, "S&P MELMEFEN Black Font",
                "AE50C8FA-63D5-4EEE-AE7C-9058F3364AEF"));
            // Inputs uses the same RGB as the Blue Font entry; the two differ only by display name
            // and id.
            CellFontStyle cellFontStyle10 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 0, 255), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle10, "S&P MELMEFEN Inputs",
                "050518B0-51B9-4264-A0E0-FBF36971EFC1"));
            // Dark red from the red channel alone.
            CellFontStyle cellFontStyle11 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(128, 0, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle11, "S&P MELMEFEN Functions",
                "32E126B0-A74D-4F71-BB30-2B94D199DFC0"));
            // Formulas uses the same black as the Black Font entry.
            CellFontStyle cellFontStyle12 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 0, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle12, "S&P MELMEFEN Formulas",
                "D558D05A-3FA4-488E-9A37-433C5F93A1AE"));
            // Partial Inputs uses the same red as the Red Font entry.
            CellFontStyle cellFontStyle13 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(255, 0, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle13,
                "S&P MELMEFEN Partial Inputs", "710F15D8-4B60-4D52-8A1B-CB5D36A2D9DE"));
            // Purple with equal red and blue channels.
            CellFontStyle cellFontStyle14 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(128, 0, 128), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle14,
                "S&P MELMEFEN Same Worksheet Links", "0BD30AB3-FEE2-4D68-835D-FAB0D2ABE5EC"));
            // Teal from green and blue channels.
            CellFontStyle cellFontStyle15 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 180, 175), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle15,
                "S&P MELMEFEN Other Worksheet Links",
                "46D79A61-4C79-4D30-B495-093A07745319"));
            // Dark green.
            CellFontStyle cellFontStyle16 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 89, 0), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle16,
                "S&P MELMEFEN External Workbook Links", "E7614C90-8D3C-46E2-AE79-732F10148221"));
            // Dark teal, the last font colour entry.
            CellFontStyle cellFontStyle17 = new CellFontStyle()
            {
                Color = new Settable<ColorEntity>()
                {
                    IsSet = true,
                    Value = new ColorEntity(Color.FromArgb(0, 100, 90), ColorEntityType.ceManual, 0),
                },
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontStyle(cellFontStyle17, "S&P MELMEFEN Hyperlinks",
                "BFF7011D-96A2-4287-AD5D-F8963E4BDC75"));

            // Multiple formats with the x printed literally and no currency or percent padding.
            // Traced: 3.456 shows 3.5x padded, -3.456 shows (3.5x), 0 shows 0.0x padded.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0.0x_);(0.0x);0.0x_);@_)",
                "S&P MELMEFEN Multiple One Decimal", "9BC917F8-FEB4-4F65-B819-50DB5B9DB52E"));
            // Two decimals: 3.456 shows 3.46x.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0.00x_);(0.00x);0.00x_);@_)",
                "S&P MELMEFEN Multiple Two Decimals", "51ABA558-C093-47B2-A696-06A71EA1B3D7"));
            // Three decimals: 3.4567 shows 3.457x.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("0.000x_);(0.000x);0.000x_);@_)",
                "S&P MELMEFEN Multiple Three Decimals", "A3B812ED-EBAC-4B2F-88F7-9C492034DF3E"));
            // Font-face entries pass only the face name string to the factory, together with
            // display name and id.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontNameStyle("Times New Roman",
                "S&P MELMEFEN Times New Roman", "6DF2334D-B3D0-415D-8E9D-A6B1DD8AD7CD"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontNameStyle("Arial", "S&P MELMEFEN Arial",
                "6C712229-A31D-4DE5-AF10-F475D6E90100"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontNameStyle("Tahoma", "S&P MELMEFEN Tahoma",
                "88572CA2-CDC8-4F16-9208-8DA4ACA65F22"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontNameStyle("Garamond", "S&P MELMEFEN Garamond",
                "1CF522EC-B9A7-4925-A50E-01C32E8C675F"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateFontNameStyle("Arial Narrow",
                "S&P MELMEFEN Arial Narrow",
                "0421EB6F-0654-4F47-BB96-C8256BEBC6AE"));
            // Three sections only: positive, negative and zero. Traced: 12.3456 shows 12.35bps
            // with padding, -5 shows (5.00bps) because the parentheses and unit are quoted
            // literals, and 0 shows a dash padded by _).
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("#,##0.00\"bps\"_);\"(\"#,##0.00\"bps)\";\"–\"_)", "S&P MELMEFEN Basis Points", "DC8AA8A5-687F-4DB7-8474-48F685922EBB"));

            // Size entries set either RowHeight or ColumnWidth on a CellSizeStyle. This one object
            // is given a fresh RowHeight Settable before each further factory call, so the values
            // passed in order are 15.0, 5.25, 12.75 and 19.0.
            CellSizeStyle cellSizeStyle = new CellSizeStyle();
            cellSizeStyle.RowHeight = new Settable<double>()
            {
                Value = 15.0,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle, "S&P MELMEFEN Row Height Standard", "F74B7610-46F9-41BA-B196-D0D38C27BED6"));
            // New Settable for the second row height, 5.25.
            cellSizeStyle.RowHeight = new Settable<double>()
            {
                Value = 5.25,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle, "S&P MELMEFEN Row Height 1", "A3498079-CAFA-4BA9-97B1-0DC30D5A5B29"));
            // Third row height, 12.75.
            cellSizeStyle.RowHeight = new Settable<double>()
            {
                Value = 12.75,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle, "S&P MELMEFEN Row Height 2", "9D5E75A0-B34E-4A5F-8CEF-E5239FE6F8A5"));
            // Fourth row height, 19.0.
            cellSizeStyle.RowHeight = new Settable<double>()
            {
                Value = 19.0,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle, "S&P MELMEFEN Row Height 3", "1018870D-B8F9-4165-932D-BCFA4E80D5D6"));

            // Column widths follow the same pattern on a second object, passing 8.43, 2.0, 5.0 and
            // 15.0 in that order.
            CellSizeStyle cellSizeStyle2 = new CellSizeStyle();
            cellSizeStyle2.ColumnWidth = new Settable<double>()
            {
                Value = 8.43,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle2, "S&P MELMEFEN Column Width Standard", "CC579008-68BE-447E-8B38-4A9E6885D4FC"));
            // Second width, 2.0.
            cellSizeStyle2.ColumnWidth = new Settable<double>()
            {
                Value = 2.0,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle2, "S&P MELMEFEN Column Width 1", "619F1864-99DD-482C-8E68-56AFBB0878EC"));
            // Third width, 5.0.
            cellSizeStyle2.ColumnWidth = new Settable<double>()
            {
                Value = 5.0,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle2, "S&P MELMEFEN Column Width 2", "71D84A96-9029-4B80-A8CB-F386F34EF66A"));
            // Fourth width, 15.0.
            cellSizeStyle2.ColumnWidth = new Settable<double>()
            {
                Value = 15.0,
                IsSet = true,
            };
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateSizeStyle(cellSizeStyle2, "S&P MELMEFEN Column Width 3", "C781C2E4-C7D8-49F2-9F76-1E00E9BC739A"));

            // The two composite styles start from CellStyle.DefaultCellStyle, so every field not
            // written below keeps the value the default supplied.
            CellStyleData cellStyleData;
            cellStyleData = CellStyle.DefaultCellStyle;
            // Id and name are written into the data and then read back for the descriptor
            // constructor, so both places hold the same strings.
            cellStyleData.Id = "DB6E057E-685A-456F-B1FC-6931D04E5BAD";
            cellStyleData.Name = "S&P MELMEFEN Column Header";
            // @ is the text format, so the cell shows its contents as entered.
            cellStyleData.NumberFormat = new Settable<string>() { Value = "@", IsSet = true };
            cellStyleData.HorizontalAlignment = new Settable<ExcelHAlign>() { Value = ExcelHAlign.xlHAlignCenterAcrossSelection, IsSet = true };
            // Only the bottom side is flagged, with no line and a thin weight; the other sides
            // keep the default's values.
            cellStyleData.IsBottomBorderSet = true;
            cellStyleData.BorderStyleBottom = ExcelLineStyle.xlLineStyleNone;
            cellStyleData.BorderWeightBottom = ExcelBorderWeight.xlThin;
            // Grey fill of 145, 145, 149 behind white text.
            cellStyleData.FillColor = new Settable<ColorEntitySettingsData>() { IsSet = true, Value = new ColorEntitySettingsData() { Color = Color.FromArgb(145, 145, 149), TintAndShade = 1, ItemType = 0} };
            cellStyleData.FontColor = new Settable<ColorEntitySettingsData>() { IsSet = true, Value = new ColorEntitySettingsData() { Color = Color.FromArgb(255, 255, 255), TintAndShade = 1, ItemType = 0 } };
            // Bold is given twice, through Bold and through FontStyle, both set.
            cellStyleData.Bold = new Settable<ExcelYesNoGuess>() { IsSet = true, Value = ExcelYesNoGuess.xlYes };
            cellStyleData.FontStyle = new Settable<FontDecorationStyle>() { IsSet = true, Value = FontDecorationStyle.Bold };
            // CreateFrom turns the filled data into a CellStyle, which the descriptor carries with
            // the name and id.
            _proprietaryCellStyles.Add(new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData),
                cellStyleData.Name, cellStyleData.Id));

            // Input Box: reloaded from DefaultCellStyle, then given a whole-number format, four
            // thin continuous borders, centre-across alignment and bold blue text.
            cellStyleData = CellStyle.DefaultCellStyle;
            cellStyleData.Id = "B126C9AA-9258-42DC-8D2A-4F8F4D2607BB";
            cellStyleData.Name = "S&P MELMEFEN Input Box";
            // No decimals: 1234.6 shows 1,235 with padding, -1234.6 shows (1,235), and 0 shows 0
            // padded.
            cellStyleData.NumberFormat = new Settable<string>() { Value = "#,##0_);(#,##0);#,##0_);@_)", IsSet = true };
            cellStyleData.HorizontalAlignment = new Settable<ExcelHAlign>() { Value = ExcelHAlign.xlHAlignCenterAcrossSelection, IsSet = true };
            // All four sides are flagged and drawn continuous and thin.
            cellStyleData.IsTopBorderSet = true;
            cellStyleData.BorderStyleTop = ExcelLineStyle.xlContinuous;
            cellStyleData.BorderWeightTop = ExcelBorderWeight.xlThin;
            cellStyleData.IsBottomBorderSet = true;
            cellStyleData.BorderStyleBottom = ExcelLineStyle.xlContinuous;
            cellStyleData.BorderWeightBottom = ExcelBorderWeight.xlThin;
            cellStyleData.IsRightBorderSet = true;
            cellStyleData.BorderStyleRight = ExcelLineStyle.xlContinuous;
            cellStyleData.BorderWeightRight = ExcelBorderWeight.xlThin;
            cellStyleData.IsLeftBorderSet = true;
            cellStyleData.BorderStyleLeft = ExcelLineStyle.xlContinuous;
            cellStyleData.BorderWeightLeft = ExcelBorderWeight.xlThin;
            // Blue font, the same RGB as the Inputs and Blue Font entries.
            cellStyleData.FontColor = new Settable<ColorEntitySettingsData>() { IsSet = true, Value = new ColorEntitySettingsData() { Color = Color.FromArgb(0, 0, 255), TintAndShade = 1, ItemType = 0 } };
            cellStyleData.Bold = new Settable<ExcelYesNoGuess>() { IsSet = true, Value = ExcelYesNoGuess.xlYes };
            cellStyleData.FontStyle = new Settable<FontDecorationStyle>() { IsSet = true, Value = FontDecorationStyle.Bold };
            // Wrapped the same way as the header style.
            _proprietaryCellStyles.Add(new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData),
                cellStyleData.Name, cellStyleData.Id));

            // Number-format entries for dates and the bare year, built through the same factory
            // call and with the same strings, names and ids as the date block earlier in the list.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("m/d/yy",
                "S&P MELMEFEN Date Short 1 (US)", "7389ECFE-F77E-436E-A170-950401165F91"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("m/d/yyyy",
                "S&P MELMEFEN Date Short 2 (US)", "1B89465D-5D20-468C-B572-1D7C656DCE83"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("mmm-yy",
                "S&P MELMEFEN Date Month Year", "5095D54C-F401-4DA6-8201-CCA747751344"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("mmmm d, yyyy",
                "S&P MELMEFEN Date Long", "3C9401A5-6407-4B51-8FC1-880D85EA6529"));
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("dddd, mmmm dd, yyyy",
                "S&P MELMEFEN Date Full", "A30401DC-B013-4DAC-9F72-B60A49FC52B7"));
            // The year-only format is the last Add, so it ends the list after a run.
            _proprietaryCellStyles.Add(ProprietaryStyleFactory.CreateNumberFormatStyle("yyyy",
                "S&P MELMEFEN Year Only", "1AA0A95C-F9C2-46B4-A3F8-A705823FE7C0"));
        }
    }
}
