using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace MITEZA.ExcelFormatting
{
    /// <summary>
    /// Cleans a saved workbook file (xlsx/xlsm) by editing the XML parts of the package: unused
    /// custom cell styles, the empty formatted cells past the data that stretch the used range,
    /// named ranges that point at #REF!, and each sheet's recorded dimension.
    /// </summary>
    public class XmlExcelStyleCleaner
    {
        private static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        private const string StylesPart = "xl/styles.xml";
        private const string WorkbookPart = "xl/workbook.xml";
        private const string WorksheetsFolder = "xl/worksheets/";

        /// <summary>
        /// Only the style clean-up is on by default, so CleanFile without CleanUpsToRun removes
        /// unused styles only.
        /// </summary>
        private bool _cleanStyles = true;
        private bool _cleanUsedRanges;
        private bool _cleanNamedRanges;
        private bool _resetDimensions;

        /// <summary>
        /// Chooses the clean-ups CleanFile runs. The fourth and fifth options are turned on by no
        /// caller and change nothing.
        /// </summary>
        public void CleanUpsToRun(bool cleanStyles, bool cleanUsedRanges, bool cleanNamedRanges, bool unusedOptionA, bool unusedOptionB, bool resetDimensions)
        {
            _cleanStyles = cleanStyles;
            _cleanUsedRanges = cleanUsedRanges;
            _cleanNamedRanges = cleanNamedRanges;
            _resetDimensions = resetDimensions;
        }

        /// <summary>
        /// Copies the file beside itself ("Name - Cleaned.xlsx", numbered when taken) and returns
        /// the copy's path.
        /// </summary>
        public string MakeCopyOfFile(string fileName)
        {
            string folder = Path.GetDirectoryName(fileName) ?? string.Empty;
            string name = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            string copy = Path.Combine(folder, name + " - Cleaned" + extension);
            // Numbering starts at 2: "Book - Cleaned.xlsx", then "Book - Cleaned (2).xlsx".
            // File.Copy does not overwrite, so a file created between the check and the copy makes
            // it throw.
            for (int i = 2; File.Exists(copy); i++)
            {
                copy = Path.Combine(folder, name + " - Cleaned (" + i + ")" + extension);
            }
            File.Copy(fileName, copy);
            return copy;
        }

        /// <summary>
        /// Number of named cell styles in the file.
        /// </summary>
        public double getStylesCount(string fileName)
        {
            // Built-in and custom styles are counted alike. The result is 0 when there is no
            // styles part or no cellStyles element.
            using (ZipArchive package = ZipFile.OpenRead(fileName))
            {
                XDocument styles = Load(package, StylesPart);
                if (styles == null)
                {
                    return 0;
                }
                XElement cellStyles = styles.Root.Element(Main + "cellStyles");
                return cellStyles == null ? 0 : cellStyles.Elements(Main + "cellStyle").Count();
            }
        }

        /// <summary>
        /// Runs the chosen clean-ups on the file in place.
        /// </summary>
        public void CleanFile(string fileName)
        {
            using (ZipArchive package = ZipFile.Open(fileName, ZipArchiveMode.Update))
            {
                // Sheet parts are read into memory before anything is saved, because Save deletes
                // and recreates entries and the entry list cannot change while it is enumerated.
                // Only parts directly under xl/worksheets/ count, so files in subfolders such as
                // _rels are skipped.
                var sheets = package.Entries
                    .Where(entry => entry.FullName.StartsWith(WorksheetsFolder, StringComparison.OrdinalIgnoreCase)
                                    && entry.FullName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)
                                    && entry.FullName.IndexOf('/', WorksheetsFolder.Length) < 0)
                    .Select(entry => entry.FullName)
                    .ToDictionary(name => name, name => Load(package, name));

                if (_cleanUsedRanges)
                {
                    foreach (XDocument sheet in sheets.Values)
                    {
                        TrimUsedRange(sheet);
                    }
                }
                // Trimming runs first so the dimension reflects the cells left afterwards. A trim
                // always resets the dimension.
                if (_resetDimensions || _cleanUsedRanges)
                {
                    foreach (XDocument sheet in sheets.Values)
                    {
                        ResetDimension(sheet);
                    }
                }
                // Styles are cleaned after trimming, so a style used only by a removed empty cell
                // no longer counts as used. Running this step first would keep such styles.
                if (_cleanStyles)
                {
                    XDocument styles = Load(package, StylesPart);
                    if (styles != null)
                    {
                        RemoveUnusedStyles(styles, sheets.Values);
                        Save(package, StylesPart, styles);
                    }
                }
                if (_cleanNamedRanges)
                {
                    XDocument workbook = Load(package, WorkbookPart);
                    if (workbook != null)
                    {
                        RemoveBrokenNames(workbook);
                        Save(package, WorkbookPart, workbook);
                    }
                }
                // Sheets are written back only when a step that edits them ran. Nothing reaches
                // the file until the archive is disposed at the end of the using block.
                if (_cleanUsedRanges || _resetDimensions)
                {
                    foreach (var sheet in sheets)
                    {
                        Save(package, sheet.Key, sheet.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the custom styles no used cell format refers to, and the style formats only they
        /// held; the cell formats are pointed at the renumbered style formats.
        /// </summary>
        private static void RemoveUnusedStyles(XDocument styles, IEnumerable<XDocument> sheets)
        {
            XElement cellStyleXfs = styles.Root.Element(Main + "cellStyleXfs");
            XElement cellXfs = styles.Root.Element(Main + "cellXfs");
            XElement cellStyles = styles.Root.Element(Main + "cellStyles");
            // Without all three lists there is nothing to renumber consistently, so the part is
            // left as is.
            if (cellStyleXfs == null || cellXfs == null || cellStyles == null)
            {
                return;
            }

            // Cell format 0 is the default for cells with no s attribute, so it always counts as
            // used.
            var usedCellXfs = new HashSet<int> { 0 };
            foreach (XDocument sheet in sheets)
            {
                foreach (XElement element in sheet.Descendants())
                {
                    // Column formats carry their format index in style, while cells and rows carry
                    // it in s. A value that is not an integer throws.
                    XAttribute style = element.Name == Main + "col" ? element.Attribute("style") : element.Attribute("s");
                    if ((element.Name == Main + "c" || element.Name == Main + "row" || element.Name == Main + "col") && style != null)
                    {
                        usedCellXfs.Add((int)style);
                    }
                }
            }

            List<XElement> xfs = cellXfs.Elements(Main + "xf").ToList();
            // Style format 0 always stays, as the fallback for cell formats whose style format is
            // removed.
            var usedStyleXfs = new HashSet<int> { 0 };
            for (int i = 0; i < xfs.Count; i++)
            {
                if (usedCellXfs.Contains(i))
                {
                    // A cell format with no xfId is taken to use style format 0.
                    usedStyleXfs.Add((int?)xfs[i].Attribute("xfId") ?? 0);
                }
            }

            foreach (XElement cellStyle in cellStyles.Elements(Main + "cellStyle").ToList())
            {
                int xfId = (int?)cellStyle.Attribute("xfId") ?? 0;
                // Built-in styles stay even when unused; only custom ones are removed.
                if (cellStyle.Attribute("builtinId") == null && !usedStyleXfs.Contains(xfId))
                {
                    cellStyle.Remove();
                }
            }

            // Style formats still named by a style or used by a cell stay, renumbered in order.
            var keptStyleXfs = new HashSet<int>(usedStyleXfs);
            foreach (XElement cellStyle in cellStyles.Elements(Main + "cellStyle"))
            {
                keptStyleXfs.Add((int?)cellStyle.Attribute("xfId") ?? 0);
            }
            List<XElement> styleXfs = cellStyleXfs.Elements(Main + "xf").ToList();
            var newIndex = new Dictionary<int, int>();
            for (int i = 0; i < styleXfs.Count; i++)
            {
                if (keptStyleXfs.Contains(i))
                {
                    // Kept style formats are numbered in their old order with no gaps: with
                    // formats 0, 2 and 5 kept, they become 0, 1 and 2.
                    newIndex[i] = newIndex.Count;
                }
                else
                {
                    styleXfs[i].Remove();
                }
            }
            foreach (XElement xf in xfs)
            {
                XAttribute xfId = xf.Attribute("xfId");
                if (xfId != null)
                {
                    int index;
                    // A cell format whose style format was removed falls back to 0. Cell formats
                    // are never removed or reordered, so the s and style indexes in the sheets
                    // stay valid.
                    xfId.Value = (newIndex.TryGetValue((int)xfId, out index) ? index : 0).ToString();
                }
            }
            foreach (XElement cellStyle in cellStyles.Elements(Main + "cellStyle"))
            {
                XAttribute xfId = cellStyle.Attribute("xfId");
                xfId.Value = newIndex[(int)xfId].ToString();
            }

            // The counts are rewritten to match the children left. cellXfs keeps its count since
            // none of its entries are removed.
            cellStyleXfs.SetAttributeValue("count", cellStyleXfs.Elements(Main + "xf").Count());
            cellStyles.SetAttributeValue("count", cellStyles.Elements(Main + "cellStyle").Count());
        }

        /// <summary>
        /// Removes the empty cells, rows and column formats past the last value or formula.
        /// </summary>
        private static void TrimUsedRange(XDocument sheet)
        {
            XElement sheetData = sheet.Root.Element(Main + "sheetData");
            if (sheetData == null)
            {
                return;
            }
            // Only cells with a value, formula or inline string set the extent; a cell holding
            // just a style does not. With content ending at C10, empty cells at D5 and B12 are
            // removed and one at B5 stays. With no content at all, every empty cell, every
            // numbered empty row and every column format goes.
            int lastRow = 0;
            int lastColumn = 0;
            foreach (XElement cell in sheetData.Descendants(Main + "c").Where(HasContent))
            {
                int row, column;
                // Cells without a parseable r attribute neither widen the extent nor get removed.
                if (TryParseReference((string)cell.Attribute("r"), out column, out row))
                {
                    lastRow = Math.Max(lastRow, row);
                    lastColumn = Math.Max(lastColumn, column);
                }
            }
            foreach (XElement cell in sheetData.Descendants(Main + "c").Where(c => !HasContent(c)).ToList())
            {
                int row, column;
                if (TryParseReference((string)cell.Attribute("r"), out column, out row) && (row > lastRow || column > lastColumn))
                {
                    cell.Remove();
                }
            }
            foreach (XElement row in sheetData.Elements(Main + "row").ToList())
            {
                // A row without r counts as 0 and is never removed. A row past the data that still
                // holds a cell stays.
                if (((int?)row.Attribute("r") ?? 0) > lastRow && !row.Elements(Main + "c").Any())
                {
                    row.Remove();
                }
            }
            XElement cols = sheet.Root.Element(Main + "cols");
            if (cols != null)
            {
                foreach (XElement col in cols.Elements(Main + "col").ToList())
                {
                    // With data ending in column 3, a format starting at column 4 is dropped, and
                    // one spanning columns 2 to 16384 is cut to 2 to 3.
                    if ((int)col.Attribute("min") > lastColumn)
                    {
                        col.Remove();
                    }
                    else if ((int)col.Attribute("max") > lastColumn)
                    {
                        col.SetAttributeValue("max", lastColumn);
                    }
                }
                // An empty cols element is removed, because the schema requires at least one col
                // inside it.
                if (!cols.HasElements)
                {
                    cols.Remove();
                }
            }
        }

        /// <summary>
        /// Writes the extent of the cells the sheet holds as its dimension.
        /// </summary>
        private static void ResetDimension(XDocument sheet)
        {
            XElement dimension = sheet.Root.Element(Main + "dimension");
            XElement sheetData = sheet.Root.Element(Main + "sheetData");
            if (dimension == null || sheetData == null)
            {
                return;
            }
            int firstRow = int.MaxValue, firstColumn = int.MaxValue, lastRow = 0, lastColumn = 0;
            // Every cell with a parseable reference counts, styled empty ones included. Cells are
            // not assumed to be in order.
            foreach (XElement cell in sheetData.Descendants(Main + "c"))
            {
                int row, column;
                if (TryParseReference((string)cell.Attribute("r"), out column, out row))
                {
                    firstRow = Math.Min(firstRow, row);
                    firstColumn = Math.Min(firstColumn, column);
                    lastRow = Math.Max(lastRow, row);
                    lastColumn = Math.Max(lastColumn, column);
                }
            }
            // With no parseable cell, the dimension becomes A1. A single cell gives "B2" rather
            // than "B2:B2".
            if (lastRow == 0)
            {
                dimension.SetAttributeValue("ref", "A1");
                return;
            }
            string first = ColumnName(firstColumn) + firstRow;
            string last = ColumnName(lastColumn) + lastRow;
            dimension.SetAttributeValue("ref", first == last ? first : first + ":" + last);
        }

        private static void RemoveBrokenNames(XDocument workbook)
        {
            XElement definedNames = workbook.Root.Element(Main + "definedNames");
            if (definedNames == null)
            {
                return;
            }
            foreach (XElement name in definedNames.Elements(Main + "definedName").ToList())
            {
                // A name whose formula contains #REF! anywhere, in any letter case, is removed,
                // even when only part of it is broken.
                if (name.Value.IndexOf("#REF!", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    name.Remove();
                }
            }
            if (!definedNames.HasElements)
            {
                definedNames.Remove();
            }
        }

        private static bool HasContent(XElement cell)
        {
            return cell.Element(Main + "v") != null || cell.Element(Main + "f") != null || cell.Element(Main + "is") != null;
        }

        private static bool TryParseReference(string reference, out int column, out int row)
        {
            column = 0;
            row = 0;
            if (string.IsNullOrEmpty(reference))
            {
                return false;
            }
            int i = 0;
            for (; i < reference.Length && char.IsLetter(reference[i]); i++)
            {
                // Letters are read as base 26 with no zero digit: "AB12" gives column 28 and row
                // 12. A reference starting with '$' or holding no digits fails.
                column = column * 26 + (char.ToUpperInvariant(reference[i]) - 'A' + 1);
            }
            return i > 0 && int.TryParse(reference.Substring(i), out row);
        }

        private static string ColumnName(int column)
        {
            string name = string.Empty;
            // This is the inverse of the parse: 28 gives "AB", 26 gives "Z" and 0 gives an empty
            // string.
            for (; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        private static XDocument Load(ZipArchive package, string partName)
        {
            // A missing part gives null; malformed XML throws.
            ZipArchiveEntry entry = package.GetEntry(partName);
            if (entry == null)
            {
                return null;
            }
            using (Stream stream = entry.Open())
            {
                return XDocument.Load(stream);
            }
        }

        /// <summary>
        /// The old entry is deleted first, because writing into an existing entry's stream leaves
        /// the tail of a longer old part behind.
        /// </summary>
        private static void Save(ZipArchive package, string partName, XDocument document)
        {
            package.GetEntry(partName)?.Delete();
            using (Stream stream = package.CreateEntry(partName).Open())
            {
                document.Save(stream, SaveOptions.DisableFormatting);
            }
        }
    }
}
