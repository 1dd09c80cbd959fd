// Stand-in for PowerPoint's file format (Microsoft.Office.Interop.PowerPoint): the stand-in saves a presentation's
// slide size, slides, shapes (kind, name, position, size, text, alternative text) and tags as XML in a custom
// part of an Open XML presentation package, and opens such files again. Any other presentation package opens
// without slides.
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    internal static class PresentationFile
    {
        /// <summary>
        /// Unlike PowerPoint, which writes each slide as slide markup in the package, this stub
        /// writes an empty presentation part and keeps all content in one custom XML part.
        /// </summary>
        internal static void Write(PresentationImpl presentation, string fileName)
        {
            XElement root = new XElement("presentation",
                new XAttribute("width", Number(presentation.PageSetup.SlideWidth)),
                new XAttribute("height", Number(presentation.PageSetup.SlideHeight)),
                Tags(presentation.Tags),
                presentation.SlidesImpl.Items.Select(slide => new XElement("slide",
                    new XAttribute("name", slide.Name),
                    new XAttribute("layout", slide.CustomLayout?.Name ?? ""),
                    Tags(slide.Tags),
                    slide.ShapesImpl.Items.Select(Shape))));
            using (PresentationDocument document = PresentationDocument.Create(fileName, PresentationDocumentType.Presentation))
            {
                PresentationPart part = document.AddPresentationPart();
                part.Presentation = new DocumentFormat.OpenXml.Presentation.Presentation();
                CustomXmlPart content = part.AddCustomXmlPart(CustomXmlPartType.CustomXml);
                // Line breaks in text are control characters, which XML writes only as references.
                using (System.IO.Stream stream = content.GetStream(System.IO.FileMode.Create))
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(stream, new System.Xml.XmlWriterSettings { CheckCharacters = false }))
                {
                    new XDocument(root).Save(writer);
                }
            }
        }

        private static XElement Shape(ShapeImpl shape)
        {
            XElement element = new XElement("shape",
                new XAttribute("type", (int)shape.Type),
                new XAttribute("name", shape.Name),
                new XAttribute("left", Number(shape.Left)),
                new XAttribute("top", Number(shape.Top)),
                new XAttribute("width", Number(shape.Width)),
                new XAttribute("height", Number(shape.Height)),
                new XAttribute("alt", shape.AlternativeText ?? ""),
                Tags(shape.Tags));
            if (shape.HasTextFrame == MsoTriState.msoTrue)
            {
                // Paragraph marks are kept as elements: XML would turn a carriage return in text into a line feed.
                element.Add(new XElement("text", ((TextFrameImpl)shape.TextFrame).Text.Split('\r').Select(p => new XElement("p", p))));
            }
            if (shape.Type == MsoShapeType.msoPlaceholder)
            {
                element.Add(new XAttribute("placeholder", (int)shape.PlaceholderFormat.Type));
            }
            return element;
        }

        private static XElement Tags(Tags tags)
        {
            return new XElement("tags", Enumerable.Range(1, tags.Count).Select(i =>
                new XElement("tag", new XAttribute("name", tags.Name(i)), new XAttribute("value", tags.Value(i)))));
        }

        internal static void Load(PresentationImpl presentation, string fileName)
        {
            XElement root = null;
            using (PresentationDocument document = PresentationDocument.Open(fileName, false))
            {
                foreach (CustomXmlPart content in document.PresentationPart?.CustomXmlParts ?? Enumerable.Empty<CustomXmlPart>())
                {
                    using (System.IO.Stream stream = content.GetStream())
                    using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(stream, new System.Xml.XmlReaderSettings { CheckCharacters = false }))
                    {
                        XElement candidate = XDocument.Load(reader).Root;
                        root = candidate?.Name == "presentation" ? candidate : root;
                    }
                }
            }
            if (root == null)
            {
                return;
            }
            presentation.PageSetup.SlideWidth = Single(root, "width");
            presentation.PageSetup.SlideHeight = Single(root, "height");
            ReadTags(root, presentation.Tags);
            CustomLayoutsImpl layouts = (CustomLayoutsImpl)presentation.SlideMaster.CustomLayouts;
            foreach (XElement slideElement in root.Elements("slide"))
            {
                string layoutName = (string)slideElement.Attribute("layout");
                CustomLayout layout = layouts.Items.FirstOrDefault(l => l.Name == layoutName) ?? layouts.Items.Last();
                SlideImpl slide = presentation.SlidesImpl.New<SlideImpl>();
                slide.Init(presentation.NextSlideId++, null);
                slide.CustomLayout = layout;
                slide.Name = (string)slideElement.Attribute("name");
                presentation.SlidesImpl.Items.Add(slide);
                ReadTags(slideElement, slide.Tags);
                foreach (XElement shapeElement in slideElement.Elements("shape"))
                {
                    ShapeImpl shape = slide.ShapesImpl.Add((MsoShapeType)(int)shapeElement.Attribute("type"), "Shape",
                        Single(shapeElement, "left"), Single(shapeElement, "top"), Single(shapeElement, "width"), Single(shapeElement, "height"));
                    shape.Name = (string)shapeElement.Attribute("name");
                    shape.AlternativeText = (string)shapeElement.Attribute("alt");
                    XElement text = shapeElement.Element("text");
                    if (text != null)
                    {
                        ((TextFrameImpl)shape.TextFrame).Text = string.Join("\r", text.Elements("p").Select(p => p.Value));
                    }
                    XAttribute placeholder = shapeElement.Attribute("placeholder");
                    if (placeholder != null)
                    {
                        ((PlaceholderFormatImpl)shape.PlaceholderFormat).Set(nameof(PlaceholderFormat.Type), (PpPlaceholderType)(int)placeholder);
                    }
                    ReadTags(shapeElement, shape.Tags);
                }
            }
        }

        private static void ReadTags(XElement owner, Tags tags)
        {
            foreach (XElement tag in owner.Elements("tags").Elements("tag"))
            {
                tags.Add((string)tag.Attribute("name"), (string)tag.Attribute("value"));
            }
        }

        private static string Number(float value) => value.ToString(CultureInfo.InvariantCulture);

        private static float Single(XElement element, string name) => float.Parse((string)element.Attribute(name), CultureInfo.InvariantCulture);
    }
}
