using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using MITEZA.ExcelFormatting;
using Xunit;

namespace Suite.Tests.ExcelTools
{
    // The rules the clean-up tool and the OTM's custom number formats rest on (MITEZA.ExcelFormatting).
    public class ExcelFormattingRulesTests
    {
        private static readonly XNamespace Main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        /// <summary>
        /// Builds a minimal .xlsx, a styles part and one sheet, at a fresh temp path so runs never
        /// share a file; the caller deletes it.
        /// </summary>
        private static string WriteWorkbook()
        {
            string path = Path.Combine(Path.GetTempPath(), "suite-styles-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var package = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Cell format 1 uses the Used style's format (numFmtId 9) and cell format 2 uses
                // the Unused one's (10). Only the valueless Z100 cell carries format 2, so once
                // that cell goes nothing refers to the Unused style.
                Write(package, "xl/styles.xml",
                    "<styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">" +
                    "<cellStyleXfs count=\"3\"><xf numFmtId=\"0\"/><xf numFmtId=\"10\"/><xf numFmtId=\"9\"/></cellStyleXfs>" +
                    "<cellXfs count=\"3\"><xf xfId=\"0\"/><xf xfId=\"2\"/><xf xfId=\"1\"/></cellXfs>" +
                    "<cellStyles count=\"3\"><cellStyle name=\"Normal\" xfId=\"0\" builtinId=\"0\"/>" +
                    "<cellStyle name=\"Unused\" xfId=\"1\"/><cellStyle name=\"Used\" xfId=\"2\"/></cellStyles></styleSheet>");
                // The dimension reaches Z100 only because of the empty formatted cell; A1 holds
                // the one value.
                Write(package, "xl/worksheets/sheet1.xml",
                    "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><dimension ref=\"A1:Z100\"/>" +
                    "<sheetData><row r=\"1\"><c r=\"A1\" s=\"1\"><v>1</v></c></row>" +
                    "<row r=\"100\"><c r=\"Z100\" s=\"2\"/></row></sheetData></worksheet>");
            }
            return path;
        }

        private static void Write(ZipArchive package, string name, string xml)
        {
            using (var writer = new StreamWriter(package.CreateEntry(name).Open()))
            {
                writer.Write(xml);
            }
        }

        private static XDocument Read(string path, string name)
        {
            using (var package = ZipFile.OpenRead(path))
            using (var stream = package.GetEntry(name).Open())
            {
                return XDocument.Load(stream);
            }
        }

        [Fact]
        public void CleaningACopyDropsUnusedCustomStylesAndTheFormattedEmptyCellsPastTheData()
        {
            string original = WriteWorkbook();
            var cleaner = new XmlExcelStyleCleaner();
            cleaner.CleanUpsToRun(true, true, false, false, false, true);
            // The clean-up runs on the copy, and the original is checked at the end to be left as
            // written.
            string copy = cleaner.MakeCopyOfFile(original);
            try
            {
                Assert.Equal(3, cleaner.getStylesCount(copy));
                cleaner.CleanFile(copy);

                // Normal and Used remain. Dropping Unused shifts the Used style's format index.
                Assert.Equal(2, cleaner.getStylesCount(copy));
                Assert.Equal(3, cleaner.getStylesCount(original));
                XDocument styles = Read(copy, "xl/styles.xml");
                var used = styles.Descendants(Main + "cellStyle").Single(s => (string)s.Attribute("name") == "Used");
                // the used cell format still points at the Used style's format after renumbering
                var cellXf = styles.Root.Element(Main + "cellXfs").Elements(Main + "xf").ElementAt(1);
                Assert.Equal((string)used.Attribute("xfId"), (string)cellXf.Attribute("xfId"));
                // After renumbering, the Used style still reaches numFmtId 9, so the cell keeps
                // its number format.
                Assert.Equal("9", (string)styles.Root.Element(Main + "cellStyleXfs").Elements(Main + "xf").ElementAt((int)used.Attribute("xfId")).Attribute("numFmtId"));

                XDocument sheet = Read(copy, "xl/worksheets/sheet1.xml");
                // Dropping the empty row shrinks the used range from A1:Z100 to the one cell.
                Assert.Equal("A1", (string)sheet.Root.Element(Main + "dimension").Attribute("ref"));
                Assert.Single(sheet.Descendants(Main + "row"));
            }
            finally
            {
                File.Delete(copy);
                File.Delete(original);
            }
        }

        /// <summary>
        /// The refused formats have a fifth section, an unclosed quote, bare letters, a colour
        /// outside Excel's named list, @ beside a digit placeholder, a trailing backslash, or only
        /// a blank.
        /// </summary>
        [Theory]
        [InlineData("#,##0.00_);[Red](#,##0.00)", true)]
        [InlineData("0.0%;-0.0%;\"zero\";@", true)]
        [InlineData("[$-409]d-mmm-yy h:mm AM/PM", true)]
        [InlineData("[>=1000]#,##0,\"K\";0", true)]
        [InlineData("0;0;0;@;0", false)]
        [InlineData("0.00 \"kg", false)]
        [InlineData("0 kg", false)]
        [InlineData("[Purple]0", false)]
        [InlineData("0@", false)]
        [InlineData("0\\", false)]
        [InlineData(" ", false)]
        public void ACustomNumberFormatIsTakenOnlyWhenExcelWouldTakeIt(string format, bool valid)
        {
            Assert.Equal(valid, CustomNumberFormatValidator.Instance.ValidateNumberFormat(format));
        }

        /// <summary>
        /// The value picks the section. -2 is shown by the second section, a percent, so the type
        /// is a percentage although the first section is a plain number. The d in the quoted "days"
        /// is literal text, not a date code.
        /// </summary>
        [Theory]
        [InlineData("0.00%", "0.5", NumberType.PERCENTAGE_TYPE)]
        [InlineData("h:mm:ss", "0.5", NumberType.TIME_TYPE)]
        [InlineData("[h]:mm", "1.5", NumberType.TIME_TYPE)]
        [InlineData("d-mmm-yy", "45000", NumberType.DATE_TIME_TYPE)]
        [InlineData("#,##0;[Red]0.0%", "-2", NumberType.PERCENTAGE_TYPE)]
        [InlineData("\"days\" 0", "3", NumberType.NUMBER_TYPE)]
        public void TheKindOfValueComesFromTheSectionThatShowsIt(string format, string value, NumberType type)
        {
            Assert.Equal(type, new NumberFormat(format, value).Type);
        }
    }
}
