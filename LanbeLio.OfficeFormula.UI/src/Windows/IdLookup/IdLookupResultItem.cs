using System;
using System.Net;
using System.Xml.Linq;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	/// <summary>
	/// Equality and hashing use only ObjectId, so two items of different kinds that share an id are
	/// equal, and items without an id all compare equal at 0.
	/// </summary>
	public abstract class IdLookupResultItem: IEquatable<IdLookupResultItem>
	{
		protected IdLookupResultItem()
		{
		}

		protected IdLookupResultItem(XElement result)
		{
			// With no idprefix the prefix defaults to "IQ"; for example ciqid 123 gives "IQ123",
			// and a missing ciqid leaves just the prefix.
			var identifier = (string)result.Attribute("idprefix") ?? "IQ";
			Identifier = identifier + (string)result.Attribute("ciqid");
			// Names arrive HTML-encoded, for example "&amp;" becomes "&".
			Name = WebUtility.HtmlDecode((string)result.Attribute("name"));
			var objectIdAttribute = result.Attribute("ciqid");
			if (objectIdAttribute != null)
				ObjectId = (int) objectIdAttribute;
		}
		
		/// <summary>
		/// This method is here to be implemented by derived classes
		/// It returns a list view cell value for presenting an IdLookup result item
		/// This method is meant to be overridden by derived classes and implemented as appropriate
		/// </summary>
		/// <returns>Default value: null</returns>
		public virtual string GetPrimaryTickerDisplay()
		{
			return null;
		}

		public string Identifier { get; protected set; }
		public string Name { get; protected set; }
		public virtual int ObjectId { get; protected set; }

		public bool Equals(IdLookupResultItem other)
		{
			if (other == null)
				return false;
			return other.ObjectId == ObjectId;
		}

		public override bool Equals(object obj)
		{
			var other = obj as IdLookupResultItem;
			return Equals(other);
		}

		public override int GetHashCode()
		{
			return ObjectId;
		}
	}
}
