/*
 * Holds the fixed lookup tables that turn legacy settings into new ones. There are four GUID-keyed
 * tables: legacy command GUID strings to integer command ids for Excel and for PowerPoint, legacy
 * style GUIDs to new style id strings, and legacy command GUIDs to display names. A fifth table
 * maps Excel enum member names to replacement property value strings. Every table is a public
 * static Dictionary filled while the type initializes: the field initializers run in textual
 * order, then the static constructor builds the enum-name table. All of this finishes before
 * outside code can read any member. Lookups use the default ordinal, case-sensitive string
 * comparer, so a key written in a different letter case or wrapped in braces finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Interfaces;

namespace MITEZA.LegacyMelmefenMigration
{
    /// <summary>
    /// Because the class has an explicit static constructor, the runtime runs every field
    /// initializer and that constructor at the first access to any member, not earlier. A repeated
    /// key in any collection initializer makes Add throw ArgumentException. That surfaces as
    /// TypeInitializationException, and every later access to the type fails the same way for the
    /// rest of the process. The dictionaries are public, mutable and shared, so an entry added or
    /// removed by any code is seen by every later reader. The Excel command ids are not contiguous:
    /// 40 and 45 to 47 are absent, and 238 sits out of order. The PowerPoint map mixes
    /// PowerPointCommandIds constants with the literals 134, 162, 97 and 96.
    /// </summary>
    public static class LegacyConstants
    {
        //Excel Keys
        public static Dictionary<string, int> ExcelMelmefenToMiQuickKeyCommandIdMap = new Dictionary<string, int>
        {
            { "36B60C75-4615-4DAD-8610-7CACFEAB54D1", 4 },//Copy with Link
            { "44CD1009-0C74-4E0B-8C03-651AD21BADA4", 5 },//Shift Decimal Left
            { "04CF0225-F1E8-43AE-8995-689E4C3426AC", 6 },//Shift Decimal Right
            { "9582EEBC-BFB4-4ACD-8FB1-57851C49767D", 7 },//Decrease Zoom
            { "74B14C9B-2180-498F-AAE3-E1F87A5D3F7E", 8 },//Increase Zoom
            { "AB9CBE6F-1E3E-4738-80E2-1678281BE7C2", 9 },//Decrease Indent
            { "B6AAA2E8-2525-4B09-81C4-33EB7FE50CAD", 10 },//Increase Indent
            { "4DFA9C51-F858-4ECB-BA9B-7A94B7F45EA3", 11 },//Decrease Font Size
            { "BAA5026A-797B-43C2-8FE1-53329486CDD9", 12 },//Increase Font Size
            { "079295BD-B7F5-43AD-A521-155388F58DD1", 13 },//Toggle Gridlines
            { "F7B68794-4383-4E52-8956-AE97AF04D6D4", 14 },//Toggle Page Breaks
            { "59A244B7-1049-4AB4-A813-38579E03F354", 15 },//Reveal All Dependents
            { "8A68BB86-D63F-4C14-A168-BCE2E6EEA34F", 16 },//Reveal All Precedents
            { "73FA3FFF-3253-4A56-A547-1B13771E810E", 17 },//Clever Copy Right
            { "32D5FEC4-6E2A-4D45-9C6F-E1C88C06B5A8", 18 },//Clever Copy Down
            { "E6987773-B8F5-4A83-8F91-211878F0B351", 19 },//Wrap IF ISERROR
            { "C009B328-181D-4223-80CD-3EBDA895CC38", 20 },//Wrap IF ISZERO
            { "D9E07B36-FBCE-4682-AFD9-8A66406401BE", 21 },//Go to First Worksheet
            { "7C6408B4-866F-41A3-B7CC-8184FEFB320E", 22 },//Go to Last Worksheet
            { "2133463D-FADD-4479-9F13-061A7AD3EAD0", 23 },//Delete Rows
            { "0A2B91AF-CF57-4CA1-856D-93DD59BF08C3", 24 },//Delete Columns
            { "4B5D3977-7CB5-4F16-941C-4333AC236DCE", 25 },//Insert Rows
            { "552A4449-FE50-4C37-A5A4-4F1BCDDE82EA", 26 },//Insert Columns
            { "1BADE89E-6F43-4099-AB94-57D4E3C9DE45", 27 },//Blue Black Cycle
            { "0B36A8B2-C0D7-4498-A929-DB9CEBD60591", 28 },//Font Color Cycle
            { "E8126A9C-72E0-41D2-9CA1-3DA40CC146EF", 29 },//Number Cycle
            { "CA3E5C07-1305-4E90-98AC-B434DFE71087", 30 },//Increase Decimal
            { "03578221-E9D8-4184-88E8-D33A589586DF", 31 },//Decrease Decimal
            { "43750D0B-5EB9-4ED2-B5A7-9E255B2079EE", 32 },//Percent Cycle
            { "A06DFC03-4955-4648-9EA7-531F06F9CC87", 33 },//Currency Cycle
            { "94518FA1-87E5-4ED6-B874-7339902BEBA4", 34 },//Unhide Column
            { "FCA85F59-8A07-459B-8E80-7DF0C8B05A9B", 35 },//Unhide Row
            { "95768B83-6975-4791-812D-6777B49A01A4", 36 },//Auto Color Cycle
            { "E7E9DC72-4877-42C9-8399-121AA007C491", 37 },//Character Case Cycle1
            { "89E94F90-9760-4955-B841-0AF0B0524D75", 38 },//Horizontal Alignment Cycle
            { "AD10BE30-31A2-45CF-9F91-1637AB7C4E52", 39 },//Fill Color Cycle
            { "C8C24B55-3B1D-445D-94A6-76EADDDA4773", 41 },//Underline Cycle
            { "2FB16FCE-7568-476C-893B-162C89DD9804", 42 },//Vertical Alignment Cycle
            { "A5BF9CDC-A51D-4DFB-8681-6018D718CF4E", 43 },//Hide Column
            { "C5017338-FA63-45A8-AECB-28A1484796FF", 44 },//Hide Row
            { "0C885E32-27AA-4640-9B76-1EDD050F0864", 48 },//Clear All Precedents/Dependents
            { "5E77CD91-F412-4D8B-851C-AC0D368350F1", 50 },//Column Width Cycle
            { "4E15CFC8-F881-4E77-93CF-B08944BDC28E", 51 },//Row Height Cycle
            { "A42AA941-87CF-4A67-8689-F29290F0AC9C", 52 },//Border Cycle
            { "A66B6D92-46F9-4B48-8ADF-1AEAC6B2F08E", 53 },//Launch Quick Keys Manager
            { "B0E07308-66D6-4711-9E04-05D11CB98F3E", 54 },//Date Cycle
            { "515A0B74-E176-4106-9251-5131DB4160AC", 55 },//Multiple Cycle
            { "DACBDABC-CACF-4358-9811-72BD281C732A", 56 },//Fit to PowerPoint Shape
            { "AEB0C729-B969-46B6-B3F9-F07B6F115C7B", 57 },//Fit to Word Shape
            { "EC2ADBCF-AA50-489D-BDEB-11C5700A4A30", 58 },//Trace Precedents
            { "7C6B0D32-D735-4337-A437-725D8D07C77B", 59 },//Trace Dependents
            { "97E19A7A-F808-42B7-9E4F-3F2F7CDBE81A", 238 },//Clean up unused styles
            { "D269D0B0-E51D-4438-9E42-F99556227D99", 62 },//Font Cycle
            { "9409F424-3970-48AA-9AA6-44E29265196C", 63 },//Year Cycle
            { "B0346C3F-9824-4465-82D1-EBCD8A5C0557", 69 },//Binary Number Cycle
            { "EE1C2FEE-76CC-4899-805A-90ADB7566668", 70 },//Sum Border Cycle
            { "70167A69-0ED1-4587-9AA1-71BD256F8F7C", 72 },//Auto Color Selection
            { "720221F5-21AF-4D0B-8EC5-0B854A3AADAF", 73 },//Auto Color Sheet
            { "F585C96B-B178-42F5-B405-0FB9451D4A0B", 74 },//Auto Color Workbook
            { "C3FA593D-C092-40D1-8CAE-E462628A22A9", 157 },//Send to PowerPoint as Picture w/ link
            { "6BB8840A-6EF4-4411-8FCE-72E64E3C135F", 242 },//Send to PowerPoint as Chart w/ Link
            { "11184175-3CC3-4310-8708-508CB99D855A", 159 },//Refresh Selection
            { "08A2AED9-10DE-4342-B047-56BCF292D7B2", 160 },//Refresh Worksheet
            { "42ACC9C1-DD7B-4E81-9AFE-FC598BB7734E", 161 },//Refresh Workbook
            { "C0AD8A70-38C1-4F93-8B89-E29281C97343", 252 },//Launch Formula Builder
            { "5852F647-A470-4FE7-B57A-CDF63D68E6F9", 165 },//Load Templates
            { "9080D848-3CA1-4E60-BACB-CC388E050774", 169 },//S&P MELMEFEN Settings
            { "C58F8125-D5A4-45E5-BA0D-00270B5D8840", 170 },//Audit Data
            { "3E746846-1223-4A3D-8AAA-F4C4BCD861FC", 177 },//Send to PowerPoint as Table with Link
            { "8A21106C-1F51-45A9-A57C-AA36027FF392", 178 },//Send to PowerPoint as Text with Link
            { "F2254A3F-1791-4053-9D89-FAE42FF82AAF", 250 },//Chart Builder
            { "9C227FFA-3058-42CA-B6B0-5CC49ADABEF1", 202 },//Move Row Up
            { "82FA739F-7E40-4EC3-9C46-9A0B009703C6", 203 },//Move Row Down
            { "5913DF14-DAF9-4E9C-8629-68B6E2124FC7", 244 },//Move Column Left
            { "F4DD7BF0-669C-4DA2-865A-1D49BCAA745F", 245 },//Move Column Right
            { "107D180D-0C6E-403B-8E3C-0744750C60E7", 205 },//Edit Chart
            { "20C6C7F5-95B7-40BE-8E0A-84B4748BACF2", 206 },//Refresh Chart
            { "014D521B-86BF-4A35-BA54-64ABAB5151AE", 199 },//Apply Paintbrush Cycle
            { "4E25FEC7-BCA1-441C-B61F-1DC25FB7707F", 198 },//Capture Paintbrush
            { "4D3FA452-8D58-4D27-8DE5-252213572102", 200 },//Clear Paintbrush Cycle
            { "A9252A10-21F9-4BE9-BAD8-B54340130B41", 243 },//Wrap Text
            { "06C23B50-F41A-4FFE-BE7C-EA1EE9F444E7", 246 },//Expand All Rows
            { "A21F79E6-E80E-4252-B765-71334678A8AC", 247 },//Collapse All Rows
            { "BDE5366C-93CF-4F9D-A33D-F15C7BA3FA7E", 248 },//Expand All Columns
            { "2DBC0D33-75B6-4059-8415-082E447FF3EA", 249 },//Collapse All Columns
            { "968135E7-32B7-4DEA-9178-80608BBE32A1", 253 },//Copy Row/Column Properties
            { "0490EBEB-D91C-4780-9C3A-37DCB376B612", 254 }//Paste Row/Column Properties
        };

        //PowerPoint Keys
        public static Dictionary<string, int> PowerPointMelmefenToMiQuickKeyCommandIdMap = new Dictionary<string, int>
        {
            { "6315E4B5-D336-4666-884D-B9BF858E48BC", PowerPointCommandIds.PasteRangeAsPicture },//Paste Picture
            { "EEA8333D-3BA1-4CB6-9831-5481DFEBC283", PowerPointCommandIds.GoToSource },//Go To Range Source
            { "1D433A0D-C1BE-4E75-AB1B-1132078D386C", PowerPointCommandIds.UpdateSelection },//Update Selection
            { "04C8CA08-20F2-4990-A076-27DC8F46373C", PowerPointCommandIds.UpdatePresentation },//Update Presentation
            { "BB74BA56-9F7E-4126-AFB4-7F3D75BAEC1F", PowerPointCommandIds.UpdateSlide },//Update Slides
            { "CDD42690-9F31-4030-9BF0-DD6050B94F62", PowerPointCommandIds.PasteRangeAsText },//Link as Text
            { "B8A66699-234E-4436-ADDB-5D4281E93122", PowerPointCommandIds.PasteRangeAsTable },//Link as Table
            { "6F439771-ECAE-4F26-93AB-1F85B84D2C94", 134 },//Link as Word Table
            { "D490D4F4-B818-4E9C-B186-3A69D120FEC7", PowerPointCommandIds.PasteRangeAsDefault },//Link
            { "86CDF031-C8E7-431D-917A-6430AF61C6A8", PowerPointCommandIds.UpdateSmart },//Smart Update
            { "76555543-48F4-462F-A63B-CC3147DDA418", PowerPointCommandIds.CopySizeOrPosition },//Copy Size Or Position
            { "520C5E8A-12FF-4906-AA52-EABEB0334CB0", PowerPointCommandIds.PasteTop },//Paste Top
            { "96A4870F-CAD3-42E1-8A2B-4E7346E4F6C6", PowerPointCommandIds.PasteVerticalMidpoint },//Paste Vertical Midpoint
            { "D055285E-A7D5-4F8F-BA2E-A004446F48F2", PowerPointCommandIds.PasteBottom },//Paste Bottom
            { "5C00F930-8899-4D99-A285-CDFE7E8EFC05", PowerPointCommandIds.PasteLeft },//Paste Left
            { "BA77A1E7-AE96-48FF-AF1E-AAEED197A615", PowerPointCommandIds.PasteHorizontalMidpoint },//Paste Horizontal Midpoint
            { "3AF7661C-1FAA-4EE4-A77C-C1D2E75B6F4F", PowerPointCommandIds.PasteRight },//Paste Right
            { "EF095417-A8A1-4496-B856-C2ABF61AF903", PowerPointCommandIds.PasteHeight },//Paste Height
            { "C2EBFDB8-CB4D-480B-BEB6-C632BCD7ADA3", PowerPointCommandIds.PasteWidth },//Paste Width
            { "87F4F513-4073-44FA-A882-1955EFF0D58C", PowerPointCommandIds.MatchHeight },//Match Height
            { "C3A0C6AF-353B-48C6-8722-FC75D278372D", PowerPointCommandIds.MatchWidth },//Match Width
            { "1F38617C-7FD6-407F-A73C-2B25815F9C76", PowerPointCommandIds.LaunchLinkedItemManager },//Linked Items
            { "56E9ABA6-9746-478C-AF62-04D6A810DDED", PowerPointCommandIds.OfficeToolsManager },//Office Tools Manager
            { "489D5A3F-833F-464B-8398-B7B6D8B47980", 162 },//Toggle Freeform
            { "FB8F1ACB-F1A6-435F-B486-9E9FB89F0789", 97 },//Match Width
            { "8DFA1C24-2ADF-4DB4-BF48-0361A2F3CD21", 96 }//Match Height
        };

        /// <summary>
        /// Maps the ToString name of an Excel enum member to a replacement value string. For
        /// example, "xlHAlignLeft" gives "AlignLeft" and "xlNo" gives "False". The field has no
        /// initializer, so it is null until the static constructor below assigns it. That
        /// constructor completes before outside code can reach the field, so readers outside the
        /// type never see null. One flat table serves yes/no, horizontal alignment, underline,
        /// border weight, line style and text orientation values. Member names therefore have to
        /// stay distinct across all of those enums. The table does not record which property a key
        /// belongs to; the caller supplies that context.
        /// </summary>
        public static Dictionary<string, string> LegacyQuickKeyPropertyValueMap;

        /// <summary>
        /// The initializers of StylesMelmefenToMiId and LegacyMelmefenIdToNameMap run before this
        /// body even though they are written after it, because all static field initializers run
        /// first, in textual order. This body reads none of those fields, so reordering the
        /// declarations does not change any table. Every Add below throws on a key already present.
        /// A new entry whose enum member name matches an existing key would therefore break
        /// initialization of the whole type, not just this table.
        /// </summary>
        static LegacyConstants()
        {
            // The table is built in a local and published by the single assignment at the end. The
            // field therefore goes from null straight to the finished table.
            var toReturn = new Dictionary<string, string>();


            // bool.ToString returns capitalized text, so "xlNo" maps to "False" and "xlYes" maps
            // to "True". bool.Parse reads both back because its comparison ignores case.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelYesNoGuess.xlNo.ToString(), false.ToString());
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelYesNoGuess.xlYes.ToString(), true.ToString());

            // Horizontal alignment names lose their xlHAlign prefix. For example,
            // "xlHAlignCenterAcrossSelection" becomes "CenterAcrossSelection" and
            // "xlHAlignGeneral" becomes "General".
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignCenter.ToString(), "Center");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignCenterAcrossSelection.ToString(), "CenterAcrossSelection");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignDistributed.ToString(), "Distributed");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignFill.ToString(), "Fill");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignGeneral.ToString(), "General");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignJustify.ToString(), "Justify");
            // Left and right are the two alignments whose values keep an "Align" word in front:
            // "xlHAlignLeft" gives "AlignLeft" and "xlHAlignRight" gives "AlignRight", not "Left"
            // or "Right". A change to the prefix pattern here must keep these two exceptions.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignLeft.ToString(), "AlignLeft");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelHAlign.xlHAlignRight.ToString(), "AlignRight");
            

            // Underline style names lose their xlUnderlineStyle prefix, so
            // "xlUnderlineStyleDouble" becomes "Double". Both "Double" and "None" also appear
            // below as line style values. Several keys therefore share one value, and the table
            // cannot be inverted into a one-to-one map from value back to enum name.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelUnderlineStyle.xlUnderlineStyleDouble.ToString(), "Double");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelUnderlineStyle.xlUnderlineStyleDoubleAccounting.ToString(), "DoubleAccounting");
            // This key and xlLineStyleNone further down produce the same value, "None". Only their
            // different member names keep the two Adds from colliding.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelUnderlineStyle.xlUnderlineStyleNone.ToString(), "None");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelUnderlineStyle.xlUnderlineStyleSingle.ToString(), "Single");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelUnderlineStyle.xlUnderlineStyleSingleAccounting.ToString(), "SingleAccounting");

            // Border weight names drop just the leading "xl", so "xlHairline" becomes "Hairline"
            // and "xlThin" becomes "Thin".
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelBorderWeight.xlHairline.ToString(), "Hairline");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelBorderWeight.xlMedium.ToString(), "Medium");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelBorderWeight.xlThick.ToString(), "Thick");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelBorderWeight.xlThin.ToString(), "Thin");

            // Line style names also drop only the leading "xl". For example, "xlDashDotDot"
            // becomes "DashDotDot" and "xlSlantDashDot" becomes "SlantDashDot".
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlContinuous.ToString(), "Continuous");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlDash.ToString(), "Dash");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlDashDot.ToString(), "DashDot");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlDashDotDot.ToString(), "DashDotDot");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlDot.ToString(), "Dot");
            // "xlDouble" is a separate key from "xlUnderlineStyleDouble" above, yet both give
            // "Double". The value alone does not tell which enum the key came from.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlDouble.ToString(), "Double");
            // Here both "xl" and "LineStyle" are removed. "xlLineStyleNone" therefore becomes
            // "None", matching the underline entry above rather than reading "LineStyleNone".
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlLineStyleNone.ToString(), "None");
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlSlantDashDot.ToString(), "SlantDashDot");
            // The key is just the bare member name "xlAutomatic". Any other enum added to this
            // table with a member of the same name would make Add throw during type
            // initialization.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLineStyle.xlAutomatic.ToString(), "Automatic");

            // Unlike the entries above, the text orientation values are themselves enum member
            // names taken from ExcelConstants and keep their "xl" prefix.
            // "xlTextOrientationDownward" maps to "xlDownward". Enum.ToString returns the member
            // name only when no other member of that enum has the same number; otherwise it may
            // return either name, and key or value would change with it.
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.TextDirection.xlTextOrientationDownward.ToString(), FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlDownward.ToString());
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.TextDirection.xlTextOrientationHorizontal.ToString(), FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlHorizontal.ToString());
            toReturn.Add(FENDALIO.OfficeWrappers.OfficeWrapperEnums.TextDirection.xlTextOrientationUpward.ToString(), FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelConstants.xlUpward.ToString());

            // This is the single assignment that makes the table visible to readers. Nothing later
            // in the constructor touches it.
            LegacyQuickKeyPropertyValueMap = toReturn;
        }

        /// <summary>
        /// Maps legacy style GUIDs, written uppercase, to new style ids written as lowercase GUID
        /// strings. Under the default ordinal, case-sensitive comparer, a key must be looked up in
        /// uppercase, and code comparing a result must use the lowercase form. Several trailing
        /// names repeat (Multiple Link three times, Workbook twice), but each belongs to a
        /// different key with its own target. Targets can repeat: the SF Link and SF entries both
        /// lead to the same id. Reversing this map would lose one of them, and building a
        /// dictionary keyed by the values would throw on that duplicate.
        /// </summary>
        public static Dictionary<string, string> StylesMelmefenToMiId = new Dictionary<string, string>()
        {
            {"C3E73855-5CEC-48A8-8180-D06110CE77AB", "2280f91b-0e67-4c70-9414-1c78df9752c3" }, //Cash-Flow Item
            {"BBFA0841-16B8-4CBA-8B3B-3B02CAD195BF", "896f164d-ca1e-4128-99fb-9dda7f2b54b5" }, //Editable Cell
            {"2EFE6589-511A-4A9F-85C4-13B79750794A", "7cd8c7e4-8630-4db7-9a9b-c5cd157055f3" }, //External Link Cell
            {"2FFDC877-6BF7-4EB0-B4A2-3548C45F06B4", "c9e01734-c62d-438a-ac9d-eafdd73eacb5" }, //Float Json-64 Raw
            {"A33E6682-F824-4CC9-BEB6-8FB9BB876F55", "8cfbc830-60b8-4c98-b41f-536832a589c8" }, //Format for 20D Input Type
            {"CDB06008-D908-4860-8F17-A29327C1EA30", "bf08fcc2-1ade-4de2-8eff-941c8f43c571" }, //Function
            {"CB4A1951-9FAE-496F-91AB-4F4A11093E4B", "634e9208-031f-45d6-aea1-13966d51fb9f" }, //Hardcode Cell
            {"5D762EF7-7AF6-4AAC-8FD6-A4A11EE33A80", "6a4a774c-83eb-4ab8-9b64-2b5401399034" }, //Historical Data Cell
            {"9BA4B02D-F538-47BE-9991-19CDEF26908F", "a374ba94-f955-4130-aa14-55cd9f0614a0" }, //Historical Hardcode Cell
            {"7389ECFE-F77E-436E-A170-950401165F91", "830dfffc-d639-4037-9f48-52da7fc26744" }, //Historical MDX Formula
            {"1B89465D-5D20-468C-B572-1D7C656DCE83", "35c9545c-fc91-4a44-bca3-53839528a5a3" }, //Historical Multiple Link
            {"5095D54C-F401-4DA6-8201-CCA747751344", "f3acafc2-fae9-45c4-86ae-cac53f99af86" }, //Historical SCD Formula
            {"3C9401A5-6407-4B51-8FC1-880D85EA6529", "f970bf4d-1fde-47eb-b1c3-0644180bdced" }, //Historical XBRL
            {"A30401DC-B013-4DAC-9F72-B60A49FC52B7", "822637f7-b3b0-4ba2-8c15-c10b9e485eac" }, //MDX Formula External Link
            {"1AA0A95C-F9C2-46B4-A3F8-A705823FE7C0", "fce71613-f382-4142-8304-ef71fcfe71e5" }, //MDX Formula SCD Link
            {"124198A2-0D97-415E-B539-09F4AE373416", "b0671f99-83dd-45f8-86fd-a3b25ee935da" }, //Multiple Link
            {"7766DFC6-B472-4C88-BD52-C443698CE701", "7e889dfe-9706-49a7-9ab9-0ca037f60627" }, //OverrideRevoked
            {"1BA25C44-2FEC-47FF-B1FF-A116E474B779", "d524c5a9-af1f-4a68-9a76-c6e2a6c7220c" }, //SCD Promotion
            {"4D6224A5-1887-4340-A928-A3156118D149", "1d6caa45-e2b4-4dba-80d4-70dc0ffcde27" }, //SCD Source
            {"27FFC1D1-86C3-4CCC-9650-C7C847750575", "d27e18e3-6fd1-4dad-98e7-57c1ce078708" }, //SF Link
            {"31116055-A061-43BB-8C01-8653A70FADD3", "d27e18e3-6fd1-4dad-98e7-57c1ce078708" }, //SF
            {"9AE3C094-54D7-4B2B-8901-C5F5F7E8DE72", "8c4c8a8b-3fcb-40d0-bfbe-b97e28c99e01" }, //Workbook
            {"6A12E9BA-57F5-451B-9E25-2F34475FDD80", "39e3a104-4b16-48cf-a187-a3c7c22fca54" }, //20D Formula
            {"737CF904-D1B9-4317-A4CB-3814B6815090", "bd47538a-9ba3-452f-bd69-578a9cc0286f" }, //20D History
            {"162C9B39-048C-4572-938B-65A85EF2E73C", "ee4c20c3-5526-4650-8284-cf2043901e6e" }, //Historical SCD Link
            {"BCFC9E03-F282-4AD8-910C-4D9A196DE9CB", "35de05ea-626d-4bd8-ba35-41e57cc41de5" }, //Multiple Link
            {"2F325950-8CF5-4C74-B301-799F93A0CB13", "5442de4c-3527-4c41-b6e9-81bee66a6fc8" }, //20D Multiple Link
            {"6CF7D3B6-6300-442B-9CE5-26366F0272C4", "bee089bf-026a-42b5-b30d-d3001302c9b6" }, //DTModifiableCell
            {"7CA62A41-9186-4384-8B27-7D8C887D021A", "7965d7fe-7fbb-4e1f-b22a-b290a3771a64" }, //RemoteQueriedCell
            {"F9FCC66B-1411-4A37-A098-9CA3E7A0A641", "88b41426-84b5-48c0-bced-5cb97a18ac5c" }, //SCD Link
            {"7680C05E-B435-4256-9ECE-44F6DA03F41D", "64e8ba9b-f98f-4587-bf3c-e0e941c20a74" }, //20D Workbook
            {"2E7D21FD-EAFC-4DB6-93B7-826D633097B7", "c4b9b006-0470-4880-83fe-2df237f74839" }, //Bold
            {"455071FA-2EF2-4303-A2E5-FA4DCE72240C", "94e35712-22e6-4733-8b80-6ed1ef00c7dc" }, //Bold Color Key
            {"BFA1C2CE-B76E-4296-9B22-01F31144CEE7", "1ddaee37-556f-49a7-a9cd-baaeb73a9bfc" }, //Bold Italic
            {"A6052717-447B-4FD3-B63A-93087600C974", "77e96ad4-dfd0-4a54-a382-cb0001d07d40" }, //Bold Italic Color Key
            {"C8E72491-4E69-4801-BF68-1C2E09B2CEDB", "94e35712-22e6-4733-8b80-6ed1ef00c7dc" }, //Bold Underline Color Key
            {"4C065D78-E12A-4BAD-937A-28188DB17FD5", "a7dedad9-2e58-4bb8-895f-76fb79d17ffc" }, //Bold Underline
            {"A8D24F9C-B7DE-4585-BD7F-43ECC748A2EC", "1943b663-6548-44c1-bffb-710738bcc3e6" }, //Calc Mode
            {"404DB1B4-A4CE-4EAB-A3E0-69A367FED259", "57fa2f68-06a1-457a-8ae4-850cb0366a5e" }, //Color Key
            {"B22E6DFE-AFFF-4F43-A8EE-65873B1ACB92", "2d94eb76-e29e-4660-a9e8-cf1c5cc58a56" }, //Input
            {"790A717A-FF45-40F2-93E3-7237B6274782", "f834ee44-d0d1-43a2-b381-d212f29697d1" }, //Input ErrorAlert
            {"382B6AB1-87B1-4352-BCC3-1D1976C7A96F", "3f831ba1-c9af-4520-99be-0b5ead3ccd7f" }, //Input Italic
            {"BC937F93-F496-4CE9-A19B-071D1BA01163", "1eec5144-b2cc-4a31-843a-fb72a88c51f1" }, //Input Multi Col
            {"C10C8322-D211-45FC-BAEF-D30912C2816C", "4ff05c5b-63e0-4d60-88a6-7ef0ed8a21f7" }, //Input Multi Row
            {"FB0C20FE-FF41-40CD-BE72-D53339028A80", "a3c1bf10-cb58-4277-aa41-50a683425238" }, //Input Single
            {"6DFA52D3-0C31-45CF-8A3F-18D1E9F837CA", "9c31e894-c620-41a3-a936-744ed8615c1b" }, //Link Like
            {"C8DDB8FE-C869-48A3-B7EA-54DB74443B10", "ec173247-8b1b-46bf-9bd9-b13867b95b56" }, //Multiple Link
            {"AE50C8FA-63D5-4EEE-AE7C-9058F3364AEF", "cd697648-90e7-421c-9be3-e4dd58128456" }, //Multiple Link Bold
            {"C33AECC4-D539-4F38-AB05-1E982451EBCB", "284e046a-b0cb-4fef-ae39-ee6c4ff5714c" }, //Multiple Link Italic
            {"BC78D848-FEE1-4C91-A5BA-DBA6C65B80DF", "305b48de-a352-4eaa-a3e7-bd194eacf95f" }, //Normal
            {"9BC917F8-FEB4-4F65-B819-50DB5B9DB52E", "e2400086-12e3-42fe-b544-171d7ecb8528" }, //Scaler Output
            {"51ABA558-C093-47B2-A696-06A71EA1B3D7", "f95ecf32-5fea-44b4-9895-b20e2672a4ee" }, //Single Link
            {"6DF2334D-B3D0-415D-8E9D-A6B1DD8AD7CD", "f0f295d9-2efa-4784-9bff-c1e19893e1ce" }, //Single Link Bold
            {"6C712229-A31D-4DE5-AF10-F475D6E90100", "8027f993-a3c1-4a9d-8791-bba23f137f69" }, //Single Link Italic
            {"88572CA2-CDC8-4F16-9208-8DA4ACA65F22", "102d71cc-af71-4321-b7f7-eae8ee08f38b" }, //SL/ML
            {"1CF522EC-B9A7-4925-A50E-01C32E8C675F", "585d0c33-5707-414a-93ce-b8e5d2f6493c" }, //Tag
            {"0421EB6F-0654-4F47-BB96-C8256BEBC6AE", "408bb44e-42f4-45fd-9d1d-5329ebcd60df" }, //Workbook
            {"DC8AA8A5-687F-4DB7-8474-48F685922EBB", "a5ad8904-0b53-43c5-bcad-009844add850" }, //Workbook Hyperlink
            {"A3498079-CAFA-4BA9-97B1-0DC30D5A5B29", "41350fcf-dc12-4437-92ab-c8722c807bd3" }, //Highlighted Grey
            {"1018870D-B8F9-4165-932D-BCFA4E80D5D6", "67a803b6-e180-4990-a628-fa5499be4397" }, //Yellow
            {"619F1864-99DD-482C-8E68-56AFBB0878EC", "1dab4970-635c-4223-971d-ac0912be586f" }, //20DModifiable Italic Black
            {"71D84A96-9029-4B80-A8CB-F386F34EF66A", "91a0dc1a-588c-420f-9868-7c4c6b338346" }, //20DNonModifiable Black
            {"C781C2E4-C7D8-49F2-9F76-1E00E9BC739A", "d79710c3-3451-4430-94ef-f2d47997986f" } //20DNonModifiable Italic Black
        };

        /// <summary>
        /// This gives readable names for old command GUIDs, for display during migration. It
        /// contains ids that have no entry in ExcelMelmefenToMiQuickKeyCommandIdMap, such as the
        /// bookmark commands. Finding a name here does not imply that a new command id exists, so
        /// callers must check the command map separately. The name text can differ from the
        /// trailing comments in the command map, for example "Clear Arrows" here against "Clear All
        /// Precedents/Dependents" there. This map, not those comments, is the displayed source.
        /// Keys are uppercase GUID strings compared ordinally, and a repeated key throws when the
        /// type initializes.
        /// </summary>
        public static Dictionary<string, string> LegacyMelmefenIdToNameMap = new Dictionary<string, string>()
        {
            { "68527306-3ABE-462E-BFF7-1123E78DFC9C",  "Toggle Full Screen View" },
            { "E7E9DC72-4877-42C9-8399-121AA007C491",  "Character Case Cycle1" },
            { "CA3E5C07-1305-4E90-98AC-B434DFE71087",  "Increase Decimal" },
            { "03578221-E9D8-4184-88E8-D33A589586DF",  "Decrease Decimal" },
            { "AB9CBE6F-1E3E-4738-80E2-1678281BE7C2",  "Decrease Indent" },
            { "B6AAA2E8-2525-4B09-81C4-33EB7FE50CAD",  "Increase Indent" },
            { "A9252A10-21F9-4BE9-BAD8-B54340130B41",  "Wrap Text" },
            { "0815F0A7-17C1-4089-BEAB-F10AE216524C",  "Add Bookmark" },
            { "F3A38613-5ED1-483C-9F4F-AA6C768D1C23",  "Clear Bookmarks" },
            { "36B60C75-4615-4DAD-8610-7CACFEAB54D1",  "Copy with Link" },
            { "D9E07B36-FBCE-4682-AFD9-8A66406401BE",  "Go to First Worksheet" },
            { "7C6408B4-866F-41A3-B7CC-8184FEFB320E",  "Go to Last Worksheet" },
            { "94C57113-0C7C-4E64-A937-5C2DE6B17A49",  "Previous Bookmark" },
            { "142ED7F7-D31D-4CE7-9A48-7CC0AFB8B67C",  "Next Bookmark" },
            { "7A5D4359-D785-4C3A-B890-2DE1DC286A68",  "Select All Worksheets" },
            { "079295BD-B7F5-43AD-A521-155388F58DD1",  "Toggle Gridlines" },
            { "F7B68794-4383-4E52-8956-AE97AF04D6D4",  "Toggle Page Breaks" },
            { "9582EEBC-BFB4-4ACD-8FB1-57851C49767D",  "Decrease Zoom" },
            { "74B14C9B-2180-498F-AAE3-E1F87A5D3F7E",  "Increase Zoom" },
            { "05DB1977-91FB-4B29-9521-CB1ADEF394B6",  "Insert PowerPoint Placeholder" },
            { "68B899B5-5B92-4A5E-9D94-87C248F06D36",  "Send to PowerPoint with Link (default)" },
            { "6BB8840A-6EF4-4411-8FCE-72E64E3C135F",  "Send to PowerPoint as Chart with Link" },
            { "3E746846-1223-4A3D-8AAA-F4C4BCD861FC",  "Send to PowerPoint as Table with Link" },
            { "C3FA593D-C092-40D1-8CAE-E462628A22A9",  "Send to PowerPoint as Picture with Link" },
            { "8A21106C-1F51-45A9-A57C-AA36027FF392",  "Send to PowerPoint as Text with Link" },
            { "DACBDABC-CACF-4358-9811-72BD281C732A",  "Fit to PowerPoint Shape" },
            { "AEB0C729-B969-46B6-B3F9-F07B6F115C7B",  "Fit to Word Shape" },
            { "44CD1009-0C74-4E0B-8C03-651AD21BADA4",  "Shift Decimal Left" },
            { "04CF0225-F1E8-43AE-8995-689E4C3426AC",  "Shift Decimal Right" },
            { "A42AA941-87CF-4A67-8689-F29290F0AC9C",  "Border Cycle" },
            { "A06DFC03-4955-4648-9EA7-531F06F9CC87",  "Currency Cycle" },
            { "B0E07308-66D6-4711-9E04-05D11CB98F3E",  "Date Cycle" },
            { "89E94F90-9760-4955-B841-0AF0B0524D75",  "Horizontal Alignment Cycle" },
            { "2FB16FCE-7568-476C-893B-162C89DD9804",  "Vertical Alignment Cycle" },
            { "E8126A9C-72E0-41D2-9CA1-3DA40CC146EF",  "Number Cycle" },
            { "C8C24B55-3B1D-445D-94A6-76EADDDA4773",  "Underline Cycle" },
            { "AD10BE30-31A2-45CF-9F91-1637AB7C4E52",  "Fill Color Cycle" },
            { "0B36A8B2-C0D7-4498-A929-DB9CEBD60591",  "Font Color Cycle" },
            { "EE1C2FEE-76CC-4899-805A-90ADB7566668",  "Sum Border Cycle" },
            { "AD48C6E9-6E44-4616-8FF9-5A2699157371",  "Leader Dots" },
            { "BAA5026A-797B-43C2-8FE1-53329486CDD9",  "Increase Font Size" },
            { "4DFA9C51-F858-4ECB-BA9B-7A94B7F45EA3",  "Decrease Font Size" },
            { "7C6B0D32-D735-4337-A437-725D8D07C77B",  "Trace Dependents" },
            { "EC2ADBCF-AA50-489D-BDEB-11C5700A4A30",  "Trace Precedents" },
            { "73FA3FFF-3253-4A56-A547-1B13771E810E",  "Clever Copy Right" },
            { "32D5FEC4-6E2A-4D45-9C6F-E1C88C06B5A8",  "Clever Copy Down" },
            { "E6987773-B8F5-4A83-8F91-211878F0B351",  "Wrap IF ISERROR" },
            { "3810A5EF-4D57-4E8D-95EF-7B13FDF1FA70",  "Clever Hide" },
            { "C0D595B0-8D9B-4BEF-B156-5CFB7C3EA52E",  "First Bookmark" },
            { "F585C96B-B178-42F5-B405-0FB9451D4A0B",  "Auto Color Workbook" },
            { "70167A69-0ED1-4587-9AA1-71BD256F8F7C",  "Auto Color Selection" },
            { "720221F5-21AF-4D0B-8EC5-0B854A3AADAF",  "Auto Color Sheet" },
            { "C86C9437-7443-43AE-B9E5-E9ACBCC683E1",  "Custom Format Cycle 1" },
            { "36B55131-8B0A-4DB6-8792-D7AF1D8F209F",  "Paste Special 1" },
            { "ABFBCD31-CCA2-4C99-91FD-5F909F2EB6E6",  "Paste Special 2" },
            { "44464E5B-B4CD-4E6F-895B-137E8965FA39",  "Paste Special 3" },
            { "160F7538-3300-4CA7-BB61-E66D3D487852",  "Paste Special 4" },
            { "C009B328-181D-4223-80CD-3EBDA895CC38",  "Wrap IF ISZERO" },
            { "968135E7-32B7-4DEA-9178-80608BBE32A1",  "Copy Row/Column Properties" },
            { "0490EBEB-D91C-4780-9C3A-37DCB376B612",  "Paste Row/Column Properties" },
            { "BDB97F35-4431-4980-9238-E635E029AFB2",  "Group Columns" },
            { "83E0E9B0-4B3B-46E1-85B0-74DF5E33EDB9",  "Group Rows" },
            { "A5BF9CDC-A51D-4DFB-8681-6018D718CF4E",  "Hide Column" },
            { "C5017338-FA63-45A8-AECB-28A1484796FF",  "Hide Row" },
            { "779F6439-0128-4035-9B9C-0A740A3C2FC8",  "Ungroup Columns" },
            { "7C1864B6-69CB-45C3-A216-8FFA69FDC4A4",  "Ungroup Rows" },
            { "94518FA1-87E5-4ED6-B874-7339902BEBA4",  "Unhide Column" },
            { "FCA85F59-8A07-459B-8E80-7DF0C8B05A9B",  "Unhide Row" },
            { "9C227FFA-3058-42CA-B6B0-5CC49ADABEF1",  "Move Row Up" },
            { "82FA739F-7E40-4EC3-9C46-9A0B009703C6",  "Move Row Down" },
            { "5913DF14-DAF9-4E9C-8629-68B6E2124FC7",  "Move Column Left" },
            { "F4DD7BF0-669C-4DA2-865A-1D49BCAA745F",  "Move Column Right" },
            { "8A68BB86-D63F-4C14-A168-BCE2E6EEA34F",  "Reveal All Precedents" },
            { "59A244B7-1049-4AB4-A813-38579E03F354",  "Reveal All Dependents" },
            { "0C885E32-27AA-4640-9B76-1EDD050F0864",  "Clear Arrows" },
            { "A21F79E6-E80E-4252-B765-71334678A8AC",  "Collapse All Rows" },
            { "06C23B50-F41A-4FFE-BE7C-EA1EE9F444E7",  "Expand All Rows" },
            { "2DBC0D33-75B6-4059-8415-082E447FF3EA",  "Collapse All Columns" },
            { "BDE5366C-93CF-4F9D-A33D-F15C7BA3FA7E",  "Expand All Columns" },
            { "11184175-3CC3-4310-8708-508CB99D855A",  "Refresh Selection" },
            { "08A2AED9-10DE-4342-B047-56BCF292D7B2",  "Refresh Worksheet" },
            { "42ACC9C1-DD7B-4E81-9AFE-FC598BB7734E",  "Refresh Workbook" },
            { "BD90026A-7B4A-4BF0-9785-233457E89CF0",  "Refresh Worksheet w/out CIQRANGEV () Functions" },
            { "F11A5F70-AF27-47A0-A11B-7E3F54F2DAFB",  "Refresh Workbook w/out CIQRANGEV() Functions" },
            { "D8A99EF4-81FE-4379-8D05-7B316A35711E",  "Upload Selection" },
            { "7C9FF9AA-2EE3-4E91-82CD-10AEEEAA6E07",  "Upload Worksheet" },
            { "3EC13122-60AF-4C37-9BAB-6BC22562C0D8",  "Upload Workbook" },
            { "D6A1E692-45C0-4485-A1FE-2CF61D177C98",  "Unlink Selection" },
            { "B223906A-3364-4023-A478-1888C35A1928",  "Unlink Worksheet" },
            { "2B5EF4CA-70A1-4979-B1A5-1DEE692DDCA3",  "Unlink Workbook" },
            { "4408A7D5-E7DD-4B7E-9F49-AEDE3D262ABC",  "Flex Paste" },
            { "5538060E-C313-4477-AC11-7739E91F7DCF",  "Flex Paste Transpose" },
            { "3A5153A8-8D8D-467C-8019-4BE842E0D0FB",  "Flex Paste Skip" },
            { "EAE8B513-B0DD-4F72-8F80-52EDD9AF6B48",  "Launch Data Item Lookup" },
            { "1831FDCF-C9AC-4371-B55E-C6566578EF4C",  "Go to S&P MELMEFEN Homepage" },
            { "B3A14355-1E65-43C0-835C-FF359A90BD47",  "Go to S&P MELMEFEN Screening Page" },
            { "8B02A5A7-F5AD-4EFC-8F01-56004C79F8FD",  "Go to Company Tearsheet" },
            { "BDB46DD2-049D-4092-B233-017CF1CE8951",  "Go to Filings Page" },
            { "AAE14736-D41D-4BE1-A996-15DF577D5CA1",  "Launch Identifier Lookup" },
            { "30D241AA-54ED-4122-A814-70411F322985",  "Launch Country Identifier Lookup" },
            { "3826C898-EAEA-42A4-96CD-C9D76E526D42",  "Insert MELMEFEN Constant" },
            { "72FB4AC1-396D-4E43-AD7B-E29F3FAEB4E2",  "Toggle S&P MELMEFEN Calculation Mode" },
            { "56F1699A-FDAF-41B2-BAD0-7AF312C60AC0",  "S&P MELMEFEN Help" },
            { "C58F8125-D5A4-45E5-BA0D-00270B5D8840",  "Audit Data" },
            { "C662F033-1136-4258-87CB-59226E0E70BE",  "Get/Update Templates" },
            { "C0AD8A70-38C1-4F93-8B89-E29281C97343",  "Launch Formula Builder" },
            { "0C4E79E4-F406-4063-A085-DF075EB64433",  "Launch Upload Formula Builder" },
            { "67990DAA-8391-4FA8-A818-962AD658822B",  "Download Screens" },
            { "F2254A3F-1791-4053-9D89-FAE42FF82AAF",  "Launch Chart Builder" },
            { "290FCC73-20EE-4329-8612-0B6C5A172997",  "Launch S&P LanbeLio Charting Online" },
            { "9080D848-3CA1-4E60-BACB-CC388E050774",  "S&P MELMEFEN Settings" },
            { "5852F647-A470-4FE7-B57A-CDF63D68E6F9",  "Load Templates" },
            { "107D180D-0C6E-403B-8E3C-0744750C60E7",  "Edit Chart" },
            { "20C6C7F5-95B7-40BE-8E0A-84B4748BACF2",  "Refresh S&P MELMEFEN Chart" },
            { "019CCB77-329F-465A-9E22-5C4130484620",  "Refresh Screen" },
            { "6E1442E1-4920-4706-88BB-B701C9B62DAC",  "Refresh Screen in new Sheet" },
            { "E8E1A97D-9E5F-4489-874B-8DD4DFADBEDD",  "Edit Screen in S&P MELMEFEN" },
            { "3F00D0F2-4295-4AFF-BC6C-C4AE179076B5",  "View Screen Criteria" },
            { "2133463D-FADD-4479-9F13-061A7AD3EAD0",  "Delete Rows" },
            { "0A2B91AF-CF57-4CA1-856D-93DD59BF08C3",  "Delete Columns" },
            { "4B5D3977-7CB5-4F16-941C-4333AC236DCE",  "Insert Rows" },
            { "552A4449-FE50-4C37-A5A4-4F1BCDDE82EA",  "Insert Columns" },
            { "A619CEE4-D066-4BB6-808C-761D6F8C99E1",  "Disable S&P LanbeLio" },
            { "1B12C873-3F32-4FA5-8718-B0536E406B91",  "Hardcode Selection" },
            { "0EA428EE-747D-4297-B16B-F9671992A9AE",  "Auto Column Width" },
            { "4C4C4CC1-5C13-479D-A033-A2D236500B90",  "Auto Row Height" },
            { "36E7BE2A-247D-4FD4-9A53-EFF7A58BE15E",  "Insert Data Validation List" },
            { "A66B6D92-46F9-4B48-8ADF-1AEAC6B2F08E",  "Launch Quick Keys Manager" },
            { "5E77CD91-F412-4D8B-851C-AC0D368350F1",  "Column Width Cycle" },
            { "4E15CFC8-F881-4E77-93CF-B08944BDC28E",  "Row Height Cycle" },
            { "014D521B-86BF-4A35-BA54-64ABAB5151AE",  "Apply Paintbrush Cycle" },
            { "4E25FEC7-BCA1-441C-B61F-1DC25FB7707F",  "Capture Paintbrush" },
            { "4D3FA452-8D58-4D27-8DE5-252213572102",  "Clear Paintbrush Cycle" },
            { "03DAFF1A-B8CB-4542-93B3-D470FE016C57",  "Toggle Calculation Mode" },
            { "54CFFF40-A6CA-4EC0-87AF-6DDC7E6FB343",  "Toggle S&P MELMEFEN Toolbar" },
            { "3681A9B5-3338-4E25-8F0C-7B788FE7A959",  "Adjust Columns" },
            { "23BCC476-4E31-4259-A465-82F322003572",  "Adjust Rows" },
            { "1F90EFA0-3637-411D-87E3-F487233CFAA1",  "Clean Up Named Ranges" },
            { "5A47D437-5104-404F-B537-9E35F66B1DFC",  "Adjust Formula Reference" },
            { "B9FF8180-D9E3-4258-AF4A-3C790075AB1C",  "Clever Anchoring" },
            { "68F0CA13-8C1B-415F-81A4-6F6F8790D593",  "Remove Sheet References" },
            { "54636DD9-A7F5-4CC8-B5EB-57A3F3F55546",  "Convert Worksheet References" },
            { "FAD9F0F8-6D6B-4A43-91CB-795E65EE52FE",  "Clean Up Used Ranges" },
            { "97E19A7A-F808-42B7-9E4F-3F2F7CDBE81A",  "Clean Up Unused Styles" },
            { "E0C95E95-DF95-4E75-BFF7-AB1E6B9A805E",  "Clean Up Number Formats" },
            { "D269D0B0-E51D-4438-9E42-F99556227D99",  "Font Cycle" },
            { "515A0B74-E176-4106-9251-5131DB4160AC",  "Multiple Cycle" },
            { "43750D0B-5EB9-4ED2-B5A7-9E255B2079EE",  "Percent Cycle" },
            { "1BADE89E-6F43-4099-AB94-57D4E3C9DE45",  "Blue Black Cycle" },
            { "95768B83-6975-4791-812D-6777B49A01A4",  "Auto Color Cycle" },
            { "B0346C3F-9824-4465-82D1-EBCD8A5C0557",  "Binary Number Cycle" },
            { "9409F424-3970-48AA-9AA6-44E29265196C",  "Year Cycle" },
            { "0F85D2E3-8C3B-47A9-8263-895BAC23C559",  "Launch Cycles Editor" },
            { "7F4A5DDC-6E26-4E27-8F75-BFC53A3AC70C",  "Launch Styles Editor" },
            { "3ABD4A71-B679-4B4B-817A-4568A6840198",  "Cell Comment Tools" },
            { "3570A09F-4716-40CF-BF7C-C4FD4D99251D",  "Launch Seamless" },
            { "6C2509F0-3166-4083-B301-4EAA5754C79C",  "Clever Select Right" },
            { "086B20A7-EB37-4274-8A23-8772E39493E7",  "Clever Select Down" },
            { "C72B4BCA-7BE5-4CEE-9CEE-53BDF644E989",  "Apply Excel Changes to S&P MELMEFEN Chart" },
            { "1F028FEF-2F9D-4FDC-96AE-69D75317CF2F",  "Jump from Chart Builder to Chart" }
        };
    }
}
