/*
 * Serializable form of a color entity. The color travels as an HTML color string in ColorString,
 * while the Color property itself is skipped by both the XML and the data-contract serializers.
 */
using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FENDALIO.ExcelWrappers
{
	public class ColorEntitySettingsData
	{
		[XmlIgnore, IgnoreDataMember]
		public Color Color { get; set; }

		[XmlElement("ColorString")]
		public string ColorString
		{
			get => ColorTranslator.ToHtml(Color);
		    set => Color = ColorTranslator.FromHtml(value);
		}

		[XmlElement("TintAndShade")]
		public double TintAndShade;

		[XmlElement("ItemType")]
		public int ItemType;
	}
}
