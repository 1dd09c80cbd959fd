using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace FENDALIO.Utilities.DiffEngine
{
	// This is the implementation class for an edit
	public class Edit 
	{
		// All fields are constants
		private EditType m_eType;
		/// <summary>
		/// Set only by the constructor, so an Edit never changes after creation.
		/// </summary>
		private int m_iStartA;
		private int m_iStartB;
		private int m_iLength;

		// Wrappers around the fields to make them easier to
		// access
		public EditType Type { get { return m_eType; } }
		public int StartA  { get { return m_iStartA; } }
		public int StartB { get { return m_iStartB ; } }
		public int Length { get { return m_iLength; } }

		public Edit(EditType eType, int iStartA, int iStartB, int iLength)
		{
			// Assign fields directly
			m_eType = eType;
			m_iStartA = iStartA;
			m_iStartB = iStartB;
			m_iLength = iLength;
		}
	}

	/// <summary>
	/// Outside code can only read; items are appended only by the internal Add.
	/// </summary>
	public class EditScript : System.Collections.ReadOnlyCollectionBase
	{
		// stores the total length ( in elements) of the edits in the collection
		private int m_iLength;

		// New items can only be added internally
		// by the DiffEngine
		internal void Add(Edit E)
		{
			// perform some rough baseline calculations for edit length
			if (E.Type == EditType.Change)
				m_iLength += 2 * E.Length;
			else
				m_iLength += E.Length;

			InnerList.Add(E);
		}		

		// Implementation of indexer
		public Edit this[int iIndex]
		{
			get { return (Edit) InnerList[iIndex]; }
			// Replacing an item here leaves TotalEditLength unchanged.
			set { InnerList[iIndex] = value; }
		}

		/// <summary>
		/// Gets a rough estimate of the number of elements changed by this edit script
		/// </summary>
		public int TotalEditLength
		{
			// Sum of the lengths given to Add, with a Change counted twice. For example, a Change
			// of length 3 plus an insert of length 2 gives 8.
			get { return m_iLength; }
		}
	}

	[Serializable]
	public class TextEdit : IXmlSerializable
	{
		/// <summary>
		/// The engine's Edit is left out of binary serialization and is not written by WriteXml, so
		/// a deserialized TextEdit has a null Edit.
		/// </summary>
		[NonSerialized]
		private Edit _edit;			// the diff engine's edit representation

		#region properties

		/// <summary>
		/// Gets or sets the text, if any, associated with this edit
		/// </summary>
		public string Text { get; set; }

		public int Position { get; set; }

		public int Length { get; set; }

		public EditType ChangeType { get; set; }

		public int DiffMessageId { get; set; }

		public int DiffId { get; set; }
		#endregion

		
		public TextEdit()
		{
		}

		/// <summary>
		/// The diff engine edit object
		/// </summary>
		public Edit Edit
		{
			get { return _edit; }
		}

		/// <summary>
		/// Constructs a new TextEdit
		/// </summary>
		/// <param name="text">The subject text of the edit - meaning depends on the change type</param>
		/// <param name="origEdit">The edit the text edit is based on</param>
		/// <param name="diffId">The diff id represented</param>
		public TextEdit(string text, Edit origEdit, int diffId, int diffMessageId)
			: this(text, origEdit.Type, origEdit.Length, origEdit.StartB, diffId, diffMessageId, false)
		{
			// Position comes from StartB, the offset in the second sequence, and the text is kept
			// as given, not decoded.
			_edit = origEdit;
		}

		/// <summary>
		/// Quickly create a text edit with properties
		/// </summary>
		public TextEdit(string text, EditType changeType, int length, int position, int diffId, int diffMessageId, bool decodeText) :
			this()
		{
			Text = decodeText ? DecodeText(text) : text;
			ChangeType = changeType;
			Length = length;
			Position = position;
			DiffId = diffId;
			DiffMessageId = diffMessageId;
		}

		/// <summary>
		/// Disposing the writer also closes output, so the stream cannot be used afterwards.
		/// </summary>
		public void Serialize(Stream output)
		{
			using (BinaryWriter writer = new BinaryWriter(output))
			{
				Serialize(writer);
			}
		}

		protected void Serialize(BinaryWriter writer)
		{
			// Field order and sizes define the binary layout: a length-prefixed string, then int32
			// Position, int32 Length, one byte ChangeType, int32 DiffId and int32 DiffMessageId.
			// Null text is written as an empty string.
			writer.Write(Text  ?? string.Empty);
			writer.Write(Position);
			writer.Write(Length);
			// ChangeType is narrowed to one byte, so only EditType values from 0 to 255 are kept
			// intact.
			writer.Write((Byte)ChangeType);
			writer.Write(DiffId);
			writer.Write(DiffMessageId);
		}

		/// <summary>
		/// Serializes an array of edits in a manner that can be used for deserialization by the unmanaged code
		/// </summary>
		public static void SerializeEditArray(TextEdit[] edits, Stream output)
		{
			using (BinaryWriter writer = new BinaryWriter(output))
			{
				// An int32 count comes before the records, and output is closed when done. A null
				// entry in edits throws.
				writer.Write(edits.Length);

				foreach (TextEdit edit in edits)
				{
					edit.Serialize(writer);
				}
			}
		}

		public override string ToString()
		{
			return string.Format("{0} at {1} : {2}", ChangeType, Position, Text);
		}

		private string DecodeText(string b64Text)
		{
			// Null or empty input gives null, so an empty Text written by WriteXml reads back as
			// null.
			if (string.IsNullOrEmpty(b64Text))
				return null;

			// Encoding.Default is the machine's ANSI code page. Characters outside it do not
			// survive, and writer and reader must share the same code page.
			return Encoding.Default.GetString(Convert.FromBase64String(b64Text));
		}

		#region XMLSerializer Routines

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			// Consumes the wrapper element. The child elements must then appear in exactly the
			// order WriteXml writes them.
			reader.ReadStartElement();

			bool emptyText = reader.IsStartElement("Text") && reader.IsEmptyElement;
			reader.ReadStartElement("Text");
			Text = emptyText ? null : DecodeText(reader.ReadContentAsString());
			if (!emptyText)
				reader.ReadEndElement();

			reader.ReadStartElement("Position");
			Position = reader.ReadContentAsInt();
			reader.ReadEndElement();

			reader.ReadStartElement("Length");
			Length = reader.ReadContentAsInt();
			reader.ReadEndElement();

			reader.ReadStartElement("ChangeType");
			ChangeType = (EditType) reader.ReadContentAsInt();
			reader.ReadEndElement();
			
			reader.ReadStartElement("DiffId");
			DiffId = reader.ReadContentAsInt();
			reader.ReadEndElement();

			reader.ReadStartElement("DiffMessageId");
			DiffMessageId = reader.ReadContentAsInt();
			reader.ReadEndElement();

			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			// Text is stored as base64 of its ANSI bytes, which DecodeText reverses on read.
			byte[] bytes = Encoding.Default.GetBytes(Text ?? string.Empty);

			writer.WriteElementString("Text", Convert.ToBase64String(bytes));
			writer.WriteElementString("Position", Position.ToString());
			writer.WriteElementString("Length", Length.ToString());
			// Written as a full integer here, unlike the single byte in the binary form.
			writer.WriteElementString("ChangeType", ((Int32) ChangeType).ToString());
			writer.WriteElementString("DiffId", DiffId.ToString());
			writer.WriteElementString("DiffMessageId", DiffMessageId.ToString());
		}

		#endregion
	}
}
