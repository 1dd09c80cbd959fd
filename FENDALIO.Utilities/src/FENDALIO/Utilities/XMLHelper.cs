using System;
using System.Xml;
using MITEZA.Utilities;

namespace FENDALIO.Utilities
{
	public class XMLHelper
	{
		private const string XmlHeader = "<?xml version=\"1.0\" encoding=\"utf-16\"?>";

		/// <summary>
		/// Puts an XML declaration in front of an element's outer XML when it has none and reads it
		/// with the XmlSerializer of T. Returns false, with result left default, when it can't be
		/// read as a T.
		/// </summary>
		public static bool TryAddHeaderAndDeserializeXml<T>( string xml, out T result )
		{
			result = default( T );
			if( string.IsNullOrEmpty( xml ) )
				return false;

			string document = xml.TrimStart().StartsWith( "<?xml" ) ? xml : XmlHeader + xml;
			try
			{
				var serializer = new System.Xml.Serialization.XmlSerializer( typeof( T ) );
				using( var reader = new System.IO.StringReader( document ) )
				{
					result = (T)serializer.Deserialize( reader );
				}
				return true;
			}
			catch( InvalidOperationException )
			{
				return false;
			}
		}

		/// <summary>
		/// Adapted from XmlDictionaryWriter.WriteNode, but removed writing children and end element
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="writer"></param>
		public static void WriteShallowNode( XmlReader reader, XmlWriter writer )
		{
			if( reader == null )
				throw new ArgumentNullException( "reader" );
			if( writer == null )
				throw new ArgumentNullException( "writer" );
			switch( reader.NodeType )
			{
					case XmlNodeType.Element:
						writer.WriteStartElement( reader.Prefix, reader.LocalName, reader.NamespaceURI );
						// The true argument writes default attributes from the schema or DTD as
						// well.
						writer.WriteAttributes( reader, true );
						// An empty element is closed at once, since the reader reports no separate
						// EndElement node for it.
						if( reader.IsEmptyElement )
						{
							writer.WriteEndElement();
							break;
						}
						break;
					case XmlNodeType.Text:
						writer.WriteString( reader.Value );
						break;
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
						writer.WriteWhitespace( reader.Value );
						break;
					case XmlNodeType.CDATA:
						writer.WriteCData( reader.Value );
						break;
					case XmlNodeType.EntityReference:
						writer.WriteEntityRef( reader.Name );
						break;
					case XmlNodeType.XmlDeclaration:
					case XmlNodeType.ProcessingInstruction:
						// An XML declaration is written as a processing instruction named "xml".
						writer.WriteProcessingInstruction( reader.Name, reader.Value );
						break;
					case XmlNodeType.DocumentType:
						writer.WriteDocType( reader.Name, reader.GetAttribute( "PUBLIC" ), reader.GetAttribute( "SYSTEM" ), reader.Value );
						break;
					case XmlNodeType.Comment:
						writer.WriteComment( reader.Value );
						break;
					case XmlNodeType.EndElement:
						// Always writes a full end tag, so an element that had only whitespace is
						// not collapsed into a self-closing form.
						writer.WriteFullEndElement();
						break;
			}
		}
	}
}
