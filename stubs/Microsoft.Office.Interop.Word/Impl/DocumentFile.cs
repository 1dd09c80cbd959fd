// Stand-in for Word's file format (Microsoft.Office.Interop.Word): the stand-in saves a document's text,
// bookmarks, tables (place and cell texts), inline shapes and custom document properties as XML, and opens
// such files again. A file in another format opens as an empty document.
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    internal static class DocumentFile
    {
        internal static void Write(DocumentImpl document, string fileName)
        {
            DocumentProperties properties = (DocumentProperties)document.CustomDocumentProperties;
            // Header and footer text is not written, and bookmarks outside the main text are
            // dropped, so they are lost on reopening. Word keeps both in its files.
            XElement root = new XElement("document",
                Paragraphs("text", document.Main.Text),
                document.BookmarkList.Where(b => b.RangeImpl.Story == document.Main).Select(b => new XElement("bookmark",
                    new XAttribute("name", b.Name), new XAttribute("start", b.Start), new XAttribute("end", b.End))),
                document.InlineShapeList.Select(s => new XElement("inlineShape",
                    new XAttribute("at", s.AnchorImpl.Start), new XAttribute("type", (int)s.Type),
                    new XAttribute("width", s.Width), new XAttribute("height", s.Height), new XAttribute("alt", s.AlternativeText ?? ""))),
                document.TableList.Select(t => new XElement("table",
                    new XAttribute("at", t.Anchor.Start),
                    t.RowList.Select(r => new XElement("row", t.ColumnList.Select(c => Paragraphs("cell", t.CellAt(r, c).Story.Text.TrimEnd('\r'))))))),
                properties.Cast<DocumentProperty>().Select(p => new XElement("property",
                    new XAttribute("name", p.Name), new XAttribute("value", System.Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)))));
            // Page breaks and inline shape marks are control characters, which XML writes only as references.
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { CheckCharacters = false }))
            {
                new XDocument(root).Save(writer);
            }
        }

        // Paragraph marks are kept as elements: XML would turn a carriage return in text into a line feed.
        private static XElement Paragraphs(string name, string text) => new XElement(name, text.Split('\r').Select(p => new XElement("p", p)));

        private static string Text(XElement element) => element == null ? "" : string.Join("\r", element.Elements("p").Select(p => p.Value));

        internal static void Load(DocumentImpl document, string fileName)
        {
            XElement root;
            try
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { CheckCharacters = false }))
                {
                    root = XDocument.Load(reader).Root;
                }
            }
            catch (System.Xml.XmlException)
            {
                return;
            }
            if (root == null || root.Name != "document")
            {
                return;
            }
            string text = Text(root.Element("text"));
            // The last paragraph mark of the main text stays in place, so only the text before it
            // is replaced. For example, "ab\rc" becomes "ab\r" in front of the existing final
            // mark.
            document.Main.Replace(0, document.Main.Text.Length - 1, text.Substring(0, System.Math.Max(0, text.Length - 1)));
            foreach (XElement shape in root.Elements("inlineShape"))
            {
                int at = (int)shape.Attribute("at");
                InlineShapeImpl inline = document.New<InlineShapeImpl>();
                inline.Init(RangeImpl.Over(document, document.Main, at, at), (WdInlineShapeType)(int)shape.Attribute("type"));
                inline.Width = (float)shape.Attribute("width");
                inline.Height = (float)shape.Attribute("height");
                inline.AlternativeText = (string)shape.Attribute("alt");
                document.InlineShapeList.Add(inline);
            }
            foreach (XElement tableElement in root.Elements("table"))
            {
                int at = (int)tableElement.Attribute("at");
                XElement[] rows = tableElement.Elements("row").ToArray();
                TableImpl table = (TableImpl)document.Tables.Add(RangeImpl.Over(document, document.Main, at, at), rows.Length, rows.Max(r => r.Elements("cell").Count()));
                for (int r = 0; r < rows.Length; r++)
                {
                    XElement[] cells = rows[r].Elements("cell").ToArray();
                    for (int c = 0; c < cells.Length; c++)
                    {
                        table.Cell(r + 1, c + 1).Range.Text = Text(cells[c]);
                    }
                }
            }
            foreach (XElement bookmark in root.Elements("bookmark"))
            {
                document.Bookmarks.Add((string)bookmark.Attribute("name"),
                    RangeImpl.Over(document, document.Main, (int)bookmark.Attribute("start"), (int)bookmark.Attribute("end")));
            }
            DocumentProperties properties = (DocumentProperties)document.CustomDocumentProperties;
            foreach (XElement property in root.Elements("property"))
            {
                properties.Add((string)property.Attribute("name"), false, null, (string)property.Attribute("value"), null);
            }
        }
    }
}
