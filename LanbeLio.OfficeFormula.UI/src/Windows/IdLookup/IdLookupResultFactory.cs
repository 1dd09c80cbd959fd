/*
 * Builds a typed result item from one result XML element. The type is chosen by the local name of
 * the element's parent, and any category not in the table falls back to a basic
 * ticker-and-exchange item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace LanbeLio.OfficeFormula.UI.Windows.IdLookup
{
	public static class IdLookupResultFactory
	{
		/// <summary>
		/// For the given result XML, return the appropriate subclass of IdLookupResultItem
		/// </summary>
		public static IdLookupResultItem CreateResultItem(XElement resultXml)
		{
			// The category comes from the enclosing element, so an item under Companies becomes a
			// CompanyResultItem. resultXml therefore needs a parent element.
			string xmlCategory = resultXml.Parent.Name.LocalName;
			if (!s_ResultFactory.TryGetValue(xmlCategory, out var itemFactory))
			{
				// Return the default, which is a VERY basic return
				itemFactory = x => { return new BasicExchangeResultItem(x); };
			}
			return itemFactory(resultXml);
		}

		/// <summary>
		/// Keys are matched case-insensitively, so "companies" also selects CompanyResultItem.
		/// </summary>
		static readonly Dictionary<string, Func<XElement, IdLookupResultItem>> s_ResultFactory =
			new Dictionary<string, Func<XElement, IdLookupResultItem>>(StringComparer.OrdinalIgnoreCase)
			{
				{ "Companies", x => { return new CompanyResultItem(x); }},
				{"Aggregates", x => { return new AggregateResultItem(x); } },
				{"MViews", x => { return new MarketViewResultItem(x); } },
				{"Portfolios", x => { return new PortfolioResultItem(x); } },
				{"Commodities", x => { return new CommodityResultItem(x); } },
				{"Indicies", x => { return new IndexResultItem(x); } }
			};
	}
}
